using System.Collections;
using UnityEngine;

public class HelicopterDamage : MonoBehaviour
{
    [Header("Damage System Settings.")]
    //HP of the tank.
    [Tooltip("HP of the tank")]
    [SerializeField]
    private float health;

    [SerializeField]
    private CubePickupManager cubePickUpManager;

    //The material used by the helicopter
    [SerializeField]
    private SkinnedMeshRenderer helicopterSkinnedRenderer;

    [SerializeField]
    private SkinnedMeshRenderer turretSkinnedRenderer;

    //Generic object that controlls flash sequence.
    private Coroutine flashCorountine;

    //Color of the material.
    private Color[] helicopterOriginalColors;

    //Color of the material.
    private Color turretOriginalColor;

    //Materials array to get some properties from the helicopter
    private Material[] helicopterMaterials;

    private void Start()
    {
        if (!helicopterSkinnedRenderer)
        {
            helicopterSkinnedRenderer = GameObject.Find("Helicopter_obj").GetComponent<SkinnedMeshRenderer>();
        }

        if (!turretSkinnedRenderer)
        {
            turretSkinnedRenderer = GameObject.Find("Turret_gun").GetComponent<SkinnedMeshRenderer>();
        }
    }

    #region Methods

    //This function creates the explosion and then destroys the tank
    private void BlockyExplosion()
    {
        SetMaterialOriginalColor();
        for (var i = 0; i < helicopterSkinnedRenderer.materials.Length; i++)
        {
            cubePickUpManager.SpawnBlocks(transform.position, helicopterSkinnedRenderer.materials[i]);
        }

        Destroy(gameObject);
    }

    //This function sets the material color of the tank back to white
    private void SetMaterialOriginalColor()
    {
        turretSkinnedRenderer.material.color = Color.white;

        for (var i = 0; i < helicopterSkinnedRenderer.materials.Length; i++)
        {
            helicopterSkinnedRenderer.materials[i].color = Color.white;
        }
    }

    //This function sets the material color of the tank to red
    private void SetMaterialDamageColor()
    {
        turretSkinnedRenderer.material.color = Color.red;
        for (var i = 0; i < helicopterSkinnedRenderer.materials.Length; i++)
        {
            helicopterSkinnedRenderer.materials[i].color = Color.red;
        }
    }

    //This method gets called every time bullet or helicopter missiles (or whatever weapon) damage the tank. We check the apply the appropriate visual changes, so the
    //player will see what changed on the tank :D
    public void ApplyDamage(int damage)
    {
        //Damages the tank
        if (health > 0)
        {
            health -= damage;
        }

        //We clear the flashing corountine.
        if (flashCorountine != null)
        {
            StopCoroutine(flashCorountine);
        }

        //We checks the current HP.
        if (health <= 0)
        {
            //Tank was destroyed
            BlockyExplosion();
        }
        else
        {
            //Tank is still up! We giva visual feed back.
            flashCorountine = StartCoroutine(FlashDamage());
        }
    }

    //The coroutine of the seconds damage effect
    private IEnumerator FlashDamage()
    {
        //We checks if the object has a good reference to the renderer.
        if (helicopterSkinnedRenderer)
        {
            //Red color for the feedback
            SetMaterialDamageColor();

            yield return new WaitForSeconds(.5f);

            //We return to the original colors
            SetMaterialOriginalColor();
        }
    }

    #endregion Methods

    #region SetUp

    public void SetUpHelicopterDamage()
    {
        cubePickUpManager = GameObject.Find("CubePickupManager").GetComponent<CubePickupManager>();

        helicopterMaterials = helicopterSkinnedRenderer.sharedMaterials;
        helicopterOriginalColors = new Color[helicopterMaterials.Length];
        for (var i = 0; i < helicopterMaterials.Length; i++)
        {
            helicopterOriginalColors[i] = helicopterMaterials[i].color;
        }

        turretOriginalColor = turretSkinnedRenderer.sharedMaterial.color;

        health = 1000;
    }

    #endregion SetUp
}
