/*
 * Results screen for a finished level. On Start it awards stars from the time left, adds the
 * level's coin total to the player's coins and records the best stars. It may also unlock the next
 * level, then saves stats and may show an ad. A coroutine then plays the shimmer effect and its
 * sounds. Each navigation button clears the order list, shows the lightbulb hidden in Start again
 * and pops two menus before pushing the next screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelComplete : BaseMenu
{
	/// <summary>
	/// Entry i lights star i+1, so the array needs at least three entries for a three-star result.
	/// </summary>
	public GameObject[] goldStars;
	public GameObject[] greyStars;
	public GameObject shimmer;
	public GameObject shimmer2;
	public Text coinsEarned;
	int stars;
	
	// Use this for initialization
	void Start()
	{
		GameManager.Instance.lightbulb.SetActive (false);
		SoundManager.Instance.BGM.volume = 0.15f;
		// One star is the floor; the checks below can only raise it.
		stars = 1;
		// timeLeft is the share of the timer bar left (0 to 100, see StopTimer), so quicker play
		// earns more stars: 1 below 30, 2 from 30, 3 from 60.
		if(GamePlay.Instance.timeLeft >= 60.0f)
		{
			stars = 3;
		}
		else if(GamePlay.Instance.timeLeft >= 30.0f)
		{
			stars = 2;
		}

		for(int i=0; i<stars; i++)
		{
			goldStars[i].SetActive(true);
		}
		for(int i=0; i<greyStars.Length; i++)
		{
			greyStars[i].SetActive(true);
		}
		coinsEarned.text = GamePlay.Instance.total.ToString();
		GameManager.Instance.coins += GamePlay.Instance.total;
		// The level keeps its best stars, stored before CalculateStars totals them.
		if(stars > GameStats.levelStars[GamePlay.Instance.level])
		{
			GameStats.levelStars[GamePlay.Instance.level] = stars;
		}
		GameManager.Instance.CalculateStars();
		// The next level unlocks only when the finished level is the highest unlocked one or
		// beyond. With currentLevel 4 and level 5, 5 >= 5 holds and level becomes 6. Replaying
		// with currentLevel 2 leaves level at 5.
		if(GameManager.Instance.currentLevel+1 >= GameManager.Instance.level)
		{
			GameManager.Instance.level++;
			// Once 20 levels are unlocked, the category switches to 2.
			if(GameManager.Instance.level >= 20)
			{
				GameManager.Instance.category = 2;
			}
		}
		GameManager.Instance.SetStats();

		StartCoroutine ("Shimmer");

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
	
	/// <summary>
	/// Shows both shimmers 3.5 seconds after Start, then plays the good-job sound 1.75 seconds
	/// later.
	/// </summary>
	IEnumerator Shimmer()
	{
		yield return new WaitForSeconds (3.5f);
		shimmer.SetActive (true);
		shimmer2.SetActive (true);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.shimmer);
		yield return new WaitForSeconds (1.75f);
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.goodjob);
		StopCoroutine ("Shimmer");
	}

	public void Ding()
	{
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.bell);
	}

	public void ReplayButtonCallBack()
	{
		GameManager.Instance.lightbulb.SetActive (true);
		OrderController.instance.ClearList();
		SoundManager.Instance.Play_OneShot (SoundManager.Instance.button_Click);
		MenuManager.Instance.PopMenu();
		// The two pops remove this screen and the one under it. TargetScreen is pushed last, so it
		// sits above Shopping.
		MenuManager.Instance.PopMenu();
		MenuManager.Instance.PushMenu(GameManager.GameState.Shopping);
		MenuManager.Instance.PushMenu(GameManager.GameState.TargetScreen);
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
		MenuManager.Instance.PopMenu();
		GameManager.Instance.currentLevel = GameManager.Instance.currentLevel + 1;
		MenuManager.Instance.PushMenu(GameManager.GameState.LevelSelection);
	}
}
