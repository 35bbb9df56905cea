/*
 * Forwards a float to the named CrossPlatformInput axis, mapping 0..1 onto -1..1, so 0.5 gives 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
	public class InputAxisScrollbar : MonoBehaviour
	{
		public string axis;

		private void Update ()
		{

		}

		public void HandleInput(float value)
		{
			CrossPlatformInputManager.SetAxis(axis, (value*2)-1);
		}
	}
}
