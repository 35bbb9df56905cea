/*
 * Holds a copy of the PointSystemManager results for the UI. It registers itself with Locator in
 * Awake, and in Start copies the level, difficulty, cube and gold counts, high-score flag and five
 * point values into public fields. Without a PointSystemManager, those fields keep their initial
 * values.
 */
using UnityEngine;

public class UIPoitSystemController : MonoBehaviour
{
    private PointSystemManager pointSystem;
    public int cubesCollected;
    public int gold;
    public int level;
    public int dificulty;
    public int overAllScore;
    public bool highscoreFlag;
    /// <summary>
    /// The order is enemy blocks, level finish bonus, time bonus, difficulty bonus, total.
    /// </summary>
    public int[] Scores = { 1000, 100, 350, 500, 1250 };

    private void Awake()
    {
        Locator.Add(this);
    }

	private void Start()
	{
        pointSystem = Locator.Get<PointSystemManager>();
        GetScores();
    }

    public void GetScores()
    {
        // Can be called again later to refresh; it returns without changes when no
        // PointSystemManager was found.
        if (!pointSystem)
            return;

        level = pointSystem.currentLevel;
        dificulty = pointSystem.dificultyLevel;
        Scores[0] = pointSystem.CollectingEnemyBlocks;
        Scores[1] = pointSystem.LevelFinishBonus;
        Scores[2] = pointSystem.TimeCompletionBonus;
        Scores[3] = pointSystem.DifficultyBonus;
        Scores[4] = pointSystem.TotalPoints;
        cubesCollected = pointSystem.EnemyBlocksCollected;
        gold = pointSystem.Gold;
        highscoreFlag = pointSystem.isHighScore;
        overAllScore = pointSystem.overallScore;

    }
}
