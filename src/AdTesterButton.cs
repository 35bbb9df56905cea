/*
 * Loads the scene named AdTestScene when LoadAdTestScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdTesterButton : MonoBehaviour {
    public void LoadAdTestScene()
    {
        SceneManager.LoadScene("AdTestScene");
    }
}
