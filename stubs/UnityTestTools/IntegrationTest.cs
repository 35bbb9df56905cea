// Stand-in for Unity Test Tools' IntegrationTest: records each pass or fail and logs it (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;
using UnityTest;

public static class IntegrationTest
{
	public class Result
	{
		public string name;
		public TestResultState state;
		public string message;
	}

	public static readonly List<Result> results = new List<Result>();

	public static void Pass()
	{
		Record(null, TestResultState.Success, null);
	}

	public static void Pass(GameObject go)
	{
		Record(go, TestResultState.Success, null);
	}

	public static void Fail()
	{
		Record(null, TestResultState.Failure, null);
	}

	public static void Fail(string reason)
	{
		Record(null, TestResultState.Failure, reason);
	}

	public static void Fail(GameObject go, string reason)
	{
		Record(go, TestResultState.Failure, reason);
	}

	private static void Record(GameObject go, TestResultState state, string message)
	{
		var result = new Result { name = go == null ? null : go.name, state = state, message = message };
		// Results only go to this list and the log, whereas Unity Test Tools also ends the running
		// test.
		results.Add(result);
		Debug.Log(string.Format("IntegrationTest {0}: {1} {2}", result.name, state, message));
	}
}
