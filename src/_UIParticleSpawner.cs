/*
 * Spawns a timed sequence of UI particle prefabs at matching transforms and destroys each one
 * after its own lifetime. particleList, particleSpawnTime, particleDestroyTime and customPositions
 * are read by the same index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _UIParticleSpawner : MonoBehaviour {

    [Header("Particle Prefabs")]
    public GameObject[] particleList;
    public GameObject[] particleInternalList;

    [Header("Particles spawn time and Destroy time")]
    [Tooltip("Assign the Spawn times in an ascendant order")]
    public float[] particleSpawnTime;
    public float[] particleDestroyTime;

    [Header("Spawn Positions")]
    [Tooltip("Assign the transforms and remember to use the same ammount of array values")]
    public Transform[] customPositions;
    public int currentObj = 0;
    [Header("Current Spawn Time")]
    public float timer = 0f;


    // method - initialize the particle internal list and the particlecoroutine
    void Start () {
        particleInternalList = new GameObject[particleList.Length];
        StartCoroutine(ParticleCoroutine());
    }

    //Coroutine to spawn, and destroy the particles to trigger the animations
    IEnumerator ParticleCoroutine()
    {
        timer += Time.deltaTime;

        // Each pass adds one frame's time, spawns at most one prefab, waits a frame and starts a
        // fresh copy of itself, ending once every prefab has spawned. Only the next index is
        // checked, so the times must ascend: with {0.5, 1.0}, prefab 1 waits until prefab 0 has
        // spawned.
        if (currentObj < particleList.Length)
        {
            if(timer >= particleSpawnTime[currentObj])
            {
                particleInternalList[currentObj] = Instantiate<GameObject>(particleList[currentObj], customPositions[currentObj].position, customPositions[currentObj].rotation);
                //Destroy the particle after spawn.
                Destroy(particleInternalList[currentObj], particleDestroyTime[currentObj]);
                currentObj++;
            }
            yield return 0;
            StartCoroutine(ParticleCoroutine());
        }    
    }
}
