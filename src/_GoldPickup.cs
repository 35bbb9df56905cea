using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class _GoldPickup : MonoBehaviour {

    public AudioClip GoldSound;

    // The amount of gold that is added to Player wallet
    public int GoldValue = 1;         // used by the GoldPickup script.

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Player")
        {
            GetComponent<AudioSource>().PlayOneShot(GoldSound);

            // Check total gold player has
            int CurrentGold = PlayerPrefs.GetInt("Currency");

            // Adding gold
            PlayerPrefs.SetInt("Currency", (CurrentGold + GoldValue));

            GetComponent<Renderer>().enabled = false;

            Destroy(gameObject, GoldSound.length);
        }



    }
}
