using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rating prompt; Yes opens the store page and both buttons close the panel.
/// </summary>
public class RateUsPanel : BaseMenu
{
    /// <summary>
    /// The market: scheme opens the Google Play app on Android.
    /// </summary>
    private string rateUsURL = "market://details?id=com.brilalio.supermarket.girl.cashier.games";
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void YesBtnCallBack()
    {
        Application.OpenURL(rateUsURL);
        MenuManager.Instance.PopMenu();
    }

    public void NoBtnCallBack()
    {
        MenuManager.Instance.PopMenu();
    }
}
