/*
 * Each frame this object is placed at the player's horizontal position at camera height and casts
 * a ray forward against layerMask. A collider tagged Enemy sets sensitivityAmt on both the
 * camera's SmoothMouseLook and this object's own to snapSensitivity, and gives the camera's one
 * the enemy and isSnapping. Any other hit, or the first miss after an enemy, restores the
 * sensitivity read in Start.
 */
using UnityEngine;

public class AimingSnap : MonoBehaviour {
    
    [Tooltip("The !!!FPS Player object")]
    [SerializeField] public GameObject player;

    [Tooltip("The !!!FPS Camera object")]
    [SerializeField] public GameObject cameraObject;

    [SerializeField] float snapSensitivity;
    [SerializeField] float distanceToCheck;
    [SerializeField] LayerMask layerMask;

    /// <summary>
    /// Makes a miss restore the values only once after an enemy was seen, whereas a non-enemy hit
    /// restores them every frame.
    /// </summary>
    private bool hasSeenEnemy;
    private SmoothMouseLook smoothMouseLook;
    private SmoothMouseLook thisSmoothMouseLook;

    RaycastHit hit;

    /// <summary>
    /// Read from the sensitivity field, then written back into sensitivityAmt on both components.
    /// </summary>
    float originalSensitivity;

    // Use this for initialization
    void Start () {
        smoothMouseLook = cameraObject.GetComponent<SmoothMouseLook>();
        originalSensitivity = smoothMouseLook.sensitivity;

        thisSmoothMouseLook = this.GetComponent<SmoothMouseLook>();

        // Update overwrites the position every frame, so the lasting effect is matching the
        // camera's rotation.
        Invoke("SetPosition", 1f);
	}

    // Update is called once per frame
    void Update() {
        transform.position = new Vector3(player.transform.position.x, cameraObject.transform.position.y, player.transform.position.z);

        Debug.DrawRay(transform.position, transform.forward * distanceToCheck, Color.blue);

        if(Physics.Raycast(transform.position, transform.forward, out hit, distanceToCheck, layerMask))
        {
            if (hit.collider.CompareTag("Enemy"))
            {
                hasSeenEnemy = true;

                smoothMouseLook.currentEnemy = hit.collider.gameObject;
                smoothMouseLook.isSnapping = true;

                thisSmoothMouseLook.sensitivityAmt = snapSensitivity;
                smoothMouseLook.sensitivityAmt = snapSensitivity;
            }
            else
            {
                SetOriginalValues();
            }
        }
        else if(hasSeenEnemy == true)
        {
            hasSeenEnemy = false;
            SetOriginalValues();
        }
    }

    void SetPosition()
    {
        transform.position = cameraObject.transform.position;
        transform.rotation = cameraObject.transform.rotation;
    }

    void SetOriginalValues()
    {
        thisSmoothMouseLook.sensitivityAmt = originalSensitivity;
        smoothMouseLook.sensitivityAmt = originalSensitivity;
        smoothMouseLook.currentEnemy = null;
        smoothMouseLook.isSnapping = false;
    }
}
