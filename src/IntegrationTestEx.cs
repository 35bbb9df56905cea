/*
 * Reports one integration test outcome: on success it logs the expected and received values and
 * passes, otherwise it fails with that message.
 */
using UnityEngine;
using UnityEngine.Assertions;

/// <summary>
/// Provide the simple integration test setup and conditions.
/// </summary>
public static class IntegrationTestEx  
{
    public static void ReportIfPasses(object expected, object actual, bool passed) {
            string msg = string.Format("Expected: {0}\nReceived: {1}\n", expected, actual);

            if(passed) {
                Debug.Log(msg);
                IntegrationTest.Pass();
            } else {
                IntegrationTest.Fail(msg);
            }
    }

    public static void PassIfEqual(object expected, object actual)
    {
        // The expected value's Equals decides the result, so a null expected value throws.
        ReportIfPasses(expected, actual, expected.Equals(actual));
    }
}
