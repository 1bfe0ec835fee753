/// <summary>
/// Holds the leaderboard id that incScore passes to Social.ReportScore.
/// </summary>
public static class GPGSIds {
    public const string leaderboard_hiscore ="YOUR_LEADERBOARD_ID";
}
