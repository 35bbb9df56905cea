/*
 * SetWeapon puts the colour or the grey sprite at m_Index into this object's Image, chosen by
 * m_WeaponUnlocked. Both arrays must have an entry at m_Index.
 */
using UnityEngine;
using UnityEngine.UI;
using ProgressPrefs;

public class WeaponImageSwap : MonoBehaviour {

    public int m_Index;
    public bool m_WeaponUnlocked;
    public Sprite[] m_Grey;
    public Sprite[] m_Colour;

    public void SetWeapon()
    {
        if (m_WeaponUnlocked)
        {
            GetComponent<Image>().sprite = m_Colour[m_Index];
        }
        else
        {
            GetComponent<Image>().sprite = m_Grey[m_Index];
        }
    }
}
