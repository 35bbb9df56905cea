using System.Collections.Generic;
using UnityEngine;

public class BulletPooling : MonoBehaviour
{
    [Header("Bullet")]
    [SerializeField]
    private GameObject helicopterBullet;

    [SerializeField]
    private int bulletPoolNumber;

    [Header("Bomb")]
    [SerializeField]
    private GameObject helicopterBomb;

    [SerializeField]
    private int bombPoolNumber;

    [Header("Explosion particle")]
    [SerializeField]
    private GameObject explosionPrefab;

    [SerializeField]
    private int explosionPoolNumber;

    private List<GameObject> bulletList, bombList, explosionList;

    // Use this for initialization
    private void Start()
    {
        //Instantiate the bullet array and then instantiate the prefabs to add them to it's list,
        //so we can get them when they are not active (not being used)
        bulletList = new List<GameObject>();

        for (var i = 0; i < bulletPoolNumber; i++)
        {
            bulletList.Add(Instantiate(helicopterBullet));
        }

        //Instantiate the bomb array and then instantiate the prefabs to add them to it's list,
        //so we can get them when they are not active (not being used)
        bombList = new List<GameObject>();

        for (var i = 0; i < bombPoolNumber; i++)
        {
            bombList.Add(Instantiate(helicopterBomb));
        }

        //Instantiate the Explosion array and then instantiate the prefabs to add them to it's list,
        //so we can get them when they are not active (not being used)
        explosionList = new List<GameObject>();

        for (var i = 0; i < explosionPoolNumber; i++)
        {
            explosionList.Add(Instantiate(explosionPrefab));
        }
    }

    //This function gets a bullet who's not active (not being used right now)
    public GameObject GetBullet()
    {
        //If it's not active (not being used right now), then returns it
        for (var i = 0; i < bulletPoolNumber; i++)
        {
            if (!bulletList[i].activeInHierarchy)
            {
                return bulletList[i];
            }
        }

        return null;
    }

    //This function gets a bomb who's not active (not being used right now)
    public GameObject GetBomb()
    {
        //If it's not active (not being used right now), then returns it
        for (var i = 0; i < bombPoolNumber; i++)
        {
            if (!bombList[i].activeInHierarchy)
            {
                return bombList[i];
            }
        }

        return null;
    }

    //This function gets an explosion who's not active (not being used right now)
    public GameObject GetExplosion()
    {
        //If it's not active (not being used right now), then returns it
        for (var i = 0; i < explosionPoolNumber; i++)
        {
            if (!explosionList[i].activeInHierarchy)
            {
                return explosionList[i];
            }
        }

        return null;
    }
}
