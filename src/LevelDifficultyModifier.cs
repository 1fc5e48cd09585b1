/*
 * Pairs a level key with three point thresholds that DifficultyTestProcessor writes into that
 * level's star scores.
 */
using UnityEngine;

public class LevelDifficultyModifier
{
    public LevelParams levelParams;
    public int star1;
    public int star2;
    public int star3;

    public LevelDifficultyModifier(LevelParams level, int s1, int s2, int s3)
    {
        levelParams = level;
        star1 = s1;
        star2 = s2;
        star3 = s3;
    }
}
