using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class TutorialManager : MonoBehaviour 
{
	public GameObject[] OriginalDeactivate;
	public FPSPlayer player;									// object used to check if player looked around
	public Stats[] enemies;								// Used to check when the enemy dies
	public GameObject TutorialCanvas;
	public GameObject TutorialGun;
	public TextOrImageFader LookTutorial, MovementTutorial;
	public GameObject[] GrabWeaponTutorial, ShootTutorial;
	public Image EndTutorialObj;

	private TutorialStage stage = TutorialStage.Look;	// The tutorial steps enum

	private Vector3 originalrot, originalpos;			// Original rotation and position to compare with
	private float fTimer = 0;							// Timer used to wait for everything to load
	private bool bSavedRotation = false;

	[HideInInspector] public bool finished = false;

	private bool movedFarEnough = false;						// Helper bool

	private UIManager UI;
	private UIGamePlay gameplay;
	private UIInformationManager infomngr;

	private bool skipped = false;

	public enum TutorialStage
	{
		Look,
		Movement,
		Pickup,
		Shoot,
		Finished,
	}

	bool enter = true;

	void Awake()
	{
		Locator.Add<TutorialManager>( this, true );
	}
	
	void Start()
	{
		UI = Locator.Get<UIManager>();
		gameplay = Locator.Get<UIGamePlay>();
		player = Locator.Get<FPSPlayer>();
		infomngr = UIInformationManager.Instance;
		
		// Set up UI
		gameplay.cubePanel.SetActive(false);
		gameplay.pauseButtonGameObject.SetActive(false);
		gameplay.crosshairs.gameObject.SetActive(false);

		finished = Data.FinishedTutorial();
		if ( finished ) 
		{
			Analytics.CustomEvent("ReplayingTutorial", new Dictionary<string, object>());
		}
		else
		{
			Analytics.CustomEvent("TutorialStarted", new Dictionary<string, object>());
		}
		
		// Start things off
		LookTutorial.gameObject.SetActive(true);
		for( int i = 0; i < OriginalDeactivate.Length; ++i )
		{
			OriginalDeactivate[i].SetActive(false);
		}
		
		gameplay.joystick.gameObject.SetActive(false);
		gameplay.firePanel.gameObject.SetActive(false);
		infomngr.m_LevelText.transform.parent.gameObject.SetActive(false);
		infomngr.m_EnemyText.transform.parent.gameObject.SetActive(false);
	}
	
	void OnDisable()
	{
		if( gameplay )
		{
			gameplay.crosshairs.gameObject.SetActive( true );
			gameplay.cubePanel.SetActive(true);
		}

		for( int i = 0; i < OriginalDeactivate.Length; ++i )
		{
			OriginalDeactivate[i].SetActive(true);
		}

		ForceEndTutorial();

	}

	private bool EnemiesDied()
	{
		for( int i = 0;  i < enemies.Length; ++i )
		{
			// if the enemy isn't dead
			if( null != enemies[i] && 0 < enemies[i].Health )
			{
				return false;
			}
		}

		// We know all enemies are dead
		return true;

	}

	void Update()
	{
		// Need to make sure the UI is loaded
		if( UI && UI.Loader && UI.Loader.gameObject.activeSelf ) 
		{
			return;
		}
		else if (UI && UI.Loader)
		{
			gameplay.gameObject.SetActive(true);
			TutorialCanvas.SetActive(true);
			infomngr.SkipTutorialButton.SetActive(true);
		}

		// Timer used to wait slightly in the beginning
		fTimer = Mathf.Min( fTimer + Time.deltaTime, 3.5f );
		if( fTimer >= 2.0f && !bSavedRotation )
		{
			// save the original rotation and position of player for look detection
			bSavedRotation = true;
			originalrot = player.transform.rotation.eulerAngles;
		}
		
		if( fTimer >= 3.0f || stage == TutorialStage.Finished )
		{
			StateMachine();
		}
	}
	
	private void StateMachine()
	{
		switch( stage )
		{
		case TutorialStage.Look:
			
			State_Look();
			
			break;
			
		case TutorialStage.Movement:
			
			State_Move();
			
			break;
			
		case TutorialStage.Pickup:
			
			State_Pickup();

			break;
			
		case TutorialStage.Shoot:
			
			State_Shoot();

			break;
			
		case TutorialStage.Finished:
			
			State_Finished();
			
			break;
		}
	}
	
	// Look around tutorial
	private void State_Look()
	{
		// if player has moved enough
		if( ( Mathf.Abs( player.transform.rotation.eulerAngles.y - originalrot.y ) > 10f || 
		   Mathf.Abs( Camera.main.transform.rotation.eulerAngles.x - originalrot.x ) > 1.5f ) &&
		   !LookTutorial.bFadingOut )
		{
			// Fade text out
			LookTutorial.FadeOut();
		}
		// Once it is fading out, and has disappeared
		else if( LookTutorial.bFadingOut && !LookTutorial.gameObject.activeSelf)
		{
			// Enable joystick and bounce to next stage
			gameplay.joystick.gameObject.SetActive(true);
			gameplay.joystick.SetColor( Color.red );
			movedFarEnough = false; // won't be needed
			
			// Activate next tutorial thingy
			MovementTutorial.gameObject.SetActive(true);
			originalpos = player.transform.position;
			NextStage();
		}

		if( EnemiesDied() )
		{
			EndTutorialObj.gameObject.SetActive(true);
			stage = TutorialStage.Finished;
		}
	}
	
	// Move player around tutorial platform
	private void State_Move()
	{
		// Check if the player has moved far enough
		if( !movedFarEnough && Vector3.SqrMagnitude( player.transform.position - originalpos ) > 10.0f )
		{
			movedFarEnough = true;
		}
		
		// Start fading
		if( movedFarEnough && !MovementTutorial.bFadingOut )
		{
			MovementTutorial.FadeOut();
		}
		else if( MovementTutorial.bFadingOut && MovementTutorial.gameObject.activeSelf )
		{
			// Reset the joystick color
			movedFarEnough = false;
			gameplay.joystick.SetColor( Color.white );
			
			// Make the weapon spawn
			for( int i = 0; i < GrabWeaponTutorial.Length; ++i )
			{
				GrabWeaponTutorial[i].SetActive(true);
			}
			
			// Done with this stage
			NextStage();
		}

		if( EnemiesDied() )
		{
			EndTutorialObj.gameObject.SetActive(true);
			stage = TutorialStage.Finished;
		}
	}
	
	// Pickup weapon tutorial
	private void State_Pickup()
	{
		//if it is not the starting weapon and has been properl loaded
		if ( player.WeaponBehaviorComponent.bulletsPerClip > 1 )
		{
			for( int i = 0; i < GrabWeaponTutorial.Length; ++i )
			{
				if( GrabWeaponTutorial[i] )
				{
					GrabWeaponTutorial[i].SetActive(false);
				}
			}
			if( TutorialGun )
			{
				Destroy( TutorialGun );
			}	
			
			gameplay.firePanel.gameObject.SetActive(true);
			gameplay.fireButtonImage.color = Color.red;
			
			
			for( int i = 0; i < ShootTutorial.Length; ++i )
			{
				if( ShootTutorial[i] )
					ShootTutorial[i].SetActive(true);
			}
			gameplay.crosshairs.gameObject.SetActive(true);
			NextStage();
		}

		if( EnemiesDied() )
		{
			EndTutorialObj.gameObject.SetActive(true);
			stage = TutorialStage.Finished;
		}
	}
	
	// Shoot tutorial
	private void State_Shoot()
	{
		// Wait untl all the enemies are dead
		if( EnemiesDied() )
		{
			// Disable arrows
			for( int i = 0; i < ShootTutorial.Length; ++i )
			{
				if( ShootTutorial[i] )
					ShootTutorial[i].SetActive(false);
			}
			
			// Reset fire button
			fTimer = 0;
			gameplay.fireButtonImage.color = Color.white;
			stage = TutorialStage.Finished;
		}
	}
	
	// You're done
	private void State_Finished()
	{
		// Enable back to normal!
		if ( enter )
		{
			infomngr.SkipTutorialButton.SetActive(false);
			finished = true;
			Data.FinishedTutorial( true );
			if( false == skipped )
			{
				EndTutorialObj.gameObject.SetActive(true);
			}

			enter = false;
		}
	}
	
	// Used to cycle between the tutorial steps
	private void NextStage()
	{
		stage = stage + 1;
		fTimer = 0;
	}

	public void ForceEndTutorial()
	{
		if( gameplay )
		{
			gameplay.joystick.gameObject.SetActive(true);
			gameplay.joystick.SetColor( Color.white );
			gameplay.firePanel.SetActive(true);
			gameplay.fireButtonImage.color = Color.white;
			gameplay.pauseButtonGameObject.SetActive(true);
		}

		if( infomngr )
		{
			infomngr.m_LevelText.transform.parent.gameObject.SetActive(true);
			infomngr.m_EnemyText.transform.parent.gameObject.SetActive(true);
		}

		if( LookTutorial )
		{
			LookTutorial.gameObject.SetActive(false);
		}

		if( MovementTutorial )
		{
			MovementTutorial.gameObject.SetActive(false);
		}
		
		// Hide the weapon arrows
		for( int i = 0; i < GrabWeaponTutorial.Length; ++i )
		{
			if( GrabWeaponTutorial[i] )
			{
				GrabWeaponTutorial[i].SetActive(false);
			}
		}
		
		// Disable arrows
		for( int i = 0; i < ShootTutorial.Length; ++i )
		{
			if( ShootTutorial[i] )
				ShootTutorial[i].SetActive(false);
		}

		Data.ReplayingTutorial( true );

		fTimer = 4;
		stage = TutorialStage.Finished;
	}

	public void FinishedTutorial()
	{
		Analytics.CustomEvent("TutorialFinished", new Dictionary<string, object>());

		bool replay = Data.ReplayingTutorial();

		ForceEndTutorial();

		UIManager.LoadScene( finished || !replay ? "LevelSelect" : "Menu" );
	}
	
	public void Skip()
	{
		Analytics.CustomEvent("TutorialSkipped", new Dictionary<string, object>());

		skipped = true;

		bool replay = Data.ReplayingTutorial();

		ForceEndTutorial();
		
		UIManager.LoadScene( finished || !replay ? "LevelSelect" : "Menu" );
	}

	public void SkipWithBackButton()
	{
		Analytics.CustomEvent("TutorialSkipped", new Dictionary<string, object>());

		skipped = true;

		ForceEndTutorial();
	}
}
