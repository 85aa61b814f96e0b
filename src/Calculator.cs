/*
 * Runs a cashier's point-of-sale screen: keypad digits build a price string, and AddCost checks it
 * against the price of the item last clicked. When they match, a running total, a history list and
 * the money readout all grow. Change is set by a click and then counted down by SubractChange
 * until it reaches zero. ParseText and PrintCost work as a pair to show amounts with two decimals.
 * ParseText also leaves its decimal-point count in a shared field, which AddCost reads to reject
 * entries with more than one point.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Calculator : MonoBehaviour
{

    public GameObject addButton;
    /// <summary>
    /// Digits typed so far, kept as text; null between entries.
    /// </summary>
    public string tempCost;
    public Text POSMachineText;
    public Text POSMachineText2;
    public Text historyText;
    public int itemCount;
    public int cost;
    public int change;
    public string toShow;
    public GameObject[] buttons;
    /// <summary>
    /// Decimal points found by the most recent ParseText call on non-null input; AddCost rejects an
    /// entry once this reaches 2.
    /// </summary>
    int decimalCount;


    public int currentItemCost;
    // Use this for initialization
    void Start()
    {
        historyText.text = string.Empty; 
        POSMachineText.text = "Enter Item Prices";
    }

    /// <summary>
    /// Each press resets every keypad button's scale and pulse, then makes the add button pulse as
    /// the next prompt. In tutorial step 1 the hint also moves from the numbers to the add button.
    /// </summary>
    public void EnterCost(string number)
    {
        tempCost += number;
        POSMachineText.text = tempCost;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.posButton);
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].transform.localScale = Vector3.one;
            buttons[i].GetComponent<TransitionScale>().enabled = false;
        }
        if (GamePlay.Instance.tutorial == 1)
        {
            GamePlay.Instance.tutNumbers.SetActive(false);
            GamePlay.Instance.tutAdd.SetActive(true);
        }
        addButton.GetComponent<TransitionScale>().enabled = true;
    }

    public void SetItemCostInPOS(int _cost) //Called when the object is clicked on
    {
        currentItemCost = _cost;

    }

    /// <summary>
    /// Pads an amount to two decimals using the count from ParseText. With 0, "15" becomes "15.00";
    /// with 1, "12.5" becomes "12.50"; with 2 the text is unchanged; any larger count returns null.
    /// </summary>
    public string PrintCost(int count, string toPrint)
    {
        if (count == 0)
        {
            toPrint += ".00";
            return toPrint;
        }

        if (count == 1)
        {
            toPrint += "0";
            return toPrint;
        }

        if (count == 2)
        {
            return toPrint;
        }

        return null;
    }

    public void Clear()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.posButton);
        POSMachineText.text = string.Empty;
        tempCost = null;
    }

    public void Total()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.posButton);
    }

    public void AddCost()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.posButton);
        addButton.GetComponent<TransitionScale>().enabled = false;
        if (GamePlay.Instance.tutorial == 1)
        {
            GamePlay.Instance.tutAdd.SetActive(false);
        }
        POSMachineText.text = string.Empty;
        // Reset here because ParseText returns early on null without touching the count, so a
        // stale value could otherwise reject an empty entry.
        decimalCount = 0;
        int parseHistCount = ParseText(tempCost);


        // An empty entry passes this check but keeps temp at 0, so it still ends as an incorrect
        // price.
        if (decimalCount < 2)
        {
            float temp = 0;
            if (tempCost != null)
            {
                float.TryParse(tempCost, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out temp);
            }            

            bool matchingCost = false;

            // currentItemCost is an int, so only a whole-number entry such as "12" or "12.0" can
            // equal it; "12.5" never matches.
            if (currentItemCost > 0 && temp == currentItemCost)
            {
                cost += (int)temp; //set total cost

                // The total is an integer with no point, so the count is 0 and PrintCost appends
                // ".00".
                int parseCount = ParseText(cost.ToString());

                POSMachineText.text = "Total Cost: $" + PrintCost(parseCount, cost.ToString());
                GamePlay.Instance.moneyOnMachine.text = "$" + PrintCost(parseCount, cost.ToString());
                toShow = POSMachineText.text;
                currentItemCost = 0;
                itemCount++;

                // Uses the typed text and the count taken from it before the total was formatted,
                // so "12" is shown as "+ $12.00".
                historyText.text = historyText.text + "+ $" + PrintCost(parseHistCount, tempCost) + "\n";

                matchingCost = true;
                GamePlay.Instance.coinsEarned += (int)temp;
                GamePlay.Instance.OrderMoveable();
            }

            if (!matchingCost)
            {
                POSMachineText.text = "Incorrect Price Entered";
            }
        }
        else
        {
            POSMachineText.text = "Incorrect Price Entered";
        }

        // The entry is cleared whatever the outcome, so a wrong price must be typed again from the
        // start.
        tempCost = null;
    }

    public void SetChangeInPOS(int cash) //Called when the object is clicked on
    {
        change = cash;
    }


    public void AcceptChange()
    {
        Debug.Log(change);

        int parseChange = ParseText(change.ToString());
        POSMachineText2.text = "Return: $" + PrintCost(parseChange, change.ToString());
    }

    /// <summary>
    /// A payment larger than the remaining change is ignored. Reaching zero, including when change
    /// was already zero, shows the thanks message and starts the receipt delay.
    /// </summary>
    public void SubractChange(int cash)
    {
        if (cash <= change)
        {
            change = change - cash;

            int parseChange = ParseText(change.ToString());
            POSMachineText2.text = "Return: $" + PrintCost(parseChange, change.ToString());
        }

        if (change == 0)
        {
            POSMachineText2.text = "Thank you!";
            StartCoroutine("SpawnReceipt");
        }
    }

    IEnumerator SpawnReceipt()
    {
        yield return new WaitForSeconds(1.2f);
        StopCoroutine("SpawnReceipt");
    }

    public void ResetMachine()
    {
        cost = 0;
        change = 0;
        historyText.text = string.Empty;
        POSMachineText.text = "Enter Item Prices";
        POSMachineText2.text = null;
        tempCost = null;
        currentItemCost = 0;
        itemCount = 0;
    }

    /// <summary>
    /// Counts the characters after the first decimal point. The count check runs before the point
    /// check, so the first point is not counted. A second point is itself counted and then ends the
    /// counting. "12.5" gives 1, "12." gives 0, and "1.2.3" gives 2 with decimalCount at 2.
    /// </summary>
    public int ParseText(string toParse)
    {
        if (toParse == null)
        {
            return 0;
        }

        char[] parse = toParse.ToCharArray();
        int parseCount = 0;
        decimalCount = 0;

        for (int i = 0; i < parse.Length; i++)
        {
            if (decimalCount == 1)
            {
                Debug.Log("parse[" + i + "]: " + parse[i]);
                parseCount++;
            }

            if (parse[i].Equals('.'))
            {
                decimalCount++;
            }
        }

        return parseCount;
    }
}
