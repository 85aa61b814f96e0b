/*
 * Drives the checkout side of a level: picks which item children appear, then feeds them to the
 * checkout one at a time. PrepareItems draws distinct random child indices, places those children
 * at the positions slots and queues them in the static orderList. Each PrepareOrder call takes the
 * next queued index through the static orderNo cursor, slides that item in with a price and
 * prompts the barcode reader or the calculator; OrderDragable calls it again whenever an item is
 * bagged. ResetItems and ClearList empty the two lists between rounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OrderController : MonoBehaviour
{
    /// <summary>
    /// Assigned only through SetInstance, so other scripts can reach this component only after
    /// SetInstance has been called.
    /// </summary>
    public static OrderController instance;

    public int orderActive;    
    public int lastOrderNumber;
    public int orderPrice;
    public int range;
    /// <summary>
    /// Static, so the queue cursor is shared by every instance; Start zeroes it together with
    /// orderActive.
    /// </summary>
    public static int orderNo = 0;
    public Transform[] positions;
    public GameObject[] calculatorButtons, items;
    public bool isCalculatorIn;

    private int myNumber;
    public List<int> randomList = new List<int>();
    /// <summary>
    /// Static queue of item child indices; entries build up across PrepareItems calls until
    /// ClearList, and orderNo reads it from the front.
    /// </summary>
    public static List<int> orderList = new List<int>();

    public static void SetInstance(OrderController orderController)
    {
        Debug.Log("set order instance");
        instance = orderController;
    }

    void Start ()
    {
        orderActive = 0;
        orderNo = 0;
    }

    public void PrepareOrder()
    {
        Debug.Log("order");
        // itemCounter counts the items still to be bagged; at zero no further order is drawn and
        // the customer's order is completed instead.
        if (Customer.Instance.itemCounter > 0)
        {
            GamePlay.Instance.addButton.GetComponent<Button>().enabled = true;
            // The int overload of Random.Range excludes the upper bound, so a low of 5 and a high
            // of 10 give prices 5 to 9.
            orderPrice = Random.Range(GamePlay.Instance.itemPriceLow, GamePlay.Instance.itemPriceHigh);
            // Reads orderList[orderNo] before advancing, so the queue must hold at least as many
            // entries as there are PrepareOrder calls before itemCounter reaches zero.
            orderActive = orderList[orderNo];
            orderNo++;
            transform.GetChild(orderActive).gameObject.SetActive(true);
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.conveyorBelt);
            transform.GetChild(orderActive).gameObject.GetComponent<TransitionMove>().playForward();
            transform.GetChild(orderActive).GetChild(0).GetChild(0).GetComponent<Text>().text = "$" + orderPrice;
            if (GamePlay.Instance.barcodeReader.activeSelf)
            {
                GamePlay.Instance.barcodeReader.GetComponent<TransitionScale>().enabled = true;

                if (GamePlay.Instance.tutorial == 1)
                {
                    GamePlay.Instance.tutBarcode.SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < calculatorButtons.Length; i++)
                {
                    calculatorButtons[i].GetComponent<TransitionScale>().enabled = true;
                }
                // Started by name so it can be stopped by name; in the tutorial it shows the
                // numbers hint 1.25 seconds later.
                StartCoroutine("TutNumbers");
            }
            GamePlay.Instance.calculator.GetComponent<Calculator>().SetItemCostInPOS(orderPrice);
        }
        else
        {
            Customer.Instance.OrderComplete();
        }
    }

    IEnumerator TutNumbers()
    {
        yield return new WaitForSeconds(1.25f);
        if (GamePlay.Instance.tutorial == 1)
        {
            GamePlay.Instance.tutNumbers.SetActive(true);
        }
        StopCoroutine("TutNumbers");
    }

    public void OrderAtFinalPosition()
    {
        SoundManager.Instance.oneshot.Stop();
        // The flag keeps the calculator from being activated again for later items; OrderDragable
        // clears it when the receipt reaches the wallet.
        if (!isCalculatorIn)
        {
            isCalculatorIn = true;
            GamePlay.Instance.calculator.SetActive(true);
        }
    }

    public void OrderDragableActive()
    {
        transform.GetChild(orderActive).GetComponent<OrderDragable>().enabled = true;
        transform.GetChild(orderActive).GetComponent<TransitionScale>().enabled = true;
        // Reassigned after the current child is enabled, so a later call works on the
        // lastOrderNumber child.
        orderActive = lastOrderNumber;
    }

    public void PrepareItems(int n)
    {
        // Precondition: n must not exceed range, or the retry loop below can never find an unused
        // value. Duplicates are checked against randomList, which still holds earlier picks unless
        // ResetItems has run.
        for (int i = 0; i < n; i++)
        {
            myNumber = Random.Range(0, range);
            Debug.Log("PrepareItems");
            while (randomList.Contains(myNumber))
            {
                myNumber = Random.Range(0, range);
            }
            randomList.Add(myNumber);
            orderList.Add(myNumber);
        }
        Debug.Log("Prepared");
        // Uses the first n entries of randomList, pairing pick i with positions[i], so positions
        // needs at least n entries.
        for (int i=0; i < n; i++)
        {
            transform.GetChild(randomList[i]).transform.position = positions[i].position;
            items[randomList[i]].GetComponent<Button>().enabled = true;
            items[randomList[i]].GetComponent<Button>().interactable = true;
            if (Shopping.Instance.level <= 2)
            {
                items[randomList[i]].GetComponent<SpawnMove>().Tutorial();
            }
        }
    }

    public void ResetItems()
    {
        for (int i = 0; i < randomList.Count; i++)
        {
            // An x of -200 parks the item away from its slot; child 0 is the marker that CheckItem
            // turns on.
            transform.GetChild(randomList[i]).transform.position = new Vector3(-200, 0, 0);
            transform.GetChild(randomList[i]).transform.GetChild(0).gameObject.SetActive(false);
            items[randomList[i]].GetComponent<SpawnMove>().Reset();
        }
        randomList.Clear();
    }

    public void ClearList()
    {
        orderList.Clear();
    }
    public void CheckItem(int index)
    {
        transform.GetChild(index).transform.GetChild(0).gameObject.SetActive(true);
    }

    public void ResetAll()
    {
        // Assumes this transform has at least as many children as items, matched index for index.
        for (int i = 0; i < items.Length; i++)
        {
            items[i].GetComponent<Button>().interactable = true;
            transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
