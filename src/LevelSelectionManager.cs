/*
 * When the scene opens with PlayerPrefs ComesFromMenu set to 1, waits 0.1 seconds and then zooms
 * to the level stored in LevelToZoom through that level's LevelSelected entry. Values outside 1 to
 * 6 are ignored.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectionManager : MonoBehaviour
{
    [SerializeField]
    private LevelSelected[] levelSelectedList;

    private float timeToWaitForZoom;
    private int levelToZoom;

    private void Start()
    {
        if(PlayerPrefs.GetInt("ComesFromMenu") == 1)
        {
            timeToWaitForZoom = 0.1f;
            levelToZoom = PlayerPrefs.GetInt("LevelToZoom");

            // Started by name, so renaming ZoomInToLevel stops the zoom without a compile error.
            StartCoroutine("ZoomInToLevel");
        }
    }

    private IEnumerator ZoomInToLevel()
    {
        yield return new WaitForSeconds(timeToWaitForZoom);

        if (levelToZoom > 0 && levelToZoom < 7)
        {
            levelSelectedList[levelToZoom - 1].SetLevelSelected(levelToZoom);
        }
    }
}
