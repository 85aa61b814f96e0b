/*
 * Popup that freezes game time while open; closing restores it, refreshes machine status and pops
 * itself.
 */
using UnityEngine;

public class CardLocked : BaseMenu
{

	// Use this for initialization										
	void Start () 
	{
		Time.timeScale = 0;
	}
	
	public void CloseClicked()
	{
		Time.timeScale = 1;
		GamePlay.Instance.UpdateMachineStatus();
		MenuManager.Instance.PopMenu();
	}
	public void OpenStore()
	{
		MenuManager.Instance.PushMenu (GameManager.GameState.Store);
	}
}
