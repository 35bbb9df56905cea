/*
 * Shows the slider value times ten as a percentage, so 7.5 shows 75%. The text is set once in
 * Start and again on every value change.
 */
using UnityEngine;
using UnityEngine.UI;

public class SensitivityPercentage : MonoBehaviour {

    Text m_Text;

    public Slider m_Slider;


    void Start()
    {
        m_Text = GetComponent<Text>();
        ChangeText();
        m_Slider.onValueChanged.AddListener((_) => { ChangeText(); });
    }

    void ChangeText()
    {
        m_Text.text = (m_Slider.value * 10).ToString() + "%";
    }
}
