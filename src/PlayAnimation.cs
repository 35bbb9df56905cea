/*
 * Helpers that switch Animator "GiftOpen" and "Open" flags. EnableBox also starts a coroutine that
 * waits timeToClose seconds and then calls ClosePopUp on the DailyRewardManager on this same
 * GameObject.
 */
using System.Collections;
using UnityEngine;

public class PlayAnimation : MonoBehaviour {

	[SerializeField]
	private float timeToClose;
	DailyRewardManager dailyRewardManager;

	void Start()
	{
		dailyRewardManager = GetComponent<DailyRewardManager>();
	}

	public void EnableAnimation(Animator anim)
	{
		anim.SetBool("GiftOpen", true);
		Debug.Log("PlayAnimation.EnableAnimation");
	}

	public void DisableAnimation(Animator anim)
	{
		anim.SetBool("GiftOpen", false);
		Debug.Log("PlayAnimation.DisableAnimation");
	}

	public void EnableBox(Animator anim)
	{
		anim.SetBool("Open", true);
		StartCoroutine("ClosePanel");
		Debug.Log("PlayAnimation.EnableBox");
	}

	public void DisableBox(Animator anim)
	{
		anim.SetBool("Open", false);
		Debug.Log("PlayAnimation.DisableBox");
	}
	
	IEnumerator ClosePanel()
	{
		yield return new WaitForSeconds(timeToClose);
		dailyRewardManager.ClosePopUp();
	}
}
