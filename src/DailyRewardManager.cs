/*
 * The daily-reward (gift box) popup: PlayAnimation closes it a while after the box opens.
 */
using UnityEngine;

public class DailyRewardManager : MonoBehaviour
{
	public void ClosePopUp()
	{
		gameObject.SetActive(false);
	}
}
