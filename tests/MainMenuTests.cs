/*
 * Drives the main menu through the player's commands and checks its screens, prefs, labels and
 * sprites. Each test starts with empty prefs and a freshly loaded menu, which writes the defaults.
 * A test that needs another starting save calls LoadMenu again. Screens are checked by which named
 * objects are active, and prices and rewards by the change in TotalCoins. Pay answers are unpaid
 * unless a test turns on AnswerPaid, which it turns off again in a finally block. A Run that
 * returns false means a command ended the run, as quitting or loading another scene does.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : MenuTest
{
    /// <summary>
    /// A fresh start writes the listed keys, all 0 except the four settings, which are 1. With
    /// RemoveAds at 1, its button stays hidden.
    /// </summary>
    [Fact]
    public void StartWritesTheDefaultsAndOpensOnlyTheMenu()
    {
        Assert.Equal(new[] { "MenuUI" }, Program.Screens.Where(Open));
        Assert.True(PlayerPrefs.HasKey("TotalCoins") && PlayerPrefs.HasKey("LevelsCompleted"));
        Assert.Equal(new[] { 0, 0, 1, 1, 1, 1 }, new[] { "TotalCoins", "LevelsCompleted", "sound", "music", "notification", "RemoveAds" }.Select(Pref));
        Assert.All(new[] { "Weapon1", "Weapon4", "Character1", "Character5", "CurrentWeapon", "CurrentCharacter" },
            key => Assert.True(PlayerPrefs.HasKey(key) && Pref(key) == 0));
        Assert.False(Open("RemoveAdsButton"));
        Assert.All(Enumerable.Range(0, 3), i => Assert.Equal("0", Get<Text>("TotalCoins[" + i + "]").text));
        // Character 0 and weapon 0 start selected. An unowned item has a buy button and no select
        // button, as checked on characters 4 and 5 and weapons 8 and 9. On a weapon item,
        // visual[1] marks the selected one.
        Assert.True(Open("cSelectedState[0]") && Open("cBuyButton[4]") && !Open("cSelectButton[5]"));
        Assert.True(Open("SelectedWeapon[0]") && Open("BuyButton[8]") && !Open("SelectButton[9]"));
        Assert.Equal("visual[1]", SpriteOf("WeaponItem[0]"));
    }

    [Fact]
    public void AnExistingSaveIsKeptAndMenuTappedWinsOverDemoTapped()
    {
        // An existing save keeps its values and gets no default keys added, as the missing
        // Character1 shows.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("TotalCoins", 700);
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("Character2", 1);
        PlayerPrefs.SetInt("CurrentCharacter", 2);
        // With MenuTapped and DemoTapped both at 1, the menu opens level selection. With
        // MenuTapped at 0, TryWeapon 3 opens the weapon store. With TryWeapon also at 0,
        // TryCharacter 2 opens the character store.
        PlayerPrefs.SetInt("MenuTapped", 1);
        PlayerPrefs.SetInt("DemoTapped", 1);
        PlayerPrefs.SetInt("TryWeapon", 3);
        Program.LoadMenu();
        Assert.Equal(new[] { 700, 0, 1, 2 }, new[] { "TotalCoins", "sound", "Character2", "CurrentCharacter" }.Select(Pref));
        Assert.False(PlayerPrefs.HasKey("Character1"));
        Assert.Equal("700", Get<Text>("TotalCoins[2]").text);
        Assert.Equal(new[] { "LevelSelectionUI" }, Program.Screens.Where(Open));

        PlayerPrefs.SetInt("MenuTapped", 0);
        Program.LoadMenu();
        Assert.Equal(new[] { "weaponryUI" }, Program.Screens.Where(Open));

        PlayerPrefs.SetInt("TryWeapon", 0);
        PlayerPrefs.SetInt("TryCharacter", 2);
        Program.LoadMenu();
        Assert.Equal(new[] { "CharacterUI" }, Program.Screens.Where(Open));
    }

    [Fact]
    public void LevelSelectionOpensAndItsBackButtonAsksForFullAd10Later()
    {
        // Level selection hides the video icon. Its back button returns to the menu at once, but
        // full ad 10 shows only within the next 0.2 s.
        Run("Adunion4Unity ShowVideoIconLevelMenu", "MainMenu PlayButton");
        Assert.True(Open("LevelSelectionUI") && !Open("MenuUI"));
        Assert.Equal("", Adunion4Unity.Instance.iconName);
        PlayerPrefs.SetInt("RemoveAds", 0);
        Printed();
        Run("MainMenu LevelSelectionBackButton");
        Assert.True(Open("MenuUI") && !Open("LevelSelectionUI"));
        Assert.DoesNotContain("showFullAd", Printed());
        Run("wait 0.2");
        Assert.Contains("+++ showFullAd: 10", Printed());
    }

    [Fact]
    public void EscapeOpensTheExitDialogOnlyFromTheMenuAndExitYesQuits()
    {
        PlayerPrefs.SetInt("RemoveAds", 0);
        // Escape on the menu opens the exit screen and asks for full ad 13. Pressed again on that
        // screen, it shows nothing new.
        Run("key Escape", "wait 0.2");
        Assert.True(Open("ExitUi") && !Open("MenuUI"));
        Assert.Contains("+++ showFullAd: 13", Printed());
        Run("key Escape", "wait 0.2");
        Assert.DoesNotContain("showFullAd", Printed());
        Run("MainMenu ExitNo");
        Assert.True(Open("MenuUI") && !Open("ExitUi"));
        Run("MainMenu ExitButton");
        Assert.True(Open("ExitUi"));
        // ExitYes ends the run, so Run returns false.
        Assert.False(Run("MainMenu ExitYes"));
    }

    [Fact]
    public void SettingsShowAndFlipEachPref()
    {
        // With sound 0 and FireButton 1, the sprites read off, on, on, off, where toggleSprites[1]
        // marks a setting that is on. The fire button is the exception: its 1 shows
        // toggleSprites[0] and the Right label.
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("FireButton", 1);
        Run("MainMenu OnClickSettings");
        Assert.True(Open("SettingsUI") && !Open("MenuUI"));
        Assert.Equal(new[] { "toggleSprites[0]", "toggleSprites[1]", "toggleSprites[1]", "toggleSprites[0]" },
            new[] { "SoundButtonImage", "MusicButtonImage", "NotificationButtonImage", "fireButtonImage" }.Select(SpriteOf));
        Assert.Equal("Right", Get<Text>("fireOrientText").text);

        // Each click flips its pref between 0 and 1. Music going to 0 stops BackgroundMusic, and
        // FireButton going to 0 shows Left.
        Run("MainMenu OnClickSound", "MainMenu OnClickMusic", "MainMenu OnClickFireButton");
        Assert.Equal(new[] { 1, 0, 0 }, new[] { "sound", "music", "FireButton" }.Select(Pref));
        Assert.Equal("toggleSprites[1]", SpriteOf("SoundButtonImage"));
        Assert.False(Get<AudioSource>("BackgroundMusic").isPlaying);
        Assert.Equal("Left", Get<Text>("fireOrientText").text);
        Run("MainMenu OnClickMusic");
        Assert.True(Get<AudioSource>("BackgroundMusic").isPlaying);
        Printed();
        // Turning notifications off prints the cancel line.
        Run("MainMenu OnClickNotification");
        Assert.Equal(0, Pref("notification"));
        Assert.Contains("notifications cancelled", Printed());
        Run("MainMenu OnClickSettingsBack");
        Assert.True(Open("MenuUI") && !Open("SettingsUI"));
    }

    [Fact]
    public void CharacterStoreBuysSelectsAndTries()
    {
        // Character 2 costs 2500, since 3000 leaves 500. Buying also selects it and updates the
        // coin labels.
        PlayerPrefs.SetInt("TotalCoins", 3000);
        Run("MainMenu OnClickCharacters", "MainMenu OnClickBuyCharacter 2");
        Assert.Equal(new[] { 1, 500, 2 }, new[] { "Character2", "TotalCoins", "CurrentCharacter" }.Select(Pref));
        Assert.True(Open("cSelectedState[2]") && !Open("cSelectedState[0]") && !Open("cBuyButton[1]"));
        Assert.Equal("500", Get<Text>("TotalCoins[1]").text);
        Run("MainMenu OnClickSelectCharacter 0");
        // Selecting character 0 moves the selected state back and gives the owned character 2 a
        // select button.
        Assert.True(Open("cSelectedState[0]") && Open("cSelectButton[2]"));
        Run("MainMenu OnClickCharactersBack");
        Assert.True(Open("MenuUI") && !Open("CharacterUI"));

        // Trying a character stores its index in TryCharacter, clears TryWeapon and loads
        // WeaponsTest, which ends the run.
        PlayerPrefs.SetInt("TryWeapon", 4);
        Assert.False(Run("MainMenu OnClickTryCharacter 3"));
        Assert.Equal(new[] { 3, 0 }, new[] { "TryCharacter", "TryWeapon" }.Select(Pref));
        Assert.Equal("WeaponsTest", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WeaponStoreBuysSelectsAndTries()
    {
        // Weapon 9 costs 9500, since 10000 leaves 500. The store shows the weapon video icon while
        // open and clears it on back.
        PlayerPrefs.SetInt("TotalCoins", 10000);
        Run("MainMenu OnClickweaponry");
        Assert.True(Open("weaponryUI") && !Open("MenuUI"));
        Assert.Equal("weaponreward_icon", Adunion4Unity.Instance.iconName);
        Run("MainMenu OnClickBuyWeapon 9");
        Assert.Equal(new[] { 1, 500, 9 }, new[] { "Weapon9", "TotalCoins", "CurrentWeapon" }.Select(Pref));
        // Only the current weapon's item shows visual[1].
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i == 9 ? "visual[1]" : "visual[0]"),
            Enumerable.Range(0, 10).Select(i => SpriteOf("WeaponItem[" + i + "]")));
        Run("MainMenu OnClickSelectWeapon 0");
        Assert.True(SpriteOf("WeaponItem[0]") == "visual[1]" && SpriteOf("WeaponItem[9]") == "visual[0]");
        Run("MainMenu OnClickweaponryBack");
        Assert.True(Open("MenuUI") && !Open("weaponryUI"));
        Assert.Equal("", Adunion4Unity.Instance.iconName);

        // Trying weapon 4 mirrors trying a character: TryWeapon becomes 4, TryCharacter 0, and
        // WeaponsTest loads.
        Assert.False(Run("MainMenu OnClickweaponry", "MainMenu OnClickTryWeapon 4"));
        Assert.Equal(new[] { 4, 0 }, new[] { "TryWeapon", "TryCharacter" }.Select(Pref));
        Assert.Equal("WeaponsTest", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BuyingNeedsTheWholePrice()
    {
        // Character 4 costs 4500 and weapon 1 costs 1500. One coin short opens NoMoney in place of
        // the store and changes no pref, while the exact sum buys the item and leaves 0.
        PlayerPrefs.SetInt("TotalCoins", 4499);
        Run("MainMenu OnClickCharacters", "MainMenu OnClickBuyCharacter 4");
        Assert.True(Open("NoMoney") && !Open("CharacterUI"));
        Assert.Equal(new[] { 0, 4499, 0 }, new[] { "Character4", "TotalCoins", "CurrentCharacter" }.Select(Pref));
        PlayerPrefs.SetInt("TotalCoins", 4500);
        Run("MainMenu OnClickBuyCharacter 4");
        Assert.Equal(new[] { 1, 0, 4 }, new[] { "Character4", "TotalCoins", "CurrentCharacter" }.Select(Pref));

        PlayerPrefs.SetInt("TotalCoins", 1499);
        // NoMoreCoinsNo closes the earlier prompt before the weapon purchase.
        Run("MainMenu OnClickNoMoreCoinsNo", "MainMenu OnClickBuyWeapon 1");
        Assert.True(Open("NoMoney") && !Open("weaponryUI"));
        Assert.Equal(new[] { 0, 1499 }, new[] { "Weapon1", "TotalCoins" }.Select(Pref));
        PlayerPrefs.SetInt("TotalCoins", 1500);
        Run("MainMenu OnClickBuyWeapon 1");
        Assert.Equal(new[] { 1, 0, 1 }, new[] { "Weapon1", "TotalCoins", "CurrentWeapon" }.Select(Pref));
    }

    [Fact]
    public void NoMoneyPromptLeadsToTheCoinShopOrBack()
    {
        Run("MainMenu OnClickweaponry", "MainMenu OnClickBuyWeapon 2");
        Assert.True(Open("NoMoney") && !Open("weaponryUI"));
        // No returns to whichever store opened the prompt, weapons or characters. Yes opens the
        // coin shop with GetFreeCoins tinted white.
        Run("MainMenu OnClickNoMoreCoinsNo");
        Assert.True(Open("weaponryUI") && !Open("NoMoney"));
        Run("MainMenu OnClickweaponryBack", "MainMenu OnClickCharacters", "MainMenu OnClickBuyCharacter 1", "MainMenu OnClickNoMoreCoinsNo");
        Assert.True(Open("CharacterUI") && !Open("weaponryUI") && !Open("NoMoney"));
        Run("MainMenu OnClickBuyWeapon 2", "MainMenu OnClickNoMoreCoinsYes");
        Assert.True(Open("CoinShopUI") && !Open("NoMoney") && !Open("weaponryUI"));
        Assert.Equal(Color.white, Get<Image>("GetFreeCoins").color);
    }

    [Fact]
    public void CoinShopSellsEachPackOnlyWhenPaid()
    {
        Run("MainMenu OnClickCoinShop");
        Assert.True(Open("CoinShopUI") && !Open("MenuUI"));
        Assert.Equal(Color.white, Get<Image>("GetFreeCoins").color);
        // The 4500 pack is charged as id 3 and, being unpaid, adds nothing. 300 makes no charge
        // line at all.
        Run("MainMenu OnClickBuyCoins 4500", "MainMenu OnClickBuyCoins 300");
        Assert.Equal(0, Pref("TotalCoins"));
        string printed = Printed();
        Assert.Contains("[pay SDK] charge 3 " + InAppPurchaseScript.Consumable4500Coins + ": unpaid", printed);
        Assert.Single(printed.Split('\n'), line => line.Contains("[pay SDK] charge"));
        // Pay answers turn paid here. The finally block restores unpaid, so a failing step cannot
        // carry paid answers into other tests.
        pay.unity.UnityPayAbsorb.AnswerPaid(true);
        try
        {
            Run("MainMenu OnClickBuyCoins 6000", "MainMenu OnClickBuyCoins 500");
        }
        finally
        {
            pay.unity.UnityPayAbsorb.AnswerPaid(false);
        }
        // 6000 plus 500 gives 6500, so each pack pays once.
        Assert.Equal(6500, Pref("TotalCoins"));
        Assert.Equal("6500", Get<Text>("TotalCoins[0]").text);
        Run("MainMenu OnClickCoinShopBack");
        Assert.True(Open("MenuUI") && !Open("CoinShopUI"));
    }

    [Fact]
    public void FreeCoinsVideoIsGatedByTheTintAndPays200()
    {
        // Before the coin shop has opened, watchvideo 2 shows nothing. Afterwards it shows video
        // 26, and result 1 pays 200.
        Run("MainMenu watchvideo 2");
        Assert.DoesNotContain("showVideo", Printed());
        Run("MainMenu OnClickCoinShop", "MainMenu watchvideo 2");
        Assert.Contains("+++ showVideo: 26", Printed());
        Run("AdVedioCallBack handleResult 1");
        Assert.Equal(200, Pref("TotalCoins"));
        Assert.Equal("200", Get<Text>("TotalCoins[0]").text);
    }

    [Fact]
    public void DailyRewardVideoPays100()
    {
        // The daily video is position 22 and pays 100 on result 1.
        Run("MainMenu dailyrewardvideo 1");
        Assert.Contains("+++ showVideo: 22", Printed());
        Run("AdVedioCallBack handleResult 1");
        Assert.Equal(100, Pref("TotalCoins"));
    }

    [Fact]
    public void RemoveAdsOnlyWhenPaid()
    {
        PlayerPrefs.SetInt("RemoveAds", 0);
        // The RemoveAds default of 1 hides this button, so it is switched on by hand. The unpaid
        // charge at id 7 changes nothing, and the paid one sets RemoveAds and hides the button.
        GameObject.Find("RemoveAdsButton").SetActive(true);
        Run("MainMenu OnClickRemoveAd");
        Assert.Contains("[pay SDK] charge 7 : unpaid", Printed());
        Assert.True(Pref("RemoveAds") == 0 && Open("RemoveAdsButton"));
        pay.unity.UnityPayAbsorb.AnswerPaid(true);
        try
        {
            Run("MainMenu OnClickRemoveAd");
        }
        finally
        {
            pay.unity.UnityPayAbsorb.AnswerPaid(false);
        }
        Assert.True(Pref("RemoveAds") == 1 && !Open("RemoveAdsButton"));
    }

    [Fact]
    public void TournamentRewardIsClaimedOrRegretted()
    {
        // Claiming at rank 3 pays 11000, marks pME claimed and updated, and names the rank in the
        // message.
        ServerManager.Entry me = ServerManager.Instance.pME;
        me.rank = 3;
        GameObject.Find("InformUI").SetActive(true);
        Run("MainMenu ClaimCoins true");
        Assert.True(me.Has_Claimed && me.isUpdated && Open("OK"));
        Assert.Equal(11000, Pref("TotalCoins"));
        Assert.Contains("stood 3 in last Tournament", Get<Text>("Inform").text);
        // isUpdated is reset so the next check proves the declining call sets it again. Declining
        // leaves the coins unchanged and starts the message with Sorry!.
        me.isUpdated = false;
        Run("MainMenu ClaimCoins false");
        Assert.True(!me.Has_Claimed && me.isUpdated);
        Assert.StartsWith("Sorry!", Get<Text>("Inform").text);
        Assert.Equal(11000, Pref("TotalCoins"));
        Run("MainMenu InformUserOk");
        Assert.True(Open("MenuUI") && !Open("InformUI"));
    }

    [Fact]
    public void RewardFollowsTheRankBands()
    {
        // Each reward is the change in TotalCoins, because coins pile up across ranks. Ranks 0 and
        // 26 give nothing, 1 gives 15000, 8, 9 and 14 give 1000, and 15 and 25 give 500. The same
        // entry pays at every rank.
        int[] ranks = { 0, 1, 8, 9, 14, 15, 25, 26 };
        int[] rewards = ranks.Select(rank =>
        {
            ServerManager.Instance.pME.rank = rank;
            int before = Pref("TotalCoins");
            Run("MainMenu ClaimCoins true");
            return Pref("TotalCoins") - before;
        }).ToArray();
        Assert.Equal(new[] { 0, 15000, 1000, 1000, 1000, 500, 500, 0 }, rewards);
    }

    [Fact]
    public void ClickSoundPlaysOnlyWithSoundOn()
    {
        // The click sound plays under the default sound of 1 but not after sound is set to 0.
        Run("MainMenu clicked");
        Assert.Contains("AudioSource Clickedbutton plays", Printed());
        PlayerPrefs.SetInt("sound", 0);
        Run("MainMenu clicked");
        Assert.DoesNotContain("Clickedbutton", Printed());
    }

    [Fact]
    public void DeleteKeyWipesEveryPref()
    {
        // Delete removes every pref, defaults included.
        Run("key Delete");
        Assert.False(PlayerPrefs.HasKey("TotalCoins") || PlayerPrefs.HasKey("sound") || PlayerPrefs.HasKey("RemoveAds"));
    }

    [Fact]
    public void SdkLevelIsTheDevices()
    {
        // GetSDKLevel reports the value of Build.VERSION.SDK_INT.
        Run("MainMenu GetSDKLevel");
        Assert.Contains("MainMenu.GetSDKLevel returned " + android.os.Build.VERSION.SDK_INT, Printed());
    }
}
