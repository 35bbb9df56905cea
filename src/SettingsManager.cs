/*
 * Settings popup. While enabled it is registered with BackButton, which closes it through
 * RemovePopup, and it hides the camera touch area. When it closes in the Menu scene it restores
 * the touch area and unpauses the game, unless Rate Us was clicked. ToggleButton keeps an on/off
 * state and swaps sprites on two images, and ToggleFPS uses it to switch the FPSDisplay on the
 * launch controller.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SettingsManager : MonoBehaviour, IPopup
{    
  
  public bool m_RateUsClicked;
  public GameObject m_CameraMoveTouch;
  public GameObject MyPauseCanvas;
  
  // Texts gameobjects references
  public Text
    m_SettingsText,
    m_FpsText;

  [SerializeField]
  private ToggleButton toggleButton;

  /// <summary>
  /// Start this instance.
  /// </summary>
  void Start()
  {
    toggleButton.Initialize();
  }

  /// <summary>
  /// Raises the enable event.
  /// </summary>
  void OnEnable()
  {
    BackButton.AddPopup(this);
    
    m_RateUsClicked = false;
    m_CameraMoveTouch.SetActive(false);
  }

  /// <summary>
  /// Raises the disable event.
  /// </summary>
  void OnDisable()
  {
    BackButton.RemovePopup(this);

    // Outside the Menu scene the time scale and the camera touch object are left as they are.
    if (SceneManagement.MenuIndex != SceneManagement.Index)
      return;
    
    // The Rate Us flag keeps the game paused.
    if (Time.timeScale == 0 && !m_RateUsClicked)
    {
      Time.timeScale = 1.0f;      
    }
    
    m_CameraMoveTouch.SetActive(true);
  }

  public void RemovePopup()
  {
    CloseButtonClicked();
  }

  /// <summary>
  /// Rates the button clicked.
  /// </summary>
  public void RateUsClicked()
  {
    m_RateUsClicked = true;
  }
  
  /// <summary>
  /// Closes the button clicked.
  /// </summary>
  public void CloseButtonClicked()
  {
    gameObject.SetActive(false);
    // The pause canvas comes back only when the active scene is a level.
    MyPauseCanvas.SetActive(SceneManagement.IsLevel);
  }

  public void ToggleFPS()
  {
    LaunchController launchController = Locator.Get<LaunchController>();
    if (!launchController)
      return;

    FPSDisplay fpsDisplay = launchController.GetComponent<FPSDisplay>();
    if (!fpsDisplay)
      return;

    // The toggle flips only after both components are found, so its state always matches the
    // display.
    toggleButton.Press();
    fpsDisplay.enabled = toggleButton.On;
  }

  [Serializable]
  public struct ToggleButton
  {
    [SerializeField]
    private bool on;

    [SerializeField]
    private Image left;

    [SerializeField]
    private Image right;

    [SerializeField]
    private Sprite onSprite;
    [SerializeField]
    private Sprite offSprite;

    public bool On { get { return on; } }

    public void Initialize()
    {
      // Always starts off, whatever the serialized value of on is.
      TurnOn(false);
    }

    public void Press()
    {
      TurnOn(!on);
    }

    public void TurnOn(bool value)
    {
      on = value;

      // The two images always show opposite sprites, with the left one showing onSprite while on.
      left.sprite = on ? onSprite : offSprite;
      right.sprite = on ? offSprite : onSprite;
    }
  }
}
