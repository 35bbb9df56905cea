/*
 * Copies a RemoveBody's stay time and gun pickup prefab. The prefab travels as an AssetReference
 * and is resolved back as a GameObject on paste.
 */
using System;
using UnityEngine;

public class RemoveBodyProxy : ComponentProxy
{
    public float bodyStayTime;
    public AssetReference GunPickup;
    public override Component CopyComponentValuesIntoProxy(Component c)
    {
        var removeBody = (RemoveBody) c;
        bodyStayTime = removeBody.bodyStayTime;
        GunPickup = new AssetReference(removeBody.GunPickup);

        return removeBody;
    }

    public override Component PasteProxyValuesIntoComponent(Component c)
    {
        var removeBody = (RemoveBody)c;
        removeBody.bodyStayTime = bodyStayTime;
        // Resolved as a GameObject, matching the component's field type.
        removeBody.GunPickup = GunPickup.As<GameObject>();

        return removeBody;
    }
    public bool Equals(RemoveBodyProxy other)
    {
        if (ReferenceEquals(null, other)) return false;

        // Equality includes the pickup reference as judged by AssetReference.Equals, and the stay
        // time exactly.
        return bodyStayTime.Equals(other.bodyStayTime) && GunPickup.Equals(other.GunPickup);
    }

    public override bool Equals(object obj) { return Equals(obj as RemoveBodyProxy); }
}
