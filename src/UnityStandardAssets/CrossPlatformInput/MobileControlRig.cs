using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// Because of this attribute, OnEnable also runs in the editor, so child controls show up
    /// outside play mode as well.
    /// </summary>
    [ExecuteInEditMode]
    public class MobileControlRig : MonoBehaviour
    {
        void OnEnable()
        {
            CheckEnableControlRig();
        }

        private void Start()
        {
            // Touch events only reach the joystick's pointer handlers through an EventSystem. One
            // with a StandaloneInputModule is created here when the scene lacks one.
            EventSystem eSystem = FindObjectOfType<EventSystem>();
            if (eSystem == null)
            {
                GameObject eSysGO = new GameObject("EventSystem");
                eSysGO.AddComponent<EventSystem>();
                eSysGO.AddComponent<StandaloneInputModule>();
            }
        }

        private void CheckEnableControlRig()
        {
            EnableControlRig(true);
        }

        private void EnableControlRig(bool enabled)
        {
            // Only direct children are switched on, and this happens on every enable.
            foreach (Transform t in transform)
            {
                t.gameObject.SetActive(enabled);
            }
        }
    }
}
