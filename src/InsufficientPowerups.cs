/*
 * Popup that sells candy and ice cream power-ups for coins and shows their counts. A purchase
 * updates GameManager's counters, then refreshes the HUD of the screen recorded as previous and
 * its own count labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsufficientPowerups : BaseMenu {

	public Text uiCandyCountText;
	public Text uiIcecreamCountText;

	// Use this for initialization
	void Start () 
	{
		UpdateStore ();
	}

	public void CloseButtonCallBack()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.button_Click);
		MenuManager.Instance.PopMenu();
	}
	
	public void FreeCoinsButtonCallBack()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.button_Click);
		AdsManager.ShowGameStateAd (eGameStates.INCENTIVE);
	}
	
	/// <summary>
	/// The labels mirror GameManager's counts; this runs on Start and after every purchase attempt.
	/// </summary>
	public void UpdateStore()
	{
		uiCandyCountText.text = GameManager.Instance.candies.ToString();
		uiIcecreamCountText.text = GameManager.Instance.icecreams.ToString();
	}

	public void BuyPowerUpButtonCallBack(int powerUp)
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.button_Click);
		// Code 1 buys one candy for 100 coins and code 2 one ice cream for 200; with 150 coins,
		// code 2 leaves coins unchanged and pushes the coins popup over this one. Any other code
		// changes nothing.
		switch(powerUp)
		{
			case 1:
				if(GameManager.Instance.coins >= 100)
				{
					GameManager.Instance.coins-=100;
					GameManager.Instance.candies++;
				}
				else
				{
					MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
				}
				break;
			case 2:
				if(GameManager.Instance.coins >= 200)
				{
					GameManager.Instance.coins-=200;
					GameManager.Instance.icecreams++;
				}
				else
				{
					MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
				}
				break;
		}
		// Runs whether or not the purchase went through.
		GameManager.Instance.SetStats();
		if(GameManager.Instance.previousState == GameManager.GameState.GamePlay)
		{
			GamePlay.Instance.UpdateHUD();
		}
		else if(GameManager.Instance.previousState == GameManager.GameState.Shopping)
		{
			Shopping.Instance.UpdateHUD();
		}
		UpdateStore ();
	}
}
