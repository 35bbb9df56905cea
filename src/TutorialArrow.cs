/*
 * Turns toward each target in turn, skips destroyed or null entries, and deactivates itself after
 * the last.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour 
{
	public Transform[] ObjectsToPointAt;
	private int CurObj = 0;

	void Update()
	{
		if( null == ObjectsToPointAt[CurObj] )
		{
			CurObj++;

			if( CurObj >= ObjectsToPointAt.Length )
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			transform.LookAt( ObjectsToPointAt[CurObj] );
		}
	}
};
