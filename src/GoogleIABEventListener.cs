/*
 * Sets up Google Play in-app billing through the Prime31 plugin and reports purchase outcomes to
 * gameplay through COMMONDATA.g_purchaseState: 1 after the bought product has been consumed, 2
 * after a failure, with GameMain polling the value and resetting it to 0. A static counter keeps
 * one instance across scene loads: the first instance initializes billing and queries the single
 * product, and later instances destroy their GameObject. Handlers are attached in OnEnable and
 * removed in OnDisable, so a destroyed duplicate does not keep receiving events.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;


public class GoogleIABEventListener : MonoBehaviour
{
	private int index;			// Android 한정 Scene 진입 시 마다 Object 방지하기 위한 TEMP 변수
	private string _publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";           // 자신의 Google Public Key를 입력해 주세요.

	string[] _products = new string[1];				// Product 갯수

	private static int count = 0;

	#region MonoBehaviour

	void Start()
	{
		// count is static, so only the first instance created in the process sees index 0.
		index = count;
		count++;
		
		if(index == 0)
		{
			_products[0]= "continue_1_1000";
			
			Debug.Log("============== IAB Start");
			
			GoogleIAB.setAutoVerifySignatures( true );
			GoogleIAB.init(_publicKey);
			
			// Queries the one product listed in _products.
			GoogleIAB.queryInventory(_products);

			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(this.gameObject);
			Resources.UnloadUnusedAssets();
		}
	}
	#endregion

	void OnEnable()
	{
		// Listen to all events
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	
	#region Google IAB methods

	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" ); 
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	

	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ) 
	{ 
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}

	/// <summary>
	/// The product is consumed right away so it can be bought again; gameplay sees success only
	/// when the consume succeeds.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );

		// Consume
		GoogleIAB.consumeProduct (_products[0]);
	}
	
	
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );

		// An error containing "Already" is handled by consuming the product, whose success event
		// then sets state 1; any other error sets state 2.
		if(error.Contains("Already") == true)
		{
			// Consume
			GoogleIAB.consumeProduct (_products[0]);
		}
		else
		{
			COMMONDATA.g_purchaseState = 2;
		}
	}

	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
		// Signals GameMain to restart the timer while keeping the player in place.
		COMMONDATA.g_purchaseState = 1;
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		COMMONDATA.g_purchaseState = 2;
	}
	#endregion
}
