/*
 * Player controller for one game scene: it scrolls the ship right on its own, steers it diagonally
 * from flags set by shipAndroid, fires a rate-limited raycast shot, and handles pickups and
 * hazards by tag. Score is the distance past x 155 plus points from destroyed targets, and each
 * time the score beats the target the level number rises and speed grows 1%. Lives are held in can
 * and mirrored to the canlar icons by canSistemi; at zero, Update ends the game. Collecting
 * targetCoinCount coins unlocks the next level in PlayerPrefs, while a banner and a
 * self-rescheduling interstitial run for the scene's lifetime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class ship : MonoBehaviour {

    public float speed;
    public bool android;
    public bool sol;
    public bool sag;
    public bool yukari;
    public bool asagi;
    Animator anim;

    public GameObject androidPanel;
    public GameObject gameOverPanel;
    public Button gameOverBtnRestart;
    public Button gameOverBtnMenu;

    /// <summary>
    /// Life icons; indices 0 to maxcan-1 must exist, as canSistemi toggles each of them.
    /// </summary>
    public GameObject[] canlar;
    public int can;
    public int maxcan;
    /// <summary>
    /// Clips by index: 0 for a coin or diamond, 1 for a hit, success or sea, 2 for a shot, 3 for a
    /// shield pickup.
    /// </summary>
    public AudioClip[] sesler;
    public int levelNo = 1;
    public Text AltinText;
    public Text CoinText;
    int targetCoinCount = 1000;
    public Text LevelText;
    public GameObject sucText2;
    /// <summary>
    /// Score to beat for the next in-game level; it is raised to 120% of the score each time it is
    /// passed.
    /// </summary>
    int target = 200;
    int LevelNr = 1;
    public int altinadet;
    float speed2, speed4;
    public bool soundisActive;

    public GameObject jet;

    public bool exey;
    public bool exay;
    public bool axay;
    public bool axey;
    float timeToFire;
    Transform firePoint;
    public float hitRate = 2f;
    public float Damage = 10f;
    public LayerMask layerMask;
    public Transform bulletTrailPrefab;
    public Transform MazzleFlashEffectPrefab;
    public GameObject plusPointText;
    int coin;
    public GameObject level1Back;
    public GameObject level2Back;
    public GameObject level3Back;
    public GameObject level4Back;
    int shootScores;
    int score;
    /// <summary>
    /// Scene name picked in MainMenu, such as "Level2"; Succeed parses its number.
    /// </summary>
    string myLevel = string.Empty;
    float oldspeed;
    bool isShieldActive;

    InterstitialAd interstitial;
    BannerView bannerView;

    private void Awake()
    {
        soundisActive = PlayerPrefs.GetInt("Sound", 1) == 1;

        // Exactly one of the four backgrounds is shown for Level1 to Level4; any other name leaves
        // all four as set in the scene.
        myLevel = MainMenu.selectedLevel;
        if (myLevel == "Level1") {
            level1Back.gameObject.SetActive (true);
            level2Back.gameObject.SetActive (false);
            level3Back.gameObject.SetActive (false);
            level4Back.gameObject.SetActive (false);
        }
        if (myLevel == "Level2") {
            level1Back.gameObject.SetActive (false);
            level2Back.gameObject.SetActive (true);
            level3Back.gameObject.SetActive (false);
            level4Back.gameObject.SetActive (false);
        }
        if (myLevel == "Level3") {
            level1Back.gameObject.SetActive (false);
            level2Back.gameObject.SetActive (false);
            level3Back.gameObject.SetActive (true);
            level4Back.gameObject.SetActive (false);
        }
        if (myLevel == "Level4") {
            level1Back.gameObject.SetActive (false);
            level2Back.gameObject.SetActive (false);
            level3Back.gameObject.SetActive (false);
            level4Back.gameObject.SetActive (true);
        }
        firePoint = transform.Find("firePoint");


        // Both game-over buttons keep their own image colour, at alpha 0.
        Color alpha = gameOverBtnRestart.GetComponent<Image>().color;
        alpha.a = 0;
        gameOverBtnRestart.GetComponent<Image>().color = alpha;

        Color alpha2 = gameOverBtnMenu.GetComponent<Image>().color;
        alpha2.a = 0;
        gameOverBtnMenu.GetComponent<Image>().color = alpha2;

    }

    void showBannerAd()
    {
        AdRequest request = new AdRequest.Builder().Build();


        // Each game creates a new top banner from MainMenu.adBannerID; OnDestroy removes it.
        bannerView = new BannerView(MainMenu.adBannerID, AdSize.SmartBanner, AdPosition.Top);

        bannerView.LoadAd(request);
    }

    void OnDestroy()
    {
        bannerView.Destroy();
        interstitial?.Destroy();
    }

    void Start () {
        CoinText.text = "0/" + targetCoinCount;

        anim = GetComponent<Animator>();
        can = maxcan;
        canSistemi();
        speed2 = speed * 2;
        speed4 = speed * 4;

        LevelText.text = "Level" + LevelNr.ToString() + " Target:" + target.ToString();
        showBannerAd();

        // The first interstitial request comes 25 to 44 seconds after start, since the integer
        // maximum is excluded.
        int waitTime = Random.Range(25, 45);
        Invoke("RequestInterstitialAds", waitTime);

        // Character choice 1 hides the jet object, sets the animator's Karakter to 1 and swaps the
        // sprite of each of the five pcanN and canN icons; choice 0 shows the jet; any other value
        // changes neither.
        int karakter = PlayerPrefs.GetInt("choice");
        jet = GameObject.Find("ship");
        if (karakter == 1) {
            jet.SetActive(false);
            anim.SetInteger ("Karakter", 1);
            Sprite kafa1 = (Sprite)Resources.Load("kwa_kafa", typeof(Sprite));
            GameObject can1;
            for (int i = 1; i < 6; i++)
            {
                can1 = GameObject.Find("pcan" + i);
                can1.GetComponent<Image>().sprite = kafa1;
                can1 = GameObject.Find("can" + i);
                can1.GetComponent<Image>().sprite = kafa1;
            }
        }
        else if (karakter == 0) {
            jet.SetActive(true);
            anim.SetInteger ("Karakter", 0);
        }
    }

    void Update()
    {
        // This check runs every frame while lives are zero or below, so olme repeats each frame
        // once the game is over.
        if(can <= 0)
            olme();
    }

    void FixedUpdate () {
        // Example: x at 200 with 30 shot points gives 200 - 155 + 30 = 75.
        score = (int)transform.position.x - 155 + shootScores;

        AltinText.text = "Score: " + score.ToString();
        // Example: a score of 201 against a target of 200 raises the target to (int)(241.2) = 241,
        // the level number by one and speed by 1%.
        if (score > target)
        {
            target = (int)(score * 1.2f);
            LevelNr++;
            LevelText.text = "Level" + LevelNr.ToString() + " Target:" + target.ToString();

            speed = speed * 1.01f;
        }

        // Forward speed is 0.7 * speed units per second; down or up adds the same amount
        // vertically, so steering is diagonal, and down takes priority over up.
        float hizimiz = 0.7f;
        if (axay)
        {
            // Shoot is called each physics step while the fire flag is held; Shoot itself limits
            // the rate.
            Shoot();
        }
        if (asagi)
        {
            anim.SetFloat ("Hiz", 0f);
            transform.localScale = new Vector2 (2, 2);
            transform.Translate (hizimiz * speed * Time.deltaTime, -1f * hizimiz * speed * Time.deltaTime, 0);
        } 
        else if (yukari) {
            anim.SetFloat ("Hiz", Mathf.Abs(hizimiz));
            transform.localScale = new Vector2 (2, 2);
            transform.Translate (hizimiz * speed * Time.deltaTime, hizimiz * speed * Time.deltaTime, 0);
        }
        else {
            anim.SetFloat ("Hiz", Mathf.Abs(hizimiz));
            transform.localScale = new Vector2 (2, 2);
            transform.Translate (hizimiz * speed * Time.deltaTime, 0, 0);
        }
	}

    void Shoot()
    {
        // hitRate is forced to 5 on each call, so shots are at least 2 / 5 = 0.4 s apart.
        hitRate = 5f;
        firePoint = transform.Find("firePoint");
        Debug.Log("Fired");
        if (timeToFire < Time.time)
        {
            timeToFire = Time.time + 2f / hitRate;
            Effect();
            // The ray starts 8 units ahead of firePoint, points straight along +x and reaches 20
            // units; only the first collider hit counts.
            Vector2 firePointPosition = new Vector2(firePoint.position.x + 8, firePoint.position.y);
            Vector2 aimPoint = new Vector2(firePoint.position.x + 20, firePoint.position.y);

            RaycastHit2D hit;
            Ray2D ray = new Ray2D(firePointPosition, aimPoint - firePointPosition);


            hit = Physics2D.Raycast(ray.origin, ray.direction, 20);


            if (hit)
            {
                Debug.Log("True");

                // Only colliders with a Target component score; a hit on anything else still
                // spends the shot.
                Target target = hit.collider.GetComponent<Target>();
                if (target != null)
                {

                    plusPointText.GetComponent<Text>().text = "+" + target.point.ToString();
                    plusPointText.SetActive(true);

                    target.TakeDamage(1);
                    shootScores = shootScores + target.point;
                    Invoke("pluspointShowFalse", 0.4f);
                }

            }

        }

    }

    void pluspointShowFalse()
    {
        plusPointText.SetActive(false);
    }

    void Effect()
    {
        // The trail spawns at the fire point; the flash is parented to it so it follows the ship,
        // scaled to 2 and removed after 0.2 s.
        Instantiate(bulletTrailPrefab, firePoint.position, firePoint.rotation);

        Transform muzzleFlash = Instantiate(MazzleFlashEffectPrefab, firePoint.position, firePoint.rotation);
        muzzleFlash.parent = firePoint;

        if (soundisActive)
            GetComponent<AudioSource>().PlayOneShot(sesler[2]);

        float Size = Random.Range(2f, 2f);
        muzzleFlash.localScale = new Vector3(Size, Size, Size);
        Destroy(muzzleFlash.gameObject, 0.2f);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
    }

    /// <summary>
    /// With myLevel "Level2" this sets the "Level3" key to 1 and loads scene index 1 after one
    /// second. myLevel must be "Level" followed by an integer, or int.Parse throws.
    /// </summary>
    void Succeed(){
        if(soundisActive)
            GetComponent<AudioSource>().PlayOneShot(sesler[1]);

        sucText2.SetActive(true);
        int levelnoInt = int.Parse(myLevel.Replace("Level", string.Empty));
        levelnoInt = levelnoInt + 1;
        string nextLevelName = "Level" + levelnoInt.ToString();
        PlayerPrefs.SetInt(nextLevelName, 1);
        Invoke("NextLevel", 1f);
    }

    void NextLevel(){
        SceneManager.LoadScene (1);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {


        // Each coin adds 1 and each diamond 10 toward targetCoinCount; for example, 995 plus a
        // diamond gives 1005, which reaches 1000 and calls Succeed.
        if (collision.gameObject.tag == "coin")
        {
            if(soundisActive)
                GetComponent<AudioSource>().PlayOneShot(sesler[0]);

            coin++;
            CoinText.text = coin.ToString() + "/" + targetCoinCount;
            Destroy(collision.gameObject);

            if (coin >= targetCoinCount)
            {
                Succeed();
            }
        }

        if (collision.gameObject.tag == "diamond")
        {
            if(soundisActive)
                GetComponent<AudioSource>().PlayOneShot(sesler[0]);

            coin = coin + 10;

            CoinText.text = coin.ToString() + "/" + targetCoinCount;
            Destroy(collision.gameObject);

            if (coin >= targetCoinCount)
            {
                Succeed();
            }
        }

        // Destroy is deferred to the end of the frame, so the shark's Target component can still
        // be read below.
        if (collision.gameObject.tag == "shark")
        {
            anim.SetBool("Pat", true);
            Destroy(collision.gameObject);

            if(soundisActive)
                GetComponent<AudioSource>().PlayOneShot(sesler[1]);

            // Unshielded, a hit costs one life and resets the hit animation after one second;
            // shielded, the shark is scored like a shot target and must carry a Target component.
            if (!isShieldActive)
            {
                anim.SetBool("Pat", true);
                can--;
                Invoke("Duzelt", 1f);
                canSistemi();
            }
            else
            {
                Target target = collision.gameObject.GetComponent<Target>();

                plusPointText.GetComponent<Text>().text = "+" + target.point.ToString();
                plusPointText.SetActive(true);

                target.TakeDamage(1);
                shootScores = shootScores + target.point;
                Invoke("pluspointShowFalse", 0.4f);
            }
        }

        // The "taban" tag costs a life the same way but is never scored.
        if (collision.gameObject.tag == "taban")
        {
            if(soundisActive)
                GetComponent<AudioSource>().PlayOneShot(sesler[1]);

            if (!isShieldActive)
            {
                anim.SetBool("Pat", true);
                can--;
                Invoke("Duzelt", 1f);
                canSistemi();
            }
        }

        // Reaching "sea" shows the success text and returns to scene index 1 after 0.5 s without
        // unlocking a level.
        if (collision.gameObject.tag == "sea")
        {
            if (soundisActive)
                GetComponent<AudioSource>().PlayOneShot(sesler[1]);

            sucText2.SetActive(true);
            Invoke("NextLevel", 0.5f);
        }

        if (collision.gameObject.tag == "shield")
        {
            anim.SetBool("Shield", true);
            if (soundisActive)
                GetComponent<AudioSource>().PlayOneShot(sesler[3]);

            // The shield lasts 17 s: at 15 s the finishing animation starts, and at 17 s the flag
            // clears, speed returns to oldspeed and the animator flags reset. A second pickup
            // queues another set of timers without cancelling the first.
            isShieldActive = true;
            Invoke("ShieldActiveFinish", 15f);
            Invoke("ShieldActiveFalse", 17f);
            Invoke("Duzelt", 17f);
            Destroy(collision.gameObject);
            // Speed gained from level-ups during the shield is lost when oldspeed is restored.
            oldspeed = speed;
        }
    }

    void ShieldActiveFinish()
    {
        anim.SetBool("ShieldFinishing", true);
    }

    void ShieldActiveFalse()
    {
        isShieldActive = false;
        anim.SetBool("ShieldFinishing", false);
        speed = oldspeed;
    }

    void Duzelt()
    {
        anim.SetBool("Shield", false);
        anim.SetBool("ShieldFinishing", false);
        anim.SetBool("Pat", false);
    }

    /// <summary>
    /// This hides every icon, then shows the first can of them; for example, can 3 with maxcan 5
    /// shows icons 0 to 2, and can at or below 0 shows none.
    /// </summary>
    void canSistemi()
    {
        for (int i = 0; i < maxcan; i++)
            canlar[i].SetActive(false);
        for (int i = 0; i < can; i++)
            canlar[i].SetActive(true);
    }

    void olme()
    {
        // Zero speed freezes forward motion; the final score is stored under "Score" and the
        // game-over panel is shown.
        speed = 0f;
        PlayerPrefs.SetInt("Score", score);
        gameOverPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// LoadMenu and NextLevel both load build index 1; RestartGame reloads index 2.
    /// </summary>
    public void LoadMenu(){
        SceneManager.LoadScene(1);
    }

    public void RestartGame()
    {
        SceneManager.LoadScene(2);
    }

    void yukleme(){
        Application.LoadLevel(0);
    }

    public void Menu(){
        Application.LoadLevel(1);
    }

    public void showInterstitialAd()
    {   

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    private void RequestInterstitialAds()
    {
        // A new ad object is made per request and the previous one is destroyed. Only a successful
        // load schedules the next request, 22 to 31 s later. If a load fails, no further request follows.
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

        int waitTime = Random.Range(22, 32);
        Invoke("RequestInterstitialAds", waitTime);
    }



}
