/*
 * Offers a card reader or barcode reader for coins, picked by GameManager.level: 40 and up shows
 * the barcode reader, 20 to 39 the card reader, and below 20 neither is activated here. The
 * GameManager lightbulb object is hidden while the popup is open and shown again after a purchase
 * or when the player defers. Buying checks the shown reader's price (2000 or 6000 coins) and its
 * owned flag. It then either charges, sets the flag, closes and shows the success popup, or shows
 * the success popup again if already owned, or shows the insufficient-coins popup.
 */
using UnityEngine;

public class MachineUnlock : BaseMenu
{
    public GameObject cardReader;
    public GameObject barcodeReader;

    void Start() {
        GameManager.Instance.lightbulb.SetActive(false);
        // This logs currentLevel, while the reader choice below reads GameManager.level, which is
        // a separate field.
        Debug.Log(GameManager.Instance.currentLevel);
        // Thresholds are checked from the highest down, so level 45 activates only the barcode
        // reader.
        if (GameManager.Instance.level >= 40) {
            barcodeReader.SetActive(true);
        }
        else if (GameManager.Instance.level >= 20) {
            cardReader.SetActive(true);
        }
    }

	public void BuyNowButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // The reader on offer is whichever object Start activated, with the card reader checked
        // first; if neither is active, only the click sound plays.
        if (cardReader.activeSelf) {
            if (GameManager.Instance.coins >= 2000 && GameManager.Instance.cardReader == 0)
            {
                GameManager.Instance.coins -= 2000;
                GameManager.Instance.cardReader = 1;
                GameManager.Instance.lightbulb.SetActive(true);
                MenuManager.Instance.PopMenu();
                MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
            }
            else if (GameManager.Instance.cardReader == 1) {
                MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
            }
            else
            {
                // Reached when coins are short for a reader not yet owned; this popup stays open
                // beneath the warning.
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
            }
        }
        else if (barcodeReader.activeSelf){
            if (GameManager.Instance.coins >= 6000 && GameManager.Instance.barcodeReader == 0)
            {
                GameManager.Instance.coins -= 6000;
                GameManager.Instance.barcodeReader = 1;
                GameManager.Instance.lightbulb.SetActive(true);
                MenuManager.Instance.PopMenu();
                MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
            }
            else if (GameManager.Instance.barcodeReader == 1) {
                MenuManager.Instance.PushMenu(GameManager.GameState.PurchaseSuccessfulPopup);
            }
            else
            {
                MenuManager.Instance.PushMenu(GameManager.GameState.InsufficientCoinsPopup);
            }
        }
        
    }

    public void BuyLaterButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        // Start hid the lightbulb, so it is shown again before closing without a purchase.
        GameManager.Instance.lightbulb.SetActive(true);
        MenuManager.Instance.PopMenu();
    }

    public void BuyCoinsButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }

    public void FreeCoinButtonCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.button_Click);
        AdsManager.ShowGameStateAd(eGameStates.INCENTIVE);
    }
}
