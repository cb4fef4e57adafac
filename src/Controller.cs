/*
 * Runs the main menu of a table game. It restores saved state, slides rows of menu buttons in and
 * out frame by frame, lets the player browse tables and pick options, then writes the choices into
 * static fields on Game, NewPlayer1 and NewPlayer2 and loads the "airtable" scene. Awake starts
 * the first slide-in through ButtonsOn. Update then moves the buttons according to bstep and
 * raises mstep when a slide finishes, and the Button handlers read mstep, with npressed blocking
 * repeat presses, to start the next slide. PlayerPrefs flags under the "t", "m" and "Rank" keys
 * decide what is playable, and the purchase methods pass indices to a Purchaser component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class Controller : MonoBehaviour
{
    private string text01;
    private string text01b;
    private string text02;
    private string text02b;
    private string text03;
    private string text03b;
    private string text4;
    private string text5;
    private string text5b;
    private string text5c;
    private string text6;
    private string textA1;
    private string textA1b;
    private string textA2;
    private string textA2b;
    private string textA3;
    private string textA3b;
    private string textA3c;
    private string textA3d;
    private string textA4b;
    private string textA5;

    private string textB1;
    private string textB1b;
    private string textB2;
    private string textB2b;
    private string textB3;
    private string textB3b;

    private string textC1;
    private string textC1b;
    private string textC2;
    private string textC2b;
    private string textC3;
    private string textC3b;

    private string textD1;
    private string textD2;
    private string textD2a;
    private string textD2b;
    private string textD2c;

    private float tw;
    private int credits;

    /// <summary>
    /// Static, so its value outlives this scene and is shared with any other code that reads
    /// Controller.adson. Awake sets it from the saved "sc1" flag, and it is false only when that
    /// flag is 1.
    /// </summary>
    public static bool adson = true;

    public int[] tabcredits;

    /// <summary>
    /// Indices 0 to 4 form the first menu row and 5 to 7 the second. ButtonsOn, the slide loops in
    /// Update, the table browsers and the "air.fv" check all index straight into this array, so it
    /// needs at least eight entries.
    /// </summary>
    public GameObject[] mbuttons;
    public GameObject[] mtexts;

    public float scamx = 66.88f;
    public float scamy = 12.19f;
    public float scamz = -11.31f;
    public float srcamx = 68.624f;
    public float srcamy;
    public float srcamz = -3.368f;
    public float srotx = 63.336f;
    public float sroty;
    public float srotz;

    public float speedt = 1f;
    public float speedr = 1f;

    public float rotx;
    public float roty;
    public float rotz;

    public float[] camx;
    public float[] camy;
    public float[] camz;

    public int ntables = 6;

    private bool shadows;

    public GameObject buttonBuy;
    public GameObject buttonStart;
    public GameObject left;
    public GameObject right;
    public GameObject select;

    public GameObject camera;
    public GameObject ball;
    public Light light;
    public float speed = 0.1f;

    public GameObject[] tables;
    public GameObject[] mains;
    public GameObject[] canvas;

    public int table;

    /// <summary>
    /// Static and separate from bstep and mstep. Update checks it for the values 1 (spin the
    /// current table), -10 (timed return to the menu) and 90 (delayed start button), and
    /// HandleRewardBasedVideoClosed checks it for 1.
    /// </summary>
    public static int step;

    /// <summary>
    /// Start time of the step -10 and step 90 waits, compared against Time.time in Update.
    /// </summary>
    private float t;
    private Vector3 spos;
    private Quaternion srot;
    private Quaternion tsrot;
     
    /// <summary>
    /// Frame counter for the current slide, reset to 1 by ButtonsOn and ButtonsOff and raised once
    /// per Update. Button k in a row only starts moving once this passes 10 times its position in
    /// the row, which staggers the row.
    /// </summary>
    public int mbion;
    public int mbioff;
    /// <summary>
    /// Selects which slide Update runs: 1 brings in buttons 0 to 4, 10 takes them out, 20 brings in
    /// 5 to 7, and 30 and 40 take 5 to 7 out. 0 means no slide is running.
    /// </summary>
    public int bstep;
    /// <summary>
    /// Menu stage reached once a slide ends: 1 after the first row is in, 2 after the second row is
    /// in, 3 while the first choice is made on mains[4], and 4 while the second player chooses.
    /// </summary>
    public int mstep;

    private string appid;
    private string natid;
    private string vidid;
    private string interid;
    private string banid;
    private RewardBasedVideoAd rewardBasedVideo;
    private NativeExpressAdView nativeExpressAdView;
    private bool rewardBasedEventHandlersSet;
    private bool vidloaded;
    public AudioSource audioSource;
    private AudioClip credSound;
    private InterstitialAd interstitial;
    /// <summary>
    /// Time of the last leaderboard request, used by Button4 to allow at most one request every 3
    /// seconds.
    /// </summary>
    private float st;
    private Purchaser purchaser;
    public GameObject purchaserObject;
    private int score;
    private BannerView bannerView;
    private bool nativeLoaded;
    private int natFault;
    private bool banLoaded;
    private int banFault;
    private bool interLoaded;
    private int interFault;
    private bool videoLoaded;
    private int videoFault;
    private int fbiFault;
    private int fbnFault;
    private bool isFBILoaded;
    private bool isFBNLoaded;
    private int nshow;

    public Image[] SButton;
    public Sprite TSelect;
    public Text TPlayer;
    /// <summary>
    /// Time at which the first player chose in two-player mode. While it is 0, the delayed
    /// reopening of mains[4] in Update stays off.
    /// </summary>
    private float t2p;

    /// <summary>
    /// Counts the row choices already made (0, 1, 2). During a slide-out mstep keeps its old value,
    /// so without this guard a second tap in that time would run the same handler branch again.
    /// </summary>
    private int npressed;

    // Use this for initialization
    void Awake()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        npressed = 0;
        // A nonzero "air.fv" flag, which NoAds stores, leaves button 2 disabled from the start.
        if (PlayerPrefs.GetInt("air.fv", 0) != 0)
        {
            mbuttons[2].GetComponent<Button>().interactable = false;
        }
        // Table 0's rank flag is always on, so Button0 never sends table 0 to BuyTable.
        PlayerPrefs.SetInt("Rank0", 1);
        adson = PlayerPrefs.GetInt("sc1", 0) != 1 ? true : false;
        credits = PlayerPrefs.GetInt("sc2", 0);
        score = PlayerPrefs.GetInt("sc", 0);
        audioSource = GetComponent<AudioSource>();
        credSound = (AudioClip)Resources.Load("Rise06");
        tw = 0.0f;
        // Fills the localized strings before anything can show them, for example textA3c in
        // HandleRewardBasedVideoClosed.
        InitText();
        bstep = 0;
        mstep = 0;
        mbion = 0;
        mbioff = 0;
        step = 1;
        // The second argument is the slide code, so this puts buttons 0 to 4 off-screen at x =
        // -500 and starts slide 1.
        ButtonsOn(5, 1);

    }

    /// <summary>
    /// Runs when a rewarded video closes. It asks for the next video at once with a fresh request
    /// on the same id, so another one can be loading before the player asks.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs e)
    {
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, vidid);
        // On the menu step, mtexts[5] shows the waiting message, because the new video has only
        // just been requested.
        if (step == 1)
        {
            mtexts[5].GetComponent<Text>().text = textA3c;
        }
    }

    // Use this for initialization
    void Start()
    {

        // Fetched here rather than in Awake, so the purchase handlers only work after Start has
        // run.
        purchaser = purchaserObject.GetComponent<Purchaser>();

        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();
        // The callback only logs the result. Nothing else in this class waits on sign-in, except
        // that ShowLeaderboardUI in Button4 goes through the same Social API.
        UnityEngine.Social.localUser.Authenticate((bool success) => {
            Debug.Log("social auth:" + success);
        });

        // The rating prompt appears at most once: "rated" is set to 1 right after the first
        // prompt, and the prompt needs a positive saved "score".
        if (PlayerPrefs.GetInt("score", 0) > 0 && PlayerPrefs.GetInt("rated", 0) == 0)
        {
            Debug.Log("rate");
            GameSlyce.RateManager.Instance.Show();
            PlayerPrefs.SetInt("rated", 1);
        }

    }

    // Update is called once per frame
    void Update()
    {

        // While on the menu step the shown table turns about its Y axis at 28 degrees per second.
        // Scaling by Time.deltaTime keeps that rate the same at any frame rate.
        if (step == 1)
        {
            Vector3 a = tables[table].transform.rotation.eulerAngles;
            tables[table].transform.rotation = Quaternion.Euler(new Vector3(a.x, a.y + 28f * Time.deltaTime, a.z));
        }

        // Once 3 seconds have passed since t, this shows the interstitial if ads are on and one is
        // loaded, brings the first row back with ButtonsOn(5, 1), and restarts the timer from now.
        if (step == -10 && Time.time > t + 3f)
        {
            if (adson && interstitial != null && interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            ButtonsOn(5, 1);
            t = Time.time;
        }

        // Slide-in of the first row. Each frame a button that has reached its turn moves right by
        // 30 until it is at or past x = -5. From -500 that takes 17 frames: after 16 it is at -20,
        // and the 17th puts it at +10.
        if (bstep == 1)
        {
            // Button 4 is turned off on every frame of this slide, even though ButtonsOn has just
            // turned it on, so it never takes part in the first row's animation.
            mbuttons[4].SetActive(false);
            // Button 0 is hidden only when ads are off and the first row has been shown before.
            // Coming from Awake, mstep is still 0, so button 0 stays.
            if (!adson && mstep == 1)
            {
                mbuttons[0].SetActive(false);
            }
            mbion++;
            for (int i = 0; i < 5; i++)
            {
                if (mbuttons[i].activeSelf)
                {

                    // The stagger. Button 3 starts at mbion 31 and lands at 47, well before the
                    // cutoff at 60.
                    if (mbion > (i - 0) * 10)
                    {
                        if (mbuttons[i].GetComponent<RectTransform>().anchoredPosition.x < -5f)
                        {
                            mbuttons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(mbuttons[i].GetComponent<RectTransform>().anchoredPosition.x + 30f, mbuttons[i].GetComponent<RectTransform>().anchoredPosition.y);
                        }
                    }

                }
            }

            // After about 60 frames every button has landed. The stage becomes 1 and the start
            // button appears. ButtonsOn hid the start button so that it could not be pressed
            // during the slide.
            if (mbion > 60)
            {
                mstep = 1;
                bstep = 0;
                buttonStart.SetActive(true);
            }
        }

        // Slide-out of the first row, moving left by 30 per frame while x is above -500. From the
        // landed +10 that is exactly 17 frames, ending on -500.
        if (bstep == 10)
        {
            mbion++;
            for (int i = 0; i < 5; i++)
            {
                if (mbuttons[i].activeSelf)
                {

                    if (mbion > (i - 0) * 10)
                    {
                        if (mbuttons[i].GetComponent<RectTransform>().anchoredPosition.x > -500f)
                        {
                            mbuttons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(mbuttons[i].GetComponent<RectTransform>().anchoredPosition.x - 30f, mbuttons[i].GetComponent<RectTransform>().anchoredPosition.y);
                        }
                    }

                }
            }
            // Buttons are deactivated only after frame 50. By then button 3, which started at 31,
            // has finished its 17 steps.
            if (mbion > 50)
            {
                bstep = 0;
                for (int i = 0; i < 5; i++)
                {
                    mbuttons[i].SetActive(false);
                }
                // One player goes on to the second row (buttons 5 to 7, slide 20). Two players
                // skip that row and go straight to the choice panel at stage 3.
                if (Game.nplayer == 1)
                {
                    ButtonsOn(3, 20);
                }
                else
                {
                    mstep = 3;
                    mains[0].SetActive(false);
                    mains[1].SetActive(false);
                    mains[2].SetActive(false);
                    mains[3].SetActive(false);
                    mains[4].SetActive(true);
                    // Entries 2 to 4 whose "m" flag is set show the TSelect sprite. Entries 0 and
                    // 1 are never changed here.
                    for (int i = 2; i <= 4; i++)
                    {
                        if (PlayerPrefs.GetInt("m" + i, 0) == 1)
                        {
                            SButton[i].sprite = TSelect;
                        }
                    }

                }
            }
        }
        // Same slide-in as slide 1, but for buttons 5 to 7, with the stagger counted from index 5.
        // It ends at stage 2 instead of showing the start button.
        if (bstep == 20)
        {
            mbion++;
            for (int i = 5; i < 8; i++)
            {
                if (mbuttons[i].activeSelf)
                {

                    if (mbion > (i - 5) * 10)
                    {
                        if (mbuttons[i].GetComponent<RectTransform>().anchoredPosition.x < -5f)
                        {
                            mbuttons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(mbuttons[i].GetComponent<RectTransform>().anchoredPosition.x + 30f, mbuttons[i].GetComponent<RectTransform>().anchoredPosition.y);
                        }
                    }

                }
            }
            // Stage 2 is what lets Button1, Button2 and Button3 record a level, and what lets
            // Button4 take this row out.
            if (mbion > 60)
            {
                mstep = 2;
                bstep = 0;
            }
        }

        // Slide-out of the second row. When it ends it opens the choice panel exactly as the
        // two-player path of slide 10 does.
        if (bstep == 30)
        {
            mbion++;
            for (int i = 5; i < 8; i++)
            {
                if (mbuttons[i].activeSelf)
                {

                    if (mbion > (i - 5) * 10)
                    {
                        if (mbuttons[i].GetComponent<RectTransform>().anchoredPosition.x > -500f)
                        {
                            mbuttons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(mbuttons[i].GetComponent<RectTransform>().anchoredPosition.x - 30f, mbuttons[i].GetComponent<RectTransform>().anchoredPosition.y);
                        }
                    }

                }
            }
            if (mbion > 50)
            {
                bstep = 0;
                mstep = 3;
                mains[0].SetActive(false);
                mains[1].SetActive(false);
                mains[2].SetActive(false);
                mains[3].SetActive(false);
                mains[4].SetActive(true);
                for (int i = 2; i <= 4; i++)
                {
                    if (PlayerPrefs.GetInt("m" + i, 0) == 1)
                    {
                        SButton[i].sprite = TSelect;
                    }
                }
            }
        }
        // Same slide-out as slide 30, but once mbion passes 50 it only switches the panels. It
        // does not change bstep or mstep, so this block runs again on every later frame.
        if (bstep == 40)
        {
            mbion++;
            Debug.Log(mbion);
            for (int i = 5; i < 8; i++)
            {
                if (mbuttons[i].activeSelf)
                {

                    if (mbion > (i - 5) * 10)
                    {
                        if (mbuttons[i].GetComponent<RectTransform>().anchoredPosition.x > -500f)
                        {
                            mbuttons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(mbuttons[i].GetComponent<RectTransform>().anchoredPosition.x - 30f, mbuttons[i].GetComponent<RectTransform>().anchoredPosition.y);
                        }
                    }

                }
            }
            if (mbion > 50)
            {
                mains[0].SetActive(false);
                mains[1].SetActive(false);
                mains[2].SetActive(false);
                mains[3].SetActive(false);
                mains[4].SetActive(true);
            }
        }

        // Waits 2.5 seconds from t, then shows the start button. Moving to 91 makes that happen
        // once.
        if (step == 90)
        {
            if (Time.time > t + 2.5f)
            {
                buttonStart.SetActive(true);


                step = 91;

            }
            else
            {
                Debug.Log(t + " - " + Time.time);
            }
        }

        // In two-player mode, 1.5 seconds after the first choice the panel reopens, labelled for
        // the second player. Because t2p is never cleared, this runs again on every later frame.
        if (t2p > 0 && Time.time > t2p + 1.5f)
        {
            mains[4].SetActive(true);
            TPlayer.text = "Player 2";
        }

    }

    /// <summary>
    /// Moves to the next table, wrapping from ntables - 1 back to 0 (with 6 tables, 5 becomes 0).
    /// It then shows only that table, so tables needs at least ntables entries.
    /// </summary>
    public void TablesPlus()
    {
        table++;
        if (table >= ntables)
        {
            table = 0;
        }
        for (int i = 0; i < ntables; i++)
        {
            tables[i].SetActive(false);
        }
        tables[table].SetActive(true);
        // Table 0 always counts as owned. Any other table needs its "t" flag, which BuyTable sets.
        // Unowned tables disable buttons 0 and 1 and swap the start button for the buy button.
        if (table == 0 || PlayerPrefs.GetInt("t" + table, 0) == 1)
        {
            mbuttons[0].GetComponent<Button>().interactable = true;
            mbuttons[1].GetComponent<Button>().interactable = true;
            buttonStart.SetActive(true);
            buttonBuy.SetActive(false);
        }
        else
        {
            mbuttons[0].GetComponent<Button>().interactable = false;
            mbuttons[1].GetComponent<Button>().interactable = false;
            buttonStart.SetActive(false);
            buttonBuy.SetActive(true);
        }
    }

    /// <summary>
    /// Mirror of TablesPlus, wrapping from 0 to ntables - 1. The ownership check is the same, so
    /// both stay in step.
    /// </summary>
    public void TablesMinus()
    {
        table--;
        if (table < 0)
        {
            table = ntables - 1;
        }
        for (int i = 0; i < ntables; i++)
        {
            tables[i].SetActive(false);
        }
        tables[table].SetActive(true);
        if (table == 0 || PlayerPrefs.GetInt("t" + table, 0) == 1)
        {
            mbuttons[0].GetComponent<Button>().interactable = true;
            mbuttons[1].GetComponent<Button>().interactable = true;
            buttonStart.SetActive(true);
            buttonBuy.SetActive(false);
        }
        else
        {
            mbuttons[0].GetComponent<Button>().interactable = false;
            mbuttons[1].GetComponent<Button>().interactable = false;
            buttonStart.SetActive(false);
            buttonBuy.SetActive(true);
        }
    }

    /// <summary>
    /// Hands the current table index over through Game.itable, then loads the "airtable" scene,
    /// which ends this menu.
    /// </summary>
    public void Select()
    {
        Game.itable = table;
        SceneManager.LoadScene("airtable");
    }

    /// <summary>
    /// Here step is the parameter, which hides the static field, so the static step is not changed.
    /// The value becomes the slide code in bstep.
    /// </summary>
    public void ButtonsOn(int nbuttons, int step)
    {
        // Slide 1 uses the first row (0 up to nbuttons - 1), and any other code starts at button
        // 5. For example, ButtonsOn(3, 20) prepares buttons 5, 6 and 7.
        int min = step == 1 ? 0 : 5;
        buttonStart.SetActive(false);
        for (int i = min; i < nbuttons + min; i++)
        {
            mbuttons[i].SetActive(true);
            // Every button is put off-screen at x = -500 and keeps its y, so the slide always
            // starts from the same place.
            mbuttons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(-500f, mbuttons[i].GetComponent<RectTransform>().anchoredPosition.y);
        }
        // The counter restarts at 1 so the stagger in Update is measured from this call.
        mbion = 1;
        bstep = step;

    }

    /// <summary>
    /// Starts a slide-out chosen by the code passed in. It moves no buttons itself, because the
    /// slide-out loops begin from wherever the buttons already are.
    /// </summary>
    public void ButtonsOff(int step)
    {
        buttonStart.SetActive(false);
        mbion = 1;
        bstep = step;
    }

    /// <summary>
    /// Picks one set of menu strings by the system language's enum name. French, Spanish, German
    /// and Italian have their own sets, and any other language falls through to English.
    /// </summary>
    public void InitText()
    {
        string s = Application.systemLanguage.ToString();
        if (s == "French")
        {
            text01 = "AVEC OMBRES";
            text01b = "SANS OMBRES";
            text02 = "AVEC SONS";
            text02b = "SANS SONS";
            text03 = "OBTENEZ POUR ";
            text03b = " CREDITS";
            text4 = " Credits disponibles";
            text5 = "JOUEZ CETTE TABLE";
            text5b = "OBTENEZ POUR ";
            text5c = " CREDITS";
            text6 = "ACHETEZ DES CREDITS POUR OBTENIR CETTE TABLE";
            textA1 = "PAS DE PUBS 1.99$";
            textA1b = string.Empty;
            textA2 = "AVOIR DES CREDITS";
            textA2b = string.Empty;
            textA3 = "VOIR UNE VIDEO";
            textA3b = "VUE TOTALEMENT OBTENEZ 10 CREDITS";
            textA3c = "ATTENDEZ VIDEO SOIT CHARGEE";
            textA3d = "MAX 6 VIDEOS PAR JOUR";
            textA5 = "RESTORE PAS DE PUB";

            textB1 = "NOVICE";
            textB1b = "4 POINTS/CREDITS PAR VICTOIRE";
            textB2 = "ROOKIE";
            textB2b = "6 POINTS/CREDITS PAR VICTOIRE";
            textB3 = "CHAMPION";
            textB3b = "8 POINTS/CREDITS PAR VICTOIRE";

            textC1 = "60 CREDITS 0$ !!";
            textC1b = string.Empty;
            textC2 = "140 CREDITS 0$ !!";
            textC2b = string.Empty;
            textC3 = "300 CREDITS 0$ !!";
            textC3b = "BEST VALUE !!!";

            textD1 = "DEVICE GAGNE";
            textD2 = "VOUS GAGNEZ !!!";
            textD2a = "vous marquez ";
            textD2b = " points et ";
            textD2c = " credits";


        }
        else
        {
            if (s == "Spanish")
            {
                text01 = "SOMBRAS ON";
                text01b = "SOMBRAS OFF";
                text02 = "SONIDO ON";
                text02b = "SONIDO OFF";
                text03 = "OBTENER POR ";
                text03b = " CREDITOS";
                text4 = " Creditos disponibles";
                text5 = "JUGAR ESTA MESA";
                text5b = "OBTENER POR ";
                text5c = " CREDITOS";
                text6 = "COMPRAR MAS CREDITOS PARA CONSEGUIR ESTA MESA";
                textA1 = "SIN ANUNCIOS 1.99$";
                textA1b = string.Empty;
                textA2 = "OBTENER CREDITOS";
                textA2b = string.Empty;
                textA3 = "MIRAR UN VIDEO";
                textA3b = "VISTA COMPLETA GANE 10 CREDITOS";
                textA3c = "ESPERA, EL VIDEO ESTA CARGADO";
                textA3d = "MAXIMO 6 VIDEOS POR DIA";
                textA5 = "RESTORE SIN ANUNCIOS";


                textB1 = "NOVICE";
                textB1b = "GANAR 4 PUNTOS/CREDITOS";
                textB2 = "ROOKIE";
                textB2b = "GANAR 6 PUNTOS/CREDITOS";
                textB3 = "CHAMPION";
                textB3b = "GANAR 8 PUNTOS/CREDITOS";

                textC1 = "60 CREDITOS 0$ !!";
                textC1b = string.Empty;
                textC2 = "140 CREDITOS 0$ !!";
                textC2b = string.Empty;
                textC3 = "300 CREDITOS 0$ !!";
                textC3b = "MEJOR PUNTUACION !!!";

                textD1 = "EL DISPOSITIVO GANA";
                textD2 = "USTED GANA !!!";
                textD2a = "tu marcas ";
                textD2b = "  puntos y ";
                textD2c = " creditos";
            }
            else
            {
                if (s == "German")
                {
                    text01 = "SCHATTEN EIN";
                    text01b = "SCHATTEN AUS";
                    text02 = "TON EIN";
                    text02b = "TON AUS";
                    text03 = "ERHALTEN FUR ";
                    text03b = " KREDITEN";
                    text4 = " Krediten verfugbar";
                    text5 = "AN DIESEM TISCH SPIELEN";
                    text5b = "ERHALTEN FUR ";
                    text5c = " KREDITEN";
                    text6 = "KAUFEN SIE MEHR KREDITEN, DIESE TABELLE ZU ERHALTEN";
                    textA1 = "KEINE WERBUNG 1.99$";
                    textA1b = string.Empty;
                    textA2 = "KREDITEN ERHALTEN";
                    textA2b = string.Empty;
                    textA3 = "EIN VIDEO ANSEHEN";
                    textA3b = "10 KREDITEN FUR VOLLSTANDIG ANGESEHENE WERBUNG";
                    textA3c = "BITTE WARTEN, VIDEO WIRD GELADEN";
                    textA3d = "MAX 6 VIDEOS TAGLICH";
                    textA5 = "RESTORE KEINE WERBUNG";


                    textB1 = "NOVICE";
                    textB1b = "4 PUNKTE/KREDITEN GEWINNEN";
                    textB2 = "ROOKIE";
                    textB2b = "6 PUNKTE/KREDITEN GEWINNEN";
                    textB3 = "CHAMPION";
                    textB3b = "8 PUNKTE/KREDITEN GEWINNEN";

                    textC1 = "60 KREDITEN 0$ !!";
                    textC1b = string.Empty;
                    textC2 = "140 KREDITEN 0$ !!";
                    textC2b = string.Empty;
                    textC3 = "300 KREDITEN 0$ !!";
                    textC3b = "BESTER WERT!!!";

                    textD1 = "GERATE GEWINNT";
                    textD2 = "SIE GEWINNEN !!!";
                    textD2a = "Sie punkten ";
                    textD2b = " Punkte und ";
                    textD2c = " Credits";
                }
                else
                {
                    if (s == "Italian")
                    {
                        text01 = "OMBRE SÌ";
                        text01b = "OMBRE NO";
                        text02 = "AUDIO SI";
                        text02b = "AUDIO NO";
                        text03 = "OTTIENI PER ";
                        text03b = " CREDITI";
                        text4 = " Crediti disponibili";
                        text5 = "GIOCA SU QUESTO CAMPO";
                        text5b = "OTTIENI PER ";
                        text5c = " CREDITI";
                        text6 = "COMPRA PIU CREDITI PER RICEVERE QUESTO CAMPO";
                        textA1 = "ESSUNA PUBBLICITA $,99";
                        textA1b = string.Empty;
                        textA2 = "OTTIENI CREDITI";
                        textA2b = string.Empty;
                        textA3 = "GUARDA UN VIDEO";
                        textA3b = "SE LO GUARDI TUTTO RICEVI 10 CREDITI";
                        textA3c = "ATTENDI IL CARICAMENTO DEL VIDEO";
                        textA3d = "MAX 6 VIDEO AL GIORNO";
                        textA5 = "RESTORE ESSUNA PUB";


                        textB1 = "NOVICE";
                        textB1b = "VITTORIA DA 4 PUNTI/CREDITI";
                        textB2 = "ROOKIE";
                        textB2b = "VITTORIA DA 6 PUNTI/CREDITI";
                        textB3 = "CHAMPION";
                        textB3b = "VITTORIA DA 8 PUNTI/CREDITI";

                        textC1 = "60 CREDITI A 0$ !!";
                        textC1b = string.Empty;
                        textC2 = "140 CREDITI A 0$ !!";
                        textC2b = string.Empty;
                        textC3 = "300 CREDITI A 00$ !!";
                        textC3b = "MIGLIORE OFFERTA!!!";

                        textD1 = "DISPOSITIVO VINTO";
                        textD2 = "SI VINCE !!!";
                        textD2a = "ti segnali ";
                        textD2b = " punti e ";
                        textD2c = " crediti";
                    }
                    else
                    {
                        text01 = "SHADOWS ON";
                        text01b = "SHADOWS OFF";
                        text02 = "SOUND ON";
                        text02b = "SOUND OFF";
                        text03 = "GET FOR ";
                        text03b = " CREDITS";
                        text4 = " Credits Available";
                        text5 = "PLAY THIS TABLE";
                        text5b = "GET FOR ";
                        text5c = " CREDITS";
                        text6 = "BUY MORE CREDITS TO GET THIS TABLE";
                        textA1 = "NO ADS 1.99$";
                        textA1b = string.Empty;
                        textA2 = "GET CREDITS";
                        textA2b = string.Empty;
                        textA3 = "WATCH A VIDEO";
                        textA3b = "VIEW COMPLETED GET 10 CREDITS";
                        textA3c = "WAIT VIDEO IS LOADED";
                        textA3d = "MAX 6 VIDEOS PER DAY";
                        textA5 = "RESTORE NO ADS";


                        textB1 = "NOVICE";
                        textB1b = "4 POINTS/CREDITS WIN";
                        textB2 = "ROOKIE";
                        textB2b = "6 POINTS/CREDITS WIN";
                        textB3 = "CHAMPION";
                        textB3b = "8 POINTS/CREDITS WIN";

                        textC1 = "60 CREDITS 0$ !!";
                        textC1b = string.Empty;
                        textC2 = "140 CREDITS 0$ !!";
                        textC2b = string.Empty;
                        textC3 = "300 CREDITS 0$ !!";
                        textC3b = "BEST VALUE !!!";

                        textD1 = "DEVICE WINS";
                        textD2 = "YOU WIN !!!";
                        textD2a = "you score ";
                        textD2b = " points and ";
                        textD2c = " credits";
                    }
                }
            }
        }
    }

    /// <summary>
    /// The "Rank" flag for the shown table decides the action. If it is set, the side arrows are
    /// hidden and slide 20 brings in the second row. Otherwise the table is bought through
    /// BuyTable.
    /// </summary>
    public void Button0()
    {
        if (PlayerPrefs.GetInt("Rank" + table, 0) == 1)
        {
            left.SetActive(false);
            right.SetActive(false);
            mbion = 1;
            bstep = 20;
        }
        else
        {
            BuyTable(table);
        }
    }

    /// <summary>
    /// The first branch fires only at stage 1 before any choice, and the second only at stage 2
    /// after one. Each branch raises npressed, so the same tap cannot also meet the other branch's
    /// condition.
    /// </summary>
    public void Button1()
    {
        if ((mstep == 1) && (npressed == 0))
        {
            left.SetActive(false);
            right.SetActive(false);
            Game.nplayer = 1;
            ButtonsOff(10);
            npressed = 1;
        }
        if ((mstep == 2) && (npressed == 1))
        {
            left.SetActive(false);
            right.SetActive(false);
            Game.level = 0;
            ButtonsOff(30);
            npressed = 2;
        }
        // The stage 4 check comes before the stage 3 check. A press at stage 3 that moves to stage
        // 4 therefore cannot fall through and also make the second player's choice in the same
        // call.
        if (mstep == 4)
        {
            mains[4].SetActive(false);
            NewPlayer2.mali = 0;
            Select();
        }
        if (mstep == 3)
        {

            NewPlayer1.mali = 0;
            // With two players, the panel closes and t2p starts the 1.5 second wait in Update
            // before it reopens for the second player. With one player the scene loads at once.
            if (Game.nplayer == 2)
            {
                t2p = Time.time;
                mains[4].SetActive(false);
                mstep = 4;
            }
            else
            {
                Select();
            }
        }
    }

    /// <summary>
    /// Same flow as Button1, but it picks two players or level 1. On the choice panel it also needs
    /// the "m2" flag.
    /// </summary>
    public void Button2()
    {
        if ((mstep == 1) && (npressed == 0))
        {
            left.SetActive(false);
            right.SetActive(false);
            Game.nplayer = 2;
            ButtonsOff(10);
            npressed = 1;
        }
        if ((mstep == 2) && (npressed == 1))
        {
            left.SetActive(false);
            right.SetActive(false);
            Game.level = 1;
            ButtonsOff(30);
            npressed = 2;
        }
        if (mstep >= 3)
        {
            // Without the flag, the press goes to the purchase flow instead of making a choice.
            if (PlayerPrefs.GetInt("m" + 2, 0) == 1)
            {
                if (mstep == 4)
                {
                    mains[4].SetActive(false);
                    NewPlayer2.mali = 1;
                    Select();
                }
                if (mstep == 3)
                {
                    NewPlayer1.mali = 1;
                    if (Game.nplayer == 2)
                    {
                        t2p = Time.time;
                        mains[4].SetActive(false);
                        mstep = 4;
                    }
                    else
                    {
                        Select();
                    }
                }
            }
            else
            {
                BuyM2();
            }
        }

    }

    /// <summary>
    /// Only rows with a third option reach here, so there is no stage 1 branch. At stage 2 it
    /// records level 2. On the choice panel it needs "m3", and it also hides the side arrows before
    /// loading for the second player.
    /// </summary>
    public void Button3()
    {
        if ((mstep == 2) && (npressed == 1))
        {
            left.SetActive(false);
            right.SetActive(false);
            Game.level = 2;
            ButtonsOff(30);
            npressed = 2;
        }
        if (mstep >= 3)
        {
            if (PlayerPrefs.GetInt("m" + 3, 0) == 1)
            {
                if (mstep == 4)
                {
                    left.SetActive(false);
                    right.SetActive(false);
                    mains[4].SetActive(false);
                    NewPlayer2.mali = 2;
                    Select();
                }
                if (mstep == 3)
                {
                    NewPlayer1.mali = 2;
                    if (Game.nplayer == 2)
                    {
                        t2p = Time.time;
                        mains[4].SetActive(false);
                        mstep = 4;
                    }
                    else
                    {
                        Select();
                    }
                }
            }
            else
            {
                BuyM3();
            }
        }

    }

    public void Button4()
    {
        // Leaderboard requests are throttled: a press within 3 seconds of the last one (st) is
        // ignored.
        if (mstep == 1 && Time.time > st + 3f)
        {
            Debug.Log("leader");
            UnityEngine.Social.ShowLeaderboardUI();
            st = Time.time;
        }
        // At stage 2 the arrows come back and slide 30 takes the second row out without setting
        // Game.level, so npressed stays 1.
        if (mstep == 2)
        {
            left.SetActive(true);
            right.SetActive(true);
            mbion = 1;
            bstep = 30;
        }
        // Same choice pattern as Button2 and Button3, using the "m4" flag and value 3.
        if (mstep >= 3)
        {
            if (PlayerPrefs.GetInt("m" + 4, 0) == 1)
            {
                if (mstep == 4)
                {
                    mains[4].SetActive(false);
                    NewPlayer2.mali = 3;
                    Select();
                }
                if (mstep == 3)
                {
                    NewPlayer1.mali = 3;
                    if (Game.nplayer == 2)
                    {
                        t2p = Time.time;
                        mains[4].SetActive(false);
                        mstep = 4;
                    }
                    else
                    {
                        Select();
                    }
                }
            }
            else
            {
                BuyM4();
            }
        }

    }

    public void Button5()
    {
        purchaser.RestorePurchases();
    }

    public void BuyNoAds()
    {
        purchaser.BuyNonConsumable(0);
    }

    /// <summary>
    /// Saves the same "air.fv" flag that Awake checks, so button 2 also stays disabled on later
    /// launches.
    /// </summary>
    public void NoAds()
    {
        PlayerPrefs.SetInt("air.fv", 1);
        mbuttons[2].GetComponent<Button>().interactable = false;
    }

    public void BuyT()
    {
        purchaser.BuyNonConsumable(table);
    }

    /// <summary>
    /// BuyM2, BuyM3 and BuyM4 pass fixed indices 6, 7 and 8 to the Purchaser.
    /// </summary>
    public void BuyM2()
    {
        purchaser.BuyNonConsumable(6);
    }

    public void BuyM3()
    {
        purchaser.BuyNonConsumable(7);
    }

    public void BuyM4()
    {
        purchaser.BuyNonConsumable(8);
    }

    /// <summary>
    /// Sets the ownership flag, then refreshes the screen without changing the table. Decrementing
    /// first lets TablesPlus step back to the same index, and from table 0 the -1 wraps back to 0.
    /// </summary>
    public void BuyTable(int t)
    {
        PlayerPrefs.SetInt("t" + t, 1);
        table--;
        TablesPlus();
    }

    /// <summary>
    /// Saves the flag for entry t, then marks every owned entry from 2 to 4. Entries are only ever
    /// marked, never cleared.
    /// </summary>
    public void BuyMallet(int t)
    {
        Debug.Log("BuyMallet:" + t);
        PlayerPrefs.SetInt("m" + t, 1);
        for (int i = 2; i <= 4; i++)
        {
            if (PlayerPrefs.GetInt("m" + i, 0) == 1)
            {
                SButton[i].sprite = TSelect;
                Debug.Log("change");
            }
        }

    }

}
