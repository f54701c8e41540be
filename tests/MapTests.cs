/*
 * Loads the map scene Level and checks what it shows and does: the saved player values, level
 * buttons drawn by their saved state, entering and unlocking levels, world tabs, menu panels,
 * music and sound switches, language, the shop, paying with money and the life tips. Most tests
 * write saved level data with XmlManager.UpdateXml and PlayerPrefs before Load so the scene reads
 * them while it starts, then act through the scene's button handlers. Results are checked as Text
 * strings, sprite names, active flags and saved values.
 */
using System.Linq;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The map scene "Level".</summary>
public class MapTests : GameTest
{
    static string Text(string name) => C<Text>(name).text;
    static ChooseLevelBtn Btn(string level) => C<ChooseLevelBtn>(level);
    static string Sprite(string name) => C<Image>(name).sprite.name;
    /// <summary>
    /// Uses activeInHierarchy, so a row counts as shown only when it and all of its parents are
    /// active.
    /// </summary>
    static bool StarRow(string level, string row) => N(level).transform.Find("Stars/" + row).gameObject.activeInHierarchy;

    [Fact]
    public void PlayerData_FirstRunValuesShownAndTitleMusicPlays()
    {
        Load("Level");
        // A first run with no saved prefs shows 0 stars, 3 lives, 0 coins and 5 axes.
        Assert.Equal(new[] { "0", "3", "0", "5" }, new[] { "StarText", "LifeText", "CoinsText", "BulletText" }.Select(Text));
        AudioSource music = MusicManager.instance.musicAudio;
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal("BGM_Title", music.clip.name);
    }

    [Fact]
    public void PlayerData_LaterRunsKeepTheSavedValues()
    {
        // With isFirst already 1 the first-run values are not applied, so the saved 1 life and an
        // unset axe count of 0 are shown.
        PlayerPrefs.SetInt("isFirst", 1);
        PlayerPrefs.SetInt("ReviveMushroom", 1);
        Load("Level");
        Assert.Equal(new[] { "1", "0" }, new[] { "LifeText", "BulletText" }.Select(Text));
    }

    [Fact]
    public void LevelButtons_FirstRunShowsTheOpenLevelAndTheFingerGuideOnce()
    {
        Load("Level");
        Assert.Equal("NotPass", Sprite("World1-1"));
        Assert.Equal("NotOpen", Sprite("World1-2"));
        Assert.True(Active("FingerTip"));
        // Loading the map a second time must not show the finger guide again.
        Load("Level");
        Assert.False(Active("FingerTip"));
    }

    [Fact]
    public void LevelButtons_EachStateHasItsSpriteNewMarkAndStarRow()
    {
        // World1-2 at state 1 gets the New mark but keeps the NotOpen sprite, and World1-3 at
        // state 3 shows Pass; with two stars won, Star1 and Star3, only row "2" is shown, and an
        // unplayed World1-1 shows no row 1.
        XmlManager.Instance.UpdateXml("World1-2", "State", 1);
        XmlManager.Instance.UpdateXml("World1-3", "State", 3);
        XmlManager.Instance.UpdateXml("World1-3", "Star1", 1);
        XmlManager.Instance.UpdateXml("World1-3", "Star3", 1);
        Load("Level");
        Assert.False(N("World1-1").transform.Find("New").gameObject.activeSelf);
        Assert.True(N("World1-2").transform.Find("New").gameObject.activeSelf);
        Assert.Equal("NotOpen", Sprite("World1-2"));
        Assert.Equal("Pass", Sprite("World1-3"));
        Assert.True(StarRow("World1-3", "2"));
        Assert.False(StarRow("World1-3", "1") || StarRow("World1-3", "3") || StarRow("World1-1", "1"));
    }

    [Fact]
    public void EnterLevel_PlayableLevelLoadsThroughTheTransitionScene()
    {
        Load("Level");
        // A playable level loads TransitionScene first, which moves on to the level after one
        // frame and records it in loadSceneName.
        Btn("World1-1").LevelBtnEvent();
        Assert.Equal("TransitionScene", Scene);
        Host.Frame();
        Assert.Equal("World1-1", Scene);
        Assert.Equal("World1-1", Game.loadSceneName);
    }

    [Fact]
    public void EnterLevel_ClosedDoesNothingPricedAsksForStarsFreeUnlocks()
    {
        XmlManager.Instance.UpdateXml("World2-1", "State", 1);
        Load("Level");
        // World1-2 has no saved state, so nothing happens; World2-1 at state 1 asks for 3 stars
        // and records its button name; once World1-2 is at state 1 it opens for free, is saved as
        // state 2 and loads.
        Btn("World1-2").LevelBtnEvent();
        Assert.Equal("Level", Scene);
        Btn("World2-1").LevelBtnEvent();
        Assert.True(Active("CostStarPanel"));
        Assert.Equal("3", Text("CostStarText"));
        Assert.Equal("World2-1", Game.levelChooseBtnName);
        XmlManager.Instance.UpdateXml("World1-2", "State", 1);
        Btn("World1-2").LevelBtnEvent();
        Assert.Equal(2, Level("World1-2").state);
        Assert.Equal("TransitionScene", Scene);
    }

