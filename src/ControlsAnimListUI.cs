/*
 * Runs an on-screen animation browser. A two-level toolbar picks a set and a category, and each
 * button in the scrolling list writes a 1-based index into the Animator integer parameter named
 * after that set and category. On every physics step, once the Animator begins a transition to
 * Base Layer.Idle, each category parameter that is not already -1 is set to -1. This lets the
 * chosen clip play out and then leaves nothing to start it again. When the current state becomes
 * Idle after some other state, the character is moved back to the marker's position and rotation
 * on the following step.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlsAnimListUI : MonoBehaviour
{
	/// <summary>
	/// Scroll offset shared by every list, so switching category or set keeps the previous list's
	/// scroll position instead of starting at the top.
	/// </summary>
	private Vector2 scrollViewVector = Vector2.zero;
// Animations List
	private string[] mainToolbarStrings = new string[] {
		"Set1", "Set2", "Set3"
	};
	/// <summary>
	/// Labels for Set1's categories, in the order of the case numbers in OnGUI's inner switch.
	/// Joining the set name and a label gives the parameter that list drives, e.g. index 2 "Idle"
	/// maps to "Set1Idle".
	/// </summary>
	private string[] set1Strings = new string[] {
		"Damage", "Death", "Idle", "Rotate", "Run", "Walk"
	};
	/// <summary>
	/// Set2's category labels; their order matches cases 0 to 4 of the Set2 branch in OnGUI.
	/// </summary>
	private string[] set2Strings = new string[] {
		"Attack", "Damage", "Death", "Defense", "Locomotion"
	};
	/// <summary>
	/// Set3's category labels, eight of them, matching cases 0 to 7 of the Set3 branch in OnGUI;
	/// the Set3 toolbar is drawn wider to fit them.
	/// </summary>
	private string[] set3Strings = new string[] {
		"Ambient", "Damage", "Idle", "Jump", "Reactions", "Rotate", "Run", "Walk"
	};
	//restorableAnimations => in order to make the animation restore
	private string[] animParameterNames = new string[] {
		"Set1Damage", "Set1Death", "Set1Idle", "Set1Rotate", "Set1Run", "Set1Walk",
		"Set2Attack", "Set2Damage", "Set2Death", "Set2Defense", "Set2Locomotion",
		"Set3Ambient", "Set3Damage", "Set3Idle", "Set3Jump", "Set3Reactions", "Set3Rotate", "Set3Run", "Set3Walk"
	};
	//set1
	// Damage
	private string[] set1DamageAnimNames = new string[] {
		"Action_Unarmed_001_Bumped_Front", "Action_Unarmed_001_Col_DeadFall_Front", "Action_Unarmed_001_Flinch_FrontA", "Action_Unarmed_001_Stn_Fall_Back",
		"Action_Unarmed_002_Bumped_Back", "Action_Unarmed_002_Col_DeadFall_Back", "Action_Unarmed_002_Flinch_BackA", "Action_Unarmed_002_Stn_Prone_Back",
		"Action_Unarmed_007_Stn_Fall_Front", "Action_Unarmed_008_Stn_Prone_Front", "Action_Unarmed_008_Stn_Prone_Front", "Action_Unarmed_019_Stn_LegL_FallB",
		"Action_Unarmed_020_Stn_LegL_ProneB", "Action_Unarmed_021_Stn_LegLGetUpB", "Action_Unarmed_022_Col_GetUp_Back", "Action_Unarmed_022_Stn_LegR_FallB",
		"Action_Unarmed_023_Col_GetUp_Front", "Action_Unarmed_023_Stn_LegR_ProneB", "Action_Unarmed_024_MvDth_Bdy_Back", "Action_Unarmed_024_Stn_LegR_GetUpB",
		"Action_Unarmed_025_HighImpact_Front", "Action_Unarmed_026_Col_MvDth_Hd_Back", "Action_Unarmed_026_HighImpact_Back", "Action_Unarmed_027_Col_MvDth_Hd_Front",
		"Action_Unarmed_028_ColFlnch_OnBack", "Action_Unarmed_029_Col_Flnch_OnFront", "Action_Unarmed_050_Col_MvDth_ArmL_B", "Action_Unarmed_051_Col_MvDth_ArmL_F",
		"Action_Unarmed_052_Col_MvDth_ArmR_B", "Action_Unarmed_053_Col_MvDth_ArmR_F", "Action_Unarmed_054_Col_MvDth_Legl_B", "Action_Unarmed_055_Col_MvDth_LegL_F",
		"Action_Unarmed_056_Col_MvDth_LegR_B", "Action_Unarmed_057_Col_MvDth_LegR_F"
	};
	// Death
	private string[] set1DeathAnimNames = new string[] {
		"Action_Unarmed_001_Dth_Hd", "Action_Unarmed_003_Dth_LwrTorso", "Action_Unarmed_005_Dth_Back", "Action_Unarmed_007_Dth_ArmL",
		"Action_Unarmed_009_Dth_ArmR", "Action_Unarmed_011_Dth_LegL", "Action_Unarmed_013_Dth_LegR", "Action_Unarmed_015_Dth_Head",
		"Action_Unarmed_017_Dth_LwrTorso", "Action_Unarmed_019_Dth_Back", "Action_Unarmed_025_Dth_Head", "Action_Unarmed_027_Dth_UprTorso",
		"Action_Unarmed_029_Dth_Back", "Action_Unarmed_030_Dth_OnFire"
	};
	// Idle
	private string[] set1IdleAnimNames = new string[] {
		"Action_Unarmed_001_IdleA", "Action_Unarmed_001_RdyStnd", "Action_Unarmed_004_IdleB", "Action_Unarmed_006_IdleC"
	};
	// Rotate
	private string[] set1RotateAnimNames = new string[] {
		"Action_Unarmed_001_TurnR", "Action_Unarmed_002_TurnL", "Action_Unarmed_003_TurnIntro"
	};
	// Run
	private string[] set1RunAnimNames = new string[] {
		"Action_Unarmed_001_Run_Fwd", "Action_Unarmed_001_Sprint", "Action_Unarmed_002_Run_R", "Action_Unarmed_002_SprintStop",
		"Action_Unarmed_003_Charge", "Action_Unarmed_003_RunStop", "Action_Unarmed_004_Run_Bwd", "Action_Unarmed_005_Run_L",
		"Action_Unarmed_007_ChargeStopped"
	};
	// Walk
	private string[] set1WalkAnimNames = new string[] {
		"Action_Unarmed_001_Wlk_Fwd", "Action_Unarmed_002_Wlk_R", "Action_Unarmed_004_WalkBwd", "Action_Unarmed_004_WlkStp", "Action_Unarmed_005_Wlk_L"
	};
	//set2
	// Attack
	private string[] Set2AttackAnimNames = new string[] {
		"Melee_Unarmed_Heavy_A1", "Melee_Unarmed_Heavy_A2", "Melee_Unarmed_Heavy_A3", "Melee_Unarmed_Heavy_A4",
		"Melee_Unarmed_Light_A1", "Melee_Unarmed_Light_A1_90L", "Melee_Unarmed_Light_A1_90R", "Melee_Unarmed_Light_A1_180",
		"Melee_Unarmed_Light_A2", "Melee_Unarmed_Light_A3"
	};
	// Damage
	private string[] set2DamageAnimNames = new string[] {
		"Melee_Unarmed_damage_body_front_LtoR", "Melee_Unarmed_damage_body_front_RtoL", "Melee_Unarmed_heavyDamage_body_front_LowRtoL", 
		"Melee_Unarmed_heavyDamage_body_front_LtoR", "Melee_Unarmed_heavyDamage_body_front_RtoL", "Melee_Unarmed_heavyDamage_body_front_UtoD"
	};
	// Death
	private string[] set2DeathAnimNames = new string[] {
		"Melee_Unarmed_front_high_01", "Melee_Unarmed_front_left_01", "Melee_Unarmed_front_right_01"
	};
	// Defense
	private string[] set2DefenseAnimNames = new string[] {
		"Melee_Unarmed_block", "Melee_Unarmed_block_additive", "Melee_Unarmed_block_upper", "Melee_Unarmed_dodge_backwards",
		"Melee_Unarmed_dodge_forwards", "Melee_Unarmed_dodge_left", "Melee_Unarmed_dodge_right", "Melee_Unarmed_heavyImpact_high",
		"Melee_Unarmed_impact_block", "Melee_Unarmed_impact_left", "Melee_Unarmed_impact_right"
	};
	// Locomotion
	private string[] set2LocomotionAnimNames = new string[] {
		"Melee_Unarmed_sprint", "Melee_Unarmed_idle", "Melee_Unarmed_idle_WeightShift_additive", "Melee_Unarmed_run_forward",
		"Melee_Unarmed_turn_idle_180", "Melee_Unarmed_turn_left", "Melee_Unarmed_turn_right", "Melee_Unarmed_turn_running_180",
		"Melee_Unarmed_walk_backwards", "Melee_Unarmed_walk_forward", "Melee_Unarmed_walk_left", "Melee_Unarmed_walk_right"
	};
	//set3
	// Ambient
	private string[] set3AmbientAnimNames = new string[] {
		"NPC_Unarmed_001_Ambi_DownAndOut1", "NPC_Unarmed_001_Ambi_Emote_1", "NPC_Unarmed_001_Ambi_Salesman", "NPC_Unarmed_001_Ambi_Talk_Generic",
		"NPC_Unarmed_001_Ambi_TremorReact", "NPC_Unarmed_001_AmbiBroadcast_Listen", "NPC_Unarmed_001_AmbiScreen_Point", "NPC_Unarmed_002_Ambi_Crowd1",
		"NPC_Unarmed_002_Ambi_Cry", "NPC_Unarmed_002_Ambi_DownAndOut2", "NPC_Unarmed_002_Ambi_Emote_2", "NPC_Unarmed_002_Ambi_SaleCiv1",
		"NPC_Unarmed_002_Ambi_Talk_Generic", "NPC_Unarmed_002_Ambi_TremorReact", "NPC_Unarmed_002_AmbiBroadcast_Listen", "NPC_Unarmed_002_AmbiScreen_Look",
		"NPC_Unarmed_003_Ambi_Crowd2", "NPC_Unarmed_003_Ambi_Emote_3", "NPC_Unarmed_003_Ambi_Music_Listen", "NPC_Unarmed_003_Ambi_SaleCiv2",
		"NPC_Unarmed_003_Ambi_ScanWall", "NPC_Unarmed_003_Ambi_Talk_Generic", "NPC_Unarmed_003_Ambi_WallLean", "NPC_Unarmed_003_AmbiBroadcast_ListenCr",
		"NPC_Unarmed_003_AmbiScreen_Look", "NPC_Unarmed_004_Ambi_Crowd3", "NPC_Unarmed_004_Ambi_Emote_4", "NPC_Unarmed_004_Ambi_Music_Listen",
		"NPC_Unarmed_004_Ambi_SaleCiv3", "NPC_Unarmed_004_Ambi_Talk_Angry", "NPC_Unarmed_004_Ambi_WallLean", "NPC_Unarmed_004_AmbiBroadcast_ListenCr",
		"NPC_Unarmed_004_AmbiScreen_Celebrate", "NPC_Unarmed_005_Ambi_Crowd4", "NPC_Unarmed_005_Ambi_SaleCiv4", "NPC_Unarmed_005_Ambi_Talk_Angry",
		"NPC_Unarmed_005_Ambi_WallLean", "NPC_Unarmed_005_AmbiBroadcast_ReactPos", "NPC_Unarmed_005_AmbiScreen_Celebrate", "NPC_Unarmed_006_Ambi_Crowd5",
		"NPC_Unarmed_006_Ambi_Talk_Upset", "NPC_Unarmed_006_Ambi_WallLean1m", "NPC_Unarmed_006_AmbiBroadcast_ReactPos", "NPC_Unarmed_006_AmbiScreen_Cheer",
		"NPC_Unarmed_007_Ambi_Crowd6", "NPC_Unarmed_007_Ambi_Talk_Upset", "NPC_Unarmed_007_AmbiBroadcast_ReactNeg", "NPC_Unarmed_007_AmbiScreen_Cheer",
		"NPC_Unarmed_008_Ambi_Talk_Upset", "NPC_Unarmed_008_AmbiBroadcast_ReactNeg", "NPC_Unarmed_008_AmbiScreen_Cheer", "NPC_Unarmed_009_Ambi_Talk_Concern",
		"NPC_Unarmed_009_AmbiBroadcast_ReactNeg", "NPC_Unarmed_009_AmbiScreen_Dejected", "NPC_Unarmed_010_Ambi_Talk_Threaten", "NPC_Unarmed_010_Ambi_WallLean",
		"NPC_Unarmed_011_Ambi_Talk_Defensive", "NPC_Unarmed_013_Ambi_WallLean1mA"
	};
	// Damage
	private string[] set3DamageAnimNames = new string[] {
		"NPC_Unarmed_003_Flnch_ArmShotR", "NPC_Unarmed_004_Flnch_ArmShotL", "NPC_Unarmed_019_Stn_LegL_FallB", "NPC_Unarmed_020_Stn_LegL_ProneB",
		"NPC_Unarmed_021_Stn_LegL_GetUpB", "NPC_Unarmed_022_Col_GetUp_Back", "NPC_Unarmed_022_Stn_LegR_FallB", "NPC_Unarmed_023_Col_GetUp_Front",
		"NPC_Unarmed_023_Stn_LegR_ProneB", "NPC_Unarmed_024_Stn_LegR_GetUpB"
	};
	// Idle
	private string[] set3IdleAnimNames = new string[] {
		"NPC_Unarmed_001_Idle"
	};
	// Jump
	private string[] set3JumpAnimNames = new string[] {
		"NPC_Unarmed_007_Jump_Lnd", "NPC_Unarmed_008_Jmp_Vrt_fall"
	};
	// Reactions
	private string[] set3ReactionsAnimNames = new string[] {
		"NPC_Unarmed_001_Bumped_Front", "NPC_Unarmed_002_Bumped_Back", "NPC_Unarmed_003_Dive_Left", "NPC_Unarmed_004_Dive_Right",
		"NPC_Unarmed_005_Bumped_FrontB", "NPC_Unarmed_006_Bumped_BackB", "NPC_Unarmed_010_Fright_FrontA", "NPC_Unarmed_011_Fright_FrontB",
		"NPC_Unarmed_012_Fright_FrontC", "NPC_Unarmed_020_Fright_BackA", "NPC_Unarmed_021_Fright_BackB", "NPC_Unarmed_022_Fright_BackC",
		"NPC_Unarmed_030_Fright_BackOffA", "NPC_Unarmed_031_Fright_BackOffB", "NPC_Unarmed_040_Fright_Turn180", "NPC_Unarmed_041_Fright_Turn180",
		"NPC_Unarmed_042_Fright_Turn180", "NPC_Unarmed_050_Fright_DownNOut"
	};
	// Rotate
	private string[] set3RotateAnimNames = new string[] {
		"NPC_Unarmed_001_TurnR", "NPC_Unarmed_002_TurnL", "NPC_Unarmed_003_TurnIntro"
	};
	// Run
	private string[] set3RunAnimNames = new string[] {
		"NPC_Unarmed_001_RunA", "NPC_Unarmed_002_RunB", "NPC_Unarmed_003_RunC", "NPC_Unarmed_003_RunStop", "NPC_Unarmed_004_RunD", "NPC_Unarmed_004_RunStop",
		"NPC_Unarmed_005_RunE", "NPC_Unarmed_005_RunStop", "NPC_Unarmed_006_RunF"
	};
	// Walk
	private string[] set3WalkAnimNames = new string[] {
		"NPC_Unarmed_001_Walk", "NPC_Unarmed_004_WlkStp", "NPC_Unarmed_006_Walk", "NPC_Unarmed_007_Walk",
		"NPC_Unarmed_008_Walk", "NPC_Unarmed_009_Walk", "NPC_Unarmed_011_Walk", "NPC_Unarmed_012_Walk"
	};
// !Animations List
	
	public GameObject character;
	/// <summary>
	/// Transform the character is moved to after each clip returns to Idle; its position and its
	/// rotation are both copied.
	/// </summary>
	public GameObject characterMarker;
	/// <summary>
	/// Animator found on the character in Start; OnGUI, FixedUpdate and every helper here read or
	/// write its parameters on layer 0.
	/// </summary>
	private Animator animController;
	/// <summary>
	/// Raised by ResetPosition and consumed at the start of the next FixedUpdate, so the move
	/// always happens one physics step after Idle is detected.
	/// </summary>
	private bool isResettingPosition;
	/// <summary>
	/// Selected set: 0, 1 or 2, fed back into GUI.Toolbar each pass so the selection persists.
	/// </summary>
	private int mainToolbar = 0;
	/// <summary>
	/// Selected category, a single index shared by all three sets, so it carries over when the set
	/// changes.
	/// </summary>
	private int subsetToolbar = 0;
	
	/// <summary>
	/// Layer 0 state seen on the previous physics step, used to spot the step on which Idle is
	/// entered.
	/// </summary>
	private AnimatorStateInfo lastState;
	
	/// <summary>
	/// Caches the Animator. The character object must carry one, because every other method here
	/// uses animController without a null check.
	/// </summary>
	void Start()
	{
		//get animator component from the character object
		animController = character.GetComponent<Animator> ();
	}

	/// <summary>
	/// Order matters here. A pending move is applied first, then parameters are cleared for any
	/// transition to Idle, then the Idle bool is dropped, and last the new state is compared with
	/// the previous one.
	/// </summary>
	void FixedUpdate()
	{
		// Copies both position and rotation, so the clip's displacement and turning are undone
		// together, and the flag is cleared so the move happens once.
		if (isResettingPosition) {
			character.transform.position = characterMarker.transform.position;
			character.transform.rotation = characterMarker.transform.rotation;
			isResettingPosition = false;
		}
		// Runs before the state checks below so a transition to Idle that started this step is
		// acted on immediately.
		ResetStateParameters ();
		
		//checking if state was changed to idle => turn off idle state switching
		AnimatorStateInfo currentState = animController.GetCurrentAnimatorStateInfo (0);
		// The Idle bool is dropped only after the Animator is actually in Base Layer.Idle, so it
		// stays raised until it has taken effect.
		if (animController.GetBool ("Idle") && currentState.IsName ("Base Layer.Idle")) {
			animController.SetBool ("Idle", false);
		}
		
		//checking if animation finished to reset position
		if (!lastState.IsName ("Base Layer.Idle") && currentState.IsName ("Base Layer.Idle")) {
			// Fires only on the step where the state changes from something else into Idle, not on
			// every step spent in Idle; the move itself is applied on the next FixedUpdate.
			ResetPosition ();
		}
		
		// Kept for the next step's comparison.
		lastState = currentState;
	}

	/// <summary>
	/// Immediate-mode GUI: the toolbars and the list are rebuilt on every GUI event, and each
	/// GUI.Toolbar call returns the selection after any click.
	/// </summary>
	void OnGUI()
	{
		// Toolbar menu
		mainToolbar = GUI.Toolbar (new Rect(10f, 10f, 400f, 20f), mainToolbar, mainToolbarStrings);
		// !Toolbar menu
		switch (mainToolbar) {
			// Set1 branch; its subset toolbar and the list below it share the 400-wide row at y
			// 30.
			case 0:
				// Set1 menu
				subsetToolbar = GUI.Toolbar (new Rect(10f, 30f, 400f, 20f), subsetToolbar, set1Strings);
				// !Set1 menu
				switch (subsetToolbar) {
					// Damage menu
					case 0:
					// The string passed here must match an Animator integer parameter and an entry
					// in animParameterNames, or the click is never reset.
					ShowMenu("Set1Damage", set1DamageAnimNames);
					break;
					// Death menu
					case 1:
					ShowMenu("Set1Death", set1DeathAnimNames);
					break;
					// Idle menu
					case 2:
					ShowMenu("Set1Idle", set1IdleAnimNames);
					break;
					// Rotate menu
					case 3:
					ShowMenu("Set1Rotate", set1RotateAnimNames);
					break;
					// Run menu
					case 4:
					ShowMenu("Set1Run", set1RunAnimNames);
					break;
					// Walk menu
					case 5:
					ShowMenu("Set1Walk", set1WalkAnimNames);
					break;
				}
				break;
			// Set2 menu
			case 1:
				// Same row as the Set1 toolbar, but with Set2's five labels.
				subsetToolbar = GUI.Toolbar (new Rect(10f, 30f, 400f, 20f), subsetToolbar, set2Strings);
			// !Set2 menu
				switch (subsetToolbar) {
					// Attack menu
					case 0:
					// The array field for this category starts with a capital letter, unlike the
					// others, and is used as it stands.
					ShowMenu("Set2Attack", Set2AttackAnimNames);
					break;
					// Damage menu
					case 1:
					ShowMenu("Set2Damage", set2DamageAnimNames);
					break;
					// Death menu
					case 2:
					ShowMenu("Set2Death", set2DeathAnimNames);
					break;
					// Defense menu
					case 3:
					ShowMenu("Set2Defense", set2DefenseAnimNames);
					break;
					// Locomotion menu
					case 4:
					ShowMenu("Set2Locomotion", set2LocomotionAnimNames);
					break;
				}
				break;
			// Set3 menu
			case 2:
				// Drawn 550 wide instead of 400 because Set3 has eight labels.
				subsetToolbar = GUI.Toolbar (new Rect(10f, 30f, 550f, 20f), subsetToolbar, set3Strings);
			// !Set3 menu
				switch (subsetToolbar) {
					// Ambient menu
				case 0:
					// Set3's Ambient list is the longest: 58 buttons at 20 px each, 1160 px, which
					// fits inside ShowMenu's 1400 px content area.
					ShowMenu("Set3Ambient", set3AmbientAnimNames);
					break;
					// Damage menu
				case 1:
					ShowMenu("Set3Damage", set3DamageAnimNames);
					break;
					// Idle menu
				case 2:
					ShowMenu("Set3Idle", set3IdleAnimNames);
					break;
					// Jump menu
				case 3:
					ShowMenu("Set3Jump", set3JumpAnimNames);
					break;
					// Reactions menu
				case 4:
					ShowMenu("Set3Reactions", set3ReactionsAnimNames);
					break;
					// Rotate menu
				case 5:
					ShowMenu("Set3Rotate", set3RotateAnimNames);
					break;
					// Run menu
				case 6:
					ShowMenu("Set3Run", set3RunAnimNames);
					break;
					// Walk menu
				case 7:
					ShowMenu("Set3Walk", set3WalkAnimNames);
					break;
				}
				break;
		}
	}
	
	/// <summary>
	/// Only sets a flag; the transform is changed inside FixedUpdate, not at the moment Idle is
	/// detected.
	/// </summary>
	private void ResetPosition()
	{
		isResettingPosition = true;
	}
	
	/// <summary>
	/// Sends the Animator back to Idle-ready values for all nineteen category parameters at once,
	/// whichever list was used.
	/// </summary>
	private void ResetStateParameters()
	{
		// GetNextAnimatorStateInfo describes the transition target, so the check below responds as
		// soon as a transition to Idle begins, before Idle is the current state.
		AnimatorStateInfo nextState = animController.GetNextAnimatorStateInfo (0);
		
		//if going to idle -> reset all the state parameters to make the Animator start to idle state if on action
		foreach (string paramName in animParameterNames) {
			// The >= 0 test catches clicked values (1 and up) as well as 0. Once a parameter holds
			// -1 it is skipped, so it is not rewritten on every step of the transition.
			if (animController.GetInteger (paramName) >= 0 && nextState.IsName ("Base Layer.Idle"))
				animController.SetInteger (paramName, -1);
		}
	}
	
	/// <summary>
	/// Draws one button per clip name; clicking one writes its 1-based position into the parameter
	/// named by triggerAnim.
	/// </summary>
	private void ShowMenu(string triggerAnim, string[] items)
	{
		// The visible area is 350 by 500 at (10, 50), just below the two toolbars, and the content
		// area is 330 by 1400; the returned offset is stored so scrolling persists.
		scrollViewVector = GUI.BeginScrollView (new Rect (10, 50, 350, 500), scrollViewVector, new Rect (0, 0, 330, 1400));
		
		// Zero-based button index; it counts duplicate names separately, so each button writes its
		// own number.
		int i = 0;
		// Button positions are relative to the scroll view's content, starting at its top.
		int buttonYPos = 0;
		
		foreach (string anim in items) {
			// GUI.Button returns true only for the event in which the click completes, so each
			// click writes once.
			if (GUI.Button (new Rect (10, buttonYPos , 300, 20), anim)) {
				// The value is 1-based: for example, the third Set2Death button,
				// "Melee_Unarmed_front_right_01", writes Set2Death = 3.
				animController.SetInteger (triggerAnim, i + 1);
			}
			i++;
			// Buttons are stacked 20 px apart with no gap, the same as their height.
			buttonYPos += 20;
		}
		
		// Must pair with the BeginScrollView above, or the following GUI calls would be clipped
		// and offset inside the scroll view.
		GUI.EndScrollView ();
	}
}
