/*
 * Plays helicopter audio through two sources: the engine clip on the AudioSource found on this
 * GameObject, and every effect clip on a separately assigned fxAudioSource. Each method silently
 * does nothing when its clip is unassigned.
 */
using UnityEngine;

public class HelicopterSoundManager : MonoBehaviour
{
    AudioSource audioSource;
    [SerializeField]
    AudioSource fxAudioSource;
    [SerializeField]
    private AudioClip helicopterSound;
    [SerializeField]
    private AudioClip shootingSound;
    [SerializeField]
    private AudioClip droppingBombSound;
    [SerializeField]
    private AudioClip bulletExplosionSound;
    [SerializeField]
    private AudioClip helicopterExplosionSound;
    // Use this for initialization
    void Start()
    {
        // The engine source is looked up on this GameObject rather than assigned in the Inspector.
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayHelicopterSound()
    {
        if(helicopterSound != null)
        {
            audioSource.clip = helicopterSound;
            audioSource.Play();
        }
    }
    public void PlayShootingSound()
    {
        if (shootingSound != null)
        {
            // All effects share one source, so starting any effect replaces and cuts off whichever
            // effect clip is playing.
            fxAudioSource.clip = shootingSound;
            fxAudioSource.Play();
        }
    }
    public void PlayDroppingBombSound()
    {
        if (droppingBombSound != null)
        {
            fxAudioSource.clip = droppingBombSound;
            fxAudioSource.Play();
        }
    }
    public void PlaybulletExplosionSound()
    {
        if (bulletExplosionSound != null)
        {
            fxAudioSource.clip = bulletExplosionSound;
            fxAudioSource.Play();
        }
    }
    public void PlayHelicopterExplosionSound()
    {
        if (helicopterExplosionSound != null)
        {
            fxAudioSource.clip = helicopterExplosionSound;
            fxAudioSource.Play();
        }
    }
    public void StopFxSound()
    {
        // Stops only the effect source and leaves the engine source untouched.
        fxAudioSource.Stop();
    }
}
