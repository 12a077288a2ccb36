// Plays Unity's part for the main scene: builds the objects the scene file would hold, with the
// game's own classes, then runs frames and presses buttons as a player would. Every result printed
// comes out of src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// The frame length handed to every Host.Frame and Host.Run call below.
    /// </summary>
    const float Frame = 0.1f;

    /// <summary>
    /// worldPositionStays false keeps the new object's local transform as created under parent.
    /// Passing active false lets a screen start hidden, the way the scene holds it.
    /// </summary>
    static GameObject Panel(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Shorthand for a component that needs no setup, so only its name and parent reach
    /// Host.Create.
    /// </summary>
    static T Part<T>(string name, Transform parent = null) where T : Component
    {
        return Host.Create<T>(name, null, parent);
    }

    /// <summary>
    /// Builds one template per ItemType, named after it, so Coin gives "CoinPrefab". It is created
    /// inactive, and its Rigidbody, BoxCollider and AudioSource are added inside the setup
    /// callback; CollectibleList hands out copies through GetPooledInstance.
    /// </summary>
    static Collectible Prefab(ItemType type)
    {
        return Host.Create<Collectible>(type + "Prefab", c =>
        {
            c.type = type;
            c.gameObject.AddComponent<Rigidbody>();
            c.gameObject.AddComponent<BoxCollider>();
            c.gameObject.AddComponent<AudioSource>();
        }, null, false);
    }

    static void Main()
    {
        // Invariant culture makes the "0.00" floats printed below use a dot whatever the machine's
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        // The scene as its file would hold it.
        Camera camera = Part<Camera>("Main Camera");
        // MainCamera is the tag Unity's Camera.main looks for.
        camera.tag = "MainCamera";
        Part<EventSystem>("EventSystem");
        // The balance setter writes straight to EncryptedPlayerPrefs, so 40 coins are stored
        // before anything else reads the balance.
        DataManager data = Host.Create<DataManager>("DataManager", d => d.balance = 40);
        Host.Create<CoinManager>("CoinManager", c => c.display = Part<Text>("Balance"));
        // With one entry, currentCharacter resolves to this Flamingo whatever lastCharacter holds,
        // since a miss falls back to characters[0]. Experience therefore lands on character 0,
        // which getCharactersData(0) reads back at the end.
        Host.Create<MainController>("MainController", m => m.characters = new List<CharacterInfo>
        {
            new CharacterInfo { ID = 0, Name = "Flamingo", AbilityID = 0, CollectedItem = "Ring" },
        });

        Transform canvas = new GameObject("Canvas").transform;
        // The main menu is built hidden and the HUD shown; the first printout reports what the
        // game's start-up makes of them.
        GameObject mainMenu = Panel("MainMenu", canvas, false);
        GameObject hud = Panel("HUD", canvas);
        GameObject pause = Panel("PauseButton", hud.transform);
        // Both menu variants start hidden, built in the setup callback under the menus object
        // itself.
        MultiplayerMainMenus menusMP = Host.Create<MultiplayerMainMenus>("MultiplayerMenus", m =>
        {
            m.menuTouch = Panel("MenuTouch", m.transform, false);
            m.menuPads = Panel("MenuPads", m.transform, false);
        }, canvas);

        GameObject gameOver = Panel("GameOverUI", canvas, false);
        Panel("Title", gameOver.transform);
        Panel("Score", gameOver.transform);
        Panel("Restart", gameOver.transform);
        ExperienceBar xp = Host.Create<ExperienceBar>("ExperienceBar", x =>
        {
            x.slider = Part<Slider>("Slider", x.transform);
            x.amount = Part<Text>("Amount", x.transform);
            x.collectedItem = Part<Image>("Item", x.transform);
            x.stars = new Image[5];
            for (int i = 0; i < 5; i++)
            {
                x.stars[i] = Part<Image>("Star" + i, x.transform);
                x.stars[i].gameObject.AddComponent<Animator>().enabled = false;
            }
        }, gameOver.transform);
        // One panel per offer (quests, gift, ad, lottery, rating); the printout after giving up
        // shows which of them end up on.
        GameOverMenuItems menuItems = Host.Create<GameOverMenuItems>("MenuItems", g =>
        {
            g.gift = Host.Create<CoinGift>("CoinGift", c =>
            {
                c.button = Part<Button>("GiftButton", c.transform);
                c.text = Part<Text>("GiftText", c.transform);
                c.gameObject.AddComponent<Animator>();
            }, g.transform);
            g.ad = Part<VideoAd>("VideoAd", g.transform);
            // SetEnabledAfter writes the missing coin count into CoinsMissing and shows it, while
            // SetEnabled hides it again.
            g.lotteryButton = Host.Create<CharacterLotteryButton>("Lottery", l =>
            {
                l.button = Part<Button>("LotteryButton", l.transform);
                l.coinsMissing = Part<Text>("CoinsMissing", l.transform);
            }, g.transform);
            g.panelQuests = Panel("PanelQuests", g.transform);
            g.panelGift = Panel("PanelGift", g.transform);
            g.panelAd = Panel("PanelAd", g.transform);
            g.panelLottery = Panel("PanelLottery", g.transform);
            g.panelLike = Panel("PanelLike", g.transform);
            g.particleCoins = Panel("ParticleCoins", g.transform, false);
        }, gameOver.transform);
        // Built inactive and handed the same ExperienceBar that sits on the game-over screen.
        Ressurection ressurect = Host.Create<Ressurection>("RessurectPanel", r => r.experienceBar = xp, canvas, false);
        // GameUI is wired to every screen built above, so its StartGame and Restart calls below
        // act on these objects.
        GameUI ui = Host.Create<GameUI>("GameUI", g =>
        {
            g.HUD = hud;
            g.GameOverUI = gameOver;
            g.MainMenuUI = mainMenu;
            g.MainMenusMP = menusMP;
            g.ressurectPanel = ressurect;
            g.pauseButton = pause;
        }, canvas);

        PlayerManager players = Host.Create<PlayerManager>("PlayerManager", p => p.tag = "PlayerManager");
        Player player = Host.Create<Player>("Flamingo", p =>
        {
            p.tag = "Player";
            p.gameObject.AddComponent<BoxCollider>();
        }, players.transform);
        CollectibleList collectibles = Host.Create<CollectibleList>("CollectibleList", l =>
        {
            // Keys and templates are added to the two lists in step, because the indexer finds a
            // value at the index of its key. A type never added, such as SoccerBall, gets IndexOf
            // -1 and the lookup throws.
            l.typePrefab = new CollectibleList.ItemTypePrefab();
            foreach (ItemType type in new[] { ItemType.Item, ItemType.Coin, ItemType.Debuff })
            {
                l.typePrefab.indexer.Add(type);
                l.typePrefab.values.Add(Prefab(type));
            }
        });
        Snow snow = Host.Create<Snow>("Snow", s =>
        {
            s.snow = Part<ParticleSystem>("SnowParticles", s.transform);
            s.group = Part<CanvasGroup>("SnowOverlay", s.transform);
            s.darkAlpha = 0.6f;
            s.sound = Part<AudioSource>("SnowSound", s.transform);
        });
        Faster faster = Host.Create<Faster>("Faster", f => f.speedUp = 1.5f);
        // The KillZone sits at x = 20, beyond the last item at x = 10; the final loop walks the
        // player into it.
        Host.Create<BoxCollider>("KillZone", k => k.tag = "KillZone").transform.position = new Vector3(20, 0, 0);

        // Items on the player's way.
        float x = 4;
        // x steps by 3, so Item, Coin and Debuff land at x = 4, 7 and 10 on the player's line.
        foreach (ItemType type in new[] { ItemType.Item, ItemType.Coin, ItemType.Debuff })
        {
            collectibles.typePrefab[type].GetPooledInstance<Collectible>().transform.position = new Vector3(x, 0, 0);
            x += 3;
        }

        // Menu and HUD states are read only after one frame has run, not straight after building.
        Host.Frame(Frame);
        Console.WriteLine("Main menu shown: " + mainMenu.activeSelf + ", HUD shown: " + hud.activeSelf);
        Console.WriteLine("Balance: " + Singleton<CoinManager>.Instance.CurrentBalance);

        // Start goes through GameUI, as the start button would.
        ui.StartGame();
        Console.WriteLine("Start pressed: main menu shown " + mainMenu.activeSelf + ", HUD shown " + hud.activeSelf);

        // The player floats through the items.
        for (int i = 0; i < 12; i++)
        {
            // Twelve steps of +1 along x, each followed by one frame, carry a player starting at
            // the origin past all three items.
            player.transform.position += new Vector3(1, 0, 0);
            Host.Frame(Frame);
        }
        // itemsCollectedRun lives only in memory, while statsSingleplayer.itemsCollected is
        // stored. ItemCollected raises both, together with the daily count, and Config.mode
        // defaults to Singleplayer.
        Console.WriteLine("Items counted: " + data.itemsCollectedRun + " in this run, " + data.statsSingleplayer.itemsCollected + " in all; balance " + Singleton<CoinManager>.Instance.CurrentBalance);
        Console.WriteLine("Hazards on: snow " + snow.active + " (overlay alpha " + snow.group.alpha.ToString("0.00") + "), faster " + faster.active + " (time scale " + Time.timeScale.ToString("0.00") + ")");

        // Six more frames pass with the player standing still before the hazards are printed
        // again.
        Host.Run(6, Frame);
        Console.WriteLine("Hazards off: snow " + snow.active + " (overlay alpha " + snow.group.alpha.ToString("0.00") + "), faster " + faster.active + " (time scale " + Time.timeScale.ToString("0.00") + ")");

        // Into the KillZone.
        while (player.active)
        {
            // The loop's only exit is player.active turning false, which the KillZone at x = 20 is
            // placed to bring about.
            player.transform.position += new Vector3(1, 0, 0);
            Host.Frame(Frame);
        }
        Console.WriteLine("Crash: pause button shown " + pause.activeSelf + ", resurrect panel shown " + ressurect.gameObject.activeSelf);

        // GiveUp declines the resurrection; the game-over screen and the selected object are
        // printed after it.
        ressurect.GiveUp();
        Console.WriteLine("Gave up: game-over screen shown " + gameOver.activeSelf + ", selected " + EventSystem.current.currentSelectedGameObject.name);
        Console.WriteLine("Game-over panels: gift " + menuItems.panelGift.activeSelf + " (" + menuItems.gift.text.text + "), ad " + menuItems.panelAd.activeSelf
            + ", lottery " + menuItems.panelLottery.activeSelf + " (coins missing " + menuItems.lotteryButton.coinsMissing.text + "), rating " + menuItems.panelLike.activeSelf);

        Host.Run(2, Frame);
        // getCharactersData builds a new view on each call, so it reads whatever addEXP stored for
        // ID 0.
        DataManager.CharacterData character = data.getCharactersData(0);
        Console.WriteLine("XP: bar shows " + xp.amount.text + ", saved exp " + character.exp + " at level " + character.level);

        // Restart is followed by the stored singleplayer totals and the value
        // SceneManager.requested holds.
        ui.Restart();
        Console.WriteLine("Restart: stats saved, games " + data.statsSingleplayer.gamesPlayed + ", best score " + data.statsSingleplayer.bestScore
            + ", clones crashed " + data.statsSingleplayer.clonesCrashed + "; scene asked for: " + UnityEngine.SceneManagement.SceneManager.requested);
    }
}