    [Fact]
    public void UnlockWithStars_EnoughStarsPayAndLoad()
    {
        XmlManager.Instance.UpdateXml("World2-1", "State", 1);
        Load("Level");
        // 5 stars pay the price of 3, leaving 2, and the level is saved as state 2 before loading.
        PlayerPrefs.SetInt("Star", 5);
        Btn("World2-1").LevelBtnEvent();
        C<PanelSwitch>("PanelSwitch").CostStar();
        Assert.Equal(2, Pref("Star"));
        Assert.Equal(2, Level("World2-1").state);
        Assert.Equal("TransitionScene", Scene);
    }

    [Fact]
    public void UnlockWithStars_TooFewStarsShowTheNotEnoughPanel()
    {
        XmlManager.Instance.UpdateXml("World2-1", "State", 1);
        Load("Level");
        // With 2 stars, below the price of 3, the cost panel is swapped for the not-enough panel
        // and nothing is spent or unlocked.
        PlayerPrefs.SetInt("Star", 2);
        Btn("World2-1").LevelBtnEvent();
        C<PanelSwitch>("PanelSwitch").CostStar();
        Assert.True(Active("NotEnoughStarPanel"));
        Assert.False(Active("CostStarPanel"));
        Assert.Equal(1, Level("World2-1").state);
        Assert.Equal(2, Pref("Star"));
    }

