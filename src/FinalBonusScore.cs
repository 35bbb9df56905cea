using UnityEngine;

public class FinalBonusScore : StateMachineBehaviour
{
    [SerializeField]
    ResultScreenController resultScreen;

    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!resultScreen)
        {
            resultScreen = GameObject.FindObjectOfType(typeof(ResultScreenController)) as ResultScreenController;
        }
    }


    // OnStateExit is called before OnStateExit is called on any state inside this state machine
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!resultScreen)
        {
            return;
        }
        resultScreen.StartFinalScoreAnimation();
    }
}
