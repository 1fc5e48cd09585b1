/*
 * Looks up the active test "DIFFICULTY001" in ABTestSettings.activeTests and, if found, hands its
 * variant to DifficultyTestProcessor.
 */
using UnityEngine;

public class CustomABTestController : MonoBehaviour
{
    public static void ApplyActiveCustomTests()
    {
        ABTest difficultyTest = new ABTest();
        if (ABTestSettings.listContainsActiveABTestWithID(ABTestSettings.activeTests, "DIFFICULTY001", out difficultyTest, false))
        {
            DifficultyTestProcessor.processDifficultyTest(difficultyTest.variant);
        }
    }
}
