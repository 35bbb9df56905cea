using UnityEngine;

public class ButtonClick : MonoBehaviour
{
	// the button to go to scene
	public string ButtonLocation;

	// Cube is clicked
	private void OnMouseDown()
	{
		SceneManagement.Load(ButtonLocation);
	}
}
