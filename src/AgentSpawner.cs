/*
 * Spawns copies of agentPrefab with a random yaw at randomly chosen child transforms of this
 * object, and parents each new agent to the spawner. A coroutine polls once a second and spawns
 * only after more than spawnInterval seconds have passed since the last spawn. With the default of
 * 5, spawns come about every 6 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class AgentSpawner : MonoBehaviour
{

    public GameObject agentPrefab;
    public float spawnInterval = 5;
    public float destroyDelay = 10;

    private List<Transform> spawnPoints = new List<Transform>();
    private float timeAtLastSpawn;

    /// <summary>
    /// Points are collected only here, so agents later parented under this object never become
    /// spawn points, and with no children the coroutine never starts.
    /// </summary>
    private void Start()
    {
        // Get the children transform list.
        foreach(Transform trans in transform)
            spawnPoints.Add(trans);

        // Set the time.
        timeAtLastSpawn = Time.time;

        // Don't start unless we've got some spawn points.
        if (spawnPoints.Count > 0)
            StartCoroutine("SpawnNewAgents");
    }

    IEnumerator SpawnNewAgents ()
    {
        while (true)
        {
            // Check if the interval has passed between spawns.
            if (Time.time - timeAtLastSpawn > spawnInterval)
            {
                // Get a spawn position out of the list at random.
                Transform sPoint = spawnPoints[Random.Range(0, spawnPoints.Count)];
                // A destroyed point tests false, so that poll is skipped without resetting the
                // timer and the next poll picks again.
                if (sPoint)
                {
                    // Set-up a rotation around the Y axis.
                    Quaternion orientation = Quaternion.AngleAxis(Random.Range(0, 360f), Vector3.up);

                    // Instantiate out new agent and set the parent.
                    GameObject newAgent = Instantiate(agentPrefab, sPoint.position, orientation);
                    newAgent.transform.parent = transform;

                    // Set the time of the last instantiated agent.
                    timeAtLastSpawn = Time.time;
                }
            }

            // Add a little delay between to prevent coroutine from spinning out of control.
            yield return new WaitForSeconds(1.0f);
        }
    }
}
