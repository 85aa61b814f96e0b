/*
 * Failure screen. Start hides the lightbulb, stops the music, queues a trumpet sound and may show
 * an ad. Every button except free coins clears the order list, shows the lightbulb again and pops
 * only this screen before pushing the next one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelFailed : BaseMenu
{
	public void Start()
	{
		GameManager.Instance.lightbulb.SetActive (false);
		SoundManager.Instance.BGM.Stop ();
		// The trumpet plays 0.05 seconds later through the coroutine below.
		StartCoroutine ("PlayTrumpetSound");

		// Ads only show while removeAds is 0; the first game over also clears its flag.
		if (GameManager.Instance.removeAds == 0) 
		{
			if (GameManager.Instance.isFirstGameOver) 
			{
				AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
				GameManager.Instance.isFirstGameOver = false;
			} 
			else 
			{
				AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
			}
		}
	}
	public void ReplayButtonCallBack()
	{
		GameManager.Instance.lightbulb.SetActive (true);
		OrderController.instance.ClearList();
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.button_Click);
		MenuManager.Instance.PopMenu();
		// Shopping is pushed before TargetScreen, so the target screen appears on top.
		MenuManager.Instance.PushMenu(GameManager.GameState.Shopping);
		MenuManager.Instance.PushMenu(GameManager.GameState.TargetScreen);
	}

	IEnumerator PlayTrumpetSound()
	{
		yield return new WaitForSeconds (0.05f);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.trumpet);
		StopCoroutine ("PlayTrumpetSound");
	}
	
	public void FreeCoinsButtonCallBack()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.button_Click);
		AdsManager.ShowGameStateAd (eGameStates.INCENTIVE);
	}
	
	public void HomeButtonCallBack()
	{
		GameManager.Instance.lightbulb.SetActive (true);
		OrderController.instance.ClearList();
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.button_Click);
		MenuManager.Instance.PopMenu();
		SoundManager.Instance.Play_BGM (SoundManager.Instance.mainMenuBGM);
		MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
	}
	
	public void NextLevelButtonCallBack()
	{
		GameManager.Instance.lightbulb.SetActive (true);
		OrderController.instance.ClearList();
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.button_Click);
		MenuManager.Instance.PopMenu();
		// Moves on to the level after the failed one.
		GameManager.Instance.currentLevel = GameManager.Instance.currentLevel + 1;
		// Unlike the level-complete flow, this goes straight to Shopping and the target screen
		// rather than to level selection.
		MenuManager.Instance.PushMenu(GameManager.GameState.Shopping);
		MenuManager.Instance.PushMenu(GameManager.GameState.TargetScreen);
	}
}
