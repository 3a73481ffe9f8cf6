/*
 * Exercises the map and level menus, the shop list, party bus paint and weather against user data
 * read through Main.Sington(). Each test builds components with Make, calls their public handlers,
 * then checks the active scene, saved user fields and UI objects. The constructor keeps an info
 * window, so purchase prompts in the buy tests are answered through its Yes.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : World
{
    /// <summary>
    /// Read fresh on each access, so assertions see whatever the handlers just saved.
    /// </summary>
    static GDEUserDataData User { get { return Main.Sington().GetUserData(); } }
    InfoWindowsCtrl info;

    public MenuTests()
    {
        Child(null, "Tip");
        info = Make<InfoWindowsCtrl>();
    }

    /// <summary>
    /// Creates a map button and loads its data for the given scene key.
    /// </summary>
    static SceneButton1 Map(string key)
    {
        SceneButton1 button = Make<SceneButton1>();
        button.LoadData(key);
        return button;
    }

    [Fact]
    public void AFirstClickSelectsAMapAndAClickOnTheSelectedUnlockedMapStartsIt()
    {
        LevelAndScenePanelControl panel = Make<LevelAndScenePanelControl>();
        panel.levelPanel.SetActive(false);
        SceneButton1 open = Map("Scene1");
        SceneButton1 locked = Map("Scene2");
        Assert.False(open.lockImage.gameObject.activeSelf);
        Assert.Equal(Color.white, open.view.color);
        Assert.True(locked.lockImage.gameObject.activeSelf);
        // A locked map is tinted half white and shows its coin price, 1000 for Scene2.
        Assert.Equal(Color.white * 0.5f, locked.view.color);
        Assert.Equal("1000", locked.needCoin.text);

        // The first click on a map selects it, even a locked one: it saves the scene as current
        // and moves the outline to it.
        locked.OnClick();
        Assert.Equal("Scene2", User.nowScene);
        Assert.True(locked.outLine.gameObject.activeSelf);
        Assert.False(open.outLine.gameObject.activeSelf);
        // A second click on the selected locked map changes nothing. Clicking the open map then
        // only selects it, so the level panel stays hidden until that map is clicked again.
        locked.OnClick();
        open.OnClick();
        Assert.False(panel.levelPanel.activeSelf);
        Assert.True(open.outLine.gameObject.activeSelf);
        open.OnClick();
        Assert.True(panel.levelPanel.activeSelf);

        // In free mode, a click on the selected map goes to Loading with "ingame" next, instead of
        // opening the level panel.
        ModeInfo.GetSington().freeMode = true;
        open.OnClick();
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.Equal("ingame", Loading.nextScene);
        open.GoGarage();
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LockedMapsShowTheBuyButtonsOfTheirUnlockType()
    {
        // Each tuple is a key and which of the coin, real-money and ad buttons should show. Scene7
        // offers both coins and real money.
        foreach (var (key, cash, usd, ad) in new[] { ("Scene2", true, false, false), ("Scene3", false, true, false), ("Scene4", false, false, true), ("Scene7", true, true, false) })
        {
            SceneButton1 map = Map(key);
            Assert.Equal(cash, map.buyButton.activeSelf);
            Assert.Equal(usd, map.buyButton2.activeSelf);
            Assert.Equal(ad, map.WatchADsReward.gameObject.activeSelf);
        }
        Assert.False(Map("Scene1").buyButton.activeSelf);
    }

    [Fact]
    public void CoinsBuyAMapDownToAnExactZeroAndShortOfCoinsTheShopIsOffered()
    {
        SceneButton1 map = Map("Scene2");
        // Scene2 costs 1000 coins, so money ending at 0 means the purchase took exactly the
        // balance. It also selects the map, hides the lock and plays only the "Buy" sound.
        map.OnBuy();
        Assert.Equal("Do you wanna unlock this MAP?", info.infoText.text);
        info.Yes();
        Assert.Equal(0, User.money);
        Assert.True(map.data.isunlcok);
        Assert.Equal("Scene2", User.nowScene);
        Assert.False(map.lockImage.gameObject.activeSelf);
        Assert.Equal(new[] { "Buy" }, MasterAudio.played);

        // Scene5 costs more than is left. Its first Yes shows the shortage message and keeps the
        // map locked; a second Yes opens the Shop scene.
        SceneButton1 dear = Map("Scene5");
        dear.OnBuy();
        info.Yes();
        Assert.StartsWith("Not enough cash!", info.infoText.text);
        Assert.False(dear.data.isunlcok);
        info.Yes();
        Assert.Equal("Shop", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BillingAnswersUnpaidAndAWatchedAdUnlocks()
    {
        SceneButton1 paid = Map("Scene3");
        // The first billing answer is unpaid, so the map stays locked until the paid flag is set.
        paid.OnBuyByRealMoney();
        Assert.False(paid.data.isunlcok);
        SDKManager.Instance().paid = true;
        paid.OnBuyByRealMoney();
        Assert.True(paid.data.isunlcok);

        SceneButton1 ad = Map("Scene4");
        // A watched ad unlocks the map, selects it and hides the ad button.
        ad.WatchADsReward.OnClick();
        Assert.True(ad.data.isunlcok);
        Assert.Equal("Scene4", User.nowScene);
        Assert.False(ad.WatchADsReward.gameObject.activeSelf);
    }

    [Fact]
    public void LevelListShowsTheLevelsOfTheCurrentSceneOnly()
    {
        LevelSelect select = Make<LevelSelect>(null, s => s.maker = Make<LevelListMaker>(s, m => m.levelIcon = Make<LevelIcon>(m).gameObject));
        // The template icon is hidden, and GetComponentsInChildren skips inactive objects by
        // default, so only built icons are counted.
        select.maker.levelIcon.SetActive(false);
        Frames(1);
        LevelIcon[] icons = select.maker.GetComponentsInChildren<LevelIcon>();
        Assert.Equal(new[] { 1, 2, 3 }, icons.Select(i => i.level));
        Assert.Equal(new[] { 3, 1, 0 }, icons.Select(i => i.starCount));
        Assert.Equal(new[] { false, false, true }, icons.Select(i => i.lockImage.activeSelf));

        User.nowScene = "Scene2";
        select.LoadData();
        Assert.Equal(4, select.maker.GetComponentsInChildren<LevelIcon>().Single().level);
        // A destroyed Unity object converts to false, so this proves reloading removed the old
        // icons.
        Assert.All(icons, i => Assert.False(i));
        select.Back();
        // Back sends the player to the Garage next.
        Assert.Equal("Garage", Loading.nextScene);
    }

    [Fact]
    public void ShopListClonesARowPerItemOrLoadsThePlacedButtons()
    {
        List<GDEItemData> items = new[] { "paint1", "paint2", "wheel1" }.Select(k => (GDEItemData)Main.Sington().GetGameData()[k]).ToList();
        ItemListCtrl list = Make<ItemListCtrl>(null, l => l.copyobj = new GameObject("Row", typeof(RectTransform), typeof(ItemBuyButton)));
        Frames(1);
        // After the first frame the row template is hidden, and only its clones are shown.
        Assert.False(list.copyobj.activeSelf);
        list.CreatList(items);
        Assert.Equal(new Vector2(300, 100), list.plane.sizeDelta);
        Assert.Equal(new Vector2(176, 0), list.list[2].GetComponent<RectTransform>().anchoredPosition);
        Assert.Same(list.plane, list.list[2].transform.parent);
        Assert.Same(items[2], list.list[2].GetComponent<ItemBuyButton>().data);
        Assert.True(list.list[2].activeSelf);
        GameObject old = list.list[0];
        list.CreatList(items.Take(1).ToList());
        Assert.Single(list.list);
        // Rebuilding with one item destroys the earlier rows rather than reusing them.
        Assert.False(old);

        // With no template, the list uses its placed child buttons and hands them the items in
        // child order.
        ItemListCtrl placed = Make<ItemListCtrl>(null, l => l.copyobj = null);
        ItemBuyButton first = Child(placed, "First", typeof(ItemBuyButton)).GetComponent<ItemBuyButton>();
        ItemBuyButton second = Child(placed, "Second", typeof(ItemBuyButton)).GetComponent<ItemBuyButton>();
        placed.GetChildrenItemList();
        placed.CreatList(items.Take(2).ToList());
        Assert.Same(items[0], first.data);
        Assert.Same(items[1], second.data);
    }

    [Fact]
    public void PartyBusPaintsFromTheSavedCarPreviewsAndKeepsStillWhenTold()
    {
        PartyBus bus = Make<PartyBus>(null, b => b.gameObject.AddComponent<RCCCarControllerV2>());
        // A saved car gets its paint and wheel textures from the saved previews and a max speed of
        // 180.
        Assert.Equal("paint1", bus.body.GetTexture("_MainTex").name);
        Assert.Equal("wheel1", bus.wheel.GetTexture("_MainTex").name);
        Assert.Equal(180, bus.GetComponent<RCCCarControllerV2>().maxspeed);
        NotificationCenter.DefaultCenter.PostNotification(bus, "FreashPartyBusSurface_Temp_Color");
        Assert.Equal("paint2", bus.body.GetTexture("_MainTex").name);
        Assert.Equal("wheel1", bus.wheel.GetTexture("_MainTex").name);
        NotificationCenter.DefaultCenter.PostNotification(bus, "FreashPartyBusSurface_Temp_Wheel");
        Assert.Equal("wheel2", bus.wheel.GetTexture("_MainTex").name);
        // With canFresh off, the general refresh notice leaves the paint as it was.
        bus.canFresh = false;
        NotificationCenter.DefaultCenter.PostNotification(bus, "FreashPartyBusSurface");
        Assert.Equal("paint2", bus.body.GetTexture("_MainTex").name);
        // An unsaved car keeps its own max speed of 90.
        PartyBus unsaved = Make<PartyBus>(null, b => { b.CarName = "car9"; b.gameObject.AddComponent<RCCCarControllerV2>().maxspeed = 90; });
        Assert.Equal(90, unsaved.GetComponent<RCCCarControllerV2>().maxspeed);
    }

    [Fact]
    public void WeatherFollowsTheLevelAndItsPresetsRainAndSnow()
    {
        User.nowlevel = 2;
        // Each preset's light equals its index, and only preset 2 rains. So level 2 gives
        // intensity 2 with rain on.
        WhetherChange weather = Make<WhetherChange>(null, w => w.weatherList = Enumerable.Range(0, 4).Select(i => new WeatherData { lightValue = i, rain = i == 2 }).ToArray());
        Frames(4);
        Assert.Equal(2, weather.light.intensity);
        Assert.True(weather.rain.activeSelf);
        User.nowlevel = 1;
        weather.FreashScene();
        // After the scene refresh, only the range 0 to 3 of the preset lights is checked.
        Assert.InRange(weather.light.intensity, 0, 3);

        RenderSettings.skybox.SetColor("_Tint", Color.red);
        // The fourth preset takes the current skybox tint.
        weather.GetWeather4();
        Assert.Equal(Color.red, weather.weatherList[3].skyBoxColor);
        // Setting weather 1 applies preset 0: light 0 and no rain.
        weather.SetWeather1();
        Assert.Equal(0, weather.light.intensity);
        Assert.False(weather.rain.activeSelf);
        weather.StartRain();
        Assert.True(weather.rain.activeSelf);
        weather.StopRain();
        Assert.False(weather.rain.activeSelf);
        // StopRain hides the rain, but the startRain flag stays true.
        Assert.True(weather.startRain);

        // Each snow setting and the normal setting write their own skybox exposure.
        weather.SetSmallSnow();
        Assert.Equal(1.15f, RenderSettings.skybox.GetFloat("_Exposure"));
        weather.SetBigSnow();
        Assert.Equal(0.83f, weather.sky.GetFloat("_Exposure"));
        weather.SetNormal();
        Assert.Equal(1.73f, RenderSettings.skybox.GetFloat("_Exposure"));
    }
}
