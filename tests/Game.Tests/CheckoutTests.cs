/*
 * Drives the checkout phase of a level through Player commands and checks what the till, belt,
 * bag, payment machines and end-of-level screens show. Most tests first reach the first customer
 * at the till through Checkout, then issue click, drag and wait commands and assert on the
 * GamePlay, OrderController, Customer and calculator singletons. The order of steps matters: belt
 * items arrive one at a time, each must be priced and added before it can be bagged, and payment
 * and the receipt come after bagging. The tests also cover the locked-machine notices, the repair
 * popup, the star thresholds, level unlocking and the failure path.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

public class CheckoutTests : Play
{
    /// <summary>
    /// Looks the calculator up again on each read, so it always follows the GamePlay instance that
    /// is current at that moment.
    /// </summary>
    static Calculator Till
    {
        get { return GamePlay.Instance.calculator.GetComponent<Calculator>(); }
    }

    [Fact]
    public void EachItemIsPricedAndBaggedThenTheCustomerPaysAndTakesTheReceipt()
    {
        Checkout();
        // The wait lets the next belt item arrive, and orderActive and orderPrice are read only
        // after it because they change with each item.
        Run("wait 1.1");
        int item = OrderController.instance.orderActive;
        int price = OrderController.instance.orderPrice;
        // The price label is the first grandchild of the belt item and shows whole dollars with no
        // cents.
        Assert.Equal("$" + price, Player.Find("BeltItem" + item).transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("Enter Item Prices", Till.POSMachineText.text);
        Run("click calculator EnterCost " + price);
        Run("click calculator AddCost");
        // Once AddCost accepts the price, both the till screen and the money display show it with
        // two decimals, for example a price of 3 reads "$3.00".
        Assert.Equal("Total Cost: $" + price + ".00", Till.POSMachineText.text);
        Assert.Equal("$" + price + ".00", GamePlay.Instance.moneyOnMachine.text);
        Run("drag BeltItem" + item + " Bag");
        // Bagging an item raises the customer's itemCounter, so the first bagged item makes it 1.
        Assert.Equal(1, Customer.Instance.itemCounter);
        Run("wait 1.1");
        item = OrderController.instance.orderActive;
        Run("click calculator EnterCost " + OrderController.instance.orderPrice);
        Run("click calculator AddCost");
        Run("drag reciept wallet");
        // The receipt object is not active before payment, so Player prints this message instead
        // of performing the drag.
        Assert.Contains("no active object named reciept", Printed());
        Run("drag BeltItem" + item + " Bag");
        // After the second item is bagged, the customer holds out one payment, and taking the cash
        // into the machine brings the count back to 0.
        Assert.Equal(1, Customer.Instance.numberOfCurrency);
        Run("drag cash cashMachine");
        Assert.Equal(0, Customer.Instance.numberOfCurrency);
        Run("wait 2.1");
        // About two seconds after payment, the receipt image is fully filled and can be handed
        // over.
        Assert.Equal(1f, GamePlay.Instance.receipt[0].GetComponent<Image>().fillAmount);
        Run("drag reciept wallet");
        Run("wait 1.1");
        // Handing over the receipt moves the till on to customer index 1, and the till text resets
        // for new prices.
        Assert.Equal(1, Customer.Instance.CustomerNumber);
        Run("wait 1.1");
        Assert.Equal("Enter Item Prices", Till.POSMachineText.text);
        // Level one has two customers, so serving the second one ends the level.
        ServeCustomer("cash", "cashMachine");
        LevelComplete complete = Top<LevelComplete>();
        // The player starts with 100 coins, and the level's total is added to that balance and
        // also shown as coins earned.
        Assert.Equal(game.coins, 100 + GamePlay.Instance.total);
        Assert.True(GamePlay.Instance.total >= 4);
        Assert.Equal(GamePlay.Instance.total.ToString(), complete.coinsEarned.text);
    }

    [Fact]
    public void AWrongPriceIsRefusedAndClearEmptiesTheEntry()
    {
        Checkout();
        Run("wait 1.1");
        // A price one higher than the item's is refused, and no coins are earned.
        Run("click calculator EnterCost " + (OrderController.instance.orderPrice + 1));
        Run("click calculator AddCost");
        Assert.Equal("Incorrect Price Entered", Till.POSMachineText.text);
        Assert.Equal(0, GamePlay.Instance.coinsEarned);
        Run("drag BeltItem" + OrderController.instance.orderActive + " Bag");
        // The item stays locked on the belt until its price has been accepted.
        Assert.Contains("can't be dragged", Printed());
        Run("click calculator EnterCost 4");
        // Clear empties both the displayed entry and the pending tempCost.
        Run("click calculator Clear");
        Assert.Equal("", Till.POSMachineText.text);
        Assert.Null(Till.tempCost);
        // An entry with ".00" appended is still accepted, and each accepted price adds one "+
        // $N.00" line to the history.
        Run("click calculator EnterCost " + OrderController.instance.orderPrice + ".00");
        Run("click calculator AddCost");
        Assert.Equal("+ $" + OrderController.instance.orderPrice + ".00\n", Till.historyText.text);
        // A second AddCost with no new entry is refused, so the item count stays at 1.
        Run("click calculator AddCost");
        Assert.Equal("Incorrect Price Entered", Till.POSMachineText.text);
        Assert.Equal(1, Till.itemCount);
    }

    [Fact]
    public void TheTillShowsTheChangeAndCountsItBack()
    {
        Checkout();
        // Sets 20 as the amount owed back, and AcceptChange shows it as the return.
        Run("click calculator SetChangeInPOS 20");
        Run("click calculator AcceptChange");
        Assert.Equal("Return: $20.00", Till.POSMachineText2.text);
        Run("click calculator SubractChange 5");
        // After 5 is taken off, 15 is still owed, and taking off 50 (more than that) leaves the
        // return unchanged.
        Run("click calculator SubractChange 50");
        Assert.Equal("Return: $15.00", Till.POSMachineText2.text);
        // Taking off exactly the remaining 15 ends the change with a thank-you.
        Run("click calculator SubractChange 15");
        Assert.Equal("Thank you!", Till.POSMachineText2.text);
    }

    [Fact]
    public void OwnedMachinesScanPricesAndTakeCards()
    {
        // The machines are granted before Checkout, so the scene builds the till with both readers
        // shown.
        game.cardReader = 1;
        game.barcodeReader = 1;
        Checkout();
        Assert.True(GamePlay.Instance.cardMachine.activeSelf && GamePlay.Instance.barcodeReader.activeSelf);
        for (int i = 0; i < 2; i++)
        {
            Run("wait 1.1");
            int item = OrderController.instance.orderActive;
            // The barcode reader fills in the price itself, so AddCost accepts it without any
            // EnterCost.
            Run("click BarcodeReaderButtonCallBack");
            Run("click calculator AddCost");
            Run("drag BeltItem" + item + " Bag");
        }
        Assert.Equal(2, Till.itemCount);
        // The cash drawer stays closed, and the card payment alone brings up the receipt.
        Assert.False(GamePlay.Instance.cashMachineOpen.activeSelf);
        Run("drag card cardMachine");
        Assert.True(GamePlay.Instance.receipt[0].activeSelf);
    }

    [Fact]
    public void AMachineNotOwnedOpensItsLockNoticeWithAWayToTheStore()
    {
        Checkout();
        // Without a card reader, its button opens the CardLocked notice, which stops time a moment
        // later.
        Run("click CardMachineButtonCallBack");
        Top<CardLocked>();
        Run("wait 0.1");
        Assert.Equal(0f, Time.timeScale);
        // OpenStore opens the store on tab 2, the machines tab.
        Run("click OpenStore");
        Run("wait 0.1");
        Assert.True(Top<Store>().storeTabs[2].activeSelf);
        // The reader is granted while the store is open, so closing both popups shows the card
        // machine and restarts time.
        game.cardReader = 1;
        Run("click CloseStore");
        Run("click CloseClicked");
        Assert.True(GamePlay.Instance.cardMachine.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // The barcode reader is still not owned, so its own lock notice opens.
        Run("click BarcodeReaderButtonCallBack");
        Top<ScannerLocked>();
    }

    [Fact]
    public void TheBrokenMachineIsRepairedWithExactlyItsPrice()
    {
        // At currentLevel 14 with level 15 reached, shopping ends in the MachineRepair popup; 499
        // coins is one short of the 500 shown.
        game.currentLevel = 14;
        game.coins = 499;
        game.level = 15;
        Launch();
        Shop();
        Run("wait 0.1");
        MachineRepair repair = Top<MachineRepair>();
        Assert.Equal("500", repair.coins.text);
        Assert.Equal(0f, Time.timeScale);
        // With too few coins, the repair is refused and the popup stays on top.
        Run("click RepairNowButtonCallBack");
        Top<MachineRepair>();
        Run("click FreeCoinsButtonCallBack");
        // Free coins add 50, so 499 becomes 549.
        Assert.Equal(549, game.coins);
        // The balance is set to exactly the repair price before the store trip and the repair.
        game.coins = 500;
        Run("click BuyCoinsButtonCallBack");
        Run("click CloseStore");
        Run("click RepairNowButtonCallBack");
        Top<GamePlay>();
        // The repair spends all 500 coins, marks the machine fixed and returns to GamePlay with
        // time running.
        Assert.Equal(new[] { 0, 1 }, new[] { game.coins, game.brokenMachine });
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void StarsComeFromTheTimeLeft()
    {
        Launch();
        // Each pair is time left and expected stars: below 30 gives 1, 30 up to below 60 gives 2,
        // and 60 or more gives 3, so both boundaries count upward.
        foreach (var pair in new[] { (29.9f, 1), (30f, 2), (59.9f, 2), (60f, 3) })
        {
            MenuManager.Instance.PushMenu(State.GamePlay);
            Run("wait 0.1");
            GamePlay.Instance.timeLeft = pair.Item1;
            // LevelComplete computes stars from the timeLeft set just before it opens, and stores
            // them for level index 0.
            MenuManager.Instance.PushMenu(State.LevelComplete);
            Run("wait 0.1");
            Assert.Equal(pair.Item2, GameStats.levelStars[0]);
            // The third gold star is lit only for a three-star result.
            Assert.Equal(pair.Item2 == 3, Top<LevelComplete>().goldStars[2].activeSelf);
            Run("click HomeButtonCallBack");
            Top<MainMenu>();
        }
    }

    [Fact]
    public void OnlyTheHighestLevelUnlocksTheNextAndLevelTwentyUnlocksCategoryTwo()
    {
        // Level 5 is reached but level index 0 is played, so finishing it does not raise the
        // level.
        game.level = 5;
        Checkout();
        MenuManager.Instance.PushMenu(State.LevelComplete);
        // The long wait lets the shimmer and the good-job sound play before the checks.
        Run("wait 5.3");
        Assert.Equal(5, game.level);
        Assert.True(Top<LevelComplete>().shimmer.activeSelf);
        Assert.Equal(SoundManager.Instance.goodjob, SoundManager.Instance.oneshot.lastOneShot);
        Run("click NextLevelButtonCallBack");
        Top<LevelSelection>();
        Assert.Equal(1, game.currentLevel);
        // Index 18 is the highest level reached here, so finishing it raises level to 20, unlocks
        // category 2 and saves the level to PlayerPrefs.
        game.level = 19;
        game.currentLevel = 18;
        Run("click SelectLevelButtonCallBack 18");
        Checkout();
        MenuManager.Instance.PushMenu(State.LevelComplete);
        Run("wait 0.1");
        Assert.Equal(new[] { 20, 2 }, new[] { game.level, game.category });
        Assert.Equal(20, PlayerPrefs.GetInt("level"));
        Run("click ReplayButtonCallBack");
        Run("wait 0.1");
        Top<Target>();
        // Replay goes back to the target screen of the same level index 18.
        Assert.Equal(18, Shopping.Instance.level);
    }

    [Fact]
    public void LevelFailedRepliesMovesOnAndGoesHome()
    {
        Checkout();
        // Letting the timer run out opens SaveMe as a popup, so the state is still GamePlay.
        Run("wait 62");
        Top<SaveMe>();
        Assert.Equal(State.GamePlay, game.currentState);
        Run("click IceCreamButtonCallBack");
        // An ice cream refills the timer bar completely.
        Assert.Equal(1f, GamePlay.Instance.timerBar.fillAmount);
        Run("wait 62");
        // Closing the second SaveMe, without using a power-up, gives LevelFailed.
        Run("click CloseButtonCallBack");
        Top<LevelFailed>();
        Run("click FreeCoinsButtonCallBack");
        // Free coins add 50 to the starting 100.
        Assert.Equal(150, game.coins);
        Run("click NextLevelButtonCallBack");
        Top<Target>();
        // Moving on from a failed first level sets both the current and the reached level to 1.
        Assert.Equal(new[] { 1, 1 }, new[] { game.currentLevel, game.level });
        Run("click HomeButtonCallBack");
        Top<MainMenu>();
    }
}
