/*
 * Registers with the purchase manager for its lifetime and relays a completed purchase by sending
 * a named message to a configured object.
 */
using UnityEngine;

public class PurchaseInfo : MonoBehaviour
{
    [SerializeField]
    private string productID;

    [SerializeField]
    private GameObject callbackTarget;

    [SerializeField]
    private string callbackMethodName;

    private void Start()
    {
        PurchaseManager.Instance.RegisterPurchaseInfo(this);
    }

    private void OnDestroy()
    {
        if (PurchaseManager.IsAlive)
        {
            PurchaseManager.Instance.UnregisterPurchaseInfo(this);
        }
    }

    public void StartPurchase()
    {
        PurchaseManager.Instance.BuyUpgrade();
    }

    public void OnPurchased()
    {
        // Without a target or method name, the purchase is not relayed and nothing is logged.
        if (callbackTarget == null || callbackMethodName == null)
        {
            return;
        }

        callbackTarget.SendMessage(callbackMethodName);
        Debug.Log("OnPurchased:" + productID);
    }

    public string ProductID
    {
        get { return productID; }
    }
}
