/*
 * Builds the level-select menu: on start it reads the current category and level from GameManager,
 * turns that level into a count of this screen's buttons to unlock, enables and unhides those
 * buttons, and turns on the scroll's first TransitionMove when more than ten are open. Button
 * callbacks play a click and push the next menu states.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : BaseMenu
{
    public GameObject[] levelButtons;
    public GameObject scroll;
    public int levelNumber;
    public int category;

	// Use this for initialization
	void Start ()
    {
        category = GameManager.Instance.currentCategory;
        levelNumber = GameManager.Instance.level;

        // Category 1 caps the count at 20; category 2 counts from level 21, so level 27 gives 7
        // buttons, and anything above 40 gives 20.
        switch (category)
        {
            case 1:
                if (levelNumber > 20)
                {
                    levelNumber = 20;
                }
                break;
            case 2:
                {
                    if(levelNumber > 40)
                    {
                        levelNumber = 20;
                    }
                    else
                    {
                        levelNumber = levelNumber - 20;
                    }
                }
                break;
        }

        // Buttons are unlocked from index 0 up to levelNumber - 1, so a zero or negative count
        // unlocks none.
        for(int i = 0; i < levelNumber; i++)
        {
            levelButtons[i].GetComponent<Button>().interactable = true;
            levelButtons[i].GetComponent<ItemPlaceHolder>().lockedScreen.SetActive(false);
            levelButtons[i].GetComponent<ItemPlaceHolder>().lockImage.SetActive(false);
        }

        if(levelNumber > 10)
        {
            scroll.GetComponents<TransitionMove>()[0].enabled = true;
        }
    }

    public void BackButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
    }

    public void SelectLevelButtonCallBack(int level)
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Stores the chosen level before pushing Shopping and then TargetScreen, in that order.
        GameManager.Instance.currentLevel = level;
        MenuManager.Instance.PushMenu(GameManager.GameState.Shopping);
        MenuManager.Instance.PushMenu(GameManager.GameState.TargetScreen);
    }
}
