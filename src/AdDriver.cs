/*
 * Gives public methods that pass a placement name on to AdCentral.ShowAd or open the Heyzap
 * mediation test suite.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;
public class AdDriver : MonoBehaviour {

	public void ShowAd(string placementName)
    {
        Debug.Log("Request to show ad " + placementName);
        AdCentral.ShowAd(placementName);
    }

    public void ShowMediationSetup()
    {
        HeyzapAds.ShowMediationTestSuite();
    }
}
