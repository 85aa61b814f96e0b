/*
 * Keeps the player's saved progress and purchases as public fields on one scene object, which
 * other scripts reach through Instance and change directly. Awake fills the fields from
 * PlayerPrefs, using new-player values for absent keys, loads GameStats.levelStars and sums it
 * into stars; Start then opens the loading screen. Changes stay in memory until SetStats writes
 * the saved fields back and flushes PlayerPrefs. The order of GameState is shared with
 * MenuManager's menu table and its full-screen test.
 */
using UnityEngine;

/// <summary>
/// Holds the player's stats; Awake loads them, SetStats saves them. level counts the unlocked
/// levels, currentLevel is the level being played, counted across categories from zero.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The states up to GamePlay are full screens; the rest open as popups over them.
    /// </summary>
    public enum GameState
    {
        LoadingScreen,
        MainMenu,
        ScenarioSelection,
        LevelSelection,
        Shopping,
        /// <summary>
        /// MenuManager treats states up to GamePlay as full screens and uses (int)state as the
        /// index into its menus array, so adding or moving a state must keep that array in the same
        /// order.
        /// </summary>
        GamePlay,
        TargetScreen,
        Store,
        Pause,
        Settings,
        RateUsPanel,
        QuitPopup,
        SaveMePopup,
        LevelComplete,
        LevelFailed,
        InsufficientCoinsPopup,
        InsufficientBagsPopup,
        InsufficientPowerupsPopup,
        PurchaseSuccessfulPopup,
        MachineUnlockPopup,
        MachineRepairPopup,
        CardLock,
        ScannerLock
    }

    private static GameManager instance;

    public int coins;
    public int candies;
    public int icecreams;
    public int bags;
    public int level;
    public int category;
    public int currentLevel;
    public int currentCategory;
    public int cardReader;
    public int barcodeReader;
    /// <summary>
    /// Each of these stays 0 until its machine is repaired; GamePlay opens the repair popup on that
    /// machine's level while it is 0.
    /// </summary>
    public int brokenMachine;
    public int brokenMachine2;
    public int brokenMachine3;
    public int removeAds;
    public int stars;
    public bool isFirstGameOver;
    public bool upgrades;
    public GameObject lightbulb;
    public GameState currentState;
    public GameState previousState;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<GameManager>();
            return instance;
        }
    }

    void Awake()
    {
        // These are not saved: each launch starts at currentLevel 0 in category 1.
        currentLevel = 0;
        currentCategory = 1;
        isFirstGameOver = true;
        // A new player starts with the second value.
        coins = GetStat("coins", 100);
        candies = GetStat("candies", 1);
        icecreams = GetStat("icecreams", 1);
        bags = GetStat("bags", 10);
        level = GetStat("level", 1);
        category = GetStat("category", 1);
        cardReader = GetStat("cardReader", 0);
        barcodeReader = GetStat("barcodeReader", 0);
        brokenMachine = GetStat("brokenMachine", 0);
        brokenMachine2 = GetStat("brokenMachine2", 0);
        brokenMachine3 = GetStat("brokenMachine3", 0);
        removeAds = GetStat("removeAds", 0);
        // Keys run from levelStars0 to levelStars39 for the 40 levels.
        for (int i = 0; i < GameStats.levelStars.Length; i++)
        {
            GameStats.levelStars[i] = GetStat("levelStars" + i, 0);
        }
        CalculateStars();
    }

    void Start()
    {
        // Opened in Start because every Awake in the scene, MenuManager's included, runs first, so
        // its menu stack exists.
        MenuManager.Instance.PushMenu(GameState.LoadingScreen);
    }

    int GetStat(string key, int newPlayer)
    {
        // HasKey lets a new player get the given default; GetInt alone would give 0 for an absent
        // key.
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        return newPlayer;
    }

    /// <summary>
    /// stars, currentLevel and the other unlisted fields are not written; stars is rebuilt from
    /// levelStars on the next Awake.
    /// </summary>
    public void SetStats()
    {
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.SetInt("candies", candies);
        PlayerPrefs.SetInt("icecreams", icecreams);
        PlayerPrefs.SetInt("bags", bags);
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("category", category);
        PlayerPrefs.SetInt("cardReader", cardReader);
        PlayerPrefs.SetInt("barcodeReader", barcodeReader);
        PlayerPrefs.SetInt("brokenMachine", brokenMachine);
        PlayerPrefs.SetInt("brokenMachine2", brokenMachine2);
        PlayerPrefs.SetInt("brokenMachine3", brokenMachine3);
        PlayerPrefs.SetInt("removeAds", removeAds);
        for (int i = 0; i < GameStats.levelStars.Length; i++)
        {
            PlayerPrefs.SetInt("levelStars" + i, GameStats.levelStars[i]);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Call after levelStars changes, so stars matches the total over all 40 levels.
    /// </summary>
    public void CalculateStars()
    {
        stars = 0;
        for (int i = 0; i < GameStats.levelStars.Length; i++)
        {
            stars += GameStats.levelStars[i];
        }
    }
}
