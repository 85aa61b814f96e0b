/*
 * Handles a shelf item the player taps while shopping: a tap marks the item, copies it and slides
 * the copy toward the cart. The copy, parented to Shopping, tweens to moveVector and, on touching
 * a Cart-tagged collider, is handed to Shopping.MoveToCart. Shopping's itemCounter drops with each
 * tap, and reaching zero completes the order after 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnMove : MonoBehaviour
{
    public Vector3 moveVector;

    public GameObject clone;
    public GameObject checkMark;
    public GameObject clickTutorial;

    public bool clicked;

    public int childNumber;
    // Use this for initialization
    void Start()
    {
        moveVector = new Vector3(-200f, -160f, 0.0f);
        clicked = false;
    }

    public void Clone()
    {
        clickTutorial.SetActive(false);
        OrderController.instance.CheckItem(childNumber);
        // Cancels any pending Hand call from Tutorial, so the tap hint does not appear after the
        // item has been taken.
        CancelInvoke();
        StartCoroutine("Move");
    }

    public void Tutorial()
    {
        Invoke("Hand", 6f);
    }

    void Hand()
    {
        clickTutorial.SetActive(true);
    }

    private IEnumerator Move()
    {
        Shopping.Instance.itemCounter--;
        gameObject.GetComponent<Button>().interactable = false;
        // worldPositionStays true keeps the copy where the original sits on screen, so its new
        // local position becomes the tween's start.
        clone = Instantiate(gameObject, Shopping.Instance.transform, true);
        checkMark.SetActive(true);
        clone.GetComponent<BoxCollider2D>().enabled = true;
        clone.GetComponent<Button>().interactable = false;
        clone.GetComponent<TransitionMove>().from = clone.transform.localPosition;
        clone.GetComponent<TransitionMove>().to = moveVector;
        clone.GetComponent<TransitionMove>().playForward();
        clicked = true;
        // Only the tap that brings the counter to zero waits and completes the order.
        if (Shopping.Instance.itemCounter == 0)
        {

            yield return new WaitForSeconds(1.5f);
            Shopping.Instance.OrderComplete();
        }
        StopCoroutine("Move");
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Cart"))
        {
            // The collider and tween are disabled first so the cart contact is handled once.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<TransitionMove>().enabled = false;
            SoundManager.Instance.Play_OneShot(SoundManager.Instance.poof);
            Shopping.Instance.MoveToCart(this.gameObject);
            Shopping.Instance.poof.SetActive(true);
            Shopping.Instance.ResetPoofEffect();
        }
    }

    public void Reset()
    {
        checkMark.SetActive(false);
    }
}
