/*
 * Drives the main menu. On start it shows the GDPR popup while the PlayerPrefs key "GDRPEnable" is
 * 0, unpauses time, refreshes the coin label every two seconds and rotates the more-games image
 * every three. Buttons play a click and push other menus or open URLs; the store and upgrades
 * buttons open the same Store menu and differ only in GameManager.upgrades. The sound and music
 * toggles set their icons from SoundManager's state before asking it to flip. A counter makes the
 * withdraw button alternate between opening settings and reopening the GDPR popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainMenu : BaseMenu
{
    public GameObject SettingsPopup;
    public GameObject GDPRPopup;
    public GameObject GDPRGotIt;
    public GameObject AccetptButton;
    public GameObject AfterAccetpt;

    public GameObject OkButton;
    public GameObject AfterOk;

    /// <summary>
    /// Its parity selects the branch in OnWithdrawButtonClicked; it only ever moves between 0 and
    /// 1.
    /// </summary>
    int count;

    public GameObject musicOn;
    public GameObject musicOff;
    public GameObject soundOn;
    public GameObject soundOff;
    public Text coinsText;

    public Image[] moreGamesImages;
    public Image moreGames;

    private string rateUsURL = "market://details?id=com.examplestudio.supermarket.girl.cashier.games";
    string moreGamesURL = "https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en";

    void Start()
    {
        // GetInt returns 0 for a key that was never set, so the popup shows on a first launch.
        if (PlayerPrefs.GetInt("GDRPEnable") == 0)
        {
            GDPRPopup.SetActive(true);
        }
        else
        {
            GDPRPopup.SetActive(false);
        }
        Time.timeScale = 1;
        // Runs UpdateCoins at once and then every 2 seconds, so coin changes made in other menus
        // appear; PlayBtnCallBack cancels it.
        InvokeRepeating("UpdateCoins", 0f, 2f);
        StartCoroutine("SwapImages");
    }

    public void UpdateCoins()
    {
        coinsText.text = GameManager.Instance.coins.ToString();
    }

	public void QuitButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.QuitPopup);
    }

	public void StoreButtonCallBack()
    {
        GameManager.Instance.upgrades = false;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }

	public void UpgradesButtonCallBack()
    {
        GameManager.Instance.upgrades = true;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }

    public void ToggleSoundButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // The icons are set from the state before ToggleSound flips it: if sound is on now it is
        // about to turn off, so the off icon is shown.
        if (SoundManager.Instance.sound)
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }

        else
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }

        SoundManager.Instance.ToggleSound();
    }

    public void ToggleMusicButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Same rule as the sound toggle, with the music state read before ToggleMusic flips it.
        if (SoundManager.Instance.music)
        {
            musicOn.SetActive(false);
            musicOff.SetActive(true);
        }
        
        else
        {
            musicOn.SetActive(true);
            musicOff.SetActive(false);
        }

        SoundManager.Instance.ToggleMusic();
    }

    public void RateUsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.RateUsPanel);
    }

    public void MoreGamesButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Application.OpenURL(moreGamesURL);
    }

	public void PlayBtnCallBack()
    {
        // Both the coin refresh and the image rotation are stopped before leaving this menu.
        CancelInvoke();
        StopAllCoroutines();
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.ScenarioSelection);
    }

    IEnumerator SwapImages()
    {
        // The first swap comes after 6 seconds (3 here plus 3 in the loop), and later swaps come
        // every 3 seconds.
        yield return new WaitForSeconds(3);
        while (true)
        {
            yield return new WaitForSeconds(3);
            // Random.Range with int arguments excludes its maximum, so the index runs from 0 to
            // Length - 1, and the same sprite can be picked twice in a row.
            moreGames.sprite = moreGamesImages[Random.Range(0, moreGamesImages.Length)].sprite;
        }
    }

    public void OnWithdrawButtonClicked()
    {
        // With an even count, the accept and ok buttons are reset and settings opens; with an odd
        // count, the GDPR popup reopens. Either way count changes parity, so clicks alternate.
        if (count % 2 == 0)
        {
            AccetptButton.SetActive(true);
            OkButton.SetActive(true);
            AfterAccetpt.SetActive(false);
            AfterOk.SetActive(false);
            SettingsPopup.SetActive(true);
            count += 1;
        }
        else
        {
            GDPRPopup.SetActive(true);
            count -= 1;
        }
    }

    public void OnSettingsYesClicked()
    {
        SettingsPopup.SetActive(false);
        // Yes closes settings and shows the got-it object.
        GDPRGotIt.SetActive(true);
    }

    public void OnSettingsNoClicked()
    {
        SettingsPopup.SetActive(false);
    }

    public void OnPrivacyButtonClicked()
    {
        Application.OpenURL("https://studio.example/privacy-policy");
    }
}