    [Fact]
    public void WorldTabs_BeatenBossOpensTheNextWorldAndItsMapShows()
    {
        // With World1-Boss beaten and World2-1 open, the second tab shows Unlock, and with
        // loadSceneName set to the boss level the map opens on Map1.
        XmlManager.Instance.UpdateXml("World1-Boss", "State", 3);
        XmlManager.Instance.UpdateXml("World2-1", "State", 1);
        Game.loadSceneName = "World1-Boss";
        Load("Level");
        Assert.Equal(new[] { "Unlock", "Unlock", "Locked", "Locked" }, Enumerable.Range(0, 4).Select(i => Sprite("Tab" + i)));
        Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(0, 4).Select(i => Active("Map" + i)));
        var menu = C<MenuManager>("MenuManager");
        // Tab2 is locked, so choosing it leaves Map1 shown; Tab0 switches to Map0 and hides Map1.
        menu.levelMapMenuBtnEvent(N("Tab2"));
        Assert.True(Active("Map1"));
        menu.levelMapMenuBtnEvent(N("Tab0"));
        Assert.True(Active("Map0"));
        Assert.False(Active("Map1"));
    }

    [Fact]
    public void MenuPanels_CoinReminderOpensTheShopAndButtonsSwitchPanels()
    {
        // Setting isRemindCostMoneyBuyCoins before load makes the shop open at once.
        Game.isRemindCostMoneyBuyCoins = true;
        Load("Level");
        Assert.True(Active("ShopPanel"));
        var panels = C<PanelSwitch>("PanelSwitch");
        panels.Setting();
        Assert.True(Active("SettingPanel"));
        Assert.False(Active("ShopPanel"));
        panels.Shop();
        Assert.True(Active("ShopPanel"));
        Assert.False(Active("SettingPanel"));
        panels.Close(N("ShopPanel"));
        Assert.False(Active("ShopPanel"));
    }

    [Fact]
    public void MusicAndSound_SwitchesSaveAndAreObeyed()
    {
        Load("Level");
        C<PanelSwitch>("PanelSwitch").Setting();
        var settings = C<Settings>("SettingPanel");
        Assert.True(Active("MusicON") && Active("SoundON"));
        // A stored 1 means off: Music 1 stops the music, and it stays off after the map is loaded
        // again.
        settings.musicBtnEvent();
        Assert.Equal(1, Pref("Music"));
        Assert.False(MusicManager.instance.musicAudio.isPlaying);
        Load("Level");
        Assert.False(MusicManager.instance.musicAudio.isPlaying);
        C<PanelSwitch>("PanelSwitch").Setting();
        settings = C<Settings>("SettingPanel");
        settings.musicBtnEvent();
        Assert.True(MusicManager.instance.musicAudio.isPlaying);
        settings.soundBtnEvent();
        Assert.Equal(1, Pref("Sound"));
        // With Sound at 1, PlaySound adds nothing to otherAudio's played list.
        int played = SoundManager.instance.otherAudio.played.Count;
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        Assert.Equal(played, SoundManager.instance.otherAudio.played.Count);
    }

    [Fact]
    public void Language_ChoiceMarksItsButtonAndSwitchesTextsAndSprites()
    {
        Load("Level");
        C<PanelSwitch>("PanelSwitch").Setting();
        Assert.True(Active("EnglishMark") && Active("English"));
        // Choosing Simplified Chinese stores Language 1, moves the mark, swaps which text objects
        // are shown and changes the title sprite.
        C<LanguageController>("Language").SimpleChineseBtnEvent(N("SimpleChineseBtn"));
        Assert.Equal(1, Pref("Language"));
        Assert.True(Active("SimpleChineseMark") && Active("SimpleChinese"));
        Assert.False(Active("EnglishMark") || Active("English"));
        Assert.Equal("TitleSimpleChinese", Sprite("TitleImage"));
    }

    [Fact]
    public void Shop_CoinsBuyAxesLivesAndStars()
    {
        PlayerPrefs.SetInt("Coins", 1000);
        Load("Level");
        C<PanelSwitch>("PanelSwitch").Shop();
        var shop = C<ShopManager>("ShopPanel");
        // The bullet text shows the axe count the next purchase would reach: 6 while the maximum
        // is 5, then 7; buying one axe, one life and one star takes the coins from 1000 to 400.
        Assert.Contains(">6<", Text("BulletTextEnglish"));
        shop.BuyBullet();
        shop.BuyLife();
        shop.BuyUnolockLevelStar();
        Assert.Equal(new[] { 6, 4, 1, 400 }, new[] { "MaxBulletNum", "ReviveMushroom", "Star", "Coins" }.Select(Pref));
        Assert.Equal(new[] { "1", "4", "400", "6" }, new[] { "StarText", "LifeText", "CoinsText", "BulletText" }.Select(Text));
        Assert.Contains(">7<", Text("BulletTextEnglish"));
    }

    [Fact]
    public void Shop_AxesStopAtTenAndShortCoinsBuyNothing()
    {
        PlayerPrefs.SetInt("Coins", 150);
        Load("Level");
        // MaxBulletNum is raised to 9 after load; one purchase for 100 coins, 150 to 50, reaches
        // the cap of 10, hides the price and leaves the text at 10, and then a second axe and a
        // life are both refused.
        PlayerPrefs.SetInt("MaxBulletNum", 9);
        C<PanelSwitch>("PanelSwitch").Shop();
        var shop = C<ShopManager>("ShopPanel");
        shop.BuyBullet();
        Assert.False(Active("CostPriceBullet"));
        Assert.Contains(">10<", Text("BulletTextEnglish"));
        shop.BuyBullet();
        shop.BuyLife();
        Assert.Equal(new[] { 10, 3, 50 }, new[] { "MaxBulletNum", "ReviveMushroom", "Coins" }.Select(Pref));
    }

    [Fact]
    public void BuyCoinsWithMoney_ThePaymentAnswersUnpaidAndNoCoinsCome()
    {
        PlayerPrefs.SetInt("Coins", 20);
        Load("Level");
        C<PanelSwitch>("PanelSwitch").Shop();
        // The payment answers unpaid within 1 s, so the coins stay at 20, and the last recorded
        // Java call starts with "Pay".
        C<ShopManager>("ShopPanel").CostMoneyBuyCoins();
        Host.Run(1f);
        Assert.Equal(20, Pref("Coins"));
        Assert.Equal("Pay", UnityToJava.Instance.calls.Last()[0]);
    }

    [Fact]
    public void CloseShopAfterReminder_ResetsTheRun()
    {
        Play();
        // A checkpoint, a won star, a key and 4 axes are set so the reset can be seen; with no
        // coins saved, CostCoinsResurrection opens the shop a frame later, and closing it resets
        // lives to 3, axes to 0, both flags and both lists.
        Game.isGoCheckPoint = true;
        Game.unlockLevelStarList.Add("Star1");
        Game.KeysNamesList.Add("Key1");
        PlayerPrefs.SetInt("NowBulletNum", 4);
        C<GameUImanager>("GameUI").CostCoinsResurrection();
        Host.Frame();
        Assert.True(Active("ShopPanel"));
        C<ShopManager>("ShopPanel").CloseThisPanel();
        Assert.Equal(3, Pref("ReviveMushroom"));
        Assert.Equal(0, Pref("NowBulletNum"));
        Assert.False(Game.isGoCheckPoint || Game.isRemindCostMoneyBuyCoins || Active("ShopPanel"));
        Assert.Empty(Game.unlockLevelStarList);
        Assert.Empty(Game.KeysNamesList);
    }

    [Fact]
    public void LifeTips_OneTipAndTheLivesLeft()
    {
        Load("Level");
        // Opening the tips panel shows exactly one of the three tips and the first-run life count
        // of 3 after "=".
        N("LifeTipsPanel").SetActive(true);
        Assert.Equal(1, new[] { "Tip0", "Tip1", "Tip2" }.Count(Active));
        Assert.Equal("=3", Text("LifeTipsText"));
    }
}
