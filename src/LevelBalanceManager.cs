using UnityEngine;

public class LevelBalanceManager : MonoBehaviour
{
    //Public Objects in Specific Scenes

    //Ammo Pickups
    private GameObject ammoPickupsParent;
    [SerializeField]
    private AmmoPickupC17[] ammoPickupsC17;

    //Enemies
    private GameObject enemiesParent;
    [SerializeField]
    private EnemyWeapon[] enemiesWeapon;
    [SerializeField]
    private Stats[] enemiesStats;

    //HealthPickups
    private GameObject healthPacksParent;
    [SerializeField]
    private HealthPickup[] healthPickups;

    //Player
    private GameObject FPSPlayer;
    [SerializeField]
    private FPSRigidBodyWalker ridigBodyWalker;
     
     
     
    // Use this for initialization
    void Start()
    {
        //Changing the attributes will only occur if the Dynamic Balance Central is present
        if (BalanceCentral.instance != null)
        {
            ChangeBalance_AmmoPickups();
            ChangeBalance_EnemyDamage();
            ChangeBalance_EnemyHP();
            ChangeBalance_HealthPickups();
            ChangeBalance_PlayerSpeed();
        }
    }

    //AMMO PICKUPS
    //Current Pickup Amount => Ammo Drop Percentage
    //50               => Current + (50 * Percentage)
    private void ChangeBalance_AmmoPickups()
    {
        for(int i = 0; i < ammoPickupsC17.Length; i++)
        {
            ammoPickupsC17[i].ammoToAdd += (int)(BalanceCentral.instance.GetAmmoDrops() * (ammoPickupsC17[i].ammoToAdd/100f));
        }
    }

    //ENEMY DAMAGE
    //Current Damage Amount => Enemy Damage Percentage
    //50               => Current + (50 * Percentage)
    private void ChangeBalance_EnemyDamage()
    {
        for (int i = 0; i < enemiesWeapon.Length; i++)
        {
            enemiesWeapon[i].damage += (int)(BalanceCentral.instance.GetAIDamage() * (enemiesWeapon[i].damage/100f));
        }
    }

    //ENEMY HEALTH POINTS
    //Current HP Amount => Enemy HP Percentage
    //50               => Current + (50 * Percentage)
    private void ChangeBalance_EnemyHP()
    {
        for (int i = 0; i < enemiesStats.Length; i++)
        {
            enemiesStats[i].MaxHealth += (int)(BalanceCentral.instance.GetAIHealthPoints() * (enemiesStats[i].MaxHealth/100f));
        }
    }

    //HEALTH PICKUPS
    //Current HP Health To Add => Health Pack Percentage
    //50               => Current + (50 * Percentage)
    private void ChangeBalance_HealthPickups()
    {
        for (int i = 0; i < healthPickups.Length; i++)
        {
            healthPickups[i].healthToAdd += (int)(BalanceCentral.instance.GetHealthPacks() * (healthPickups[i].healthToAdd/100f));
        }
    }

    //PLAYER SPEED
    //Current Player Speed => Player Speed Percentage
    //50               => Current + (50 * Percentage)
    //walk-speed and sprint-speed
    private void ChangeBalance_PlayerSpeed()
    {
        ridigBodyWalker.walkSpeed += BalanceCentral.instance.GetPlayerSpeed() * (ridigBodyWalker.walkSpeed/100f);
        ridigBodyWalker.sprintSpeed += BalanceCentral.instance.GetPlayerSpeed() * (ridigBodyWalker.sprintSpeed/100f);
    }

    //Will be used by the scene balancer to feed the level's balance manager the necessary objects
    public void FindParents()
    {
        //AmmoPickups
        ammoPickupsParent = GameObject.Find("Ammo Pickups");
        ammoPickupsC17 = ammoPickupsParent.GetComponentsInChildren<AmmoPickupC17>();

        //Enemies
        enemiesParent = GameObject.Find("Enemies");
        enemiesWeapon = enemiesParent.GetComponentsInChildren<EnemyWeapon>();
        enemiesStats = enemiesParent.GetComponentsInChildren<Stats>();

        //healthPack
        healthPacksParent = GameObject.Find("Health Pickups");
        healthPickups = healthPacksParent.GetComponentsInChildren<HealthPickup>();

        //Player
        FPSPlayer = GameObject.Find("FPS Player");
        ridigBodyWalker = FPSPlayer.GetComponentInChildren<FPSRigidBodyWalker>();
    }
}
