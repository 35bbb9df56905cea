using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingObjectDamaged : MonoBehaviour {

    [Header("Damage System Settings.")]
    [Tooltip("Health points of the helicopter")]
    [SerializeField]
    private float health;

    [Tooltip("Value for damaging the vehicle, this value is multiplied for the original weapon value per shot")]
    [SerializeField]
    private int damageValue; //Constant for multiplying the damage before applying to the health points

    [Header("Vehicle meshes")]
    [Tooltip("Mesh renderer from each of the parts from the model")]
    [SerializeField]
    private List<MeshRenderer> vehicleRenderers;

    [Tooltip("Skin mesh renderer from each of the parts from the model")]
    [SerializeField]
    private List<SkinnedMeshRenderer> vehicleSkinRenderers;

    private Coroutine flashCorountine; //Reference for the courotine
    private Color originalColour; //Get the original material colour for going back to normal

    private void Start() {
        //Get the original colour from the diferent parts of the gameobject
        if (vehicleRenderers.Count > 0) {
            originalColour = vehicleRenderers[0].material.color;
        }
        else if (vehicleSkinRenderers.Count > 0){
            originalColour = vehicleSkinRenderers[0].material.color;
        }
    }

    public void ApplyDamage(int damage) {
        Debug.Log("Taking damage");
        int damageApplied = damage * damageValue; //Multiply the actual damage to the vehicle before applying to the health points

        if (health > 0) {
            health -= damageApplied;
        }

        //Stop the courotine in the case of flashing
        if (flashCorountine != null) {
            StopCoroutine(flashCorountine);
        }

        //Verify if the helicopter it's dead or not  
        if (health <= 0) {
            Debug.Log("Is dead");
            gameObject.SendMessage("DestroyVehicle");
        }
        else {
            flashCorountine = StartCoroutine(FlashDamage());
        }
    }

    /// <summary>
    /// Shows the flashing while applying damage to the vehicle
    /// </summary>
    /// <returns></returns>
    IEnumerator FlashDamage() {

        if (vehicleRenderers.Count > 0) {
            foreach (MeshRenderer body in vehicleRenderers) {
                body.material.color = Color.red;
            }
            yield return new WaitForSeconds(.5f);
            foreach (MeshRenderer body in vehicleRenderers) {
                body.material.color = originalColour;
            }
        }


        if (vehicleSkinRenderers.Count > 0) {
            foreach (SkinnedMeshRenderer body in vehicleSkinRenderers) {
                Material[] materials = body.materials;
                foreach (Material mat in materials) {
                    mat.color = Color.red;
                }
            }
            yield return new WaitForSeconds(.5f);
            foreach (SkinnedMeshRenderer body in vehicleSkinRenderers) {
                Material[] materials = body.materials;
                foreach (Material mat in materials) {
                    mat.color = originalColour;
                }
            }
        }
    }

    /// <summary>
    /// Returns one of the material colours from the gameobject for generating the other colours (blocks)
    /// </summary>
    /// <returns></returns>
    public Material GetVehicleMaterial() {

        if (vehicleRenderers.Count > 0) {
            return vehicleRenderers[0].material;
        }
        else if (vehicleSkinRenderers.Count > 0) {
            return vehicleSkinRenderers[0].materials[1];
        }
        return null;
    }
}
