/*
 * Popup with two buttons: close plays a click and pops the menu, free coins plays a click and
 * requests the incentive ad.
 */
using UnityEngine;

public class InsufficientBags : BaseMenu {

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
}
