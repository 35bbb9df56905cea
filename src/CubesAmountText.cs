/*
 * Shows the stored CubesPickup integer as "x N" each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CubesAmountText : MonoBehaviour
{
    Text MyText;

    void OnEnable()
    {
        if (!MyText) MyText = GetComponent<Text>();
        MyText.text = "x " + PlayerPrefs.GetInt("CubesPickup").ToString();
    }
}
