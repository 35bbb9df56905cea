using UnityEngine;

public class StaminaCanvasFix : MonoBehaviour {

	public CanvasRenderer m_CanvasRender;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
