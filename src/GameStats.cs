/// <summary>
/// Per-level tables of the 40 levels, indexed by GameManager.currentLevel (0-19 category one,
/// 20-39 category two).
/// </summary>
public static class GameStats
{
    public static int[] customerCount = { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 };
    public static int[] customerItemCount = { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4 };
    // Seconds a customer has before the timer bar runs empty.
    public static int[] customerTime = { 60, 59, 58, 58, 57, 56, 55, 55, 54, 53, 52, 52, 51, 50, 49, 48, 48, 47, 46, 45, 45, 44, 43, 42, 42, 41, 40, 39, 38, 38, 37, 36, 35, 35, 34, 33, 32, 32, 31, 30 };
    // Stars earned per level, saved by GameManager.SetStats.
    public static int[] levelStars = new int[40];
}
