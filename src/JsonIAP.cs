/*
 * Plain data holders with no behaviour; the two marked serializable pair an error string with a
 * record of product and order identifiers.
 */
using UnityEngine;

public class JsonIAP
{
    public string Store;
    public string TransactionID;
    public string Payload;
}

[System.Serializable]
public class UnityChannelPurchaseError
{
    public string error;
    public UnityChannelPurchaseInfo purchaseInfo;
}

[System.Serializable]
public class UnityChannelPurchaseInfo
{
    public string productCode;
    public string gameOrderId;
    public string orderQueryToken;
}
