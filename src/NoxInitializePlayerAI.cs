/*
 * Registers, once when the runtime loads, a scene-load handler that switches on the player's AIPlayer
 * in a level that holds the "PlayerAIPersistent" object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class NoxInitializePlayerAI
{
    [RuntimeInitializeOnLoadMethod]
    static void RunPlayerAI()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            AIPlayer player = Object.FindObjectOfType<AIPlayer>();
            if (player && GameObject.Find("PlayerAIPersistent"))
            {
                player.isActive = true;
            }
        };
    }
}
