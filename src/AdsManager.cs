/*
 * Picks an ad for a game state through the Unity Ads Advertisement API and credits coins to the
 * saved stats when a rewarded video ends.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public enum eGameStates
{
    MAINMENU,
    INCENTIVE
}

/// <summary>
/// MAINMENU shows an interstitial, INCENTIVE a rewarded video that gives 50 coins when watched to
/// the end.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static void ShowGameStateAd(eGameStates state)
    {
        switch (state)
        {
            case eGameStates.MAINMENU:
                Advertisement.Show("video");
                break;
            case eGameStates.INCENTIVE:
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleShowResult;
                Advertisement.Show("rewardedVideo", options);
                break;
        }
    }

    static void HandleShowResult(ShowResult result)
    {
        // Skipped or failed videos give nothing.
        if (result == ShowResult.Finished)
        {
            // The static callback has no instance, so it reaches RewardUser through the AdsManager
            // found in the scene.
            FindObjectOfType<AdsManager>().RewardUser();
        }
    }

    public void RewardUser()
    {
        GameManager.Instance.coins += 50;
        // Writes the new total to PlayerPrefs at once.
        GameManager.Instance.SetStats();
    }
}
