/*
 * Start-up menu: it restores the sound setting into two toggle buttons, shows a top banner ad, and
 * starts a timed interstitial cycle in which each loaded ad is shown and the next request is
 * scheduled. The play button loads scene index 1, and the sound buttons store the choice under the
 * "Sound" key that later scenes read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class SplashScreen : MonoBehaviour {

    public Button btnPlay;
    public Button btnSoundPassive;
    public Button btnSound;

    // Use this for initialization
    void Start () {

        
        // A missing "Sound" key defaults to 1 (on), and writing it back stores that default;
        // exactly one of the two sound buttons stays visible.
        int soundactive = PlayerPrefs.GetInt("Sound",1);
        PlayerPrefs.SetInt("Sound", soundactive);
        btnSound.gameObject.SetActive(soundactive == 1);
        btnSoundPassive.gameObject.SetActive(soundactive != 1);
        // Integer Random.Range excludes its maximum, so the first request waits 8 to 14 seconds.
        int waitTime = Random.Range(8, 15);
        Invoke("RequestInterstitialAds", waitTime);
        showBannerAd();
    }


    InterstitialAd interstitial;
    BannerView bannerView;

    void showBannerAd()
    {
        AdRequest request = new AdRequest.Builder().Build();

        bannerView = new BannerView(MainMenu.adBannerID, AdSize.SmartBanner, AdPosition.Top);

        bannerView.LoadAd(request);
    }

    void OnDestroy()
    {
        bannerView.Destroy();
        interstitial?.Destroy();
    }

    private void RequestInterstitialAds()
    {
        interstitial?.Destroy();
        interstitial = new InterstitialAd(MainMenu.adTransID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.OnAdLoaded += interstitial_OnAdLoaded;
        interstitial.OnAdClosed += Interstitial_OnAdClosed;
        interstitial.LoadAd(request);
    }

    private void Interstitial_OnAdClosed(object sender, System.EventArgs e)
    {
    }

    void interstitial_OnAdLoaded(object sender, System.EventArgs e)
    {
        showInterstitialAd();

        // The next request follows 15 to 31 s later; a failed load schedules nothing more.
        int waitTime = Random.Range(15, 32);
        Invoke("RequestInterstitialAds", waitTime);
    }



    public void showInterstitialAd()
    {

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }



    // Update is called once per frame
    void Update () {
	
	}

    public void btnPlayClicked()
    {
        SceneManager.LoadScene(1);
    }
    public void btnSoundClicked()
    {
        btnSound.gameObject.SetActive(false);
        btnSoundPassive.gameObject.SetActive(true);
        PlayerPrefs.SetInt("Sound", 0);
    }
    public void btnSoundPassiveClicked()
    {
        btnSound.gameObject.SetActive(true);
        btnSoundPassive.gameObject.SetActive(false);
        PlayerPrefs.SetInt("Sound", 1);
    }

}
