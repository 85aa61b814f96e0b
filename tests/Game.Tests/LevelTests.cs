/*
 * Tests the target screen and the shopping phase: buying bags and power-ups, the bag check on
 * Play, the machine offer, ticking listed items into the cart, the timer warning with SaveMe
 * refills, pause and settings, a category-two level and the power-up hints. Each test starts from
 * a fresh scene, usually enters through Launch, drives the game with Player commands and asserts
 * on GameManager fields, the Shopping singleton and the menu on top.
 */
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class LevelTests : Play
{
    [Fact]
    public void TheTargetScreenSellsBagsAndPowerUpsForCoins()
    {
        Launch();
        Run("click BuyPowerUpButtonCallBack 0");
        // Item 0 turns the starting 100 coins into 98 and shows 11 bags.
        Assert.Equal(new[] { 98, 11 }, new[] { game.coins, game.bags });
        Run("click BuyPowerUpButtonCallBack 1");
        // With 98 coins, item 1 cannot be afforded and the InsufficientCoins popup opens.
        Top<InsufficientCoins>();
        Run("click CloseButtonCallBack");
        game.coins = 300;
        Run("click BuyPowerUpButtonCallBack 1");
        Run("click BuyPowerUpButtonCallBack 2");
        // With 300 coins, one candy and one ice cream spend the balance exactly to 0, and the
        // candy count on screen matches the stored count.
        Assert.Equal(new[] { 0, 2, 2 }, new[] { game.coins, game.candies, game.icecreams });
        Assert.Equal("2", Shopping.Instance.uiCandyCountText.text);
        Run("click StoreButtonCallBack");
        Top<Store>();
    }

    [Fact]
    public void PlayNeedsABagForEachCustomer()
    {
        // Level one has two customers, so a single bag is refused.
        game.bags = 1;
        Launch();
        Run("click PlayButtonCallBack");
        Top<InsufficientBags>();
        Run("click CloseButtonCallBack");
        game.bags = 2;
        Run("click PlayButtonCallBack");
        // Play takes one bag for each customer, so both bags are used.
        Assert.Equal(0, game.bags);
        Top<Shopping>();
        Run("wait 2.1");
        Assert.True(Shopping.Instance.customer[0].gameObject.activeSelf);
    }

    [Fact]
    public void TheTargetScreenOffersTheCardReaderOnLevelTwentyAndGoesHome()
    {
        // With level 21 reached and index 20 current, the target screen offers a machine after
        // loading.
        game.level = 21;
        game.currentLevel = 20;
        Run("wait 9");
        Top<MachineUnlock>();
        Run("click BuyLaterButtonCallBack");
        Run("click HomeButtonCallBack");
        Assert.Equal(new[] { State.MainMenu }, new[] { Top<MainMenu>().state });
    }

    [Fact]
    public void ShoppingTicksTheListedItemsIntoTheCartAndOpensTheCheckoutAfterTheLastCustomer()
    {
        Launch();
        Run("click PlayButtonCallBack");
        Run("wait 2.1");
        // randomList holds the current customer's listed item numbers, and the first one is tapped
        // as its clone on the shelf.
        int listed = OrderController.instance.randomList[0];
        Run("click Item" + listed + " Clone");
        Run("wait 1");
        // The tick appears as the first child of that item's row under OrderController, and the
        // item moves into the customer's first slot.
        Assert.True(OrderController.instance.transform.GetChild(listed).GetChild(0).gameObject.activeSelf);
        Assert.Equal(Shopping.Instance.customer[0].itemPositions[0], Player.Find("Item" + listed + "(Clone)").transform.parent);
        Run("click Item" + listed + " Clone");
        // A second tap on the same item is refused, so the shopping counter stays at 1.
        Assert.Contains("not interactable", Printed());
        Assert.Equal(1, Shopping.Instance.itemCounter);
        Shop();
        Top<GamePlay>();
        // After every customer is served, the till order begins with the item that was listed
        // first.
        Assert.Equal(new[] { listed }, OrderController.orderList.GetRange(0, 1).ToArray());
    }

    [Fact]
    public void TheTimerWarnsBelowThirtyPercentAndSaveMeRefillsIt()
    {
        Launch();
        Run("click PlayButtonCallBack");
        // After 47 seconds of play, the clock loop is playing and the candy button pulses.
        Run("wait 47");
        Assert.Equal(SoundManager.Instance.clock, SoundManager.Instance.loop.clip);
        Assert.True(SoundManager.Instance.loop.isPlaying);
        Assert.True(Shopping.Instance.candyButton.GetComponent<TransitionScale>().enabled);
        // By 65 seconds the timer has run out and SaveMe opens.
        Run("wait 18");
        Top<SaveMe>();
        Run("click CandyButtonCallBack");
        // A candy refills the timer bar to half and uses up the last candy.
        Assert.Equal(0.5f, Shopping.Instance.timerBar.fillAmount);
        Assert.Equal(0, game.candies);
        Run("wait 32");
        Run("click IceCreamButtonCallBack");
        Assert.Equal(1f, Shopping.Instance.timerBar.fillAmount);
        // The timer runs out again with no candy left, so the candy button opens
        // InsufficientPowerups, where one candy is bought with the 100 coins.
        Run("wait 62");
        Run("click CandyButtonCallBack");
        Top<InsufficientPowerups>();
        game.coins = 100;
        Run("click BuyPowerUpButtonCallBack 1");
        Run("click CloseButtonCallBack");
        // Closing the purchase popup and then SaveMe gives LevelFailed, with the bought candy
        // kept.
        Run("click CloseButtonCallBack");
        Top<LevelFailed>();
        Assert.Equal(1, game.candies);
        Run("click HomeButtonCallBack");
        game.icecreams = 1;
        // SaveMe is opened here over the main menu, and using an ice cream leaves MainMenu on top.
        MenuManager.Instance.PushMenu(State.SaveMePopup);
        Run("click IceCreamButtonCallBack");
        Top<MainMenu>();
    }

    [Fact]
    public void PauseFreezesTheLevelAndSettingsSwitchSoundAndMusic()
    {
        Launch();
        Run("click PlayButtonCallBack");
        Run("click PauseButtonCallBack");
        Run("wait 1");
        Assert.Equal(0f, Time.timeScale);
        // Pausing stops time and silences the one-shot sounds, and resuming gives back time scale
        // 1 and volume 0.5.
        Assert.Equal(0f, SoundManager.Instance.oneshot.volume);
        Run("click ResumeButtonCallBack");
        Assert.Equal(new[] { 1f, 0.5f }, new[] { Time.timeScale, SoundManager.Instance.oneshot.volume });
        Run("click SettingsButtonCallBack");
        Run("click ToggleSoundButtonCallBack");
        Run("click ToggleMusicButtonCallBack");
        // The settings switches mute both the one-shot sounds and the background music.
        Assert.True(SoundManager.Instance.oneshot.mute && SoundManager.Instance.BGM.mute);
        Run("click CloseButtonCallBack");
        Top<Shopping>();
        Run("click PauseButtonCallBack");
        Run("click FreeCoinsButtonCallBack");
        // Free coins from the pause menu add 50 to the starting 100.
        Assert.Equal(150, game.coins);
        Run("click RateUsButtonCallBack");
        Run("click NoBtnCallBack");
        Run("click ReplayButtonCallBack");
        Top<Target>();
        // Replay from pause goes to the target screen with time running again.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ACategoryTwoLevelPlaysItsOwnRow()
    {
        game.currentCategory = 2;
        game.currentLevel = 32;
        Launch();
        // A category-two level plays its own index, and its customer count comes from row 32 of
        // GameStats.customerCount.
        Assert.Equal(32, Shopping.Instance.level);
        Assert.Equal(GameStats.customerCount[32], Shopping.Instance.noOfCustomers);
        Assert.Contains("Customers : 5", Player.Show());
    }

    [Fact]
    public void CandyAndIceCreamEachStopTheirOwnPulseAndHint()
    {
        Launch();
        Run("click PlayButtonCallBack");
        // After 48 seconds both the candy and the ice cream hints are showing.
        Run("wait 48");
        Shopping shopping = Shopping.Instance;
        Run("click Candy");
        // Tapping the candy stops only its own pulse and hint, and the ice cream's keep running
        // until that is tapped too.
        Assert.False(shopping.candyButton.GetComponent<TransitionScale>().enabled);
        Assert.True(shopping.icecreamButton.GetComponent<TransitionScale>().enabled);
        Assert.False(shopping.tutCandy.activeSelf);
        Assert.True(shopping.tutIcecream.activeSelf);
        Run("click Icecream");
        Assert.False(shopping.icecreamButton.GetComponent<TransitionScale>().enabled);
        Assert.False(shopping.tutIcecream.activeSelf);
    }
}
