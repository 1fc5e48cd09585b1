/*
 * Carries one store purchase (product id, receipt, timestamp, token and order id) from the
 * verifier to the server confirmation call, which hands it back as its callback object.
 */
using System.Security.Cryptography;

public class CloudPurchaseData
{
    public string productIdentifier;
    public string receipt;
    public string timeStamp;
    public string token;
    public string order_id;

    /// <summary>
    /// Token and order id start empty here; sendToVerification reads their Length, so they must not
    /// be null.
    /// </summary>
    public CloudPurchaseData(string _productId, string _receipt, string _timestamp)
    {
        productIdentifier = _productId;
        receipt = _receipt;
        timeStamp = _timestamp;
        token = string.Empty;
        order_id = string.Empty;
    }

    public CloudPurchaseData(string _productId, string _receipt, string _timestamp, string _token, string _order_id)
    {
        productIdentifier = _productId;
        receipt = _receipt;
        timeStamp = _timestamp;
        token = _token;
        order_id = _order_id;
    }
}
