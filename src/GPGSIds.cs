// Placeholder ids.
public static class GPGSIds
{
    /// <summary>
    /// The tests look for these strings in the log when reports go out.
    /// </summary>
    public const string achievement_nice__round = "NICE_ROUND_ID";
    public const string achievement_a_welcomed_unlock = "WELCOMED_UNLOCK_ID";
    public const string achievement_looks_like_your_arm_still_works = "ARM_STILL_WORKS_ID";
    public const string leaderboard_one_sec2048 = "LEADERBOARD_ID";
}
