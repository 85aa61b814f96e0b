/*
 * Runs one checkout level as the GamePlay menu: Start reads the level's customer count, items per
 * customer and seconds per customer from GameStats, picks the category's OrderController and may
 * freeze time for a repair popup. Customer drives each visit, calling StartTimer when a customer
 * reaches the till and UpdateHUD as customers leave, while the Timer coroutine drains the bar once
 * a second and opens SaveMePopup when it empties. Candy and Icecream spend saved power-ups to
 * refill the bar, and StopTimer banks each customer's remaining share into timeLeft. Counts and
 * power-ups live on GameManager, so the HUD is redrawn from there.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Runs the checkout of a level: the shopping phase's customers come to the till one by one, each
/// against a countdown bar; their items are priced on the till, bagged and paid for.
/// </summary>
public class GamePlay : BaseMenu
{
    private static GamePlay instance;

    public int noOfItems;
    /// <summary>
    /// noOfCustomers counts down as Customer.NextCustomerAppear sends each one out, and the level
    /// completes at 0; customers keeps the level's starting count for StopTimer.
    /// </summary>
    public int noOfCustomers;
    public int customerTime;
    public int customers;
    public int level;
    public int tutorial;
    public int itemPriceLow = 1;
    public int itemPriceHigh = 20;
    public int coinsEarned;
    public int total;
    /// <summary>
    /// Grows by each customer's share in StopTimer, up to 100 for the level when every customer
    /// leaves on a full bar.
    /// </summary>
    public float timeLeft;
    public Text uiCoinsText;
    public Text uiCustomerCountText;
    public Text uiCandyCountText;
    public Text uiBagCountText;
    public Text uiIcecreamCountText;
    public Text moneyOnMachine;
    public GameObject candyButton;
    public GameObject icecreamButton;
    public GameObject tutCandy;
    public GameObject tutIcecream;
    public GameObject tutItem;
    public GameObject tutNumbers;
    public GameObject tutAdd;
    public GameObject tutBarcode;
    public GameObject tutCash;
    public GameObject tutCard;
    public GameObject tutReceipt;
    public GameObject poof;
    public GameObject starBurst;
    public GameObject starBurst2;
    public GameObject starBurst3;
    public GameObject calculator;
    public GameObject addButton;
    public GameObject barcodeReader;
    public GameObject cardMachine;
    public GameObject cardMachineClosed;
    public GameObject cashMachineOpen;
    public GameObject[] receipt;
    public OrderController[] orderControllers;
    public GameObject timer;
    public Image timerBar;
    /// <summary>
    /// Set once the low-time warning has fired, so the warning fires at most once per timer run;
    /// StartTimer and StartTimerAgain clear it.
    /// </summary>
    bool isPlaying;

    /// <summary>
    /// Looked up on first use and cached; a destroyed Unity object compares equal to null, so a
    /// later GamePlay menu is found again once the old one is destroyed.
    /// </summary>
    public static GamePlay Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<GamePlay>();
            return instance;
        }
    }

    void Start()
    {
        isPlaying = false;
        // GetLevelDetails indexes the 40-entry GameStats tables with it, so it must be 0 to 39.
        level = GameManager.Instance.currentLevel;
        // The first levels show the checkout's tutorial hints.
        if (level <= 5)
        {
            tutorial = 1;
        }
        else
        {
            tutorial = 0;
        }
        GetLevelDetails();
        UpdateHUD();
        // currentCategory counts from 1, so category 1 uses element 0.
        orderControllers[GameManager.Instance.currentCategory - 1].gameObject.SetActive(true);
        // Items are brought to the belt by this category's controller from now on.
        OrderController.SetInstance(orderControllers[GameManager.Instance.currentCategory - 1]);
        UpdateMachineStatus();
        // A machine breaks on these levels until it is repaired; time stands still until then.
        if ((level == 14 && GameManager.Instance.brokenMachine == 0) || (level == 34 && GameManager.Instance.brokenMachine2 == 0) || (level == 50 && GameManager.Instance.brokenMachine3 == 0))
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.MachineRepairPopup);
            // With timeScale 0, the WaitForSeconds in the coroutines below and tweens driven by
            // Time.deltaTime stand still until something sets it back.
            Time.timeScale = 0;
        }
    }

    void GetLevelDetails()
    {
        noOfItems = GameStats.customerItemCount[level];
        customerTime = GameStats.customerTime[level];
        noOfCustomers = GameStats.customerCount[level];
        customers = noOfCustomers;
    }

    /// <summary>
    /// Shows the machines the player owns.
    /// </summary>
    public void UpdateMachineStatus()
    {
        // Only the value 1 counts as owned.
        cardMachine.SetActive(GameManager.Instance.cardReader == 1);
        barcodeReader.SetActive(GameManager.Instance.barcodeReader == 1);
    }

    /// <summary>
    /// Called once the till has taken the item's price: the item may now be dragged to the bag.
    /// </summary>
    public void OrderMoveable()
    {
        OrderController.instance.OrderDragableActive();
        if (tutorial == 1)
        {
            tutItem.SetActive(true);
        }
    }

    /// <summary>
    /// The scanner enters the item's price on the till; without one its lock notice opens.
    /// </summary>
    public void BarcodeReaderButtonCallBack()
    {
        if (GameManager.Instance.barcodeReader == 1)
        {
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.beep);
            Calculator till = calculator.GetComponent<Calculator>();
            barcodeReader.GetComponent<TransitionScale>().enabled = false;
            tutBarcode.SetActive(false);
            till.tempCost = null;
            till.EnterCost(till.currentItemCost.ToString());
        }
        else
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.ScannerLock);
        }
    }

    /// <summary>
    /// Customers pay by card once the card reader is bought; until then it opens its lock notice.
    /// </summary>
    public void CardMachineButtonCallBack()
    {
        // When the reader is owned this does nothing; how a customer pays is read from
        // cardMachine.activeSelf in Customer.OrderComplete.
        if (GameManager.Instance.cardReader == 0)
        {
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
            MenuManager.Instance.PushMenu(GameManager.GameState.CardLock);
        }
    }

    public void StartTimer()
    {
        timer.SetActive(true);
        timerBar.fillAmount = 1;
        isPlaying = false;
        // Started by name so that StopCoroutine("Timer") in StopTimer and in Timer itself can stop
        // it; a second start with no stop in between would drain the bar twice as fast.
        StartCoroutine("Timer");
    }

    /// <summary>
    /// Unlike StartTimer, this keeps the bar where it stopped.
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
        // Adds the remaining fraction as a share of 100 per customer, as Shopping does.
        timeLeft += (timerBar.fillAmount * 100) / customers;
        timer.SetActive(false);
        StopCoroutine("Timer");
    }

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            yield return new WaitForSeconds(1);
            // With customerTime 60, each tick takes 1/60, so a full bar lasts 60 ticks and drops
            // under 0.3 around tick 42 or 43, as float rounding falls.
            timerBar.fillAmount -= 1 / (float)customerTime;
            // Below 30 percent the clock ticks and the power-ups pulse, once per run.
            if (timerBar.fillAmount < 0.3f && !isPlaying)
            {
                isPlaying = true;
                SoundManager.Instance.Play_Loop(SoundManager.Instance.clock);
                // Each power-up pulses only while at least one is held.
                if (GameManager.Instance.candies >= 1)
                {
                    candyButton.GetComponent<TransitionScale>().enabled = true;
                    if (tutorial == 1)
                    {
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
            // Image clamps fillAmount to 0..1, so the subtraction lands on exactly 0 and this test
            // is met.
            if (timerBar.fillAmount == 0)
            {
                timer.SetActive(false);
                SoundManager.Instance.loop.Stop();
                MenuManager.Instance.PushMenu(GameManager.GameState.SaveMePopup);
                StopCoroutine("Timer");
            }
        }
    }

    /// <summary>
    /// Redraws from GameManager, so call it after coins, power-ups or bags change.
    /// </summary>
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
        // timeScale 0 freezes the timer's ticks while the menu is open.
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
        // A running timer is required, so no power-up is spent between customers; isPlaying stays
        // true, so the clock and pulses don't come back in this run even if the bar falls under
        // 0.3 again.
        if (GameManager.Instance.icecreams >= 1 && timer.activeSelf)
        {
            SoundManager.Instance.loop.Stop();
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.icecream);
            icecreamButton.GetComponent<TransitionScale>().enabled = false;
            starBurst.SetActive(true);
            if (tutorial == 1)
            {
                tutIcecream.SetActive(false);
            }
            GameManager.Instance.icecreams -= 1;
            // Refills to full whatever the bar's level.
            timerBar.fillAmount = 1;
            UpdateHUD();
            StartCoroutine("ResetStarBurst");
        }
    }

    /// <summary>
    /// Adds half a bar, capped at full; ignored when no candy is left or no timer is running.
    /// </summary>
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
            // 0.3 becomes 0.8; 0.5 and 0.7 both become 1.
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
        // ResetPoof hides the poof after 0.5 seconds of scaled time, so it waits while timeScale
        // is 0.
        StartCoroutine("ResetPoof");
    }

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

    /// <summary>
    /// Whichever burst was shown, all three are hidden after 0.75 scaled seconds.
    /// </summary>
    IEnumerator ResetStarBurst()
    {
        yield return new WaitForSeconds(0.75f);
        starBurst.SetActive(false);
        starBurst2.SetActive(false);
        starBurst3.SetActive(false);

        StopCoroutine("ResetStarBurst");
    }
}
