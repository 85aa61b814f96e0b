/*
 * Prices a machine repair by level (500, 1000 or 1500 coins at levels 14, 34 and 50) and shows the
 * price. The repair button spends those coins, marks that level's brokenMachine flag in
 * GameManager, saves stats, refreshes the gameplay HUD and resumes time before closing the popup.
 * The other buttons play a click and open the main menu, the store or an incentive ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class MachineRepair : BaseMenu
{
    int price;

    public Text coins;

    void Start() {
        // Each of the three levels maps to one price here and to one brokenMachine flag in
        // RepairNowButtonCallBack; at any other level price keeps its default of 0.
        if (GameManager.Instance.currentLevel == 14) {
            price = 500;
        }
        else if (GameManager.Instance.currentLevel == 34) {
            price = 1000;
        }
        else if (GameManager.Instance.currentLevel == 50) {
            price = 1500;
        }
        coins.text = price.ToString();
    }

    public void RepairNowButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);

        // On failure nothing happens and the popup stays open.
        if (GameManager.Instance.coins >= price)
        {
            // SetStats runs after both the coin deduction and the flag change, so it sees both.
            GameManager.Instance.coins -= price;
            if (GameManager.Instance.currentLevel == 14) {
                GameManager.Instance.brokenMachine = 1;
            }
            else if (GameManager.Instance.currentLevel == 34) {
                GameManager.Instance.brokenMachine2 = 1;
            }
            else if (GameManager.Instance.currentLevel == 50) {
                GameManager.Instance.brokenMachine3 = 1;
            }
            GameManager.Instance.SetStats();
            GamePlay.Instance.UpdateHUD();
            // Normal time is restored before the popup closes, so gameplay runs again once it is
            // gone.
            Time.timeScale = 1f;
            MenuManager.Instance.PopMenu();
        }
    }

    public void HomeButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // This popup is popped first, so the main menu is pushed onto the stack without it.
        MenuManager.Instance.PopMenu();
        MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
    }

    public void BuyCoinsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }

    public void FreeCoinsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        AdsManager.ShowGameStateAd(eGameStates.INCENTIVE);
    }
}
