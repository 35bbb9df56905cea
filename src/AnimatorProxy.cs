/*
 * Captures an Animator's body position into a plain field and writes it back, so a saved snapshot
 * can restore that value and be compared with another snapshot.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AnimatorProxy : ComponentProxy
{
    public Vector3 bodyPosition;

    public AnimatorProxy()
    {

    }

    /// <summary>
    /// The hard cast means any component other than an Animator throws InvalidCastException; the
    /// input component is returned unchanged.
    /// </summary>
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        Animator a = (Animator)c;
        bodyPosition = a.bodyPosition;

        return a;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        Animator a = (Animator)c;
        a.bodyPosition = bodyPosition;
        return a;
    }

    public bool Equals(AnimatorProxy other)
    {
        if (other == null) return false;
        return bodyPosition.Equals(other.bodyPosition);
    }
    public override bool Equals(object obj)
    {
        return this.Equals(obj as AnimatorProxy);
    }
}
