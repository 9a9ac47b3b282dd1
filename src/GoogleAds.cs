using System;
using UnityEngine;

using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using GoogleMobileAds.iOS;

public class GoogleAds : MonoBehaviour
{
	private int index;			// Android 한정 Scene 진입 시 마다 Object 방지하기 위한 TEMP 변수

	private BannerView bannerView;					// Class Banner Add
	
	private InterstitialAd interstitial;			// Class Interstitial Add
	
	private AdRequest request;						// Class Ad Request

	private static int count = 0;

	void Start ()
	{
		index = count;
		count++;

		if(index == 0)
		{
			Debug.Log("============== Ads Start");
			
			interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");		// 전면 광고
			bannerView = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);			// 배너 광고
			
			interstitial.AdClosed += HandleAdClosed;		// 전면 광고 Close 이벤트

			request = new AdRequest.Builder().Build();
			bannerView.LoadAd(request);
			ShowBannerView(true);
			
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		Debug.Log("========= Interstitial Closed");
		if(COMMONDATA.g_state_showInterstitial != 3)
		{
			COMMONDATA.g_state_showInterstitial = 3;			// 광고 종료 신호
			GameObject.Find("Object_googleAds").GetComponent<GoogleAds>().LoadInterstitial();
		}
	}

	// 배너 광고 on / off
	public void ShowBannerView(bool onShow)
	{
		if(onShow == true)
		{
			bannerView.Show();
		}
		else
		{
			bannerView.Hide();
		}
	}

	// 전면 광고 load
	public void LoadInterstitial()
	{
		interstitial.LoadAd(request);
	}
	
	// 전면 광고 show
	public void ShowInterstitial()
	{
		if(interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			Debug.Log("========= Interstitial not Load");

			COMMONDATA.g_state_showInterstitial = 3;			// 광고 종료 신호
			GameObject.Find("Object_googleAds").GetComponent<GoogleAds>().LoadInterstitial();
		}
	}
}
