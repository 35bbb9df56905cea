/*
 * Registers an empty method to run once when the runtime loads.
 */
using UnityEngine;

public static class NoxInitializePlayerAI
{
    [RuntimeInitializeOnLoadMethod]
    static void RunPlayerAI()
    {
    }
}
