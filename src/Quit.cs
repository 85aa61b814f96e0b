/*
 * Quit confirmation that shows a main-menu ad on open unless ads are removed; yes quits the
 * application and no closes the popup.
 */
using UnityEngine;

public class Quit : BaseMenu
{
    void Start()
    {
        if (GameManager.Instance.removeAds == 0)
        {
            AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
        }
    }

    public void YesBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        Application.Quit();
    }

    public void NoBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PopMenu();
    }
}
