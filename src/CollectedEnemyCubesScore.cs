/*
 * An Animator state behaviour that starts the result screen's level-finish bonus animation when
 * its state exits. It looks up the ResultScreenController on state entry if none is assigned.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class CollectedEnemyCubesScore : StateMachineBehaviour
{
	[SerializeField]
	private ResultScreenController resultScreen;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (!resultScreen) { resultScreen = (ResultScreenController)FindObjectOfType(typeof(ResultScreenController)); }
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (!resultScreen) { return; }
		resultScreen.StartLevelFinishBonusAnimation();
	}
}
