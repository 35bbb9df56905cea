/*
 * Collects the direct children of this object, except one named WayPoints, into a list reachable
 * through a static instance set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindAllVehicles : MonoBehaviour
{
    public static FindAllVehicles instance;
    public List<GameObject> vehicles;

    private void Awake ()
    {
        instance = this;
        vehicles = new List<GameObject> ();

        foreach (Transform child in this.gameObject.transform)
        {
            if (child.gameObject.name != "WayPoints")
            {
                vehicles.Add (child.gameObject);
            }
        }
    }
}
