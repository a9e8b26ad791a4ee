/*
 * Runs the hero choice screen: Jet stores 0 and Jerom stores 1 in PlayerPrefs "choice", then each
 * loads build index 1. Start requests an interstitial using MainMenu's ad unit id, and closing
 * that ad also loads build index 1.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class SelectHero : MonoBehaviour {

	InterstitialAd interstitial;
	bool noAd;

	// Use this for initialization
	void Start () {
		RequestInterstitialAds ();
	}
	
	// Update is called once per frame
	void Update () {
	}


	public void showInterstitialAd()
	{
		
		if (interstitial.IsLoaded()) {
			interstitial.Show();
			
		}
	}

	private void RequestInterstitialAds()
	{
		
		
		interstitial = new InterstitialAd (MainMenu.adTransID);
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.OnAdClosed += Interstitial_OnAdClosed;
		interstitial.OnAdFailedToLoad+=Interstitial_OnAdFailedToLoad;
		interstitial.LoadAd (request);
		
	}
	
	private void Interstitial_OnAdClosed(object sender, EventArgs e)
	{
		Application.LoadLevel (1);
		
	}
	/// <summary>
	/// Records only that the interstitial failed to load; nothing else reacts here.
	/// </summary>
	private void Interstitial_OnAdFailedToLoad(object sender, EventArgs e)
	{
		noAd = true;
	
		
	}
	private void showBannerAd()
	{

		AdRequest request = new AdRequest.Builder().Build();
		BannerView banner=new BannerView(MainMenu.adBannerID,AdSize.SmartBanner,AdPosition.Top);
		banner.LoadAd (request);
	}

	public void Jet()
	{
		PlayerPrefs.SetInt ("choice", 0);
		Application.LoadLevel (1);
		
	}
	public void Jerom()
	{
		PlayerPrefs.SetInt ("choice", 1);
		Application.LoadLevel (1);
	}
}
