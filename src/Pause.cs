/*
 * Pause menu. On open it mutes the loop and one-shot sources, lowers BGM to 0.1 and shows a
 * main-menu ad unless removeAds is set. Resume, replay and home restore the volumes (loop 0.5, BGM
 * 0.4, one-shot 0.5), show the lightbulb again and set timeScale to 1. Replay and home also clear
 * the order list and stop the loop and one-shot sources. Replay then pushes Shopping and
 * TargetScreen, and home plays the main-menu music and pushes MainMenu.
 */
using UnityEngine;

public class Pause : BaseMenu
{
    void Start() {
        SoundManager.Instance.loop.volume = 0;
        SoundManager.Instance.BGM.volume = 0.1f;
        SoundManager.Instance.oneshot.volume = 0;
        if (GameManager.Instance.removeAds == 0)
        {
            AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
        }
    }
    public void FreeCoinsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        AdsManager.ShowGameStateAd(eGameStates.INCENTIVE);
    }

    public void ResumeButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Time.timeScale = 1;
        SoundManager.Instance.loop.volume = 0.5f;
        SoundManager.Instance.BGM.volume = 0.4f;
        SoundManager.Instance.oneshot.volume = 0.5f;
        MenuManager.Instance.PopMenu();
    }

    public void ReplayButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        OrderController.instance.ClearList();
        SoundManager.Instance.loop.volume = 0.5f;
        SoundManager.Instance.BGM.volume = 0.4f;
        SoundManager.Instance.oneshot.volume = 0.5f;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Time.timeScale = 1;
        // Stopping both sources cuts any sound still playing on them from the paused round.
        SoundManager.Instance.loop.Stop();
        SoundManager.Instance.oneshot.Stop();
        MenuManager.Instance.PopMenu();
        // Shopping is pushed first so TargetScreen ends up on top of it.
        MenuManager.Instance.PushMenu(GameManager.GameState.Shopping);
        MenuManager.Instance.PushMenu(GameManager.GameState.TargetScreen);
    }

    public void RateUsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.RateUsPanel);
    }

    public void HomeButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(true);
        OrderController.instance.ClearList();
        SoundManager.Instance.loop.volume = 0.5f;
        SoundManager.Instance.BGM.volume = 0.4f;
        SoundManager.Instance.oneshot.volume = 0.5f;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Time.timeScale = 1;
        SoundManager.Instance.loop.Stop();
        SoundManager.Instance.oneshot.Stop();
        MenuManager.Instance.PopMenu();
        SoundManager.Instance.Play_BGM(SoundManager.Instance.mainMenuBGM);
        MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
    }
}
