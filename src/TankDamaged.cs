/*
 * Tracks a tank's hit points, flashes its body, cannon and barrel red when hit, and reports health
 * at or below zero to TankStateController, which then calls TankDisabled. Start caches three
 * renderers by walking a fixed child path under AttackController.head, so that hierarchy must
 * exist. Each hit stops any running flash before starting a new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TankDamaged : MonoBehaviour
{
    [Header("Damage System Settings.")]
    //Check the HitPoints of the tank
    [Tooltip("HP of the tank")]
    [SerializeField]
    private float health;

    [Tooltip("Damage dealt per shot")]
    [SerializeField]
    private int damageDealt;

    Coroutine flashCorountine;

    //Tank rendering
    private MeshRenderer tankRenderer;
    private MeshRenderer cannonRenderer;
    private MeshRenderer barrelRenderer;
    private Color OriginalColour;
    
    private void Start()
    {
        tankRenderer = GetComponentInChildren<MeshRenderer>();
        cannonRenderer = GetComponent<AttackController>().head.GetComponent<Transform>().GetChild(0).GetComponent<MeshRenderer>();
        barrelRenderer = GetComponent<AttackController>().head.GetComponent<Transform>().GetChild(0).GetChild(0).GetChild(0).GetComponent<MeshRenderer>();
        if (tankRenderer)
        {
            OriginalColour = tankRenderer.material.color;
        }
    }

    public void ApplyDamage(int damage)
    {
        Debug.Log("Taking damage");

        // Incoming damage is multiplied by damageDealt. For example, damage 2 with damageDealt 10
        // removes 20 health.
        int damageApplied = damage * damageDealt;

        // Health is reduced only while it is still positive, so once it reaches zero or below,
        // further hits leave it unchanged.
        if (0 < health)
        {
            health -= damageApplied;
        }

        // Stopping the previous flash first keeps two coroutines from both changing the colours.
        if (null != flashCorountine)
        {
            StopCoroutine(flashCorountine);
        }

        // At zero or below no new flash starts. The state controller receives the health and
        // switches to death on its next update.
        if (0 >= health)
        {
            GetComponent<TankStateController>().CheckHealth(health);
        }
        else
        {                
            flashCorountine = StartCoroutine(FlashDamage());
        }
            
    }

    /// <summary>
    /// Sets all three renderers red for half a second, then gives all of them the body's original
    /// colour. Nothing happens if no body renderer was found.
    /// </summary>
    IEnumerator FlashDamage()
    {
        if (tankRenderer)
        {
            tankRenderer.material.color = Color.red;
            cannonRenderer.material.color = Color.red;
            barrelRenderer.material.color = Color.red;
            yield return new WaitForSeconds(0.5f);
            tankRenderer.material.color = OriginalColour;
            cannonRenderer.material.color = OriginalColour;
            barrelRenderer.material.color = OriginalColour;
        }     
    }
   
    /// <summary>
    /// Turns the renderers black and destroys the whole tank 0.3 seconds later.
    /// </summary>
    public void TankDisabled()
    {
        tankRenderer.material.color = Color.black;
        cannonRenderer.material.color = Color.black;
        barrelRenderer.material.color = Color.black;
        Destroy(gameObject, 0.3f);
    }

    public float GetHealth()
    {
        return health;
    }
}
