/*
 * Level target screen shown before play: it lists the bags, candies and ice creams owned, the
 * level and its customer count, and lets the player buy power-ups or start. UpdateUI reads
 * GameManager and GameStats and pulses the bags button with a highlighter while the bags owned
 * fall short of the level's customer count. PlayButtonCallBack starts the level through Shopping
 * only when enough bags are owned, deducting them first. Start also pushes a machine unlock popup
 * on the two unlock levels if that machine has not been bought.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Target : BaseMenu
{
    public Text bagCount, candyCount, icecreamCount, level, customers;
    public GameObject bags, candy, icecream;
    public GameObject highlighter;

    void Start()
    {
        UpdateUI();
        // These are exact matches on currentLevel 20 and 40, so the popup appears only on those
        // levels while the matching machine flag is still 0.
        if (GameManager.Instance.currentLevel == 20 && GameManager.Instance.cardReader == 0)
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.MachineUnlockPopup);
        }
        else if (GameManager.Instance.currentLevel == 40 && GameManager.Instance.barcodeReader == 0)
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.MachineUnlockPopup);
        }
    }

    public void UpdateUI()
    {       
        bagCount.text = GameManager.Instance.bags + "";
        candyCount.text = GameManager.Instance.candies + "";
        icecreamCount.text = GameManager.Instance.icecreams + "";
        // currentLevel is zero-based, so currentLevel 0 shows Level : 1; it also indexes
        // GameStats.customerCount.
        level.text = "Level : " + (GameManager.Instance.currentLevel + 1);
        customers.text = "Customers : " + GameStats.customerCount[GameManager.Instance.currentLevel];
        // Example: a level needing 3 customers with 2 bags owned turns the pulse and highlighter
        // on, while 3 or more bags turn them off.
        if (GameManager.Instance.bags < GameStats.customerCount[GameManager.Instance.currentLevel])
        {
            bags.GetComponent<TransitionScale>().enabled = true;
            highlighter.SetActive(true);
        }
        else
        {
            bags.GetComponent<TransitionScale>().enabled = false;
            highlighter.SetActive(false);
        }
    }

    public void PlayButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // The check uses Shopping.noOfCustomers; with 5 bags and 3 customers, 2 bags remain after
        // the deduction below.
        if (GameManager.Instance.bags >= Shopping.Instance.noOfCustomers)
        {
            // The menu is popped and stats are saved before timeScale is set to 1 and
            // Shopping.Play starts the level.
            MenuManager.Instance.PopMenu();
            GameManager.Instance.bags -= Shopping.Instance.noOfCustomers;
            GameManager.Instance.SetStats();
            Time.timeScale = 1;
            Shopping.Instance.UpdateHUD();
            Shopping.Instance.Play();
        }
        else
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientBagsPopup);
        }
    }
    public void HomeButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // timeScale is restored before leaving, so the main menu runs at normal speed.
        Time.timeScale = 1f;
        MenuManager.Instance.PopMenu();
        SoundManager.Instance.Play_BGM(SoundManager.Instance.mainMenuBGM);
        MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
    }
    public void StoreButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }

    public void FreeCoinsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        AdsManager.ShowGameStateAd(eGameStates.INCENTIVE);
    }

    public void BuyPowerUpButtonCallBack(int powerUp)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Same prices as the store for bags, candies and ice creams; any other value changes
        // nothing, yet the stats, HUD and UI below are refreshed anyway.
        switch (powerUp)
        {
            case 0:
                if (GameManager.Instance.coins >= 2)
                {
                    GameManager.Instance.coins -= 2;
                    GameManager.Instance.bags += 1;
                    // Re-evaluates the bag highlight right away; UpdateUI at the end repeats the
                    // same check.
                    if (GameManager.Instance.bags < GameStats.customerCount[GameManager.Instance.currentLevel])
                    {
                        bags.GetComponent<TransitionScale>().enabled = true;
                        highlighter.SetActive(true);
                    }
                    else
                    {
                        bags.GetComponent<TransitionScale>().enabled = false;
                        highlighter.SetActive(false);
                    }
                }
                else
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
                }
                break;
            case 1:
                if (GameManager.Instance.coins >= 100)
                {
                    GameManager.Instance.coins -= 100;
                    GameManager.Instance.candies += 1;
                }
                else
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
                }
                break;
            case 2:
                if (GameManager.Instance.coins >= 200)
                {
                    GameManager.Instance.coins -= 200;
                    GameManager.Instance.icecreams += 1;
                }
                else
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
                }
                break;
        }
        GameManager.Instance.SetStats();
        Shopping.Instance.UpdateHUD();
        UpdateUI();
    }
}
