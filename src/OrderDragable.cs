/*
 * Lets the player drag a checkout item or the receipt across the canvas and reacts when it touches
 * the bag or the wallet. Dragging follows the pointer in canvas space and stops the object's
 * pulse, and releasing puts it back where the drag began. Touching the object named Bag consumes
 * the item and asks OrderController for the next one, while the receipt touching the wallet sends
 * the customer walking off and stops the timer. Leaving either collider resets the matching
 * effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OrderDragable : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler
{
    private Vector2 pos;
    private Canvas myCanvas;
    private Vector3 startPosition;
    // Use this for initialization
    void Start()
    {
        // Requires an object tagged Canvas in the scene; its RectTransform and camera are used to
        // map the pointer.
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The local position is stored so OnEndDrag can return the object to this spot.
        startPosition = GetComponent<RectTransform>().localPosition;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.currency2);
        this.gameObject.GetComponent<TransitionScale>().enabled = false;
        if (GamePlay.Instance.tutorial == 1)
        {
            if (transform.name == "reciept")
            {
                GamePlay.Instance.tutReceipt.SetActive(false);
            }
            else
            {
                GamePlay.Instance.tutItem.SetActive(false);
                GamePlay.Instance.tutNumbers.SetActive(false);
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The pointer is read from Input.mousePosition rather than eventData, converted into the
        // canvas's local space, and then turned back into world space for transform.position.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform,
           Input.mousePosition, myCanvas.worldCamera,
           out pos);
        transform.position = myCanvas.transform.TransformPoint(pos);

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GetComponent<RectTransform>().localPosition = startPosition;
        this.gameObject.GetComponent<TransitionScale>().enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Bag")
        {
            GamePlay.Instance.poof.SetActive(true);
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.poof);
            // Decremented before PrepareOrder so that call sees the remaining count and completes
            // the order once it reaches zero.
            Customer.Instance.itemCounter--;
            this.gameObject.GetComponent<TransitionScale>().enabled = false;
            this.gameObject.GetComponent<OrderDragable>().enabled = false;
            this.gameObject.SetActive(false);
            // The position is zeroed while the object is inactive, so it sits at its parent's
            // origin when it is reused.
            transform.localPosition = Vector3.zero;
            other.gameObject.GetComponent<TransitionScale>().enabled = false;
            OrderController.instance.PrepareOrder();
        }
        // Both the wallet and the receipt are deactivated, and isCalculatorIn is cleared so the
        // next OrderAtFinalPosition shows the calculator again.
        if (other.name == "wallet" && transform.name == "reciept")
        {
            GamePlay.Instance.starBurst3.SetActive(true);
            this.gameObject.GetComponent<TransitionScale>().enabled = false;
            other.gameObject.GetComponent<TransitionScale>().enabled = false;
            this.gameObject.SetActive(false);
            other.gameObject.SetActive(false);
            GamePlay.Instance.cashMachineOpen.SetActive(false);
            OrderController.instance.isCalculatorIn = false;
            Customer.Instance.customers[Customer.Instance.CustomerNumber].Stop();
            // Uses the second TransitionMove on the current customer's child, so that object needs
            // at least two. It plays after the current animation is stopped and before Walk
            // starts, with the model turned to 90 degrees on y.
            Customer.Instance.transform.GetChild(Customer.Instance.CustomerNumber).GetComponents<TransitionMove>()[1].playForward();
            Customer.Instance.customers[Customer.Instance.CustomerNumber].Play("Walk");
            Customer.Instance.customers[Customer.Instance.CustomerNumber].gameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
            GamePlay.Instance.moneyOnMachine.text = string.Empty;
            GamePlay.Instance.StopTimer();
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "Bag")
        {
            GamePlay.Instance.ResetPoofEffect();
        }
        if (other.name == "wallet" && transform.name == "reciept")
        {
            GamePlay.Instance.ResetStars();
        }
    }
}
