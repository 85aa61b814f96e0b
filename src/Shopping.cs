/*
 * Runs one shopping round in which customers come one at a time and a countdown bar drains while
 * each order is filled. Start reads the level's item count, time per customer and customer count
 * from GameStats, shows the current category's background and order controller, and resets the
 * customer index. Play brings the first customer after one second. CustomerStandOnCounter prepares
 * items and starts the timer; OrderComplete sends the customer off and banks the remaining time,
 * and NextCustomerAppear brings the next customer or, when none remain, pushes GamePlay. An empty
 * bar pushes the SaveMe popup, and candy or ice cream refill the bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Shopping : BaseMenu
{
	private static Shopping instance;

    public int noOfItems;
    /// <summary>
    /// Counts down as customers leave; customers keeps the starting total for the bonus in
    /// StopTimer.
    /// </summary>
    public int noOfCustomers;
    public int customerTime;
    public int customers;
    public int level;
    public Text uiCoinsText;
    public Text uiCustomerCountText;
    public Text uiCandyCountText;
    public Text uiBagCountText;
    public Text uiIcecreamCountText;
    public GameObject candyButton;
    public GameObject icecreamButton;
    public GameObject tutClickItem;
    public GameObject tutIcecream;
    public GameObject tutCandy;
    public int tutorial;
    public GameObject[] background;
    public Animation[] customerAnimation;
    public GameObject poof;
    public GameObject cart;
    public GameObject starBurst;
    public OrderController[] orderControllers;
    public GameObject timer;
    public CustomerShopping[] customer;
    /// <summary>
    /// Set once the low-time warning fires, so the clock loop and power-up hints start only once
    /// per timer run; both timer starts clear it.
    /// </summary>
    bool isPlaying;
    public Image timerBar;
    /// <summary>
    /// Bonus banked per customer: the remaining bar times 100, divided by the customer count. With
    /// 4 customers and the bar at 0.6, 15 is added.
    /// </summary>
    public float timeLeft;
    public static int customerIndex;
	public int CustomerNumber;
	public int itemCounter;
	/// <summary>
	/// The next cart slot for the current customer; SelectCustomer resets it and MoveToCart
	/// advances it.
	/// </summary>
	public int positionIndex;

    private Shopping(){ }

	/// <summary>
	/// Finds the scene's Shopping on first use and caches it; it returns null if there is none,
	/// which SaveMe checks.
	/// </summary>
	public static Shopping Instance
	{
		get 
		{
			if (instance == null)
				instance = FindObjectOfType<Shopping> ();
			return instance;
		}
	}
	
	void Start ()
	{
        isPlaying = false;
        // currentLevel already counts across categories (category 2 starts at 20); it indexes the
        // GameStats tables.
        level = GameManager.Instance.currentLevel;
        // The first levels show the power-up tutorial hints.
        if (level <= 5)
        {
            tutorial = 1;
        }
        else
        {
            tutorial = 0;
        }
        // Level details must be loaded before UpdateHUD, so the customer count shown is this
        // level's.
        GetLevelDetails();
        UpdateHUD();
        SoundManager.Instance.Play_BGM(SoundManager.Instance.gamePlayBGM);
        // currentCategory starts at 1, so category 1 uses index 0 of background and
        // orderControllers.
        background[GameManager.Instance.currentCategory - 1].SetActive(true);

        orderControllers[GameManager.Instance.currentCategory - 1].gameObject.SetActive(true);
        // CustomerStandOnCounter and NextCustomerAppear work through OrderController.instance, so
        // it must point at this category's controller.
        OrderController.SetInstance(orderControllers[GameManager.Instance.currentCategory - 1]);
        // customerIndex is static, so it must be reset here or a replay would start at the previous
        // customer.
        customerIndex = 0;
	}

    public void Play()
    {
        StartCoroutine("Wait");
    }

    void GetLevelDetails()
    {
        // level indexes the GameStats tables directly, so each table needs an entry for every
        // level that can be reached.
        noOfItems = GameStats.customerItemCount[level];
        customerTime = GameStats.customerTime[level];
        noOfCustomers = GameStats.customerCount[level];
        customers = noOfCustomers;
    }

    public void StartTimer()
    {
        Debug.Log("start");
        timer.SetActive(true);
        timerBar.fillAmount = 1;
        isPlaying = false;
        StartCoroutine("Timer");
        
    }

    /// <summary>
    /// Unlike StartTimer, the bar keeps its current fill. After a timeout it is 0, so a following
    /// Candy brings it to 0.5.
    /// </summary>
    public void StartTimerAgain()
    {
        timer.SetActive(true);
        isPlaying = false;
        StartCoroutine("Timer");
   }

	public void StopTimer()
    {
        SoundManager.Instance.loop.Stop();
        timeLeft += (timerBar.fillAmount * 100)/customers;
        timer.SetActive(false);
        StopCoroutine("Timer");
    }

    IEnumerator Timer()
    {
        // After a half-second grace, the bar loses 1/customerTime each second, so a full bar lasts
        // customerTime seconds; with customerTime 20 it drops 0.05 per tick.
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            yield return new WaitForSeconds(1);
            timerBar.fillAmount -= 1/(float)customerTime;
            // Below 30% left, once per run: the clock loop starts and any power-up buttons the
            // player can use start pulsing, with tutorial hints on early levels.
            if (timerBar.fillAmount < 0.3f && !isPlaying)
            {
                isPlaying = true;
				SoundManager.Instance.Play_Loop(SoundManager.Instance.clock);
                if (GameManager.Instance.candies >= 1)
                {
					candyButton.GetComponent<TransitionScale>().enabled = true;
                    if (tutorial == 1) {
                        tutCandy.SetActive(true);
                    }
                }
                if (GameManager.Instance.icecreams >= 1)
                {
					icecreamButton.GetComponent<TransitionScale>().enabled = true;
                    if (tutorial == 1)
                    {
                        tutIcecream.SetActive(true);
                    }
                }
            }
            // Image clamps fillAmount to 0..1, so the repeated subtraction reaches exactly 0.
            if (timerBar.fillAmount == 0)
            {
                timer.SetActive(false);
                SoundManager.Instance.loop.Stop();
                MenuManager.Instance.PushMenu(GameManager.GameState.SaveMePopup);
                // The timer ends here; SaveMe's power-ups start a new run through StartTimerAgain.
                StopCoroutine("Timer");
            }
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1);
        SelectCustomer();
        StopCoroutine("Wait");
    }

    public void SelectCustomer()
    {
		// The slot comes from the static customerIndex, so the customer and customerAnimation
		// arrays need at least as many entries as the level's customers.
		CustomerNumber = customerIndex;
		itemCounter = noOfItems;
		positionIndex = 0;
        customer[CustomerNumber].gameObject.SetActive(true);
        // The Push animation and footstep loop keep playing until CustomerStandOnCounter stops
        // them.
        customerAnimation[CustomerNumber].Play("Push");
		SoundManager.Instance.Play_Loop(SoundManager.Instance.footstep);
    }

    public void CustomerStandOnCounter()
    {
        Debug.Log("Customer Stand");
		SoundManager.Instance.loop.Stop();
        customerAnimation[CustomerNumber].Stop();
        customerAnimation[CustomerNumber].Play("Idle");
        OrderController.instance.PrepareItems(noOfItems);
        StartTimer();
    }

    public void NextCustomerAppear()
    {
        customer[CustomerNumber].gameObject.SetActive(false);
        OrderController.instance.ResetItems();
        // The count is decremented before the HUD update so the HUD shows the customers still to
        // come; at 0 the round ends.
        noOfCustomers--;
        UpdateHUD();
        if (noOfCustomers > 0)
        {
			customerIndex++;
			SelectCustomer();
        }
        else
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.GamePlay);
        }
    }

    public void OrderComplete()
    {
        customerAnimation[CustomerNumber].Stop();
        // The second TransitionMove on the customer is the one played, so each customer needs at
        // least two.
        customer[CustomerNumber].GetComponents<TransitionMove>()[1].playForward();
        customerAnimation[CustomerNumber].Play("Push");
		// StopTimer runs while the bar still shows the time left, so that time goes into timeLeft.
		StopTimer();
    }

    public void ItemClick(int itemNumber)
    {
       
    }

    public void MoveToCart(GameObject item)
    {
        // Each item gets the next slot in order: 0, 1, 2 and so on.
        customer[CustomerNumber].SetItemPosition(item, positionIndex);
		positionIndex++;
    }

    public void UpdateHUD()
    {
        uiCoinsText.text = GameManager.Instance.coins.ToString();
        uiCustomerCountText.text = noOfCustomers.ToString();
        uiCandyCountText.text = GameManager.Instance.candies.ToString();
        uiIcecreamCountText.text = GameManager.Instance.icecreams.ToString();
        uiBagCountText.text = GameManager.Instance.bags.ToString();
    }

    public void PauseButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(false);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Pause);
        // timeScale is set to 0 after the menu is pushed; closing Pause or Settings sets it back
        // to 1.
        Time.timeScale = 0;
    }

    public void SettingsButtonCallBack()
    {
        GameManager.Instance.lightbulb.SetActive(false);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Settings);
        Time.timeScale = 0;
    }

    public void Icecream()
    {
        // Needs a running timer and at least one ice cream; otherwise nothing happens.
        if (GameManager.Instance.icecreams >= 1 && timer.activeSelf)
        {
            SoundManager.Instance.loop.Stop();
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.icecream);
			icecreamButton.GetComponent<TransitionScale>().enabled = false;
            starBurst.SetActive(true);
            if (tutorial == 1) {
                tutIcecream.SetActive(false);
            }
            GameManager.Instance.icecreams -= 1;
            // Ice cream refills the bar completely.
            timerBar.fillAmount = 1;
            UpdateHUD();
            StartCoroutine("ResetStarBurst");
        }
    }

    public void Candy()
    {
        if (GameManager.Instance.candies >= 1 && timer.activeSelf)
        {
			SoundManager.Instance.loop.Stop();
			SoundManager.Instance.Play_OneShot(SoundManager.Instance.candy);
			candyButton.GetComponent<TransitionScale>().enabled = false;
            starBurst.SetActive(true);
			GameManager.Instance.candies -= 1;
            if (tutorial == 1)
            {
                tutCandy.SetActive(false);
            }
			// Candy adds half a bar, capped at full: 0.2 becomes 0.7 and 0.6 becomes 1.
			if (timerBar.fillAmount < 0.5f)
			{
				timerBar.fillAmount += 0.5f;
			}
			else
			{
				timerBar.fillAmount = 1;
			}
			UpdateHUD();
			StartCoroutine("ResetStarBurst");
        }
    }

    public void ResetPoofEffect()
    {
        StartCoroutine("ResetPoof");
    }

	/// <summary>
	/// WaitForSeconds uses scaled time, so this waits longer while timeScale is 0 before hiding
	/// poof.
	/// </summary>
	IEnumerator ResetPoof()
	{
		yield return new WaitForSeconds(0.5f);
		poof.SetActive(false);

		StopCoroutine("ResetPoof");
	}

    public void ResetStars()
    {
        StartCoroutine("ResetStarBurst");
    }

    IEnumerator ResetStarBurst()
    {
        // Hides the star burst 0.75 scaled seconds after a power-up shows it.
        yield return new WaitForSeconds(0.75f);
        starBurst.SetActive(false);

        StopCoroutine("ResetStarBurst");
    }
}
