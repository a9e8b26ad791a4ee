/*
 * Runs the main menu: a level picker that shows one page at a time, a top banner ad and a
 * repeating interstitial ad cycle. Start shows the Level1 page, requests the banner and schedules
 * the first interstitial request. After that, each interstitial that loads is shown at once and
 * the next request is scheduled. The arrow buttons page through Level1 to Level4 and track the
 * page in currentLevel. Each page shows its normal button when that level's PlayerPrefs flag is 1
 * and its passive button otherwise.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;



public class MainMenu : MonoBehaviour {

	/// <summary>
	/// The page the picker is showing; both arrow handlers branch on it.
	/// </summary>
	public static string currentLevel = "Level1";
	/// <summary>
	/// The level chosen for play; being static, it keeps its value across the load of build index
	/// 2, and PlatformGenerator reads it there.
	/// </summary>
	public static string selectedLevel = "Level1";
	public static string adBannerID="YOUR_BANNER_AD_UNIT_ID";
	public static string adTransID="YOUR_INTERSTITIAL_AD_UNIT_ID";
	public Button btnRight, btnLeft, btnLevel1, btnLevel2,btnLevel3,btnLevel4,btnLevel2Passive,btnLevel3Passive,btnLevel4Passive;

	InterstitialAd interstitial;
	BannerView banner;
	// Use this for initialization
	void Start () {
		// Random.Range with ints excludes the upper bound, so the first interstitial request comes
		// 8 to 14 seconds after the menu opens.
		int waitTime = UnityEngine.Random.Range(8, 15);
		// Invoke finds the method by its name string, so renaming RequestInterstitialAds stops the
		// ad cycle from starting.
		Invoke("RequestInterstitialAds",waitTime);
		showBannerAd();
		btnLeft.gameObject.SetActive(false);
		btnLevel1.gameObject.SetActive(true);
		btnLevel2.gameObject.SetActive(false);
		btnLevel3.gameObject.SetActive(false);
		btnLevel4.gameObject.SetActive(false);
		btnLevel2Passive.gameObject.SetActive(false);
		btnLevel3Passive.gameObject.SetActive(false);
		btnLevel4Passive.gameObject.SetActive(false);
		currentLevel = "Level1";
	}


	public void btnLevel1Clicked()
	{
		selectedLevel="Level1";
		// All four level buttons load build index 2; the level is told apart only by
		// selectedLevel.
		SceneManager.LoadScene(2);

	}
	public void btnLevel2Clicked()
	{
		selectedLevel="Level2";
		SceneManager.LoadScene(2);
		
	}
	public void btnLevel3Clicked()
	{
		selectedLevel="Level3";
		SceneManager.LoadScene(2);
		
	}
	public void btnLevel4Clicked()
	{
		selectedLevel="Level4";
		SceneManager.LoadScene(2);
		
	}

	/// <summary>
	/// Moves the picker one page forward: Level1 to Level2, Level2 to Level3, Level3 to Level4; on
	/// Level4 no branch matches and nothing changes. Each branch hides the other pages' buttons and
	/// shows the new page's button, normal if PlayerPrefs "LevelN" is 1 and passive otherwise.
	/// </summary>
	public void btnRightClicked()
	{
		Debug.Log("btnRightClicked");
		if(currentLevel=="Level2")
		{
			btnLevel1.gameObject.SetActive(false);
			btnLevel2.gameObject.SetActive(false);
			btnLevel4.gameObject.SetActive(false);
			btnLevel4Passive.gameObject.SetActive(false);
			btnLevel2Passive.gameObject.SetActive(false);
			if(PlayerPrefs.GetInt("Level3",0)==1)
			{
				btnLevel3.gameObject.SetActive(true);
			}
			else
			{
				btnLevel3Passive.gameObject.SetActive(true);
			}
			currentLevel = "Level3";
			btnRight.gameObject.SetActive(true);
		}
		else if(currentLevel=="Level3")
		{
			btnLevel1.gameObject.SetActive(false);
			btnLevel2.gameObject.SetActive(false);
			btnLevel3.gameObject.SetActive(false);
			btnLevel3Passive.gameObject.SetActive(false);
			btnLevel2Passive.gameObject.SetActive(false);
			if(PlayerPrefs.GetInt("Level4",0)==1)
			{
				btnLevel4.gameObject.SetActive(true);
			}
			else
			{
				btnLevel4Passive.gameObject.SetActive(true);
			}
			currentLevel = "Level4";
			// Level4 is the last page, so the forward arrow is hidden.
			btnRight.gameObject.SetActive(false);
		}
		else if(currentLevel == "Level1")
		{
			Debug.Log("SetLevel2");
			btnLevel1.gameObject.SetActive(false);
			if(PlayerPrefs.GetInt("Level2",0)==1)
			{
				btnLevel2.gameObject.SetActive(true);
			}
			else
			{
				btnLevel2Passive.gameObject.SetActive(true);
			}
		
			btnLevel4.gameObject.SetActive(false);
			btnLevel4Passive.gameObject.SetActive(false);
			btnLevel3.gameObject.SetActive(false);
			btnLevel3Passive.gameObject.SetActive(false);
			currentLevel = "Level2";
			btnLeft.gameObject.SetActive(true);
		}

	}

	/// <summary>
	/// Mirrors btnRightClicked going back one page, and Level1 has no branch. Level1's button is
	/// shown without a PlayerPrefs check, so the first level is always playable.
	/// </summary>
	public void btnLeftClicked()
	{
		Debug.Log("btnLeftClicked");
		if (currentLevel == "Level2")
		{
			btnLevel1.gameObject.SetActive(true);
			btnLevel2.gameObject.SetActive(false);
			btnLevel3.gameObject.SetActive(false);
			btnLevel4.gameObject.SetActive(false);
			btnLevel2Passive.gameObject.SetActive(false);
			btnLevel3Passive.gameObject.SetActive(false);
			btnLevel4Passive.gameObject.SetActive(false);
			currentLevel = "Level1";
			// Level1 is the first page, so the back arrow is hidden.
			btnLeft.gameObject.SetActive(false);
			btnRight.gameObject.SetActive(true);
		}
		else if(currentLevel == "Level3")
		{
			btnLevel1.gameObject.SetActive(false);
			btnLevel4.gameObject.SetActive(false);
			btnLevel4Passive.gameObject.SetActive(false);
			if(PlayerPrefs.GetInt("Level2",0)==1)
			{
				btnLevel2.gameObject.SetActive(true);
			}
			else
			{
				btnLevel2Passive.gameObject.SetActive(true);
			}
			btnLevel3.gameObject.SetActive(false);
			btnLevel3Passive.gameObject.SetActive(false);
			currentLevel = "Level2";
			btnRight.gameObject.SetActive(true);
			btnLeft.gameObject.SetActive(true);
		}
		else if(currentLevel == "Level4")
		{
			btnLevel1.gameObject.SetActive(false);
			btnLevel4.gameObject.SetActive(false);
			btnLevel4Passive.gameObject.SetActive(false);
			if(PlayerPrefs.GetInt("Level3",0)==1)
			{
				btnLevel3.gameObject.SetActive(true);
			}
			else
			{
				btnLevel3Passive.gameObject.SetActive(true);
			}
			btnLevel2.gameObject.SetActive(false);
			btnLevel2Passive.gameObject.SetActive(false);
			currentLevel = "Level3";
			btnRight.gameObject.SetActive(true);
		}
	}
	public void btnExitClicked()
	{
		SceneManager.LoadScene(0);

	}
	private void showBannerAd()
	{
		AdRequest request = new AdRequest.Builder().Build();
		banner=new BannerView(adBannerID,AdSize.SmartBanner,AdPosition.Top);
		banner.LoadAd (request);
	}

	/// <summary>
	/// interstitial stays null until the first delayed request runs, hence the null-conditional
	/// call.
	/// </summary>
	void OnDestroy()
	{
		banner.Destroy();
		interstitial?.Destroy();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void level1()
	{
		Application.LoadLevel (1);
	}

	public void levelCharacter()
	{
		Application.Quit();

		Application.LoadLevel (0);
	}

	/// <summary>
	/// Shows the interstitial only after its load has finished; the load handler calls it.
	/// </summary>
	public void showInterstitialAd()
	{
		
		if (interstitial.IsLoaded()) {
			interstitial.Show();
			
		}
	}

	/// <summary>
	/// Destroys any earlier interstitial before creating the next, so only one is held at a time.
	/// </summary>
	private void RequestInterstitialAds()
	{
		interstitial?.Destroy();
		interstitial = new InterstitialAd (adTransID);
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.OnAdLoaded += interstitial_OnAdLoaded;
		interstitial.OnAdClosed += Interstitial_OnAdClosed;
		interstitial.LoadAd (request);
		
	}
	
	private void Interstitial_OnAdClosed(object sender, EventArgs e)
	{
	}
	/// <summary>
	/// Shows the ad as soon as it loads and schedules the next request 22 to 31 seconds later, so
	/// the cycle goes on only through loads that succeed.
	/// </summary>
	private void interstitial_OnAdLoaded(object sender, EventArgs e)
	{
		showInterstitialAd();
		int waitTime = UnityEngine.Random.Range(22, 32);
		Invoke("RequestInterstitialAds",waitTime);
		
		
	}
}
