/*
 * Runs one match scene. Start turns on the mallet, table and collider variants picked by the
 * static settings and starts loading an interstitial ad. goalNext records a point and starts a
 * goal banner countdown in igoal. Update shrinks the banner each frame; when igoal reaches -100 it
 * may show the ad, refreshes the score text, and then either calls Win or resets the puck. Win
 * adds the match points to the saved "score" total, reports it to the leaderboard and sets wint,
 * and Update leaves for the "tables" scene five seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.SocialPlatforms;

public class Game : MonoBehaviour {

    public GameObject[] tables;
    public GameObject[] Colls;
    public GameObject[] MP1;
    public GameObject[] MP2;
    public GameObject MD;
    public GameObject D2D3D;
    public static bool d3;
    public GameObject textScore;
    public GameObject puck;
    public GameObject goal;
    private int sc1;
    private int sc2;
    /// <summary>
    /// Counts consecutive ad load failures; any successful load resets it to 0, and it caps the
    /// retries.
    /// </summary>
    private int interFault = 0;
    public int score;
    public static int winScore = 3;
    /// <summary>
    /// Goal banner countdown: goalNext sets it to 140, and -100 means idle. As a field it starts at
    /// 0, so the countdown in Update also runs once after the scene loads and ends with a puck
    /// reset.
    /// </summary>
    private float igoal;
    private float goalTime;
    private float t = 0;
    private float wint;
    public static int itable = 2;
    private bool player;

    private string interid;
    public Text scoreText;
    public Text winText1;
    public Text winText2;
    public static int level = 0;
    public static int nplayer;
    public Image DButton;
    public Sprite T2D;
    public Sprite T3D;

    private InterstitialAd interstitial;

    private static System.Action<bool> gd = null;

    void Awake()
    {
        Screen.orientation = ScreenOrientation.Portrait;

    }

    // Use this for initialization
    void Start()
    {
        interid = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        loadInter();

        score = PlayerPrefs.GetInt("score", 0);
        puck = GameObject.Find("Puck01");
        wint = 0;
        // Two-player matches always use the 2D view and hide D2D3D.
        d3 = true;
        if (nplayer == 2)
        {
            d3 = false;
            D2D3D.SetActive(false);
        }
        // Only the entry at NewPlayer1.mali stays active, so mali must be 0 to 3.
        MP1[0].SetActive(false);
        MP1[1].SetActive(false);
        MP1[2].SetActive(false);
        MP1[3].SetActive(false);
        MP1[NewPlayer1.mali].SetActive(true);
        if (nplayer == 2)
        {
            MD.SetActive(false);
            MP2[0].SetActive(false);
            MP2[1].SetActive(false);
            MP2[2].SetActive(false);
            MP2[3].SetActive(false);
            MP2[NewPlayer2.mali].SetActive(true);
        }
        tables[itable].SetActive(true);
        // Tables 2 and 4 use the second collider set; every other table uses the first.
        if (itable == 2 || itable == 4)
        {
            Colls[1].SetActive(true);
        }
        else
        {
            Colls[0].SetActive(true);
        }
    }

    public void loadInter()
    {
        interstitial = new InterstitialAd(interid);
        interstitial.OnAdFailedToLoad += InterOnAdFailedToLoad;
        interstitial.OnAdLoaded += InterOnAdLoaded;
        interstitial.OnAdClosed += InterOnAdClosed;
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    void InterOnAdClosed(object sender, EventArgs e)
    {
        Debug.Log("interClosed");
        loadInter();

    }

    void InterOnAdLoaded(object sender, EventArgs e)
    {
        Debug.Log("interLoaded");
        interFault = 0;
    }

    void InterOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Debug.Log("interFailedToLoad");
        interFault++;
        // Allows five retries after the first request; the sixth consecutive failure stops further
        // requests.
        if (interFault <= 5)
            loadInter();
    }

    // Update is called once per frame
    void Update()
    {
        if (wint > 0 && Time.time > wint + 5)
        {
            SceneManager.LoadScene("tables");
        }
        if (igoal > -100)
        {

            float tdif = Time.time - goalTime;
            // tdif is measured from the goal, not from the last frame, so the step grows over
            // time. Half a second after the goal it removes 3 per frame, and a second after it
            // removes 6.
            igoal -= Mathf.Floor(tdif * 6);
            float tx = igoal * 24;
            float ty = igoal * 12;
            // The size is igoal*24 by igoal*12 with a floor of 400 by 200. For example, igoal 20
            // gives 480 by 240, and any igoal below about 16.7 stays at the floor.
            tx = (tx < 400) ? 400 : tx;
            ty = (ty < 200) ? 200 : ty;
            goal.GetComponent<RectTransform>().sizeDelta = new Vector2(tx, ty);
            transform.position = new Vector3(0, -10, 0);
            if (igoal <= -100)
            {
                // The ad is skipped when the "air.fv" preference is nonzero, and it is shown only
                // if one has finished loading.
                if (PlayerPrefs.GetInt("air.fv", 0) == 0)
                { 
                        if (interstitial != null)
                        if (interstitial.IsLoaded())
                            interstitial.Show();
                }
                igoal = -100;
                goal.SetActive(false);
                scoreText.text = sc1 + " - " + sc2;
                // The match ends as soon as either score reaches winScore. Otherwise the puck is
                // reset with !player, which equals the argument given to goalNext.
                if (sc1 >= winScore)
                    Win(true);
                else
                    if (sc2 >= winScore)
                    Win(false);
                else
                    puck.GetComponent<Puck>().Reset(!player);
            }
        }

    }

    public void goalNext(bool player)
    {
        puck.GetComponent<Puck>().GoalChoc();
        // goalNext(false) scores for side 1 and stores player as true, so the later Reset(!player)
        // receives false.
        this.player = !player;
        if (player == false)
            sc1++;
        else
            sc2++;
        igoal = 140;
        goal.SetActive(true);
        goal.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 400);
        goalTime = Time.time;
        puck.SetActive(false);
    }

    public void Win(bool player)
    {
        score = PlayerPrefs.GetInt("score", 0);
        this.player = player;
        // Points come from sc1 times level+1, whichever side won. For example, 3 goals at level 2
        // add 9 to the stored total.
        int tsc = sc1 * (level + 1);
        score += tsc;
        PlayerPrefs.SetInt("score", score);
        Social.ReportScore(score, "YOUR_LEADERBOARD_ID", (bool success) =>
        {
            Debug.Log("----------------submit score:" + success);
        });

        if (player)
        {
            if (nplayer == 1)
            {
                winText1.gameObject.SetActive(true);
                winText1.text = "Congratulations, You Win";
                winText2.gameObject.SetActive(true);
                winText2.text = "You score " + tsc + " Points";
            }
            else
            {
                winText1.gameObject.SetActive(true);
                winText1.text = "Player 1 Wins";
            }
        }
        else
        {
            if (nplayer == 1)
            {
                winText1.gameObject.SetActive(true);
                winText1.text = "Device Wins";
            }
            else
            {
                winText1.gameObject.SetActive(true);
                winText1.text = "Player 2 Wins";
            }
        }
        wint = Time.time;
    }

    public void Exit()
    {
        SceneManager.LoadScene("tables");
    }

    public void DChange()
    {
        d3 = !d3;
        if (d3)
        {
            DButton.sprite = T2D;
        }
        else
        {
            DButton.sprite = T3D;
        }
        // Needs a scene object named "M" plus the mali index that carries NewPlayer1, whose SetD3
        // swaps the active camera.
        GameObject.Find("M" + NewPlayer1.mali).GetComponent<NewPlayer1>().SetD3(d3);
    }


}
