/*
 * Tests the main menu and the screens reached from it: coins and consent popups, sound switches,
 * rate-us, quit with an interstitial, category and level locks, the store tabs, the machine offer,
 * rewarded ads and in-app purchases. Home goes from the target screen to the main menu and empties
 * the printed output, so each later Printed check sees only what the test itself caused. Platform
 * effects such as opening URLs, showing ads and quitting appear as printed lines or as
 * Application.hasQuit, and the asserts read those.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

public class MenuTests : Play
{
    /// <summary>
    /// Goes from the target screen to the main menu and drops anything printed so far before
    /// returning the menu on top.
    /// </summary>
    MainMenu Home()
    {
        Launch();
        Run("click HomeButtonCallBack");
        Run("wait 0.1");
        Printed();
        return Top<MainMenu>();
    }

    [Fact]
    public void TheMainMenuShowsCoinsConsentAndItsLinks()
    {
        MainMenu menu = Home();
        Assert.Equal("100", menu.coinsText.text);
        // A new player starts with 100 coins and is shown the GDPR popup.
        Assert.True(menu.GDPRPopup.activeSelf);
        // The coins change behind the menu's back, and the text only shows 150 after the later
        // wait.
        game.coins = 150;
        Run("click OnWithdrawButtonClicked");
        Assert.True(menu.SettingsPopup.activeSelf);
        // Confirming the withdrawal in settings closes settings and shows the got-it notice.
        Run("click OnSettingsYesClicked");
        Assert.True(menu.GDPRGotIt.activeSelf && !menu.SettingsPopup.activeSelf);
        menu.GDPRPopup.SetActive(false);
        // With the popup hidden, withdraw opens the consent popup again.
        Run("click OnWithdrawButtonClicked");
        Assert.True(menu.GDPRPopup.activeSelf);
        Run("click OnPrivacyButtonClicked");
        Run("click MoreGamesButtonCallBack");
        // The privacy button opens the policy page, and opening a URL is printed as an OpenURL
        // line.
        Assert.Contains("OpenURL: https://studio.example/privacy-policy", Printed());
        Run("wait 6.1");
        Assert.Equal("150", menu.coinsText.text);
        // The displayed more-games sprite is always one of the sprites in moreGamesImages.
        Assert.Contains(menu.moreGames.sprite, System.Array.ConvertAll(menu.moreGamesImages, image => image.sprite));
        // Once the "GDRPEnable" key is saved, a newly opened main menu hides the consent popup.
        PlayerPrefs.SetInt("GDRPEnable", 1);
        MenuManager.Instance.PushMenu(State.MainMenu);
        Run("wait 0.1");
        Assert.False(Top<MainMenu>().GDPRPopup.activeSelf);
    }

    [Fact]
    public void TheSwitchesMuteSoundAndMusic()
    {
        MainMenu menu = Home();
        Run("click ToggleSoundButtonCallBack");
        // Turning sound off clears the sound flag and mutes both the loop and the one-shot
        // sources.
        Assert.True(menu.soundOff.activeSelf && !SoundManager.Instance.sound && SoundManager.Instance.loop.mute && SoundManager.Instance.oneshot.mute);
        Run("click ToggleMusicButtonCallBack");
        Assert.True(menu.musicOff.activeSelf && SoundManager.Instance.BGM.mute);
        Run("click ToggleSoundButtonCallBack");
        // Turning sound back on unmutes the one-shots, while music stays muted.
        Assert.True(menu.soundOn.activeSelf && SoundManager.Instance.sound && !SoundManager.Instance.oneshot.mute);
    }

    [Fact]
    public void RateUsOpensTheStorePageAndCloses()
    {
        Home();
        Run("click RateUsButtonCallBack");
        Run("click YesBtnCallBack");
        // Yes opens the store page through a market URL and then returns to the main menu.
        Assert.Contains("OpenURL: market://details?id=", Printed());
        Top<MainMenu>();
        Run("click RateUsButtonCallBack");
        Run("click NoBtnCallBack");
        Top<MainMenu>();
    }

    [Fact]
    public void QuitShowsAnInterstitialUnlessAdsAreRemovedAndYesEndsThePlayer()
    {
        Home();
        Run("click QuitButtonCallBack");
        Run("click NoBtnCallBack");
        // Declining the quit still shows a video ad.
        Assert.Contains("Advertisement: video", Printed());
        Top<MainMenu>();
        game.removeAds = 1;
        Run("click QuitButtonCallBack");
        Run("click YesBtnCallBack");
        Assert.DoesNotContain("Advertisement", Printed());
        // With ads removed, no ad is printed and Yes quits the application.
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void CategoryTwoStaysLockedUntilReached()
    {
        Home();
        Run("click PlayBtnCallBack");
        Run("wait 0.1");
        ScenarioSelection categories = Top<ScenarioSelection>();
        // Category 2 shows a lock and category 1 does not.
        Assert.True(categories.locks[1].activeSelf && !categories.locks[0].activeSelf);
        Run("click category1 CategoryButtonCallBack 2");
        // The locked category's button is not interactable, so the click is refused.
        Assert.Contains("category1 is not interactable", Printed());
        Run("click category0 CategoryButtonCallBack 1");
        Top<LevelSelection>();
        // Once category 2 has been reached, going back and then forward again lets it open.
        game.category = 2;
        Run("click BackButtonCallBack");
        Run("click PlayBtnCallBack");
        Run("click category1 CategoryButtonCallBack 2");
        Assert.Equal(2, game.currentCategory);
        Top<LevelSelection>();
    }

    [Fact]
    public void TheLevelListUnlocksByProgressPerCategory()
    {
        game.level = 27;
        game.currentCategory = 2;
        Home();
        MenuManager.Instance.PushMenu(State.LevelSelection);
        Run("wait 0.1");
        LevelSelection list = Top<LevelSelection>();
        // Level 27 in category 2 shows as 7, since category 1 holds 20 levels: buttons 0 to 6 are
        // open and button 7 is locked.
        Assert.Equal(7, list.levelNumber);
        Assert.True(list.levelButtons[6].GetComponent<Button>().interactable);
        Assert.False(list.levelButtons[7].GetComponent<Button>().interactable);
        Assert.True(list.levelButtons[7].GetComponent<ItemPlaceHolder>().lockImage.activeSelf);
        Assert.False(list.levelButtons[6].GetComponent<ItemPlaceHolder>().lockedScreen.activeSelf);
        // The scroll's first move is off in category 2 and on in category 1.
        Assert.False(list.scroll.GetComponents<TransitionMove>()[0].enabled);
        game.currentCategory = 1;
        MenuManager.Instance.PushMenu(State.LevelSelection);
        Run("wait 0.1");
        Assert.Equal(20, Top<LevelSelection>().levelNumber);
        Assert.True(Top<LevelSelection>().scroll.GetComponents<TransitionMove>()[0].enabled);
        Run("click levelButtons12 SelectLevelButtonCallBack 12");
        Run("wait 0.1");
        Top<Target>();
        // Button index 12 opens the target for level 13, because the display counts from 1.
        Assert.Contains("Level : 13", Player.Show());
    }

    [Fact]
    public void TheStoreSellsStockOnceForEachMachine()
    {
        Home();
        // This balance is exactly what items 0 to 4 cost together, so it ends at 0 after the
        // purchases.
        game.coins = 8302;
        Run("click StoreButtonCallBack");
        Run("click TabSwitch 1");
        Store store = Top<Store>();
        Assert.False(store.storeTabs[0].activeSelf);
        for (int i = 0; i < 4; i++)
        {
            Run("click BuyPowerUpButtonCallBack " + i);
        }
        // Buying the bags updates the store's bag count right away.
        Assert.Equal("11", store.uiBagCountText.text);
        Top<PurchaseSuccessful>();
        Run("click CloseButtonCallBack");
        Run("click BuyPowerUpButtonCallBack 4");
        Run("click CloseButtonCallBack");
        Assert.Equal(new[] { 0, 11, 2, 2, 1, 1 }, new[] { game.coins, game.bags, game.candies, game.icecreams, game.cardReader, game.barcodeReader });
        // Once the card reader is owned, its buy button turns off.
        Assert.False(store.cardReaderBuy.interactable);
        Run("click BuyPowerUpButtonCallBack 3");
        // Item 3 still leads to PurchaseSuccessful with no coins left, while item 0 leads to
        // InsufficientCoins.
        Top<PurchaseSuccessful>();
        Run("click CloseButtonCallBack");
        Run("click BuyPowerUpButtonCallBack 0");
        Top<InsufficientCoins>();
        Run("click CloseButtonCallBack");
        Run("click TabSwitch 2");
        // At the starting level the machines tab shows the card reader as locked, and after level
        // 40 is reached both locks are gone.
        Assert.True(store.cardReaderLock.activeSelf);
        game.level = 40;
        Run("click TabSwitch 2");
        Assert.False(store.cardReaderLock.activeSelf || store.barcodeReaderLock.activeSelf);
        // The bag count is also saved to PlayerPrefs.
        Assert.Equal(11, PlayerPrefs.GetInt("bags"));
        Printed();
        Run("click CloseStore");
        // Closing the store shows a video ad.
        Assert.Contains("Advertisement: video", Printed());
        Top<MainMenu>();
    }

    [Fact]
    public void UpgradesOpensTheMachinesTabWhereverTheStoreOpens()
    {
        Home();
        Run("click UpgradesButtonCallBack");
        Run("wait 0.1");
        // Upgrades opens the store on the machines tab, and the plain store button does not.
        Assert.True(Top<Store>().storeTabs[2].activeSelf);
        Run("click CloseStore");
        Run("click StoreButtonCallBack");
        Run("wait 0.1");
        Assert.False(Top<Store>().storeTabs[2].activeSelf);
    }

    [Fact]
    public void TheMachineOfferSellsTheReaderOfTheLevelReached()
    {
        game.currentLevel = 20;
        game.level = 41;
        Run("wait 9");
        MachineUnlock offer = Top<MachineUnlock>();
        // With level 41 reached, the offer is the barcode reader and not the card reader.
        Assert.True(offer.barcodeReader.activeSelf && !offer.cardReader.activeSelf);
        Run("click BuyNowButtonCallBack");
        Top<InsufficientCoins>();
        Run("click CloseButtonCallBack");
        Run("click FreeCoinButtonCallBack");
        Run("click BuyCoinsButtonCallBack");
        Top<Store>();
        Run("click CloseStore");
        // Free coins add 50 to the starting 100, and the BuyCoins trip to the store changes
        // nothing.
        Assert.Equal(150, game.coins);
        game.coins = 6000;
        Run("click BuyNowButtonCallBack");
        Top<PurchaseSuccessful>();
        // 6000 is exactly the reader's price, so buying it leaves 0 coins.
        Assert.Equal(new[] { 0, 1 }, new[] { game.coins, game.barcodeReader });
        Run("click CloseButtonCallBack");
        Top<Target>();
    }

    [Fact]
    public void AdsAreSkippedOnceRemovedAndRewardedVideosGiveCoins()
    {
        Launch();
        Run("click FreeCoinsButtonCallBack");
        Run("click OnRewardedClick");
        Run("click OnCrossClicked");
        Assert.Contains("Advertisement: rewardedVideo", Printed());
        // The rewarded video raises coins to 250 and saves that value.
        Assert.Equal(new[] { 250, 250 }, new[] { game.coins, PlayerPrefs.GetInt("coins") });
        Run("click HomeButtonCallBack");
        Run("click PlayBtnCallBack");
        Run("click CategoryButtonCallBack 1");
        // Opening a category shows a video ad unless ads have been removed.
        Assert.Contains("Advertisement: video", Printed());
        game.removeAds = 1;
        Run("click BackButtonCallBack");
        Run("click PlayBtnCallBack");
        Run("click CategoryButtonCallBack 1");
        Assert.DoesNotContain("Advertisement", Printed());
    }

    [Fact]
    public void PurchasesAreDeclinedAndAGrantedOneRemovesAdsOrAddsCoins()
    {
        Launch();
        Run("click PurchaseRemoveAds");
        Run("click PurchaseCoinsPackOne");
        Run("click PurchaseCoinsPackTwo");
        Run("click RestorePurchases");
        string shown = Printed();
        // Each purchase attempt is declined and printed, and restoring is not supported, so
        // removeAds and coins stay unchanged.
        Assert.Contains("removeads', PurchaseFailureReason: PaymentDeclined", shown);
        Assert.Contains("coinspacktwo', PurchaseFailureReason: PaymentDeclined", shown);
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform.", shown);
        Assert.Equal(new[] { 0, 100 }, new[] { game.removeAds, game.coins });
        // Calling ProcessPurchase directly grants each product, and the two coin packs together
        // add 1500 to the starting 100.
        foreach (string id in new[] { InAppPurchases.SKU_PURCHASE_REMOVEADS, InAppPurchases.SKU_PURCHASE_COINSPACKONE, InAppPurchases.SKU_PURCHASE_COINSPACKTWO })
        {
            Product product = new Product { definition = new ProductDefinition { id = id } };
            Assert.Equal(PurchaseProcessingResult.Complete, InAppPurchases.Instance.ProcessPurchase(new PurchaseEventArgs(product)));
        }
        Assert.Equal(new[] { 1, 1600 }, new[] { PlayerPrefs.GetInt("removeAds"), PlayerPrefs.GetInt("coins") });
    }
}
