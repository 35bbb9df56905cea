/*
 * Turns a defeated enemy into a burst of colored pickup cubes, drawing them from a pool built from
 * poolTransform's children and growing it when too few are free. Awake registers the manager with
 * Locator and gives every pooled cube this manager as its owner. SpawnBlocks then plays the
 * explosion and activates CubesPerEnemy cubes, each tinted by GetColorFromTexture.
 */
using UnityEngine;
using System.Collections.Generic;

public class CubePickupManager : MonoBehaviour
{
    private FPSPlayer player;
    private PointSystemManager pointSystem;
    private static int CubesPerEnemy = 10;

    public Transform poolTransform;
    public GameObject CubePrefab;
    public AudioClip pickupSound;
    public AudioClip explosionSound;
    AudioSource audioSource;

    bool activeCubes = false;

    public List<CubePickup> pool = new List<CubePickup>();
    public bool pause = true;
    public PointSystemManager PointSystem { get { return pointSystem; } }

    void Awake()
    {
        Locator.Add(this, true);
        audioSource = GetComponent<AudioSource>();
        InitializePool();
        SetPoolItems();
    }

    // Use this for initialization
    void Start()
    {
        player = Locator.Get<FPSPlayer>();
        pointSystem = Locator.Get<PointSystemManager>();
    }

    // Update is called once per frame
    void Update()
    {
        activeCubes = false;
        foreach (var cube in pool)
        {
            if (cube.gameObject.activeSelf)
            {
                activeCubes = true;
            }
        }
    }

    public void SpawnBlocks(Vector3 position, Material material)
    {
        if (!player) player = Locator.Get<FPSPlayer>();
        audioSource.PlayOneShot(explosionSound);

        int blocksSpawned = 0;

        // The main texture must be a Texture2D; width and height split it into a 64 by 32 grid of
        // cells, e.g. a 512x256 texture gives 8x8-pixel cells.
        Texture2D texture = (Texture2D)(material.mainTexture);
        int width = texture.width / 64;
        int height = texture.height / 32;
        // Inactive pooled cubes are reused first; any shortfall is made up by instantiating new
        // cubes, which join the pool for later reuse.
        for (int i = 0; i < pool.Count && blocksSpawned < CubesPerEnemy; i++)
        {
            if (!pool[i].gameObject.activeSelf)
            {
                pool[i].ActivateCube(position, GetColorFromTexture(texture, width, height));
                blocksSpawned++;
            }
        }

        if (blocksSpawned < CubesPerEnemy)
        {
            for (; blocksSpawned < CubesPerEnemy; blocksSpawned++)
            {
                GameObject newCube = Instantiate(CubePrefab);

                if (!newCube) continue;

                newCube.transform.SetParent(poolTransform);

                CubePickup pickup = newCube.GetComponent<CubePickup>();
                if (pickup) pool.Add(pickup);
                pickup.manager = this;
                pickup.ActivateCube(position, GetColorFromTexture(texture, width, height));
            }
        }
    }

    public Color GetColorFromTexture(Texture2D texture, int width, int height)
    {
        if (!texture) return Color.white;
        // Random.Range with ints excludes the maximum, so end is 0, 1 or 2, and 2 is remapped to
        // 3.
        int end = Random.Range(0, 3);
        if (end == 2) end = 3;

        int start = 0;
        int row = 0;

        switch (end)
        {
            case 0:
                start = 1;
                row = 3;
                break;
            case 1:
                row = 4;
                break;
            case 3:
                row = 6;
                break;
        }
        // blockType lies in 1..2 when end is 0, in 0..3 when end is 1 and in 0..5 when end is 3.
        int blockType = Random.Range(start, row);

        // U and V pick a random cell inside an 8x8 block; e.g. blockType 2, end 1 and offsets 3
        // and 5 give U 19 and V 13, which with 8-pixel cells samples pixel (152, 104).
        int U = blockType * 8 + Random.Range(0, 8);
        int V = end * 8 + Random.Range(0, 8);

        return texture.GetPixel(U * width, V * height);
    }

    public void PlaySound()
    {
        audioSource.PlayOneShot(pickupSound);
    }

    public void InitializePool()
    {
        for (int i = 0; i < poolTransform.childCount; i++)
        {
            pool.Add(poolTransform.GetChild(i).GetComponent<CubePickup>());
        }
    }

    public void SetPoolItems()
    {
        for (int i = 0; i < pool.Count; i++)
        {
            pool[i].manager = this;
        }
    }
}
