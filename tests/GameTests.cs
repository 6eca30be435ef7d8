// One test a job of the game, started through the host's scenes and driven by a player's taps and swipes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All tests share process-wide statics (Engine, PlayerPrefs, the game's static fields), which is
/// why the assembly attribute above turns parallel runs off.
/// </summary>
public class GameTests
{
    // Each test is a fresh install: no saved data and the game's statics as at launch.
    public GameTests()
    {
        // DeleteAll empties the in-memory prefs and rewrites playerprefs.txt empty, so no earlier
        // test's saves leak in; SelectSwitch is static and would otherwise keep its value from an
        // earlier test in the same process.
        PlayerPrefs.DeleteAll();
        ColorController.SelectSwitch = false;
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            // Each line is one host command (wait, tap, swipe or set with its arguments), run
            // strictly in order.
            Host.Execute(line);
        }
    }

    static void Begin(string scene)
    {
        // The short wait after starting lets the scene's scripts run their first frames before a
        // test asserts anything.
        Host.Start(scene);
        Run("wait 0.1");
    }

    static string Output(params string[] lines)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        // Console output is captured because the vibration stub and the ad path report only by
        // writing lines.
        Console.SetOut(output);
        try
        {
            Run(lines);
        }
        finally
        {
            // Restored in finally so a command that throws does not leave later tests writing into
            // this buffer.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static T Get<T>() where T : Object => Object.FindObjectOfType<T>();
    /// <summary>
    /// Reads a public or private instance field by reflection; a misspelt name makes GetField
    /// return null and the call throw, and a wrong T fails the cast.
    /// </summary>
    static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
    /// <summary>
    /// Throws when the object is missing or inactive, since Find searches only active objects.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Unlike Find, which gives the first match, this returns every active object with the name.
    /// </summary>
    static List<GameObject> All(string name) => Engine.ActiveObjects.Where(go => go.name == name).ToList();
    static Transform Player => GameObject.Find("Player").transform;

    [Fact]
    public void BootLoadsTheMenuAfterOneSecondKeepingButtonSound()
    {
        // Host.Start is called directly instead of Begin so the clock starts at zero: at 0.9 s the
        // Load scene is still up, by 1.1 s Menu has loaded.
        Host.Start("0");
        GameObject sound = GameObject.Find("ButtonSound");
        Run("wait 0.9");
        Assert.Equal("Load", Engine.SceneName);
        Run("wait 0.2");
        Assert.Equal("Menu", Engine.SceneName);
        // The very same ButtonSound instance survives the scene change, so it was kept across the
        // load rather than recreated.
        Assert.Same(sound, GameObject.Find("ButtonSound"));
    }

    [Fact]
    public void MenuShowsTheSavedMoney()
    {
        // Saved before the scene starts, so the menu must read it while it starts up.
        PlayerPrefs.SetInt("MoneyPlayer", 1234);
        Begin("1");
        Assert.Equal("1234", Text("Money"));
    }

    [Fact]
    public void SettingsShowSaveAndApplyTheVolumes()
    {
        PlayerPrefs.SetFloat("MusicV", -10);
        PlayerPrefs.SetFloat("SFXV", -5);
        Begin("1");
        Run("tap MainMenu.OpenSeeting");
        Assert.Equal(-10f, GameObject.Find("MusicSlider").GetComponent<Slider>().value);
        Assert.Equal(-5f, GameObject.Find("SFXSlider").GetComponent<Slider>().value);
        // The music slider is moved through its value, which raises onValueChanged; the SFX
        // handler is tapped with -30 as its argument; both must reach the mixer and the saved
        // prefs.
        Run("set Slider.value -20", "tap MainMenu.SetValumeSFX -30", "tap MainMenu.ExitSeeting");
        AudioMixer mixer = Field<AudioMixer>(Get<MainMenu>(), "audioMix");
        Assert.True(mixer.GetFloat("volumeMusic", out float music) && music == -20f && PlayerPrefs.GetFloat("MusicV") == -20f);
        Assert.True(mixer.GetFloat("volumeSFX", out float sfx) && sfx == -30f && PlayerPrefs.GetFloat("SFXV") == -30f);
        Assert.False(Shown("SettingMenu"));

        PlayerPrefs.SetFloat("MusicV", -7);
        Begin("2");
        // The mixer taken from the menu scene must hold the saved -7 once the Game scene has
        // started, so that scene applies the saved music volume to this same mixer.
        Assert.True(mixer.GetFloat("volumeMusic", out music) && music == -7f);
    }

    [Fact]
    public void MenuPanelsOpenCloseAndExitQuits()
    {
        Begin("1");
        Run("tap MainMenu.OpenDonateMenu");
        Assert.True(Shown("DonatePanel"));
        Run("tap MainMenu.ExitDonateMenu");
        Assert.False(Shown("DonatePanel"));
        // Opened by hand through its private field, since no tap in this test opens the exit menu.
        Field<GameObject>(Get<MainMenu>(), "ExitMenu").SetActive(true);
        Run("tap MainMenu.ExitExiMenu");
        Assert.False(Shown("ExitMenu"));
        Run("tap MainMenu.ExitGame");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void NavigationGoesThroughLoadGameAndTheShopPanels()
    {
        Begin("1");
        // The short wait lets the deferred load run, landing in LoadGame; about a second later
        // Game follows.
        Run("tap MainMenu.StartGame", "wait 0.02");
        Assert.Equal("LoadGame", Engine.SceneName);
        Run("wait 1.1");
        Assert.Equal("Game", Engine.SceneName);

        Begin("1");
        Run("tap MainMenu.Shop", "wait 1.2");
        Assert.Equal("Shop", Engine.SceneName);
        // Each shop panel hides the main shop buttons; BackToMenu from a panel restores them, and
        // from the main buttons it leaves for the Menu scene.
        Run("tap MainMenu.ColorShop");
        Assert.True(Shown("ColorButton") && !Shown("MainButtonShop"));
        Run("tap MainMenu.BackToMenu");
        Assert.True(!Shown("ColorButton") && Shown("MainButtonShop"));
        Run("tap MainMenu.BunusesMenu");
        Assert.True(Shown("BounusesMenu") && !Shown("MainButtonShop"));
        Run("tap MainMenu.BackToMenu");
        Assert.True(!Shown("BounusesMenu") && Shown("MainButtonShop"));
        Run("tap MainMenu.BackToMenu", "wait 1.2");
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Fact]
    public void TheRunSpeedsUpScoresAndRecyclesTheWorld()
    {
        // A level 6 shield switched on through the static sheildCheck keeps the run going for the
        // whole wait; the crash test, without it, ends within three seconds.
        PlayerPrefs.SetInt("sheildUpgrade", 6);
        Begin("2");
        LastPlatformControl last = Get<LastPlatformControl>();
        // The three tracked last platforms sit in the lanes at heights 2, 6 and 10, in that order.
        Assert.Equal(new[] { 2f, 6f, 10f }, last.LastPlatforms.Select(block => block.transform.position.y));
        PlayerController.sheildCheck = true;
        Run("wait 4");
        Assert.True(PlayerController.moveSpeed > 10.2f);
        Assert.InRange(Score.MyScore, 15.5f, 17.5f);
        // The best score must already be saved during the run, as the rounded current score.
        Assert.Equal(Mathf.RoundToInt(Score.MyScore), PlayerPrefs.GetInt("BestScore"));
        float behind = GameObject.Find("DestroyPoint").transform.position.x;
        // The destroy point follows the player, so after four seconds it lies beyond x 25.
        Assert.True(behind > 25);
        Assert.All(All("FailBlock(Clone)").Concat(All("Platform")), go => Assert.True(go.transform.position.x >= behind));
        // Every fail block and platform is at or ahead of the destroy point, while backgrounds may
        // trail it by up to 20 units.
        Assert.All(All("Background"), go => Assert.True(go.transform.position.x + 20 >= behind));
    }

    [Fact]
    public void SwipesMoveOneLaneWithinLimitsUnlessPausedOrSpeeding()
    {
        Begin("2");
        // Each swipe moves one lane of 2 units: down from the start gives 2.252, two ups 6.252,
        // and of three more ups only two count, 8.252 then 10.252, the top lane.
        Run("swipe down");
        Assert.Equal(2.252f, Player.position.y, 3);
        Run("swipe up", "swipe up");
        Assert.Equal(6.252f, Player.position.y, 3);
        Run("swipe up", "swipe up", "swipe up");
        Assert.Equal(10.252f, Player.position.y, 3);
        // While paused a swipe is ignored; after Resume the next one works, 10.252 down to 8.252.
        Run("tap AllButtonAndOhers.Pause", "swipe down");
        Assert.Equal(10.252f, Player.position.y, 3);
        Run("tap AllButtonAndOhers.Resume", "swipe down");
        Assert.Equal(8.252f, Player.position.y, 3);
        // With speedCheck set, the swipe up does not move one lane; the height ends at 6.338927,
        // the same value the bonus test expects under the speed bonus.
        PlayerController.speedCheck = true;
        Run("wait 0.02", "swipe up");
        Assert.Equal(6.338927f, Player.position.y, 3);
    }

    /// <summary>
    /// Steps frame by frame for about `seconds`, counting a coin as taken when it was active before
    /// a step and inactive right after it.
    /// </summary>
    static int Collect(List<GameObject> coins, float seconds)
    {
        int taken = 0;
        for (int i = 0; i < seconds / Engine.FrameStep; i++)
        {
            var shown = coins.Where(coin => coin.activeSelf).ToList();
            Engine.Step();
            taken += shown.Count(coin => !coin.activeSelf);
        }
        return taken;
    }

    [Fact]
    public void CoinsPayOneOrTwoWithPremiumAndComeBackWithTheirBlock()
    {
        PlayerPrefs.SetInt("sheildUpgrade", 6);
        Begin("2");
        PlayerController.sheildCheck = true;
        // The list is taken once; because coins come back with their block, the same objects are
        // counted again in the second pass.
        List<GameObject> coins = All("Coin");
        int taken = Collect(coins, 3);
        Assert.True(taken > 0);
        Assert.Equal(taken, takeCoin.MoneyForGame);
        Assert.Equal(taken, PlayerPrefs.GetInt("MoneyPlayer"));
        PlayerPrefs.SetString("Prem", "true");
        int more = Collect(coins, 3);
        Assert.True(more > 0);
        // Without premium each coin pays 1 and with Prem set to "true" it pays 2: 5 coins then 4
        // give 5 + 2 × 4 = 13, both in MoneyForGame and in the saved money.
        Assert.Equal(taken + 2 * more, takeCoin.MoneyForGame);
        Assert.Equal(taken + 2 * more, PlayerPrefs.GetInt("MoneyPlayer"));
        // Coins more than one unit ahead of the player are active again, having come back with
        // their block.
        Assert.All(coins.Where(coin => coin.transform.position.x > Player.position.x + 1), coin => Assert.True(coin.activeSelf));
    }

    static void Pick(string bonus)
    {
        // The bonus prefab is read from LastPlatformControl's private field of that name and
        // dropped 1.5 units ahead of the player.
        GameObject prefab = Field<GameObject>(Get<LastPlatformControl>(), bonus);
        GameObject picked = Object.Instantiate(prefab, Player.position + new Vector3(1.5f, 0, 0), Quaternion.identity);
        // Steps until the clone is gone, at most 50 frames, so a bonus that is never picked up
        // does not hang the test.
        for (int i = 0; i < 50 && GameObject.Find(picked.name) != null; i++)
        {
            Engine.Step();
        }
    }

    [Fact]
    public void BonusesGiveTheirEffectsForTheirTimes()
    {
        PlayerPrefs.SetInt("sheildUpgrade", 6);
        Begin("2");
        PlayerController player = Get<PlayerController>();
        Image sheildTime = Field<Image>(player, "TimeSheildBonus");
        Pick("sheild");
        // The shield sets life to 99999999 and shows both the shield object and its timer image.
        Assert.Equal(99999999, PlayerController.life);
        Assert.True(Field<GameObject>(player, "sheildOgj").activeSelf && sheildTime.gameObject.activeSelf);
        Pick("freeze");
        // Freeze slows time to 0.6 and shows its timer; after 4.3 s time is back to 1, the shield
        // is still on and its timer is partly used, between 0.6 and 0.8.
        Assert.Equal(0.6f, Time.timeScale);
        Assert.True(Shown("TimeFreezeBonus"));
        Run("wait 4.3");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("TimeFreezeBonus"));
        Assert.True(Shown("SheildEffect"));
        Assert.InRange(sheildTime.fillAmount, 0.6f, 0.8f);
        Pick("speed");
        // Speed raises moveSpeed to about 100 and blocks lane swaps; 1.3 s later speed is below
        // 11, swapping works again and the speed timer is hidden.
        Assert.InRange(PlayerController.moveSpeed, 100f, 100.1f);
        Assert.False(PlayerController.CheckSwap);
        Assert.Equal(6.338927f, Player.position.y, 3);
        Run("wait 1.3");
        Assert.True(PlayerController.moveSpeed < 11f && PlayerController.CheckSwap);
        Assert.False(Shown("TimeSpeedBonus"));
        Run("wait 2.1");
        Assert.True(Shown("SheildEffect") && PlayerController.life > 1);
        Run("wait 3.1");
        Pick("speed");
        Run("wait 0.9");
        // By now the shield effect has ended, yet after another speed bonus life stays above 1.
        Assert.True(!Shown("SheildEffect") && PlayerController.life > 1);
    }

    [Fact]
    public void LastPlatformControlSpawnsBonusesOnTheLastPlatforms()
    {
        Begin("2");
        // Maximal life keeps the player alive through up to 4000 steps per bonus kind.
        PlayerController.life = int.MaxValue;
        LastPlatformControl last = Get<LastPlatformControl>();
        foreach (string name in new[] { "Sheild(Clone)", "Freeze(Clone)", "Speed(Clone)" })
        {
            GameObject bonus = null;
            for (int i = 0; i < 4000 && (bonus = GameObject.Find(name)) == null; i++)
            {
                Engine.Step();
            }
            Transform platform = bonus.transform.parent;
            float y = bonus.transform.position.y;
            // Each bonus appears as a child of a tracked last platform: on the upper one at height
            // 8 or on the lower one at height 4.
            Assert.True(platform == last.lastPaltformUp.transform && y == 8 || platform == last.lastPaltformDown.transform && y == 4);
        }
    }

    [Fact]
    public void CrashEndsTheRunWithAdsEveryThirdGameOverUnlessBought()
    {
        // With the counter at 2, the crash within three seconds is game over number 3, a multiple
        // of three, so the ad is shown.
        PlayerPrefs.SetInt("GameOverInti", 2);
        Begin("2");
        string output = Output("wait 3");
        Assert.Contains("vibrate", output);
        Assert.Contains("an ad was shown", output);
        Assert.Equal(3, PlayerPrefs.GetInt("GameOverInti"));
        Assert.False(Shown("Player"));
        // The game over screen shows the rounded score, the saved best score and the money
        // collected this run.
        Assert.Equal("Your Score: " + Mathf.Round(Score.MyScore), Text("YourScore"));
        Assert.Equal("Best Score: " + PlayerPrefs.GetInt("BestScore"), Text("BestScore"));
        Assert.Equal("collected money: " + takeCoin.MoneyForGame, Text("CollectedMoney"));
        Assert.True(Shown("PremiumButton"));

        PlayerPrefs.SetString("Prem", "true");
        PlayerPrefs.SetString("NoAds", "true");
        PlayerPrefs.SetInt("GameOverInti", 5);
        // Once Prem is "true", the next frames hide the premium button.
        Run("wait 0.1");
        Assert.False(Shown("PremiumButton"));
        // Starting from 5, this crash makes the counter 6, again a multiple of three, but NoAds
        // set to "true" keeps the ad from showing.
        output = Output("tap AllButtonAndOhers.PlayAgain", "wait 4.2");
        Assert.Contains("vibrate", output);
        Assert.DoesNotContain("an ad was shown", output);
        Assert.Equal(6, PlayerPrefs.GetInt("GameOverInti"));
    }

    [Fact]
    public void PauseMenuPausesResumesLeavesAndSellsPremium()
    {
        Begin("2");
        Run("tap AllButtonAndOhers.Pause");
        float x = Player.position.x;
        Run("wait 0.5");
        // While paused the player does not move at all, because time scale is 0.
        Assert.Equal(x, Player.position.x);
        Assert.True(Time.timeScale == 0f && Shown("PauseMenu") && !Shown("SwipePanel"));
        Run("tap AllButtonAndOhers.Resume");
        Assert.True(Time.timeScale == 1f && !Shown("PauseMenu") && Shown("SwipePanel"));
        PlayerController.freezeCheck = true;
        // With freezeCheck set, Resume restores the slowed time scale of 0.8 instead of 1.
        Run("wait 0.02", "tap AllButtonAndOhers.Pause", "tap AllButtonAndOhers.Resume");
        Assert.Equal(0.8f, Time.timeScale);
        // Buying premium from the button saves Prem as "true" and hides the x2 button.
        Run("tap AllButtonAndOhers.PremiumAkk");
        Assert.Equal("true", PlayerPrefs.GetString("Prem"));
        Assert.False(Shown("ButtonX2"));
        Run("tap AllButtonAndOhers.Pause", "tap AllButtonAndOhers.MainMenu");
        // Leaving to the menu from pause must reset time scale to 1 before the Menu scene loads.
        Assert.Equal(1f, Time.timeScale);
        Run("wait 1.2");
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Fact]
    public void PlayerWearsTheSelectedColoursAndSavedBat()
    {
        Color had = new Color(1, 0, 0, 1), body = new Color(0, 1, 0, 1), eyes = new Color(0, 0, 1, 1);
        // FirstSelect "true" makes the player use the saved JSON colours; the eyes colour is read
        // from _SpecColor, not from color.
        PlayerPrefs.SetString("FirstSelect", "true");
        PlayerPrefs.SetString("HadColor", JsonUtility.ToJson(had));
        PlayerPrefs.SetString("BodyColor", JsonUtility.ToJson(body));
        PlayerPrefs.SetString("EyesColor", JsonUtility.ToJson(eyes));
        PlayerPrefs.SetInt("BatsShopArray", 3);
        Begin("2");
        PlayerColor look = Get<PlayerColor>();
        Assert.Equal(had, look.Had.color);
        Assert.Equal(body, look.Body.color);
        Assert.Equal(eyes, look.Eyes.GetColor("_SpecColor"));
        // Saved bat index 3 shows only Bat3.
        Assert.True(Shown("Bat3") && !Shown("Bat0"));
    }

    [Fact]
    public void ColourShopBrowsesPricesBuysSelectsAndDeletes()
    {
        PlayerPrefs.SetInt("MoneyPlayer", 2000);
        Begin("4");
        Run("tap MainMenu.ColorShop", "wait 0.02");
        ColorController shop = Get<ColorController>();
        Assert.False(Shown("Price"));
        // Each part stepped off its first colour adds 300 to the price: eyes 300, then hat 600,
        // then body 900.
        Run("tap ColorController.RigthButEyes", "wait 0.02");
        Assert.Equal("300", Text("PriceText"));
        Assert.Equal(shop.ShopColorEyes[1], shop.Eyes.GetColor("_SpecColor"));
        Run("tap ColorController.RigthButHad", "wait 0.02");
        Assert.Equal("600", Text("PriceText"));
        Run("tap ColorController.LeftButBody", "wait 0.02");
        Assert.Equal("900", Text("PriceText"));
        // Going left from the first body colour wraps to index 9.
        Assert.Equal(shop.ShopColor[9], shop.Body.color);
        Run("tap ColorController.BuyBut", "wait 0.02");
        // Buying takes the whole price, 2000 − 900 = 1100, and marks each part's chosen index as
        // bought with a 1.
        Assert.Equal(1100, PlayerPrefs.GetInt("MoneyPlayer"));
        Assert.True(PlayerPrefs.GetInt("ColorShopEyes1") == 1 && PlayerPrefs.GetInt("ColorShopHad1") == 1 && PlayerPrefs.GetInt("ColorShopBody9") == 1);
        Assert.True(Shown("SelectButton") && !Shown("Price"));
        Color had = shop.Had.color;
        Run("tap ColorController.SelectBut");
        // Selecting saves the chosen indexes, and the Game scene then shows the selected hat
        // colour.
        Assert.True(PlayerPrefs.GetInt("HadColorArray") == 1 && PlayerPrefs.GetInt("BodyColorArray") == 9);
        Begin("2");
        Assert.Equal(had, Get<PlayerColor>().Had.color);
        Begin("4");
        Run("tap MainMenu.ColorShop", "wait 0.02", "tap ColorController.LeftButBody", "tap ColorController.SelectBut");
        Begin("4");
        Run("tap MainMenu.ColorShop", "wait 0.02");
        Color body = Get<ColorController>().Body.color;
        Run("tap ColorController.RigthButBody", "tap ColorController.LeftButBody");
        // Stepping right then left returns to the body colour the shop opened with.
        Assert.Equal(body, Get<ColorController>().Body.color);

        Run("tap ColorController.DelletAll");
        // DelletAll wipes the saved data, so money and FirstSelect read as their empty values.
        Assert.True(PlayerPrefs.GetInt("MoneyPlayer") == 0 && PlayerPrefs.GetString("FirstSelect") == "");
    }

    [Fact]
    public void UpgradeShopPricesLevelsAndBuys()
    {
        PlayerPrefs.SetInt("MoneyPlayer", 1000);
        Begin("4");
        // Upgrade prices are 450 a level: two shield levels 900, plus one freeze level 1350, which
        // exceeds the 1000 held, so the buy button gives way to BuyMoney.
        Run("tap MainMenu.BunusesMenu", "wait 0.02", "tap BonuseShop.UpgradeSheild", "tap BonuseShop.UpgradeSheild", "wait 0.02");
        Assert.Equal("900", Text("PriceText"));
        Assert.True(Shown("SheildUp1") && Shown("BuyButton") && !Shown("BuyMoney"));
        Run("tap BonuseShop.UpgradeFreeze", "wait 0.02");
        Assert.Equal("1350", Text("PriceText"));
        Assert.True(!Shown("BuyButton") && Shown("BuyMoney"));
        Run("tap BonuseShop.UpgradeFreezeDown", "tap BonuseShop.UpgradeSheildDown", "wait 0.02");
        Assert.Equal("450", Text("PriceText"));
        Assert.False(Shown("SheildUp1"));
        Run("tap BonuseShop.BuyUpgrade");
        // One shield level at 450 leaves 1000 − 450 = 550, and only the shield level is saved.
        Assert.Equal(550, PlayerPrefs.GetInt("MoneyPlayer"));
        Assert.True(PlayerPrefs.GetInt("sheildUpgrade") == 1 && PlayerPrefs.GetInt("freezeUpgrade") == 0);
        Run(Enumerable.Repeat("tap BonuseShop.UpgradeSpeed", 7).Append("tap BonuseShop.UpgradeSheildDown").ToArray());
        // Seven taps on speed end at the level shown by SpeedUp5; with the shield stepped back to
        // 0, the price reads 2700.
        Assert.Equal("2700", Text("PriceText"));
        Assert.True(Shown("SpeedUp5") && Shown("SheildUp0"));
    }

    // A paying store, in the tests alone: it completes every purchase it is asked for.
    class PayingStore : IStoreController
    {
        /// <summary>
        /// Purchases are answered synchronously: InitiatePurchase calls the listener's
        /// ProcessPurchase before returning.
        /// </summary>
        readonly IStoreListener listener;
        public ProductCollection products { get; } = new ProductCollection(new[]
        {
            new Product("money_300", ProductType.Consumable),
            new Product("no_ads", ProductType.NonConsumable),
            new Product("premium_akk", ProductType.NonConsumable)
        });

        public PayingStore(IStoreListener listener) { this.listener = listener; }
        public void InitiatePurchase(Product product) => listener.ProcessPurchase(new PurchaseEventArgs(product));
    }

    [Fact]
    public void PurchasesAreDeclinedByTheStoreAndCreditOnceWhenPaid()
    {
        Begin("1");
        string output = Output("tap PurchaseManager.BuyConsumable 0", "tap PurchaseManager.BuyNonConsumable 0", "wait 0.02");
        // Before any store is initialized, both purchases are declined and nothing is credited or
        // hidden.
        Assert.Contains("declined", output);
        Assert.True(PlayerPrefs.GetInt("MoneyPlayer") == 0 && Shown("NoAds") && PlayerPrefs.GetString("NoAds") == "");

        PurchaseManager manager = Get<PurchaseManager>();
        // The manager is handed the paying store as if initialization had succeeded.
        manager.OnInitialized(new PayingStore(manager), null);
        Run("tap MainMenu.Shop", "wait 1.2", "tap MainMenu.BackToMenu", "wait 1.2", "tap MainMenu.Shop", "wait 1.2");
        Run("tap PurchaseManager.BuyConsumable 0");
        // Consumable 0 credits 300 once.
        Assert.Equal(300, PlayerPrefs.GetInt("MoneyPlayer"));
        Run("tap MainMenu.BackToMenu", "wait 1.2", "tap PurchaseManager.BuyNonConsumable 0", "wait 0.02");
        // The no-ads purchase saves NoAds as "true" and hides the NoAds button.
        Assert.True(PlayerPrefs.GetString("NoAds") == "true" && !Shown("NoAds"));
        Run("tap MainMenu.StartGame", "wait 4", "tap PurchaseManager.BuyNonConsumable 1");
        // After the run has crashed, non-consumable 1 buys premium and the game over screen drops
        // its premium button.
        Assert.True(PlayerPrefs.GetString("Prem") == "true" && !Shown("PremiumButton"));
    }

    [Fact]
    public void SkyboxDropdownSetsTheSkybox()
    {
        Begin("1");
        // Setting the dropdown raises onValueChanged, which must switch the skybox to the matching
        // entry.
        Run("set Dropdown.value 2");
        Assert.Same(Get<SkyboxChanger>().Skyboxes[2], RenderSettings.skybox);
    }

    [Fact]
    public void Benchmark03SpawnsBothKindsOfLabels()
    {
        Begin("Benchmark03");
        // The benchmark scene spawns 12 labels of each kind, TextMesh Pro and legacy TextMesh.
        Assert.Equal(12, Engine.ActiveObjects.Count(go => go.GetComponent<TextMeshPro>()?.text == "@"));
        Assert.Equal(12, Engine.ActiveObjects.Count(go => go.GetComponent<TextMesh>()?.text == "@"));
    }
}
