/*
 * Grants ammo from the free-ammo button. It finds the player's weapon holder and, when ads are on
 * and ammo was not purchased, requests an ad and reports analytics and A/B counters; otherwise it
 * removes the watch-video label. It then sets the ammo of the active weapon. The ammo is set in
 * the same call, straight after the ad request.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class EarnAmmoScript : MonoBehaviour {

    private LaunchController launchController;
    public GameObject m_WeaponList;

    [SerializeField]
    GameObject watchVideoText;
    [SerializeField]
    Text earnAmmoText;
    private UIManager UI;
    public Weapon m_WeaponToReward;

    private void Start() {
        UI = Locator.Get<UIManager>();
    }

    public void RewardAmmo()
    {
        //Find PlayerWeapon
        PlayerWeapons PlayerWeapon = Locator.Get<PlayerWeapons>();
        if (null == PlayerWeapon)
        {
            // Falls back to a scene search when the weapons are not registered with Locator. If
            // neither finds them, the next line throws.
            PlayerWeapon = FindObjectOfType<PlayerWeapons>();
        }
        m_WeaponList = PlayerWeapon.gameObject;

        if (!launchController)
        {
            launchController = Locator.Get<LaunchController>();
        }

        //We add the numbers one alone and all together with Ad4FreeAmmo
        if (launchController.IAPAmmo == false && !launchController.NoAds
            )
        {
            //Analytics
            AnalyticsManager.Instance.IncrementAmmoWatches();
            // This is sent under the same two flags that gate the ad below, so the analytics count
            // only attempts where an ad was requested.
            AnalyticsManager.Instance.SendOffAmmoVideos();
        }

        //Reward the ammo button
        if (!launchController.NoAds && launchController.IAPAmmo == false)
        {
            AdCentral.ShowAd("Ad5Death");
            if (ABTest_AdCounter.instance != null) {
                ABTest_AdCounter.instance.IncreaseAdCounter();
                ABTest_AdCounter.instance.AdShownEvent("", SceneManager.GetActiveScene().name, "Free ammo button");
            }
            if(ABTest_Level1Measurements.instance != null) {
                ABTest_Level1Measurements.instance.Level1AdsCount("Free ammo button");
            }
        }
        else
        {
            // With ads off or ammo purchased, the watch-video label is destroyed.
            Destroy(watchVideoText);
        }

        // The counter goes up on every reward, whether or not an ad was requested.
        UI.AdsCount++;
 
        //Give ammo to player
        for (int i = 0; i < m_WeaponList.transform.childCount; i++)
        {
            // The last active child wins. If no child is active, the reward goes to whatever
            // weapon the field already held.
            if (m_WeaponList.transform.GetChild(i).gameObject.activeSelf == true)
            {
                m_WeaponToReward = m_WeaponList.transform.GetChild(i).GetComponent<Weapon>();
            }
        }
        //Gives the current weapon with giving the current index to the list at player weapon
        if (m_WeaponToReward.bulletsPerClip == 1)
        {
            // Weapons that hold one round per clip always get a flat 4.
            m_WeaponToReward.ammo = 4;
        }
        else
        {
            // The reward is one clip plus the clip count times one percent of a clip, truncated.
            // For example, a clip of 30 and a count of 200 give 30 + 200 × 0.3 = 90.
            if(BalanceCentral.instance != null)
                m_WeaponToReward.ammo = (int)(m_WeaponToReward.bulletsPerClip + BalanceCentral.instance.GetNumberOfClips() * (m_WeaponToReward.bulletsPerClip / 100f));
            else
                m_WeaponToReward.ammo = m_WeaponToReward.bulletsPerClip;
        }
    }
}
