/*
 * Test buttons that start in-app purchases of two test items and open the Facebook test scene;
 * every purchase result is logged at error level.
 */
using UnityEngine;

public class TestBuy : MonoBehaviour {


	static IAPManager.PurchaseItemCallback purchaseItemCallback;

	private void buy(string sku)
	{
		// Any result other than Error or Success is logged as a cancel.
		IAPManager.PurchaseItem (sku, delegate(IAPManager.Result error) 
		                             {
			if (error == IAPManager.Result.Error)
			{
				Log.Error("Error in request");
			}
			else if (error == IAPManager.Result.Success)
			{
				Log.Error("OK request");
			}
			else 
			{
				Log.Error("Cancel request");
			}
		});
	}
	
	public void onClickBuy01()
	{
		this.buy("gacha_test_01");
	}

	public void onClickBuy02()
	{
		this.buy("gacha_test_02");
	}

	public void onGoToTest()
	{
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.TestFacebook);
	}
}
