// Stand-in for the in-app billing plugin. It asks no store and always answers unpaid:
// a result that is neither -1 (no answer yet) nor 0 (paid). Only a test's own call may set 0.
using UnityEngine;

public static class SampleInApp
{
	public static int nPurchaseResult = -1;
}

public static class RRInappBillingPluginKit
{
	public static void BuyProduct(string sProductId)
	{
		Engine.Print("RRInappBillingPluginKit.BuyProduct " + sProductId);
		SampleInApp.nPurchaseResult = 1;
	}
}
