/*
 * Each GUI pass draws a fixed 150 by 90 box at the top-left of the screen listing the movement,
 * punch and kick controls.
 */
using UnityEngine;

public class ControlsUI : MonoBehaviour {
    
	void OnGUI()
    {
        GUI.Box(new Rect(10, 10, 150, 90), "Controls " +
                                                "\n\n" +
                                                "  WSAD: Movement \n" +
                                                " Press Fire1: Punch \n" +
                                                " Press Fire2: Kick" );
    }
}
