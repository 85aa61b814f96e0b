/*
 * Store menu with tabs for power-ups and checkout machines, opened on top of other menus through
 * MenuManager. Start chooses the opening state from GameManager.previousState and the upgrades
 * flag. TabSwitch shows one tab, and UpdateStore refreshes only what the visible tab displays.
 * BuyPowerUpButtonCallBack spends GameManager coins on bags, candies, ice creams or a one-time
 * card or barcode reader, saves through SetStats and redraws the store; UpdateStuff also refreshes
 * the shopping HUD when the store was opened from the target screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : BaseMenu
{
    public GameObject[] storeTabs;
    public GameObject dialogueBox;
    public GameObject cardReaderLock;
    public GameObject barcodeReaderLock;
    public Button cardReaderBuy;
    public Button barcodeReaderBuy;
    public Text uiCandyCountText;
    public Text uiBagCountText;
    public Text uiIcecreamCountText;
    // Use this for initialization
    void Start()
    {
        // Opened from the level target screen, the dialogue box slides in.
        if (GameManager.Instance.previousState == GameManager.GameState.TargetScreen)
        {
            dialogueBox.GetComponent<TransitionMove>().enabled = true;
        }
        else
        {
            dialogueBox.GetComponent<TransitionMove>().enabled = false;
        }
        // The upgrades flag jumps straight to the machines tab.
        if (GameManager.Instance.upgrades)
        {
            TabSwitch(2);
        }
        // Arriving from either machine lock state also opens tab 2, which holds the machine locks.
        if (GameManager.Instance.previousState == GameManager.GameState.CardLock || GameManager.Instance.previousState == GameManager.GameState.ScannerLock)
        {
            TabSwitch(2);
        }
    }

    public void TabSwitch(int number)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // All tabs are hidden first so that exactly one stays active; number must be a valid index
        // into storeTabs.
        for (int i = 0; i < storeTabs.Length; i++)
        {
            storeTabs[i].SetActive(false);
        }
        storeTabs[number].SetActive(true);
        UpdateStore();
    }

    public void UpdateStore()
    {
        // Tab 1 holds the power-up counts and tab 2 the machine locks, so storeTabs needs at least
        // three entries.
        if (storeTabs[1].activeSelf)
        {
            uiCandyCountText.text = GameManager.Instance.candies.ToString();
            uiIcecreamCountText.text = GameManager.Instance.icecreams.ToString();
            uiBagCountText.text = GameManager.Instance.bags.ToString();
        }
        if (storeTabs[2].activeSelf)
        {
            // Locks are only ever hidden here, never shown again, so once level reaches 20 or 40
            // the matching lock stays off for this store instance.
            if (GameManager.Instance.level >= 20)
            {
                cardReaderLock.SetActive(false);
            }

            if (GameManager.Instance.level >= 40)
            {
                barcodeReaderLock.SetActive(false);
            }
        }
    }

    public void CloseStore()
    {
        // An ad is shown on close only while removeAds is 0.
        if (GameManager.Instance.removeAds == 0)
            AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PopMenu();
    }

    public void FreeCoinsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        AdsManager.ShowGameStateAd(eGameStates.INCENTIVE);
    }

    public void BuyPowerUpButtonCallBack(int powerUp)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Prices: 0 is a bag for 2 coins, 1 a candy for 100, 2 an ice cream for 200, 3 the card
        // reader for 2000 and 4 the barcode reader for 6000. For example, 150 coins buying a candy
        // leaves 50, while buying an ice cream with 150 opens the insufficient coins popup and
        // changes nothing.
        switch (powerUp)
        {
            case 0:
                if (GameManager.Instance.coins >= 2)
                {
                    GameManager.Instance.coins -= 2;
                    GameManager.Instance.bags += 1;
                    UpdateStuff();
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
                    UpdateStuff();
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
                    UpdateStuff();
                }
                else
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
                }
                break;
            case 3:
                if (GameManager.Instance.coins >= 2000 && GameManager.Instance.cardReader == 0)
                {
                    GameManager.Instance.coins -= 2000;
                    GameManager.Instance.cardReader = 1;
                    cardReaderBuy.interactable = false;
                    UpdateStuff();
                    MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
                }
                else if (GameManager.Instance.cardReader == 1)
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
                }
                else
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
                }
                break;
            case 4:
                if (GameManager.Instance.coins >= 6000 && GameManager.Instance.barcodeReader == 0)
                {
                    GameManager.Instance.coins -= 6000;
                    GameManager.Instance.barcodeReader = 1;
                    barcodeReaderBuy.interactable = false;
                    UpdateStuff();
                    MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
                }
                else if (GameManager.Instance.barcodeReader == 1)
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
                }
                else
                {
                    MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
                }
                break;
            default:
                break;
        }
        // Runs after every case, failed purchases and unknown indices included, so stats are saved
        // and the store redrawn each time.
        GameManager.Instance.SetStats();
        UpdateStore();
    }

    public void UpdateStuff()
    {
        // The shopping HUD is refreshed only when the store came from the target screen; from
        // other screens only UpdateStore's redraw follows.
        if (GameManager.Instance.previousState == GameManager.GameState.TargetScreen)
        {
            GameManager.Instance.SetStats();
            Shopping.Instance.UpdateHUD();
        }
    }
}
