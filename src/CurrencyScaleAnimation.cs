/*
 * Plays the CubesAmount clip on Awake if there is an Animation component.
 */
using UnityEngine;

public class CurrencyScaleAnimation : MonoBehaviour {

    void Awake()
    {
        Animation anim = GetComponent<Animation>();
        if (anim)
        {
            anim.Play("CubesAmount");
        }
    }
}
