using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The checkout's customers, child i being customer i: they come to the till one at a time, pay
/// once every item is bagged, take the receipt into the wallet and walk out.
/// </summary>
public class Customer : MonoBehaviour
{
    private static Customer instance;

    public Animation[] customers;
    public GameObject[] wallet;
    public GameObject cash;
    public GameObject card;
    public int CustomerNumber;
    public int itemCounter;
    public int numberOfCurrency;

    public static Customer Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<Customer>();
            return instance;
        }
    }

    void Start()
    {
        CustomerNumber = 0;
        Invoke("SelectCustomer", 1f);
    }

    void SelectCustomer()
    {
        transform.GetChild(CustomerNumber).gameObject.SetActive(true);
        customers[CustomerNumber].Play("Walk");
        SoundManager.Instance.Play_Loop(SoundManager.Instance.footstep);
    }

    /// <summary>
    /// Called when the customer reaches the till: a fresh till, the first item on the belt and the
    /// timer.
    /// </summary>
    public void CustomerStandOnCounter()
    {
        SoundManager.Instance.loop.Stop();
        customers[CustomerNumber].Stop();
        customers[CustomerNumber].Play("Idle");
        GamePlay.Instance.calculator.GetComponent<Calculator>().ResetMachine();
        itemCounter = GamePlay.Instance.noOfItems;
        OrderController.instance.PrepareOrder();
        GamePlay.Instance.StartTimer();
    }

    /// <summary>
    /// Every item is bagged: the customer pays by card where the card machine stands, else in cash.
    /// </summary>
    public void OrderComplete()
    {
        GameObject currency = cash;
        if (GamePlay.Instance.cardMachine.activeSelf)
        {
            currency = card;
            GamePlay.Instance.cardMachineClosed.GetComponent<TransitionScale>().enabled = true;
        }
        else
        {
            GamePlay.Instance.cashMachineOpen.SetActive(true);
            GamePlay.Instance.cashMachineOpen.GetComponent<TransitionScale>().enabled = true;
        }
        currency.SetActive(true);
        currency.GetComponent<Image>().enabled = true;
        numberOfCurrency = 1;
        if (GamePlay.Instance.tutorial == 1)
        {
            GamePlay.Instance.tutCard.SetActive(currency == card);
            GamePlay.Instance.tutCash.SetActive(currency == cash);
        }
    }

    /// <summary>
    /// Called when the customer has walked out: the next one comes, or the level is complete.
    /// </summary>
    public void NextCustomerAppear()
    {
        transform.GetChild(CustomerNumber).gameObject.SetActive(false);
        GamePlay.Instance.noOfCustomers--;
        GamePlay.Instance.UpdateHUD();
        if (GamePlay.Instance.noOfCustomers > 0)
        {
            CustomerNumber++;
            SelectCustomer();
        }
        else
        {
            GamePlay.Instance.total = GamePlay.Instance.coinsEarned;
            MenuManager.Instance.PushMenu(GameManager.GameState.LevelComplete);
        }
    }
}
