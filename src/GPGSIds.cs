// Placeholder ids: the real ones come from the game's Play Games console.
public static class GPGSIds
{
    public const string achievement_nice__round = "YOUR_NICE_ROUND_ACHIEVEMENT_ID";
    public const string achievement_a_welcomed_unlock = "YOUR_WELCOMED_UNLOCK_ACHIEVEMENT_ID";
    public const string achievement_looks_like_your_arm_still_works = "YOUR_ARM_STILL_WORKS_ACHIEVEMENT_ID";
    public const string leaderboard_one_sec2048 = "YOUR_LEADERBOARD_ID";
}
