using UnityEngine;
using UnityEngine.Events;

public class DelegateDispatcher : MonoBehaviour
{
	/* Triggers the event wrapper that is registered in the inspector to fire.
	 * This is a hacky work around that allows Unity.Events that use a method
	 * like Transform.Find, to work and fire outside the heirarchy of that object.
	 * Currently Unity can only serialize Unity.Events
	 * and as such this is needed for some Unity.Events to work.
	 */
	public UnityEvent eventToDispatch;

    public void dispatchEvent()
    {
		eventToDispatch.Invoke();
    }
}
