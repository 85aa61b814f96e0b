/*
 * A popup whose close button plays a click and pops itself.
 */
using UnityEngine;

public class PurchaseSuccessful : BaseMenu
{
	public void CloseButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PopMenu();
    }
}
