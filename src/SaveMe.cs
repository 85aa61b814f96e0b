/*
 * Offers a candy or ice cream power-up to continue after the timer runs out, or lets the player
 * give up. It hides the lightbulb on open and shows it again when closing, and giving up replaces
 * the popup with LevelFailed. Each power-up goes to GamePlay when currentState is GamePlay, and
 * otherwise to Shopping if one exists. That screen's timer is restarted and the power-up applied
 * before the popup closes; with none left, the insufficient-power-ups popup opens on top.
 */
using UnityEngine;

public class SaveMe : BaseMenu
{
    void Start() {
        GameManager.Instance.lightbulb.SetActive(false);
    }
	public void CloseButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PopMenu();
        MenuManager.Instance.PushMenu(GameManager.GameState.LevelFailed);
    }

    public void CandyButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // currentState picks which screen gets the timer restart and the power-up.
        if (GameManager.Instance.currentState == GameManager.GameState.GamePlay)
        {
            if (GameManager.Instance.candies >= 1)
            {
                GamePlay.Instance.StartTimerAgain();
                GamePlay.Instance.Candy();
                GameManager.Instance.lightbulb.SetActive(true);
                MenuManager.Instance.PopMenu();
            }
            else
            {
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientPowerupsPopup);
            }
        }
        else
        {
            if (GameManager.Instance.candies >= 1)
            {
                // Shopping.Instance is null when no Shopping exists in the scene, and the count is
                // only reduced inside Shopping.Candy, so in that case no candy is spent.
                if (Shopping.Instance != null) 
                {
                    // Order matters: Shopping.Candy acts only while the timer object is active,
                    // and StartTimerAgain turns it back on after the timeout hid it.
                    Shopping.Instance.StartTimerAgain();
                    Shopping.Instance.Candy();
                }
                GameManager.Instance.lightbulb.SetActive(true);
                MenuManager.Instance.PopMenu();
            }
            else
            {
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientPowerupsPopup);
            }
        }
    }

	public void IceCreamButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        if (GameManager.Instance.currentState == GameManager.GameState.GamePlay)
        {
            if (GameManager.Instance.icecreams >= 1)
            {
                GamePlay.Instance.StartTimerAgain();
                GamePlay.Instance.Icecream();
                GameManager.Instance.lightbulb.SetActive(true);
                MenuManager.Instance.PopMenu();
            }
            else {
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientPowerupsPopup);
            }
        }
        else
        {
            if (GameManager.Instance.icecreams >= 1)
            {
                // As in the candy branch, Shopping may be absent here.
                if (Shopping.Instance != null)
                {
                    Shopping.Instance.StartTimerAgain();
                    // Unlike Candy's half-bar boost, Icecream refills the bar to full.
                    Shopping.Instance.Icecream();
                }
                GameManager.Instance.lightbulb.SetActive(true);
                MenuManager.Instance.PopMenu();
            }
            else
            {
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientPowerupsPopup);
            }
        }
    }
}
