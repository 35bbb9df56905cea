using UnityEngine;

public struct BlockCurrency
{
    public static readonly int Max = 9999;

    public static readonly string Data = "CubesPickup"; //Data tied to the currency in the PlayerPrefs

    public static int Balance
    {
        //Gets and adds to the PlayerPrefs
        get
        {
            return PlayerPrefs.GetInt(Data);
        }

        set
        {
            PlayerPrefs.SetInt(Data, value);
        }
    }

    public static void Add(int amount)
    {
        int currentBalance = PlayerPrefs.GetInt(Data);

        currentBalance = Mathf.Min(Max, currentBalance + amount);
        PlayerPrefs.SetInt(Data, currentBalance);
    }

    public static void Remove(int amount)
    {
        int currentBalance = PlayerPrefs.GetInt(Data);

        currentBalance = Mathf.Max(0, currentBalance - amount);
        PlayerPrefs.SetInt(Data, currentBalance);
    }

    public static void Delete()
    {
        if (PlayerPrefs.HasKey(Data))
        {
            PlayerPrefs.DeleteKey(Data);
        }
    }
}

public class CubePickup : MonoBehaviour
{
    /// <summary>
    /// this script handles: activating a cube, starting the animation, moving the cube towards the player, if the player is close enough, collecting the cube
    /// </summary>
    
    [HideInInspector]
    public CubePickupManager manager;
    float curTimer;
    float lifetime = 5f;

    float grabDistance = 2.5f;
    float pickUpDistance = 1f;
    float flySpeed = 40f;
    float forwardSpeed = 4f;

    public int m_UpForce = 100;
    public int m_OutwardForce = 1000;

    void GetDependencies()
    {
        if (!material)
        {
            material = GetComponent<MeshRenderer>().material;
        }

        if (!rigidbody)
        {
            rigidbody = GetComponent<Rigidbody>();
        }

        if (!box)
        {
            box = GetComponent<BoxCollider>();
        }

        if (!player)
        {
            player = Locator.Get<FPSPlayer>();
        }
    }

    //placeholder visuals
    BoxCollider box;
    Material material;

    //physics
    new Rigidbody rigidbody;


    //movements
    Transform PlayerTransform;


    //the player
    FPSPlayer player;

    public Vector3 playerPositionOffset
    {
        get { return player.transform.position + Vector3.up * 0.5f; }
    }

    public Vector3 position
    {
        get { return transform.position; }
    }

    //when the cube is activated
    public void ActivateCube(Vector3 position, Color color)
    {
        GetDependencies();

        //set color
        material.color = color;

        //randomise start direction
        int randomY = UnityEngine.Random.Range(-1, 2);
        int randomZ = UnityEngine.Random.Range(-1, 2);
        float randomScalar = UnityEngine.Random.Range(0.1f, 1f);
        float randomYScalar = UnityEngine.Random.Range(0.25f, 2.5f);
        transform.position = position + new Vector3(randomY * randomScalar, randomYScalar, randomZ * randomScalar);

        //set lifetime
        lifetime = UnityEngine.Random.Range(5, 10);
        curTimer = Time.time + lifetime;

        //activate game object
        gameObject.SetActive(true);

        //apply add force
        rigidbody.velocity = Vector3.zero;
        float xForce = UnityEngine.Random.Range(-m_OutwardForce, m_OutwardForce);
        float zForce = UnityEngine.Random.Range(-m_OutwardForce, m_OutwardForce);
        float yForce = UnityEngine.Random.Range(m_UpForce, m_UpForce + 100);
        rigidbody.AddForce(new Vector3(xForce, yForce, zForce));

        //forward velocity
        rigidbody.velocity += player.transform.forward * forwardSpeed;
    }


    //make the cube animate
    void Update()
    {
        //when lifetime has surpassed
        if (Time.time >= curTimer)
        {
            gameObject.SetActive(false);
        }

        //update cube if player is close
        if (!player) return;

        //update cube
        Vector3 positionToPlayer = player.transform.position - position;
        float distanceFromPlayer = Vector3.SqrMagnitude(positionToPlayer);

        Debug.DrawLine(position, position + positionToPlayer.normalized * grabDistance, Color.yellow);

        //fly towards the player
        if (distanceFromPlayer < grabDistance * grabDistance)
        {
            rigidbody.velocity = (playerPositionOffset - transform.position).normalized * flySpeed;
        }

        //pick up from the player
        positionToPlayer = playerPositionOffset - position;
        distanceFromPlayer = Vector3.SqrMagnitude(positionToPlayer);

        Debug.DrawLine(position, position + positionToPlayer.normalized * pickUpDistance, Color.green);
        if (distanceFromPlayer < pickUpDistance * pickUpDistance)
        {            
            OnCollect();
        }
    }



    //collecting the cube

    public void OnCollect()
    {
        gameObject.SetActive(false);
        BlockCurrency.Add(1);
        manager.PlaySound();

        if (manager.PointSystem)
        {
            manager.PointSystem.SetEnemyBlockPoints();
        }
    }


}
