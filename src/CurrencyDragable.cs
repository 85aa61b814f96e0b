/*
 * Lets a currency UI element be dragged across the canvas and snaps it back to where the drag
 * began on release. Payment happens through 2D trigger contact. Touching the object whose name
 * matches itemToCollide hides the element, decrements the customer's outstanding currency count
 * and plays card-reader or cash feedback. When that count drops to zero or below, the current
 * customer's receipt is shown, and Print fills it over time before making it draggable. Leaving
 * the target resets the star effect.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CurrencyDragable : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler
{

    private Vector2 pos;
    public Transform position;
    private Canvas myCanvas;
    private Vector3 startPosition;
    public GameObject itemToCollide;
    // Use this for initialization
    void Start()
    {
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();

    }
    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = GetComponent<RectTransform>().localPosition;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.currency1);
        gameObject.GetComponent<TransitionScale>().enabled = false;
        Debug.Log(GamePlay.Instance.tutorial);
        if (GamePlay.Instance.tutorial == 1)
        {
            Debug.Log("dragging in");
            GamePlay.Instance.tutCard.SetActive(false);
            GamePlay.Instance.tutCash.SetActive(false);
           
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Maps the pointer from screen space into the canvas rectangle through the canvas camera,
        // then back to world space, so the element sits under the pointer.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out pos);
        transform.position = myCanvas.transform.TransformPoint(pos);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Restores the position saved in OnBeginDrag, which also overrides the position set by a
        // trigger hit during the drag.
        GetComponent<RectTransform>().localPosition = startPosition;
        gameObject.GetComponent<TransitionScale>().enabled = true;

    }

    void OnTriggerEnter2D(Collider2D other)
    {
     
        // Matching is by name only, so any collider with the same name as the target counts.
        if (other.name == itemToCollide.transform.name)
        {

            GamePlay.Instance.starBurst2.SetActive(true);

            gameObject.GetComponent<Image>().enabled = false;

            transform.localPosition = new Vector2(0, -57); //y offset rotating back to normal

            Customer.Instance.numberOfCurrency--;
            GamePlay.Instance.cashMachineOpen.GetComponent<TransitionScale>().enabled = false;

            // While the card machine is shown, its second child lights for one second through
            // Reset and a beep plays; otherwise the cash sound plays.
            if (GamePlay.Instance.cardMachine.activeSelf == true)
            {
                GamePlay.Instance.cardMachine.transform.GetChild(1).gameObject.SetActive(true);
                GamePlay.Instance.cardMachineClosed.GetComponent<TransitionScale>().enabled = false;
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.beep);
                StartCoroutine("Reset");
            }
            else
            {
                SoundManager.Instance.Play_OneShot(SoundManager.Instance.currency2);
            }

            if (Customer.Instance.numberOfCurrency <= 0)
            {
                // Receipt and wallet arrays are both indexed by the current customer number.
                GamePlay.Instance.receipt[Customer.Instance.CustomerNumber].SetActive(true);
                StartCoroutine("Print");
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == itemToCollide.transform.name)
        {
            GamePlay.Instance.ResetStars();
        }
    }




    IEnumerator Reset()
    {
        yield return new WaitForSeconds(1f);
        GamePlay.Instance.cardMachine.transform.GetChild(1).gameObject.SetActive(false);

        StopCoroutine("Reset");
    }

    IEnumerator Print()
    {
        Customer.Instance.wallet[Customer.Instance.CustomerNumber].gameObject.GetComponent<TransitionScale>().enabled = true;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.receipt);

        while (true)
        {
            yield return new WaitForSeconds(.0625f);

            // Starting from zero, 32 steps of 0.03125 every 0.0625 s fill the receipt in about two
            // seconds. Both values are powers of two, so the sum lands exactly on 1 for the
            // equality test.
            GamePlay.Instance.receipt[Customer.Instance.CustomerNumber].GetComponent<Image>().fillAmount += 0.03125f;

            if (GamePlay.Instance.receipt[Customer.Instance.CustomerNumber].GetComponent<Image>().fillAmount == 1)
            {
                GamePlay.Instance.receipt[Customer.Instance.CustomerNumber].GetComponent<TransitionScale>().enabled = true;
                GamePlay.Instance.receipt[Customer.Instance.CustomerNumber].GetComponent<OrderDragable>().enabled = true;
                if (GamePlay.Instance.tutorial == 1)
                {
                    GamePlay.Instance.tutReceipt.SetActive(true);
                }
                StopCoroutine("Print");
            }
        }
    }

}
