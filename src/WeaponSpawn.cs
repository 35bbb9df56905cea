/*
 * Keeps one gun instance at this transform. While the instance exists the timer is held at
 * spawnTime; once it is gone the timer counts down and spawns a fresh copy at zero.
 */
using UnityEngine;

public class WeaponSpawn : MonoBehaviour 
{
	public GameObject gunPrefab;
	public GameObject gunInstance;
	public float spawnTime = 30;
	
	private float timeLeft;
	
	// Use this for initialization
	void Start () 
	{
		timeLeft = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(timeLeft > spawnTime || gunInstance)
		{
			timeLeft = spawnTime;
		}
		else if(timeLeft <= 0)
		{
			timeLeft = 0;
			Spawn();
		}
		
		if(!gunInstance)
			timeLeft -= Time.deltaTime;
	}
	
	void Spawn()
	{
		gunInstance = Instantiate(gunPrefab, transform.position, transform.rotation);
		timeLeft = spawnTime;
	}
}
