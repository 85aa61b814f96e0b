/*
 * Category picker. Start unlocks the first GameManager.category entries by enabling their button
 * and scale animation and hiding their lock. Picking a category may show an ad, records
 * currentCategory and opens level selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScenarioSelection : BaseMenu
{
    public GameObject[] category;
    public GameObject[] locks;

    void Start() {
        // category counts the unlocked entries, so it must not exceed the length of either array.
        for (int i = 0; i < GameManager.Instance.category; i++) {
            category[i].GetComponent<Button>().interactable = true;
            category[i].GetComponent<TransitionScale>().enabled = true;
            locks[i].SetActive(false);
        }
    }

    public void BackButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
    }

    public void CategoryButtonCallBack(int category)
    {
        if (GameManager.Instance.removeAds == 0)
        {
            AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
        }
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Shopping indexes its arrays with currentCategory - 1, so button values start at 1.
        GameManager.Instance.currentCategory = category;
        MenuManager.Instance.PushMenu(GameManager.GameState.LevelSelection);
    }
}
