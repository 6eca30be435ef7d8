// The game's scenes, built in code as loading a scene file does in Unity: objects, components and
// serialized fields. Art is blank: plain objects and placeholder materials and colours.
using System.Linq;
using System.Reflection;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    // Assets shared by the scenes, as Unity's are.
    static readonly Material Eyes = new Material { name = "Eyes" };
    static readonly Material Had = new Material { name = "Had" };
    static readonly Material Body = new Material { name = "Body" };
    /// <summary>
    /// The three materials and this mixer are static, so every scene, and every run after
    /// Engine.Reset, gets the same instances; a change one scene makes to them is seen in the
    /// others.
    /// </summary>
    static readonly AudioMixer Mixer = new AudioMixer();

    /// <summary>
    /// Each scene is keyed by both index and name; the build delegates run only later, when
    /// Engine.LoadScene picks them.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene(0, "Load", Boot);
        Engine.AddScene(1, "Menu", Menu);
        Engine.AddScene(2, "Game", Game);
        Engine.AddScene(3, "LoadGame", () => Make("LoadSceneGame").AddComponent<LoadSceneGame>());
        Engine.AddScene(4, "Shop", Shop);
        Engine.AddScene(5, "Benchmark03", Benchmark);
    }

    static void Boot()
    {
        Make("LoadScene").AddComponent<LoadScene>();
        GameObject sound = Make("ButtonSound");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<DontDestroy>();
        GameObject store = Make("PurchaseManager");
        // BuyConsumable and BuyNonConsumable take indices into these arrays, so consumable index 2
        // is money_1000 and non-consumable index 1 is premium_akk.
        store.AddComponent<PurchaseManager>()
            .With("ConsumableProducts", new[] { "money_300", "money_450", "money_1000", "money_2000", "money_3000", "money_5000" })
            .With("NonConsumableProducts", new[] { "no_ads", "premium_akk" });
        store.AddComponent<DontDestroy>();
    }

    static void Menu()
    {
        Make("Main Camera", 0, 1).AddComponent<Camera>();
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.Money = Label("Money", menu.gameObject);
        // Panels made with active set to false start hidden; nothing under them is awakened or
        // updated until a script activates them.
        GameObject settings = Make("SettingMenu", 0, 0, null, false);
        Slider music = Make("MusicSlider", 0, 1, settings).AddComponent<Slider>();
        Slider sfx = Make("SFXSlider", 0, -1, settings).AddComponent<Slider>();
        // Slider and dropdown changes are wired in code as an Inspector event would be; the
        // dropdown's lambda drops the new index and just calls ChangeSkybox.
        music.onValueChanged += menu.SetValumeMusic;
        sfx.onValueChanged += menu.SetValumeSFX;
        menu.With("audioMix", Mixer).With("SettingMenu", settings).With("MusicSlider", music).With("SFXSlider", sfx)
            .With("DonatePanel", Make("DonatePanel", 0, 0, null, false)).With("ExitMenu", Make("ExitMenu", 0, 0, null, false));
        Make("NoAds", 3, -3);
        Make("MenuDonate").AddComponent<MenuDonate>();
        GameObject skybox = Make("SkyboxDropdown", -3, -3);
        Dropdown dropdown = skybox.AddComponent<Dropdown>();
        SkyboxChanger changer = skybox.AddComponent<SkyboxChanger>();
        changer.Skyboxes = new[] { "Day", "Sunset", "Night" }.Select(n => new Material { name = n }).ToArray();
        dropdown.onValueChanged += value => changer.ChangeSkybox();
    }

    static void Game()
    {
        GameObject player = Make("Player", 0, 2.252f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        // With sets fields by name, private ones included: the shield effect is a hidden child of
        // the player, and the three bonus timers are hidden root Images.
        player.AddComponent<PlayerController>().With("sheildOgj", Make("SheildEffect", 0, 0, player, false))
            .With("TimeSheildBonus", Timer("TimeSheildBonus")).With("TimeFreezeBonus", Timer("TimeFreezeBonus")).With("TimeSpeedBonus", Timer("TimeSpeedBonus"));
        PlayerLook(player);
        // The camera, DestroyPoint and LastPoint are children of the player, so they keep these
        // offsets as it moves: the camera stays 5 right of it and 4 up, and LastPoint stays 30 to
        // its right.
        GameObject camera = Make("Main Camera", 5, 4, player);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        Make("DestroyPoint", -10, 0, player);
        Make("LastPoint", 30, 0, player);

        // FailBlock is 1 wide and 4 tall, with half-size coin children at x −2, −4 and −6;
        // MakePrefab then takes the block and its coins out of the scene, leaving a template whose
        // clones get their own coins in PoolingBlock.Coin.
        GameObject block = Make("FailBlock", 0, 0, null, true, 1, 4);
        block.AddComponent<Collider2D>();
        block.AddComponent<PoolingBlock>().With("Coin", new[] { -2f, -4f, -6f }.Select(x => Coin(block, x)).ToArray());
        Engine.MakePrefab(block);

        LastPlatformControl last = Make("LastPlatformControl").AddComponent<LastPlatformControl>();
        // Each row has ten platforms 2.5 wide, centred from x −10 up to 12.5 in steps of 2.5, so
        // they meet edge to edge; the upper row sits at y 7 and the lower at y 1.
        last.upBlocks = Platforms(7);
        last.downBlocks = Platforms(1);
        last.LastPlatforms = new GameObject[3];
        // Bonus turns each pickup and its effect into prefabs, so LastPlatformControl holds
        // templates here, none of them in the scene.
        last.With("BlockUp", block).With("sheild", Bonus<SheildController>("Sheild", "sheildPS"))
            .With("freeze", Bonus<FreezeController>("Freeze", "freezePS")).With("speed", Bonus<SpeedController>("Speed", "SpeedPS"));
        Make("PlatformsGeneraton").AddComponent<PlatformsGeneraton>().With("BlockUp", block);
        foreach (float y in new[] { 2f, 6f, 10f })
        {
            // Each height gets two 40-wide backgrounds side by side, together covering x −20 to
            // 60.
            Make("Background", 0, y, null, true, 40).AddComponent<UpMiddleDownPoll>();
            Make("Background", 40, y, null, true, 40).AddComponent<UpMiddleDownPoll>();
        }

        Score score = Make("Score").AddComponent<Score>();
        score.ScoreText = Label("ScoreText", score.gameObject);
        score.BestScoreText = Label("BestScoreText", score.gameObject);
        GameObject swipe = Make("SwipePanel");
        swipe.AddComponent<AudioSource>();
        swipe.AddComponent<SwapController>().Capsule = player;

        // The game-over menu and its children start inactive; PremiumButton is one object shared
        // by ScoreForGameOver and DonateGame.
        GameObject gameOver = Make("GameOverMenu", 0, 0, null, false);
        GameObject premium = Make("PremiumButton", 0, -2, gameOver);
        ScoreForGameOver final = Make("ScoreForGameOver", 0, 0, gameOver).AddComponent<ScoreForGameOver>();
        final.MyScoreText = Label("YourScore", final.gameObject);
        final.BestScoreText = Label("BestScore", final.gameObject);
        final.Money = Label("CollectedMoney", final.gameObject);
        final.AllMoney = Label("AllMoney", final.gameObject);
        final.PremiumButtonShop = premium;
        Make("DonateGame", 0, 0, gameOver).AddComponent<DonateGame>().ButtonPrem = premium;
        AllButtonAndOhers buttons = Make("AllButtonAndOhers").AddComponent<AllButtonAndOhers>();
        buttons.Player = player;
        buttons.GameOverMenu = gameOver;
        buttons.pauseMenuUI = Make("PauseMenu", 0, 0, null, false);
        buttons.SwapPanelController = swipe;
        buttons.ButtonX2 = Make("ButtonX2", 4, 4);
        buttons.With("audioMix", Mixer);
    }

    /// <summary>
    /// The shop reuses MainMenu with shop panels set in place of the menu's settings ones, and the
    /// colour and bonus panels start hidden.
    /// </summary>
    static void Shop()
    {
        Make("Main Camera", 0, 1).AddComponent<Camera>();
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.Money = Label("Money", menu.gameObject);
        menu.MainButtonShop = Make("MainButtonShop", 0, 0, menu.gameObject);
        menu.ColorButton = Make("ColorButton", 0, 0, menu.gameObject, false);
        GameObject bonuses = Make("BounusesMenu", 0, 0, menu.gameObject, false);
        menu.With("BounusesMenu", bonuses).With("audioMix", Mixer);
        PlayerLook(Make("PlayerPreview", 0, 2));

        ColorController colors = menu.ColorButton.AddComponent<ColorController>();
        colors.Had = Had;
        colors.Body = Body;
        colors.Eyes = Eyes;
        // These objects sit under ColorButton, which starts inactive, so they stay hidden along
        // with it.
        colors.PriceGameobject = Make("Price", 0, -2, menu.ColorButton);
        colors.PriceText = Label("PriceText", colors.PriceGameobject);
        colors.BuyButton = Make("BuyButton", -2, -3, menu.ColorButton);
        colors.BuyMoney = Make("BuyMoney", 0, -3, menu.ColorButton);
        colors.SelectButton = Make("SelectButton", 2, -3, menu.ColorButton);
        // The three palettes differ only in their green channel: 0, 0.5 and 1.
        colors.ShopColor = Palette(0f);
        colors.ShopColorEyes = Palette(0.5f);
        colors.ShopColorHad = Palette(1f);

        BonuseShop upgrades = bonuses.AddComponent<BonuseShop>();
        upgrades.SheildUp = Markers("SheildUp", bonuses, 2);
        upgrades.FreezeUp = Markers("FreezeUp", bonuses, 0);
        upgrades.SpeedUp = Markers("SpeedUp", bonuses, -2);
        upgrades.With("priceTxt", Label("PriceText", bonuses)).With("Coin", Make("Coin", 1, -3, bonuses))
            .With("BuyButton", Make("BuyButton", -2, -4, bonuses)).With("BuyMoney", Make("BuyMoney", 0, -4, bonuses));

        Make("DanateShop").AddComponent<DanateShop>();
    }

    static void Benchmark()
    {
        Make("Benchmark03 TextMeshPro").AddComponent<Benchmark03>();
        Benchmark03 mesh = Make("Benchmark03 TextMesh").AddComponent<Benchmark03>();
        mesh.SpawnType = 1;
        mesh.TheFont = new Font { name = "Placeholder", material = new Material() };
    }

    /// <summary>
    /// Position and scale are set after parenting with worldPositionStays false, so x and y are
    /// offsets from the parent; width and height go into localScale, which Engine's overlap test
    /// uses as the box size.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true, float width = 1, float height = 1)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(width, height, 1);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Looks the field up on the static type T, public or private, and returns the component so
    /// that calls chain; a name that T neither declares nor inherits publicly makes GetField return
    /// null, and SetValue then throws NullReferenceException.
    /// </summary>
    static T With<T>(this T component, string field, object value)
    {
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }

    static Text Label(string name, GameObject parent) => Make(name, 0, 0, parent).AddComponent<Text>();

    static Image Timer(string name) => Make(name, 0, 0, null, false).AddComponent<Image>();

    static void PlayerLook(GameObject player)
    {
        PlayerColor look = player.AddComponent<PlayerColor>();
        look.Eyes = Eyes;
        look.Had = Had;
        look.Body = Body;
        // PlayerBats gets ten hidden children, Bat0 to Bat9, in index order.
        player.AddComponent<PlayerBats>().Bats = Enumerable.Range(0, 10).Select(i => Make("Bat" + i, 0, 0, player, false)).ToArray();
    }

    static GameObject Coin(GameObject block, float x)
    {
        GameObject coin = Make("Coin", x, 0, block, true, 0.5f, 0.5f);
        coin.AddComponent<Collider2D>();
        coin.AddComponent<takeCoin>();
        return coin;
    }

    static GameObject[] Platforms(float y)
    {
        return Enumerable.Range(0, 10).Select(i =>
        {
            GameObject platform = Make("Platform", -10 + 2.5f * i, y, null, true, 2.5f, 0.5f);
            platform.AddComponent<PollingPlatroms>();
            return platform;
        }).ToArray();
    }

    /// <summary>
    /// For Sheild, the effect object is SheildEffect, stored in SheildController.sheildPS; the
    /// effect becomes a prefab before the bonus does, and the bonus is returned outside the scene.
    /// </summary>
    static GameObject Bonus<T>(string name, string effectField) where T : MonoBehaviour, new()
    {
        GameObject bonus = Make(name);
        bonus.AddComponent<Collider2D>();
        bonus.AddComponent<T>().With(effectField, Engine.MakePrefab(Make(name + "Effect")));
        return Engine.MakePrefab(bonus);
    }

    static GameObject[] Markers(string name, GameObject parent, float y)
    {
        // Six hidden markers per row sit at x = i − 3, so i 0 is at −3 and i 5 at 2; the y
        // argument picks the row.
        return Enumerable.Range(0, 6).Select(i => Make(name + i, i - 3, y, parent, false)).ToArray();
    }

    static Color[] Palette(float green)
    {
        // Ten colours run from blue to red, with red i/9 and blue 1 − i/9: i 0 gives (0, g, 1), i
        // 3 about (0.33, g, 0.67), and i 9 (1, g, 0).
        return Enumerable.Range(0, 10).Select(i => new Color(i / 9f, green, 1 - i / 9f, 1)).ToArray();
    }
}
