/*
 * Pairs an object with the active state that Toggle applies to it.
 */
using UnityEngine;

[System.Serializable]
public class TutorialObjContainer
{
	public GameObject Obj;
	public bool bEnable;

	public void Toggle()
	{
		Obj.SetActive( bEnable );
	}
};
