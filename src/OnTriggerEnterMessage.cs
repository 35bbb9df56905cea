/*
 * Runs the inspector-assigned UnityEvent whenever a collider tagged targetTag enters this object's
 * trigger; all other tags are ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnTriggerEnterMessage : MonoBehaviour
{
	//---------------------------------------------------------------------------
	//Public
	public string targetTag;
	public UnityEvent action;

	//---------------------------------------------------------------------------
	// Runtime
	void OnTriggerEnter(Collider o)
	{
		if (!o.CompareTag(targetTag)) return;

		if (action != null)
		{
			action.Invoke();
		}
	}
}
