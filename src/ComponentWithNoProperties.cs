using UnityEngine;

// This kind of component exposes no targetable properties
public class ComponentWithNoProperties : MonoBehaviour {
}
