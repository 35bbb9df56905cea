// Stand-in for Unity Test Tools' UnityTest.TestResultState (written from the game's calls).
namespace UnityTest
{
	public enum TestResultState
	{
		Inconclusive,
		Success,
		Failure
	}
}
