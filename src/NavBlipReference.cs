using UnityEngine;

/*
 * This is a simple class that stores a reference and edge mode to the
 * parent object we want the radar blip to track. 
 */

public class NavBlipReference : MonoBehaviour {//object that holds a refernece for the blip
    public bool m_EdgeMode; //stores if we want the blip to always be displayed at the eidge of the radar
    public Transform m_NavBlipReference; //reference to object this blip is tracking
}
