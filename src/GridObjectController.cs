/*
 * Each cell copies whatever enters its trigger into its grandparent AIPlayer's detectionArray
 * slot, and clears that slot on exit.
 */
using UnityEngine;
 
public class GridObjectController : MonoBehaviour {
    [SerializeField, ReadOnly] private int index;
 
    private void Awake() {
        // The characters after the seventh must be an integer (a suffix of 12 gives slot 12),
        // otherwise Awake throws.
        var numberString = gameObject.name.Substring(7);
        index = int.Parse(numberString);
    }
 
    private void OnTriggerEnter(Collider other) {
        gameObject.transform.parent.parent.GetComponent<AIPlayer>().detectionArray[index] = other.gameObject;
    }
 
    private void OnTriggerExit(Collider other) {
        gameObject.transform.parent.parent.GetComponent<AIPlayer>().detectionArray[index] = null;
    }
}
