/*
 * Runs the main menu scene: it keeps player progress, coins, settings and the weapon and character
 * stores in PlayerPrefs, and it swaps which UI panel is active in answer to button clicks. Awake
 * fills in default keys on a fresh install, redraws both stores and the coin labels from the saved
 * values, then may open a panel straight away based on flags read from PlayerPrefs. Each purchase
 * or selection writes PlayerPrefs first and then calls the matching Load method, so the buttons on
 * screen always follow the saved state. Rewarded videos, interstitials and in-app purchases are
 * passed to the ad and purchase singletons. A server and tournament flow shows a message panel and
 * animates a coin reward in Update.
 */
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Cases that InformUser and InformUserOk switch on to choose the message text and the retry
    /// action.
    /// </summary>
    public enum ServerState
    {
        InternetNotReachable,
        GooglePlayNotLoggedIn,
        ServerNotLoggedIn,
        DataNotUpdated,
        RewardNotClaimed,
        Checked
    }
    /// <summary>
    /// The main panels. Each navigation method turns one of these off and another on, so only one
    /// is meant to be visible at a time.
    /// </summary>
    [SerializeField]
    private GameObject MenuUI, LevelSelectionUI, LoadingUi, ExitUi;

    private SoundController soundcontrol;

    public GameObject RemoveAdsButton;

    public AudioSource Clickedbutton;

    public GameObject NoMoney;
    // The store that the no-money prompt returns to when the player declines.
    private GameObject NoMoneyStoreUI;
    [Header("Leaderboard")]
    [SerializeField]
    private GameObject LbUi;

    [SerializeField]
    private GameObject InformUI;

    public Text Inform;

    [SerializeField]
    private GameObject CoinContainer;

    [SerializeField]
    private Text Coins;

    /// <summary>
    /// True while a claimed tournament reward is still counting up on screen. ClaimCoins sets it
    /// and Update clears it once the shown value reaches the saved total.
    /// </summary>
    [HideInInspector]
    public bool CoinRewarded;

    public Text[] LocalizedRate;
    public GameObject OK;
    private ServerState CurrentServerState;
    /// <summary>
    /// Backing field for Instance. Awake assigns it.
    /// </summary>
    private static MainMenu instance;
    /// <summary>
    /// The coin value shown during the reward count-up. ClaimCoins seeds it with the total from
    /// before the reward, and Update moves it toward the new total.
    /// </summary>
    private int CurrentCoinValue;

    public Image SoundButtonImage;
    public Image NotificationButtonImage;
    public Image MusicButtonImage;
    public Image fireButtonImage;
    /// <summary>
    /// Index 1 is the "on" sprite and index 0 is the "off" sprite. OnClickSettings indexes this
    /// array directly with the 0/1 pref values, so it needs at least two entries.
    /// </summary>
    public Sprite[] toggleSprites;
    public GameObject SettingsUI;
    public AudioSource BackgroundMusic;
    public Text fireOrientText;

    public GameObject CharacterUI;
    public GameObject[] cBuyButton;
    public GameObject[] cTryButton;
    public GameObject[] cSelectButton;
    public GameObject[] cSelectedState;
    public GameObject[] cPriceTag;

    public GameObject weaponryUI;
    public GameObject[] BuyButton;
    public GameObject[] TryButton;
    public GameObject[] SelectButton;
    public GameObject[] SelectedWeapon;
    public GameObject[] PriceTag;
    public Image[] WeaponItem;
    public Sprite[] visual;

    public GameObject CoinShopUI;
    /// <summary>
    /// Every label here shows the same saved coin total. LoadCoinsVisuals refreshes all of them
    /// together.
    /// </summary>
    public Text[] TotalCoins;
    /// <summary>
    /// Its color also works as an availability marker. watchvideo(2) does nothing while the color
    /// still equals freeCoinsStartColor, and it becomes white when the coin shop opens with a video
    /// ready.
    /// </summary>
    public Image GetFreeCoins;
    /// <summary>
    /// The color GetFreeCoins has in the scene, captured in Awake before anything can recolor it.
    /// </summary>
    private Color freeCoinsStartColor;

    /// <summary>
    /// Global access point for the menu. Update calls ExitButton through this property.
    /// </summary>
    public static MainMenu Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Seeds defaults, hides every panel except MenuUI, and redraws the stores and coin labels. The
    /// redraws must come after the defaults are written, because the Load methods index their
    /// arrays using the saved values.
    /// </summary>
    void Awake()
    {
        Debug.Log("+++ MainMenu.Awake()");
        // Read before any click handler can change the color, so later equality checks compare
        // against the scene's original color.
        freeCoinsStartColor = GetFreeCoins.color;
        // Written on every wake, so the check below hides RemoveAdsButton each time.
        PlayerPrefs.SetInt("RemoveAds", 1);

        // The static Instance is set here; before any Awake it is null, and the last MainMenu to
        // wake replaces it.
        instance = this;

        // Each seeding block runs only when every key it tests is missing. If any one of them
        // exists, none are written. A key that is never written still reads as 0 through GetInt's
        // default, so the loaders treat it as unowned or off.
        if (PlayerPrefs.HasKey("LevelsCompleted") == false && PlayerPrefs.HasKey("TotalCoins") == false)
        {
            PlayerPrefs.SetInt("LevelsCompleted", 0);
            PlayerPrefs.SetInt("TotalCoins", 0);
        }

        // On a fresh install sound, music and notifications start on (1), which the settings panel
        // shows with toggleSprites[1].
        if (PlayerPrefs.HasKey("sound") == false && PlayerPrefs.HasKey("music") == false && PlayerPrefs.HasKey("notification") == false)
        {
            PlayerPrefs.SetInt("sound", 1);
            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.SetInt("notification", 1);
        }

        // Only the value 1 hides the button. Any other value leaves its scene state as it is.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            RemoveAdsButton.SetActive(false);
        }

        // Fills the coin labels before any panel opens, so the first visible frame already shows
        // the saved total.
        LoadCoinsVisuals();
        MenuUI.SetActive(true);
        LevelSelectionUI.SetActive(false);
        LoadingUi.SetActive(false);
        ExitUi.SetActive(false);
        CoinShopUI.SetActive(false);
        weaponryUI.SetActive(false);

        // A value of 0 marks a weapon as not bought. CurrentWeapon 0 is the starting weapon, which
        // LoadWeaponrySystem shows as selected without any purchase.
        if (PlayerPrefs.HasKey("Weapon1") == false && PlayerPrefs.HasKey("Weapon2") == false && PlayerPrefs.HasKey("Weapon3") == false
            && PlayerPrefs.HasKey("Weapon4") == false && PlayerPrefs.HasKey("CurrentWeapon") == false)
        {
            PlayerPrefs.SetInt("Weapon1", 0);
            PlayerPrefs.SetInt("Weapon2", 0);
            PlayerPrefs.SetInt("Weapon3", 0);
            PlayerPrefs.SetInt("Weapon4", 0);
            PlayerPrefs.SetInt("CurrentWeapon", 0);
        }

        if (PlayerPrefs.HasKey("Weapon5") == false && PlayerPrefs.HasKey("Weapon6") == false && PlayerPrefs.HasKey("Weapon7") == false
             && PlayerPrefs.HasKey("Weapon8") == false && PlayerPrefs.HasKey("Weapon9") == false && PlayerPrefs.HasKey("CurrentWeapon") == false)
        {
            PlayerPrefs.SetInt("Weapon5", 0);
            PlayerPrefs.SetInt("Weapon6", 0);
            PlayerPrefs.SetInt("Weapon7", 0);
            PlayerPrefs.SetInt("Weapon8", 0);
            PlayerPrefs.SetInt("Weapon9", 0);
        }
                if (PlayerPrefs.HasKey("Character1") == false && PlayerPrefs.HasKey("Character2") == false && PlayerPrefs.HasKey("Character3") == false
                    && PlayerPrefs.HasKey("Character4") == false && PlayerPrefs.HasKey("Character5") == false && PlayerPrefs.HasKey("CurrentCharacter") == false)
                {
                    PlayerPrefs.SetInt("Character1", 0);
                    PlayerPrefs.SetInt("Character2", 0);
                    PlayerPrefs.SetInt("Character3", 0);
                    PlayerPrefs.SetInt("Character4", 0);
                    PlayerPrefs.SetInt("Character5", 0);
                    PlayerPrefs.SetInt("CurrentCharacter", 0);
                }

        // Both loaders must run before the redirects below so that a store opened directly already
        // has the correct buttons shown.
        LoadWeaponrySystem();
        LoadCharacterSystem();
        // Chooses a panel to open on entry. MenuTapped wins over the demo flags, and TryWeapon is
        // checked before TryCharacter. When none of the conditions match, the main menu set up
        // above stays visible.
        if (PlayerPrefs.GetInt("MenuTapped") == 1)
        {
            PlayButton();
        }
        else if (PlayerPrefs.GetInt("DemoTapped") == 1 && PlayerPrefs.GetInt("TryWeapon") > 0)
        {
            // Reached when DemoTapped is 1 and TryWeapon is nonzero. OnClickTryWeapon writes
            // TryCharacter as 0, so at most one try id is nonzero after a try.
            OnClickweaponry();
        }
        else if (PlayerPrefs.GetInt("DemoTapped") == 1 && PlayerPrefs.GetInt("TryCharacter") > 0)
        {
            OnClickCharacters();
        }



    }

    /// <summary>
    /// Polls the keys and advances the reward count-up each frame.
    /// </summary>
    void Update()
    {
        // Escape opens the exit prompt only while the main panel is showing. ExitButton hides
        // MenuUI, so pressing Escape again does nothing.
        if (Input.GetKeyDown(KeyCode.Escape) && MenuUI.activeSelf) Instance.ExitButton();

        // Delete wipes every saved key. The stores on screen are not redrawn until they are loaded
        // again.
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            ResetPlayerPrefs();
        }

        if (CoinRewarded && InformUI.activeSelf && CurrentServerState == ServerState.RewardNotClaimed)
        {
            // Each frame moves the shown value a share of the remaining gap, which is
            // Time.deltaTime * 5, and rounds up to a whole coin, so it moves at least one coin and
            // reaches the total. For example, from 1000 toward 8000 at 0.02 s per frame the share
            // is 0.1, so the value becomes 1700, and the next frame 2330.
            CurrentCoinValue = Mathf.CeilToInt(Mathf.Lerp(CurrentCoinValue, PlayerPrefs.GetInt("TotalCoins"), Time.deltaTime * 5.0f));
            Coins.text = CurrentCoinValue.ToString();
            // Stops the animation once the rounded value reaches the saved total. The ceiling in
            // the step above makes the value climb by at least one coin per frame until it gets
            // there.
            if (CurrentCoinValue == PlayerPrefs.GetInt("TotalCoins"))
            {
                CoinRewarded = false;
            }
        }
    }

    /// <summary>
    /// Plays the click sound only when the "sound" pref is exactly 1.
    /// </summary>
    public void clicked()
    {

        if (PlayerPrefs.GetInt("sound") == 1)
        {
            Clickedbutton.Play();
        }

    }
    public void socialshare(int i)
    {

    }

    public void OpenGameURL(string url)
    {
    }

    /// <summary>
    /// Uses JNI to read the static int field SDK_INT of android.os.Build$VERSION. This works only
    /// when running on Android.
    /// </summary>
    public int GetSDKLevel()
    {
        System.IntPtr clazz = AndroidJNI.FindClass("android.os.Build$VERSION");
        System.IntPtr fieldID = AndroidJNI.GetStaticFieldID(clazz, "SDK_INT", "I");
        return AndroidJNI.GetStaticIntField(clazz, fieldID);
    }

    /// <summary>
    /// Hides the video icon and replaces the main panel with level selection. Awake calls this
    /// directly when MenuTapped is 1.
    /// </summary>
    public void PlayButton()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        MenuUI.SetActive(false);
        LevelSelectionUI.SetActive(true);
    }

    /// <summary>
    /// Clears all PlayerPrefs keys. Defaults are seeded again only when Awake next runs.
    /// </summary>
    public void ResetPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Returns to the main panel, requests a delayed interstitial, and shows the main-menu video
    /// icon again.
    /// </summary>
    public void LevelSelectionBackButton()
    {
        MenuUI.SetActive(true);
        LevelSelectionUI.SetActive(false);
        AdVedioCallBack.Instance.showDelayFull("10");
        Adunion4Unity.Instance.ShowVideoIconMainMenu();
    }

    /// <summary>
    /// Hides the video icon, requests a delayed interstitial with a different argument from the
    /// back buttons, then swaps the main panel for the exit prompt.
    /// </summary>
    public void ExitButton()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        AdVedioCallBack.Instance.showDelayFull("13");
        Debug.Log("+++ MainMenu.ExitButton");
        ExitUi.SetActive(true);
        MenuUI.SetActive(false);
    }

    /// <summary>
    /// Reverses ExitButton: it restores the video icon and the main panel.
    /// </summary>
    public void ExitNo()
    {
        Adunion4Unity.Instance.ShowVideoIconMainMenu();
        ExitUi.SetActive(false);
        MenuUI.SetActive(true);
    }

    public void ExitYes()
    {
        Application.Quit();
    }

    public void OnClickRemoveAd()
    {
        InAppPurchaseScript.Instance.BuyRemoveAds();
    }

    public void OnClickMoreGames()
    {

    }

    public void openpanel(GameObject obj)
    {
        obj.SetActive(true);
    }

    public void closepanel(GameObject pnl)
    {
        pnl.SetActive(false);
    }
    /// <summary>
    /// Starts a rewarded video for the main menu. Case 2 is blocked until GetFreeCoins has been
    /// recolored, meaning a video was found available when the coin shop opened or the no-money
    /// prompt sent the player to the shop.
    /// </summary>
    public void watchvideo(int x)
    {
        if (x == 2 && GetFreeCoins.color == freeCoinsStartColor)
        {
            return;
        }
        // The case number goes to the purchase singleton, and the video kind is stored in the
        // static AdVedioCallBack.type before the ad is requested.
        InAppPurchaseScript.Instance.RewaredVideoCase = x;
        AdVedioCallBack.type = AdVedioCallBack.VideoType.MainMenuwatchvideo;
        adsmanager.Instance.showVideo();
    }
    /// <summary>
    /// Adds a flat 200 coins and refreshes every coin label.
    /// </summary>
    public void Rewardcoins()
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 200);
        LoadCoinsVisuals();
    }

    /// <summary>
    /// Same request as watchvideo but with the daily-reward video type and no availability gate.
    /// </summary>
    public void dailyrewardvideo(int b)
    {
        InAppPurchaseScript.Instance.RewaredVideoCase = b;
        AdVedioCallBack.type = AdVedioCallBack.VideoType.dailyrewardvideo;
        adsmanager.Instance.showVideo();
    }
    /// <summary>
    /// Adds a flat 100 coins and refreshes the labels.
    /// </summary>
    public void rewarddailycoins()
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 100);
        LoadCoinsVisuals();
    }

    /// <summary>
    /// Flips the "sound" pref between 0 and 1 and shows the matching sprite. Any value other than 0
    /// is treated as on, so it is flipped to 0.
    /// </summary>
    public void OnClickSound()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
            SoundButtonImage.sprite = toggleSprites[1];
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            SoundButtonImage.sprite = toggleSprites[0];
        }
    }

    /// <summary>
    /// Flips the "notification" pref between 0 and 1 and updates the toggle sprite.
    /// </summary>
    public void OnClickNotification()
    {
        if (PlayerPrefs.GetInt("notification") == 0)
        {
            PlayerPrefs.SetInt("notification", 1);
            NotificationButtonImage.sprite = toggleSprites[1];
        }
        else
        {
            PlayerPrefs.SetInt("notification", 0);
            NotificationButtonImage.sprite = toggleSprites[0];
            // Turning notifications off cancels them all through NotificationManager, in addition
            // to saving the pref.
            NotificationManager.CancelAll();
        }
    }




    /// <summary>
    /// Flips the "FireButton" pref. Its sprite mapping is the reverse of the other toggles: 1 shows
    /// toggleSprites[0] with "Right", and 0 shows toggleSprites[1] with "Left".
    /// </summary>
    public void OnClickFireButton()
    {
        if (PlayerPrefs.GetInt("FireButton") == 0)
        {
            PlayerPrefs.SetInt("FireButton", 1);
            fireButtonImage.sprite = toggleSprites[0];
            fireOrientText.text = "Right";
        }
        else
        {
            PlayerPrefs.SetInt("FireButton", 0);
            fireButtonImage.sprite = toggleSprites[1];
            fireOrientText.text = "Left";
            if (PlayerPrefs.GetInt("notification") == 0)
            {
                NotificationManager.CancelAll();
            }
        }
    }


    /// <summary>
    /// Saves which weapon to try and loads the "WeaponsTest" scene behind the loading panel.
    /// TryCharacter is zeroed first so only the weapon id is set.
    /// </summary>
    public void OnClickTryWeapon(int weaponID)
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        weaponryUI.SetActive(false);
        LoadingUi.SetActive(true);
        PlayerPrefs.SetInt("TryCharacter", 0);
        PlayerPrefs.SetInt("TryWeapon", weaponID);
        SceneManager.LoadScene("WeaponsTest");

    }


    /// <summary>
    /// Flips the "music" pref. Turning it on also enables the AudioSource before Play, since a
    /// disabled source does not play.
    /// </summary>
    public void OnClickMusic()
    {
        if (PlayerPrefs.GetInt("music") == 0)
        {
            PlayerPrefs.SetInt("music", 1);
            MusicButtonImage.sprite = toggleSprites[1];
            BackgroundMusic.enabled = true;
            BackgroundMusic.Play();
        }
        else
        {
            PlayerPrefs.SetInt("music", 0);
            MusicButtonImage.sprite = toggleSprites[0];
            BackgroundMusic.Stop();
        }
    }

    /// <summary>
    /// Closes settings and returns to the main panel, with the same interstitial request and video
    /// icon as the other back buttons.
    /// </summary>
    public void OnClickSettingsBack()
    {
        MenuUI.SetActive(true);
        SettingsUI.SetActive(false);
        AdVedioCallBack.Instance.showDelayFull("10");
        Adunion4Unity.Instance.ShowVideoIconMainMenu();
    }

    /// <summary>
    /// Syncs every toggle with the saved prefs before the settings panel opens. The pref value is
    /// used as the sprite index, so sound, music and notification must each hold 0 or 1.
    /// </summary>
    public void OnClickSettings()
    {
        SoundButtonImage.sprite = toggleSprites[PlayerPrefs.GetInt("sound")];
        MusicButtonImage.sprite = toggleSprites[PlayerPrefs.GetInt("music")];

        NotificationButtonImage.sprite = toggleSprites[PlayerPrefs.GetInt("notification")];

        // Only the values 0 and 1 are handled. Any other FireButton value leaves the sprite and
        // label as they were.
        if (PlayerPrefs.GetInt("FireButton") == 0)
        {
            fireButtonImage.sprite = toggleSprites[1];
            fireOrientText.text = "Left";
        }
        else if (PlayerPrefs.GetInt("FireButton") == 1)
        {
            fireButtonImage.sprite = toggleSprites[0];
            fireOrientText.text = "Right";
        }

        MenuUI.SetActive(false);
        Adunion4Unity.Instance.HiddenVideoIcon();
        SettingsUI.SetActive(true);
    }

    public void OnClickCharacters()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        MenuUI.SetActive(false);
        CharacterUI.SetActive(true);
    }

    public void OnClickCharactersBack()
    {
        MenuUI.SetActive(true);
        CharacterUI.SetActive(false);
        AdVedioCallBack.Instance.showDelayFull("10");
        Adunion4Unity.Instance.ShowVideoIconMainMenu();
    }

    /// <summary>
    /// Redraws the character store from PlayerPrefs. Character n (1 to 5) uses index n-1 in
    /// cBuyButton, cTryButton and cPriceTag, and index n in cSelectButton and cSelectedState, where
    /// index 0 is the starting character. So the select arrays need six entries and the buy arrays
    /// five. An owned flag other than 0 or 1 leaves that character's objects untouched.
    /// </summary>
    void LoadCharacterSystem()
    {
        //for character 0
        if (PlayerPrefs.GetInt("CurrentCharacter") == 0)
        {
            // The starting character needs no purchase, so it shows either the select button or
            // the selected state.
            cSelectButton[0].SetActive(false);
            cSelectedState[0].SetActive(true);

        }
        else if (PlayerPrefs.GetInt("CurrentCharacter") != 0)
        {
            cSelectButton[0].SetActive(true);
            cSelectedState[0].SetActive(false);
        }

        //for character 1
        if (PlayerPrefs.GetInt("Character1") == 0)
        {
            // Not owned: the buy, try and price objects are shown, and both select objects are
            // hidden.
            cBuyButton[0].SetActive(true);
            cTryButton[0].SetActive(true);
            cPriceTag[0].SetActive(true);
            cSelectButton[1].SetActive(false);
            cSelectedState[1].SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Character1") == 1)
        {
            if (PlayerPrefs.GetInt("CurrentCharacter") != 1)
            {
                cBuyButton[0].SetActive(false);
                cTryButton[0].SetActive(false);
                cPriceTag[0].SetActive(false);
                cSelectButton[1].SetActive(true);
                cSelectedState[1].SetActive(false);
            }
            else if (PlayerPrefs.GetInt("CurrentCharacter") == 1)
            {
                cBuyButton[0].SetActive(false);
                cTryButton[0].SetActive(false);
                cPriceTag[0].SetActive(false);
                cSelectButton[1].SetActive(false);
                cSelectedState[1].SetActive(true);
            }
        }


        //for character 2
        if (PlayerPrefs.GetInt("Character2") == 0)
        {
            cBuyButton[1].SetActive(true);
            cTryButton[1].SetActive(true);
            cPriceTag[1].SetActive(true);
            cSelectButton[2].SetActive(false);
            cSelectedState[2].SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Character2") == 1)
        {
            if (PlayerPrefs.GetInt("CurrentCharacter") != 2)
            {
                cBuyButton[1].SetActive(false);
                cTryButton[1].SetActive(false);
                cPriceTag[1].SetActive(false);
                cSelectButton[2].SetActive(true);
                cSelectedState[2].SetActive(false);
            }
            else if (PlayerPrefs.GetInt("CurrentCharacter") == 2)
            {
                cBuyButton[1].SetActive(false);
                cTryButton[1].SetActive(false);
                cPriceTag[1].SetActive(false);
                cSelectButton[2].SetActive(false);
                cSelectedState[2].SetActive(true);
            }
        }

        //for character 3
        if (PlayerPrefs.GetInt("Character3") == 0)
        {
            cBuyButton[2].SetActive(true);
            cTryButton[2].SetActive(true);
            cPriceTag[2].SetActive(true);
            cSelectButton[3].SetActive(false);
            cSelectedState[3].SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Character3") == 1)
        {
            if (PlayerPrefs.GetInt("CurrentCharacter") != 3)
            {
                cBuyButton[2].SetActive(false);
                cTryButton[2].SetActive(false);
                cPriceTag[2].SetActive(false);
                cSelectButton[3].SetActive(true);
                cSelectedState[3].SetActive(false);
            }
            else if (PlayerPrefs.GetInt("CurrentCharacter") == 3)
            {
                cBuyButton[2].SetActive(false);
                cTryButton[2].SetActive(false);
                cPriceTag[2].SetActive(false);
                cSelectButton[3].SetActive(false);
                cSelectedState[3].SetActive(true);
            }
        }

        //for character 4
        if (PlayerPrefs.GetInt("Character4") == 0)
        {
            cBuyButton[3].SetActive(true);
            cTryButton[3].SetActive(true);
            cPriceTag[3].SetActive(true);
            cSelectButton[4].SetActive(false);
            cSelectedState[4].SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Character4") == 1)
        {
            if (PlayerPrefs.GetInt("CurrentCharacter") != 4)
            {
                cBuyButton[3].SetActive(false);
                cTryButton[3].SetActive(false);
                cPriceTag[3].SetActive(false);
                cSelectButton[4].SetActive(true);
                cSelectedState[4].SetActive(false);
            }
            else if (PlayerPrefs.GetInt("CurrentCharacter") == 4)
            {
                cBuyButton[3].SetActive(false);
                cTryButton[3].SetActive(false);
                cPriceTag[3].SetActive(false);
                cSelectButton[4].SetActive(false);
                cSelectedState[4].SetActive(true);
            }
        }

        //for character 5
        if (PlayerPrefs.GetInt("Character5") == 0)
        {
            cBuyButton[4].SetActive(true);
            cTryButton[4].SetActive(true);
            cPriceTag[4].SetActive(true);
            cSelectButton[5].SetActive(false);
            cSelectedState[5].SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Character5") == 1)
        {
            if (PlayerPrefs.GetInt("CurrentCharacter") != 5)
            {
                cBuyButton[4].SetActive(false);
                cTryButton[4].SetActive(false);
                cPriceTag[4].SetActive(false);
                cSelectButton[5].SetActive(true);
                cSelectedState[5].SetActive(false);
            }
            else if (PlayerPrefs.GetInt("CurrentCharacter") == 5)
            {
                cBuyButton[4].SetActive(false);
                cTryButton[4].SetActive(false);
                cPriceTag[4].SetActive(false);
                cSelectButton[5].SetActive(false);
                cSelectedState[5].SetActive(true);
            }
        }


    }

    /// <summary>
    /// Tries to buy a character. Character n costs 1000*n + 500 coins, so character 3 costs 3500.
    /// Coins are deducted only when the total is at least the price, so the total never drops below
    /// zero here. An ID with no case changes nothing but still redraws.
    /// </summary>
    public void OnClickBuyCharacter(int ID)
    {
        // Remembered so that declining the no-money prompt reopens this store.
        NoMoneyStoreUI = CharacterUI;
        switch (ID)
        {
            case 1:
                // On success it marks the character owned, logs the purchase, subtracts the price,
                // then equips it. For example, 4000 coins minus 3500 leaves 500.
                if (PlayerPrefs.GetInt("TotalCoins") >= 1500)
                {
                    PlayerPrefs.SetInt("Character1", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Character Bought", "1st", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 1500);
                    OnClickSelectCharacter(ID);
                }
                else
                {
                    // When coins are short, the prompt replaces the store panel.
                    // OnClickNoMoreCoinsYes or OnClickNoMoreCoinsNo decides where the player goes
                    // next.
                    NoMoney.SetActive(true);
                    CharacterUI.SetActive(false);
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt("TotalCoins") >= 2500)
                {
                    PlayerPrefs.SetInt("Character2", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Character Bought", "2nd", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 2500);
                    OnClickSelectCharacter(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    CharacterUI.SetActive(false);
                }
                break;
            case 3:
                if (PlayerPrefs.GetInt("TotalCoins") >= 3500)
                {
                    PlayerPrefs.SetInt("Character3", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Character Bought", "3rd", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3500);
                    OnClickSelectCharacter(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    CharacterUI.SetActive(false);
                }
                break;
            case 4:
                if (PlayerPrefs.GetInt("TotalCoins") >= 4500)
                {
                    PlayerPrefs.SetInt("Character4", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Character Bought", "4th", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 4500);
                    OnClickSelectCharacter(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    CharacterUI.SetActive(false);
                }
                break;
            case 5:
                if (PlayerPrefs.GetInt("TotalCoins") >= 5500)
                {
                    PlayerPrefs.SetInt("Character5", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Character Bought", "5th", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 5500);
                    OnClickSelectCharacter(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    CharacterUI.SetActive(false);
                }
                break;
            case 6:
                if (PlayerPrefs.GetInt("TotalCoins") >= 6500)
                {
                    PlayerPrefs.SetInt("Character6", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Character Bought", "6th", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 6500);
                    OnClickSelectCharacter(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    CharacterUI.SetActive(false);
                }
                break;
        }
        // Redraws the store and labels for both outcomes, including the failed case where nothing
        // was saved.
        LoadCharacterSystem();
        LoadCoinsVisuals();
    }
    /// <summary>
    /// Equips a character by id without checking ownership, then redraws the store and coin labels.
    /// </summary>
    public void OnClickSelectCharacter(int ID)
    {
        PlayerPrefs.SetInt("CurrentCharacter", ID);
        LoadCharacterSystem();
        LoadCoinsVisuals();
    }

    /// <summary>
    /// Saves the character to try, zeroes TryWeapon so only one try id is set, and loads the
    /// "WeaponsTest" scene.
    /// </summary>
    public void OnClickTryCharacter(int CharacterID)
    {
        CharacterUI.SetActive(false);
        LoadingUi.SetActive(true);
        PlayerPrefs.SetInt("TryWeapon", 0);
        PlayerPrefs.SetInt("TryCharacter", CharacterID);
        SceneManager.LoadScene("WeaponsTest");
    }

    /// <summary>
    /// Opens the weapon store and shows the store's own video icon instead of hiding it.
    /// </summary>
    public void OnClickweaponry()
    {
        Adunion4Unity.Instance.ShowVideoIconWeaponStore();
        MenuUI.SetActive(false);
        weaponryUI.SetActive(true);
    }

    /// <summary>
    /// Returns to the main panel. Unlike the other back buttons, it hides the video icon instead of
    /// showing the main-menu one.
    /// </summary>
    public void OnClickweaponryBack()
    {
        MenuUI.SetActive(true);
        weaponryUI.SetActive(false);
        AdVedioCallBack.Instance.showDelayFull("10");
        Adunion4Unity.Instance.HiddenVideoIcon();
    }
    /// <summary>
    /// Redraws the weapon store from PlayerPrefs. Weapon i (1 to 9) uses index i-1 in BuyButton,
    /// TryButton and PriceTag, and index i in SelectButton and SelectedWeapon, where index 0 is the
    /// starting weapon. So the select arrays need ten entries and the buy arrays nine.
    /// </summary>
    void LoadWeaponrySystem()
    {
        //For weapon 0
        if (PlayerPrefs.GetInt("CurrentWeapon") == 0)
        {
            SelectButton[0].SetActive(false);
            SelectedWeapon[0].SetActive(true);

        }
        else if (PlayerPrefs.GetInt("CurrentWeapon") != 0)
        {
            SelectButton[0].SetActive(true);
            SelectedWeapon[0].SetActive(false);
        }

        // Builds the key names from the loop counter, "Weapon1" through "Weapon9". An owned flag
        // other than 0 or 1 leaves that weapon's objects unchanged.
        for (int i = 1; i < 10; i++)
        {
            if (PlayerPrefs.GetInt("Weapon" + i.ToString()) == 0)
            {
                BuyButton[i - 1].SetActive(true);
                TryButton[i - 1].SetActive(true);
                PriceTag[i - 1].SetActive(true);
                SelectButton[i].SetActive(false);
                SelectedWeapon[i].SetActive(false);
            }
            else if (PlayerPrefs.GetInt("Weapon" + i.ToString()) == 1)
            {
                BuyButton[i - 1].SetActive(false);
                TryButton[i - 1].SetActive(false);
                PriceTag[i - 1].SetActive(false);

                if (PlayerPrefs.GetInt("CurrentWeapon") != i)
                {
                    SelectButton[i].SetActive(true);
                    SelectedWeapon[i].SetActive(false);
                }
                else if (PlayerPrefs.GetInt("CurrentWeapon") == i)
                {
                    SelectButton[i].SetActive(false);
                    SelectedWeapon[i].SetActive(true);
                }
            }
        }

        // Resets every item to the normal sprite first, so only the current weapon keeps the
        // highlight sprite visual[1].
        foreach (Image i in WeaponItem)
        {
            i.sprite = visual[0];
        }

        // Uses the saved CurrentWeapon as the index, so WeaponItem needs at least CurrentWeapon +
        // 1 entries.
        WeaponItem[PlayerPrefs.GetInt("CurrentWeapon")].sprite = visual[1];
    }

    /// <summary>
    /// Tries to buy a weapon using the same pattern as characters. Weapon n costs 1000*n + 500
    /// coins, so weapon 9 costs 9500. On success it saves ownership, logs the purchase, deducts the
    /// price and equips the weapon.
    /// </summary>
    public void OnClickBuyWeapon(int ID)
    {
        NoMoneyStoreUI = weaponryUI;
        switch (ID)
        {
            case 1:
                // The check uses >=, so a total exactly equal to the price succeeds and leaves 0.
                if (PlayerPrefs.GetInt("TotalCoins") >= 1500)
                {
                    PlayerPrefs.SetInt("Weapon1", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Weapon Bought", "1st", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 1500);
                    OnClickSelectWeapon(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    weaponryUI.SetActive(false);
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt("TotalCoins") >= 2500)
                {
                    PlayerPrefs.SetInt("Weapon2", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Weapon Bought", "2nd", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 2500);
                    OnClickSelectWeapon(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    weaponryUI.SetActive(false);
                }
                break;
            case 3:
                if (PlayerPrefs.GetInt("TotalCoins") >= 3500)
                {
                    PlayerPrefs.SetInt("Weapon3", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Weapon Bought", "3rd", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3500);
                    OnClickSelectWeapon(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    weaponryUI.SetActive(false);
                }
                break;
            case 4:
                if (PlayerPrefs.GetInt("TotalCoins") >= 4500)
                {
                    PlayerPrefs.SetInt("Weapon4", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Weapon Bought", "4th", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 4500);
                    OnClickSelectWeapon(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    weaponryUI.SetActive(false);
                }
                break;
            case 5:
                if (PlayerPrefs.GetInt("TotalCoins") >= 5500)
                {
                    PlayerPrefs.SetInt("Weapon5", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Weapon Bought", "5th", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 5500);
                    OnClickSelectWeapon(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    weaponryUI.SetActive(false);
                }
                break;
            case 6:
                if (PlayerPrefs.GetInt("TotalCoins") >= 6500)
                {
                    PlayerPrefs.SetInt("Weapon6", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Weapon Bought", "6th", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 6500);
                    OnClickSelectWeapon(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    weaponryUI.SetActive(false);
                }
                break;
            case 7:
                if (PlayerPrefs.GetInt("TotalCoins") >= 7500)
                {
                    PlayerPrefs.SetInt("Weapon7", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Weapon Bought", "7th", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 7500);
                    OnClickSelectWeapon(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    weaponryUI.SetActive(false);
                }
                break;
            case 8:
                if (PlayerPrefs.GetInt("TotalCoins") >= 8500)
                {
                    PlayerPrefs.SetInt("Weapon8", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Weapon Bought", "8th", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 8500);
                    OnClickSelectWeapon(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    weaponryUI.SetActive(false);
                }
                break;
            case 9:
                if (PlayerPrefs.GetInt("TotalCoins") >= 9500)
                {
                    PlayerPrefs.SetInt("Weapon9", 1);
                    GoogleAnalyticsV4.instance.LogEvent("Weapon Bought", "9th", "Bought", 1);
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 9500);
                    OnClickSelectWeapon(ID);
                }
                else
                {
                    NoMoney.SetActive(true);
                    weaponryUI.SetActive(false);
                }
                break;
        }
        LoadWeaponrySystem();
        LoadCoinsVisuals();
    }

    /// <summary>
    /// Sends the player from the no-money prompt to the coin shop and turns GetFreeCoins white,
    /// which unlocks watchvideo(2).
    /// </summary>
    public void OnClickNoMoreCoinsYes()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        weaponryUI.SetActive(false);
        CoinShopUI.SetActive(true);
        NoMoney.SetActive(false);
        // After this the button no longer equals freeCoinsStartColor, so the free-coins video can
        // be requested.
        GetFreeCoins.color = Color.white;
    }

    /// <summary>
    /// Closes the prompt and reopens whichever store was recorded in NoMoneyStoreUI. This depends
    /// on a buy call having set that field earlier.
    /// </summary>
    public void OnClickNoMoreCoinsNo()
    {
        NoMoney.SetActive(false);
        NoMoneyStoreUI.SetActive(true);
    }


    /// <summary>
    /// Equips a weapon by id without checking ownership, then redraws so the highlight moves to it.
    /// </summary>
    public void OnClickSelectWeapon(int ID)
    {
        PlayerPrefs.SetInt("CurrentWeapon", ID);
        LoadWeaponrySystem();
        LoadCoinsVisuals();
    }


    /// <summary>
    /// The free-coins button turns white only when a rewarded video is reported as available when
    /// the shop opens.
    /// </summary>
    public void OnClickCoinShop()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        // Only turns the color white here. If no video is available, the color keeps whatever
        // value it already had.
        if (adsmanager.Instance.isrewardedVideoAvailable())
            GetFreeCoins.color = Color.white;
        InitializeMetadata();
        MenuUI.SetActive(false);
        CoinShopUI.SetActive(true);
    }

    public void OnClickCoinShopBack()
    {
        MenuUI.SetActive(true);
        CoinShopUI.SetActive(false);
        AdVedioCallBack.Instance.showDelayFull("10");
        Adunion4Unity.Instance.ShowVideoIconMainMenu();
    }

    /// <summary>
    /// Routes a coin pack to the purchase singleton by its amount. Amounts without a case do
    /// nothing.
    /// </summary>
    public void OnClickBuyCoins(int Coins)
    {
        switch (Coins)
        {
            case 500:
                InAppPurchaseScript.Instance.Buy500Coins();
                break;
            case 1000:
                InAppPurchaseScript.Instance.Buy1000Coins();
                break;
            case 2000:
                InAppPurchaseScript.Instance.Buy2000Coins();
                break;
            case 4500:
                InAppPurchaseScript.Instance.Buy4500Coins();
                break;
            case 6000:
                InAppPurchaseScript.Instance.Buy6000Coins();
                break;
            case 10000:
                InAppPurchaseScript.Instance.Buy10000Coins();
                break;
            case 15000:
                InAppPurchaseScript.Instance.Buy15000Coins();
                break;
        }
    }

    void InitializeMetadata()
    {

    }

    /// <summary>
    /// Maps a pack index to its product id in ascending size order, from 0 for 500 coins to 6 for
    /// 15000 coins. Any other index gets string.Empty.
    /// </summary>
    string GetItemID(int index)
    {
        string ID;
        switch (index)
        {
            case 0:
                ID = InAppPurchaseScript.Consumable500Coins;
                break;
            case 1:
                ID = InAppPurchaseScript.Consumable1000Coins;
                break;
            case 2:
                ID = InAppPurchaseScript.Consumable2000Coins;
                break;
            case 3:
                ID = InAppPurchaseScript.Consumable4500Coins;
                break;
            case 4:
                ID = InAppPurchaseScript.Consumable6000Coins;
                break;
            case 5:
                ID = InAppPurchaseScript.Consumable10000Coins;
                break;
            case 6:
                ID = InAppPurchaseScript.Consumable15000Coins;
                break;
            default:
                ID = string.Empty;
                break;
        }
        return ID;
    }

    /// <summary>
    /// Writes the saved total into every label in TotalCoins. Callers run it after each change to
    /// "TotalCoins".
    /// </summary>
    public void LoadCoinsVisuals()
    {
        foreach (Text coin in TotalCoins)
        {
            coin.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        }
    }

    public void OnClickLeaderboard()
    {
    }

    /// <summary>
    /// Sets the message for CurrentServerState, then shows InformUI in place of the main panel. The
    /// coin container is shown only for a pending reward. Checked has no case, so the previous text
    /// stays but the panel still opens.
    /// </summary>
    void InformUser()
    {
        switch (CurrentServerState)
        {
            case ServerState.InternetNotReachable:
                SetInformUserCoinContainer(false);
                Inform.text = "Please check your Internet connection!";
                break;
            case ServerState.GooglePlayNotLoggedIn:
                SetInformUserCoinContainer(false);
                Inform.text = "Please log in from Google Play!";
                break;
            case ServerState.ServerNotLoggedIn:
                SetInformUserCoinContainer(false);
                Inform.text = "We are having issues retrieving data from Server\nPlease check back later!";
                break;
            case ServerState.DataNotUpdated:
                SetInformUserCoinContainer(false);
                Inform.text = "We are having issues retrieving data from Server\nPlease check back later!";
                break;
            // The reward text reads the rank from ServerManager and uses CalculateReward for the
            // amount.
            case ServerState.RewardNotClaimed:
                SetInformUserCoinContainer(true);
                Inform.text = "Congragulations!\nYou stood " + ServerManager.Instance.pME.rank + " in last Tournament\nPlease claim your reward of "
                    + CalculateReward(ServerManager.Instance.pME.rank) + " Coins";
                break;
        }

        InformUI.SetActive(true);
        MenuUI.SetActive(false);
    }

    /// <summary>
    /// Runs the retry step that matches the current state, then closes the panel.
    /// InternetNotReachable, RewardNotClaimed and Checked only close it.
    /// </summary>
    public void InformUserOk()
    {
        switch (CurrentServerState)
        {
            case ServerState.GooglePlayNotLoggedIn:
                GooglePlayGameServiceScript.Instance.SignIn();
                break;
            case ServerState.ServerNotLoggedIn:
                // The server login uses the id and name of the social platform's local user.
                ServerManager.Instance.LogIn(Social.localUser.id, Social.localUser.userName);
                break;
            case ServerState.DataNotUpdated:
                ServerManager.Instance.CheckReward();
                break;
            case ServerState.RewardNotClaimed:
                break;
        }





        InformUI.SetActive(false);
        MenuUI.SetActive(true);
    }

    /// <summary>
    /// Shows or hides the parent object of the Coins text, which holds the reward counter.
    /// </summary>
    public void SetInformUserCoinContainer(bool set)
    {
        Coins.transform.parent.gameObject.SetActive(set);
    }

    public void OnClickLeaderboardBack()
    {

    }

    /// <summary>
    /// Records the claim result on the player record in ServerManager. A true result marks it
    /// claimed and updated, adds the reward to the saved coins, and starts the count-up. A false
    /// result marks it unclaimed but updated and shows an error. Both paths reveal the OK button.
    /// </summary>
    public void ClaimCoins(bool state)
    {
        if (state)
        {
            ServerManager.Instance.pME.Has_Claimed = true;
            ServerManager.Instance.pME.isUpdated = true;
            // Takes the old total before adding the reward, so Update counts up from it. For
            // example, at rank 2 with 1000 coins the reward is 13000, and the display climbs from
            // 1000 to 14000.
            CurrentCoinValue = PlayerPrefs.GetInt("TotalCoins");
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + CalculateReward(ServerManager.Instance.pME.rank));
            CoinRewarded = true;
            Inform.text = "Congragulations!\nYou stood " + ServerManager.Instance.pME.rank + " in last Tournament\nPlease claim your reward of "
                    + CalculateReward(ServerManager.Instance.pME.rank) + " Coins";
            OK.SetActive(true);
        }
        else
        {
            ServerManager.Instance.pME.Has_Claimed = false;
            ServerManager.Instance.pME.isUpdated = true;
            Inform.text = "Sorry!\nWe are having issues retrieving data from Server\nPlease Check back later!";
            OK.SetActive(true);
        }
    }

    /// <summary>
    /// Gives tournament coins by rank band. Ranks 1 to 8 follow a line, ranks 9 to 14 give 1000,
    /// ranks 15 to 25 give 500, and any other rank, including 0 or a negative one, gives 0.
    /// </summary>
    int CalculateReward(int rank)
    {
        int value = 0;
        if (rank >= 1 && rank <= 8)
        {
            // Drops by 2000 per rank: rank 1 gives 15000, rank 3 gives 11000, and rank 8 gives
            // 1000, which matches the next band.
            value = -2000 * rank + 17000;
        }
        else if (rank > 8 && rank <= 14)
        {
            value = 1000;
        }
        else if (rank > 14 && rank <= 25)
        {
            value = 500;
        }
        return value;
    }
}
