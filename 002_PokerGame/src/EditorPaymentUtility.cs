/// <summary>
/// Three plain holders of public string properties for store purchase result data, with no logic;
/// they relate to one another only through how callers fill their string fields.
/// </summary>
public class GPPayloadJson {
	public string orderId {get; set;}
	public string packageName {get; set;}
	public string productId {get; set;}
	public string purchaseTime {get; set;}
	public string purchaseState {get; set;}
	public string purchaseToken {get; set;}
}

public class GPPaymentResultObj {
	public string Store {get; set;}
	public string TransactionID {get; set;}
	public string Payload {get; set;}
}

public class GPPaymentResultPayload {
	public string json {get; set;}
	public string signature {get; set;}
}
