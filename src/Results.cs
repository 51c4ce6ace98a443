/// <summary>
/// Data holder for a level's outcome: the win or lose result, stars, score with star and time
/// bonuses, save data, several outcome flags and an effect material.
/// </summary>
public class Results {
    public int Stars;
    public int StarsFlag;
    public int Score;
    public int ScoreStarBonus;
    public int ScoreTimeBonus;
    public int FullScore;
    public LevelSaveData LevelSaveData;
    public bool Decreaselife;
    public bool IsNeedToEndForce;
    public bool First3Star;
    public bool FirstCompleted;

    public enum Result { Win, Lose }

    /// <summary>
    /// Whether the level was won or lost.
    /// </summary>
    public Result result;

    public UnityEngine.Material resultEffectMat;
}
