using UnityEngine;

/// <summary>
/// A customer of the shopping phase; the items picked for the order ride along in the cart.
/// </summary>
public class CustomerShopping : MonoBehaviour
{
    public Transform[] itemPositions;

    /// <summary>
    /// Puts a picked item into the cart at slot index; index counts the items of this customer.
    /// </summary>
    public void SetItemPosition(GameObject item, int index)
    {
        item.transform.SetParent(itemPositions[index], false);
        item.transform.localPosition = Vector3.zero;
    }
}
