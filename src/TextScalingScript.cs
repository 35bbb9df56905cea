/*
 * Scales the font size of each listed HUD text, and the radar's Distance, once at Start by the
 * ratio of screen width to a 414-pixel reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextScalingScript : MonoBehaviour
{

    //all text gameobject that need to be scaled, set in the editor
    public Text m_ZoomText;
    public Text m_ReloadText;
    public Text m_JumpText;
    public Text m_RunText;
    public Text m_CrouchText;
    public Text m_TapText;
    public Text m_HealthText;
    public Text m_AmmoText;
    public Text m_LevelNumberText;
    public Text m_LevelTimerText;
    public Text m_EnemyText;
    public Text m_DeathScriptText;
    public Text m_DeathTimerText;
    public Text m_DeathNoThanksText;
    public Text m_LevelCompletedText1;
    public Text m_LevelCompletedText2;
    public Text m_LevelCompletedText3;
    public Text m_LevelCompletedText4;
    public NewRadarScript m_RadarDistance;

    // Use this for initialization
    void Start()
    {
        InitaliseTextScale();
    }

    //calculate the bounds then process fo the text fontsizing
    void InitaliseTextScale()
    {
        // Example: a width of 1080 gives 2.6087; times 10 is 26.087, truncated to 26.
        float ratioFix =(float) Screen.width/414.0f;//refrence screensize = 414X896
        Debug.Log(ratioFix.ToString() + " FIX");


        // Multiplying by the truncated tenfold ratio and then integer-dividing by 10 keeps one
        // decimal of the ratio. Example: fontSize 20 becomes 520, then 52. A screen under 41.4
        // pixels wide gives a factor of 0, so every size becomes 0. Every field must be assigned
        // in the inspector.
        m_ZoomText.fontSize *= (int)(ratioFix * 10);
        m_ZoomText.fontSize /= 10;

        m_ReloadText.fontSize *= (int)(ratioFix * 10);
        m_ReloadText.fontSize /= 10;

        m_JumpText.fontSize *= (int)(ratioFix * 10);
        m_JumpText.fontSize /= 10;

        m_RunText.fontSize *= (int)(ratioFix * 10);
        m_RunText.fontSize /= 10;

        m_CrouchText.fontSize *= (int)(ratioFix * 10);
        m_CrouchText.fontSize /= 10;

        m_TapText.fontSize *= (int)(ratioFix * 10);
        m_TapText.fontSize /= 10;

        m_HealthText.fontSize *= (int)(ratioFix * 10);
        m_HealthText.fontSize /= 10;

        m_AmmoText.fontSize *= (int)(ratioFix * 10);
        m_AmmoText.fontSize /= 10;

        m_LevelNumberText.fontSize *= (int)(ratioFix * 10);
        m_LevelNumberText.fontSize /= 10;

        m_LevelTimerText.fontSize *= (int)(ratioFix * 10);
        m_LevelTimerText.fontSize /= 10;

        m_EnemyText.fontSize *= (int)(ratioFix * 10);
        m_EnemyText.fontSize /= 10;

        // The radar's Distance gets the same one-decimal factor as the fonts.
        m_RadarDistance.Distance *= (int)(ratioFix * 10);
        m_RadarDistance.Distance /= 10;

        m_DeathScriptText.fontSize *= (int)(ratioFix * 10);
        m_DeathScriptText.fontSize /= 10;

        m_DeathNoThanksText.fontSize *= (int)(ratioFix * 10);
        m_DeathNoThanksText.fontSize /= 10;

        m_DeathTimerText.fontSize *= (int)(ratioFix * 10);
        m_DeathTimerText.fontSize /= 10;

        m_LevelCompletedText1.fontSize *= (int)(ratioFix * 10);
        m_LevelCompletedText1.fontSize /= 10;

        m_LevelCompletedText2.fontSize *= (int)(ratioFix * 10);
        m_LevelCompletedText2.fontSize /= 10;

        m_LevelCompletedText3.fontSize *= (int)(ratioFix * 10);
        m_LevelCompletedText3.fontSize /= 10;

        m_LevelCompletedText4.fontSize *= (int)(ratioFix * 10);
        m_LevelCompletedText4.fontSize /= 10;
    }
}
