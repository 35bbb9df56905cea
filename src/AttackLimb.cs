/*
 * Tags a limb with its attack type and switches its collider on or off, doing nothing when the
 * object has no collider.
 */
using UnityEngine;

public class AttackLimb : MonoBehaviour
{
    public eAttackLimb type;

    public eAttackLimb Type
    {
        get { return type; }
    }

    public void Enable(bool enable)
    {
        if (gameObject.GetComponent<Collider>())
        {
            gameObject.GetComponent<Collider>().enabled = enable;
        }
    }
}
