/*
 * Holds one Text reference for the inspector; Start does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextScalingMenuScript : MonoBehaviour
{

    public Text m_VideoGameTrailerText;

    void Start()
    {
    }
}
