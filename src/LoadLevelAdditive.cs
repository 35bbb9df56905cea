using UnityEngine;
using UnityEngine.SceneManagement;


public class LoadLevelAdditive : MonoBehaviour {


	// Use this for initialization
	void Start () {
		SceneManager.LoadScene ("UIPointSystem", LoadSceneMode.Additive);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
