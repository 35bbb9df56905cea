using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

//This is the UI Input Manager class, in charge of reading the inputs from the user's on-screen buttons
//for the games other scripts.
public class UIInputManager : MonoBehaviour
{
	//reference to this class/script/object since it is a singleton
	private static UIInputManager instance;
	public static UIInputManager Instance{get{return instance;}}

	//The list of buttons objects [reference to the button gameobject]
	public UIButton m_RightSwapButton, m_LeftSwapButton, m_FireButton, m_ReloadButton, m_ZoomButton, m_JumpButton, m_RunButton, m_CrouchButton, m_PauseButton, m_PickUpButton;

    public UIMovementTouch m_MoveCamera;

	public bool getLeft, getRight, getForward, getBack;
	
	//intialising this singleton
	void Awake()
	{
		if (!instance)
		{
			instance = this;
		}
	}

	//check if the button for this was pressed
	public bool GetRightSwap()
	{
		return m_RightSwapButton.m_Status;
	}

	public bool GetleftSwap()
	{
		return m_LeftSwapButton.m_Status;
	}

	public bool GetFire()
	{
		return m_FireButton.m_Status;
	}

	public bool GetReload()
	{
        bool pressed = false;
        if (m_ReloadButton.m_Status)
        {
            m_ReloadButton.m_Status = false;
            pressed = true;
        }
        return pressed;
	}

	public bool GetZoom()
	{
        bool pressed = false;
        if (m_ZoomButton.m_Status)
        {
            m_ZoomButton.m_Status = false;
            pressed = true;
        }
        return pressed;
    }

	public bool GetJump()
	{
        bool pressed = false;
        if (m_JumpButton.m_Status)
        {
            m_JumpButton.m_Status = false;
            pressed = true;
        }
        return pressed;
	}

	public bool GetRun()
	{
		return m_RunButton.m_Status;
	}

	public bool GetCrouch()
	{
		return m_CrouchButton.m_Status;
	}

	public bool GetPause()
	{
        bool pressed = false;
        if (m_PauseButton.m_Status)
        {
            m_PauseButton.m_Status = false;
            pressed = true;
        }
        return pressed;
	}

	public bool GetPickUp()
	{
		return m_PickUpButton.m_Status;
	}

	public bool GetFastWalk()
	{
		return true;
	}

	public bool GetLeft()
	{
        if (getLeft == true)
        {
            return true;
        }
		return false;
	}

	public bool GetRight()
	{
		if (getRight == true)
		{
			return true;
		}
		return false;
	}

	public bool GetForward()
	{
		if (getForward  == true)
		{
			return true;
		}
		return false;
	}

	public bool GetBack()
	{
		if (getBack  == true)
		{
			return true;
		}
		return false;
	}

	public float GetLookX()
	{
		return m_MoveCamera.m_DistanceMoved.x;
	}

	public float GetLookY()
	{
		return m_MoveCamera.m_DistanceMoved.y;
	}



}
