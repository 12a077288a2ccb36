/*
 * Exercises the character picker, material swaps, experience bar, ability texts, statistics
 * panels, language button, screen helpers and credits. Each test builds scene objects with
 * Host.Create, using a lambda to set fields before the component starts. It then advances
 * simulated time with Host.Frame or Host.Run and asserts on texts, materials, saved data and scene
 * requests. DataManager.Instance, PlayerPrefs, LocalizationManager.instance and the SceneQueue
 * statics are shared within a test, so the order of creation and calls matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ProgressTests : SceneTest
{
    /// <summary>
    /// Swan has ID 1 and Turtle has ID 2; these IDs are what getCharactersData and the
    /// lastCharacter preference refer to.
    /// </summary>
    static readonly CharacterInfo Swan = new CharacterInfo { ID = 1, Name = "Swan", AbilityID = 0, CollectedItem = "Duck" };
    static readonly CharacterInfo Turtle = new CharacterInfo { ID = 2, Name = "Turtle", AbilityID = 1, CollectedItem = "Ring" };

    /// <summary>
    /// Each call makes a fresh Text on its own object, so every field that gets one is independent.
    /// </summary>
    static Text T(string name = "Text") { return Host.Create<Text>(name); }

    static MainController Main()
    {
        // The list order is Swan then Turtle. A controller created with no saved choice reports
        // Swan, as the second test asserts.
        return Host.Create<MainController>("Main", m => m.characters = new List<CharacterInfo> { Swan, Turtle });
    }

    static RPGManager Rpg()
    {
        // The prefab is named so that its instances carry the "AbilityTutorial(Clone)" name
        // counted in the ability theory.
        GameObject prefab = new GameObject("AbilityTutorial");
        return Host.Create<RPGManager>("RPG", r => r.abilityTutorialPrefab = prefab);
    }

    [Fact]
    public void ChoosingACharacterShowsItAndPlayStartsTheMainScene()
    {
        DataManager data = Host.Create<DataManager>("Data");
        Rpg();
        Host.Create<PlayerInfo>("Info", p => { p.level = T(); p.ability = T(); });
        CharacterUI ui = Host.Create<CharacterUI>("UI", c => c.characterName = T());
        ObjectPool pool = ObjectPool.GetPool(Host.Create<PoolableObject>("Item"));
        // This is the same PlayerInfo created above; it is looked up by type because the lambda
        // does not return it.
        PlayerInfo info = Object.FindObjectOfType<PlayerInfo>();
        // Turtle's level is set before Show so the panel shows "2" and the level-2 duration of 5
        // s, against 3 s at level 1.
        data.getCharactersData(2).level = 2;

        ui.Show(Turtle);
        Assert.Equal("Turtle", ui.characterName.text);
        Assert.Equal("2", info.level.text);
        Assert.Equal("items turn rainbow for 5 s", info.ability.text);

        data.getCharactersData(1).level = 5;
        ui.Show(Swan);
        Assert.Equal("5", info.level.text);
        // The expected trigger counts are 20 at level 1, 18 at level 2 and 12 at level 5, falling
        // by 2 per level.
        Assert.Equal("Every 12 items, a magnet and pulls items to you", info.ability.text);

        ui.Play();
        // Unity's overloaded == reports a destroyed object as null, so this checks that Play
        // destroyed the pool.
        Assert.True(pool == null);
        Assert.Equal(new[] { "MainScene" }, SceneQueue.toBeLoaded);
        Assert.Equal("Splash", SceneManager.requested);
        Host.Create<SplashLoader>("Splash");
        // Play only queues MainScene and requests Splash; one frame of the SplashLoader moves the
        // queued scene into the request.
        Host.Frame(0.1f);
        Assert.Equal("MainScene", SceneManager.requested);
        Assert.Empty(SceneQueue.toBeLoaded);
        // A controller made after Show(Swan) and Play reports Swan, so the shown choice outlives
        // the UI.
        Assert.Same(Swan, Main().currentCharacter);
    }

    [Fact]
    public void MultiplayerPlayAndCurrentCharacterFollowTheSavedChoice()
    {
        MainController main = Main();
        Assert.Same(Swan, main.currentCharacter);
        CharacterMultiplayerUI ui = Host.Create<CharacterMultiplayerUI>("UI");
        // Choosing ID 2 and playing switches even the already existing controller to Turtle.
        ui.UpdateID(2);
        ui.Play();
        Assert.Equal(new[] { "MainScene" }, SceneQueue.toBeLoaded);
        Assert.Equal("Splash", SceneManager.requested);
        Assert.Same(Turtle, main.currentCharacter);
    }

    static Renderer Rend(string name, params Material[] m)
    {
        // The array order is the slot order, so a MaterialIndex of 1 addresses the second
        // material.
        return Host.Create<MeshRenderer>(name, r => r.sharedMaterials = m);
    }

    [Fact]
    public void MaterialsFollowTheColourWordAndTheOverrideRestores()
    {
        Material skin = new Material("Skin"), eye = new Material("Eye"), shade = new Material("Shade");
        Material dBlue = new Material("DB"), dRed = new Material("DR");
        Renderer body = Rend("Body", eye, skin), dark = Rend("Dark", shade, eye);
        ChangeMyMaterial c = Host.Create<ChangeMyMaterial>("Char", m =>
        {
            m.myRenderer = new[] { body }; m.MaterialIndex = new[] { 1 };
            m.myRendererDark = new[] { dark }; m.MaterialIndexDark = new[] { 0 };
            m.darkBlue = dBlue; m.darkRed = dRed;
        });

        Material red = new Material("PlayerRed"), plain = new Material("Plain"), gold = new Material("Gold");
        // A material named "PlayerRed" replaces body slot 1 and puts darkRed into dark slot 0.
        c.Set(red);
        Assert.Equal(new[] { eye, red }, body.sharedMaterials);
        Assert.Equal(new[] { dRed, eye }, dark.sharedMaterials);

        // "Plain" replaces body slot 1 but leaves the dark slot on darkRed.
        c.Set(plain);
        Assert.Equal(new[] { eye, plain }, body.sharedMaterials);
        Assert.Equal(new[] { dRed, eye }, dark.sharedMaterials);

        c.ChangeAllToMaterial(gold);
        // While the gold override is on, this Set changes nothing visible and is not restored
        // later. ChangeAllBack brings back "Plain", not "Blue".
        c.Set(new Material("Blue"));
        Assert.Equal(new[] { gold, gold }, body.sharedMaterials);
        Assert.Equal(new[] { gold, gold }, dark.sharedMaterials);
        c.ChangeAllBack();
        Assert.Equal(new[] { eye, plain }, body.sharedMaterials);
        Assert.Equal(new[] { dRed, eye }, dark.sharedMaterials);
        c.Set(new Material("Blue"));
        Assert.Equal(dBlue, dark.sharedMaterials[0]);
    }

    static ExperienceBar Bar(int level, int exp, int added)
    {
        // The preference makes the new MainController pick Swan, so the bar shows Swan's item,
        // Duck, and Swan1 is the record being changed.
        PlayerPrefs.SetInt("lastCharacter", 1);
        Main();
        Host.Create<DataManager>("Data");
        Swan1.level = level;
        Swan1.exp = exp;
        Rpg();
        Image[] stars = Enumerable.Range(0, 5).Select(i => Host.Create<Image>("Star")).ToArray();
        // The animators start disabled so the tests can see which star the bar turns on.
        foreach (Image s in stars) s.gameObject.AddComponent<Animator>().enabled = false;
        return Host.Create<ExperienceBar>("Bar", b =>
        {
            b.slider = Host.Create<Slider>("Slider"); b.amount = T(); b.collectedItem = Host.Create<Image>("Item");
            b.stars = stars; b.colourActive = Color.yellow; b.colourInactive = Color.clear; b.expAdded = added;
        });
    }

    /// <summary>
    /// The record is read through DataManager.Instance on every access, so after the manager is
    /// destroyed it reads the replacement instance.
    /// </summary>
    static DataManager.CharacterData Swan1 { get { return DataManager.Instance.getCharactersData(1); } }

    [Fact]
    public void TheBarStoresTheExperienceFirstThenFillsWithALevelUp()
    {
        ExperienceBar bar = Bar(0, 30, 50);
        Host.Frame(0.05f);
        Assert.Same(Resources.Load<Sprite>("ImageCollectibles/Duck"), bar.collectedItem.sprite);
        // Level 0 needs 50, so the bar first shows the old 30/50, a fill of 0.6, while the data
        // already holds the new state. That state is 30 + 50 = 80, which crosses 50 and leaves
        // level 1 with 30.
        Assert.Equal("30/50", bar.amount.text);
        Assert.Equal(0.6f, bar.slider.value, 3);
        Assert.Equal(Color.clear, bar.stars[0].color);
        Assert.Equal((1, 30), (Swan1.level, Swan1.exp));

        Host.Run(8, 0.05f);
        // After 0.4 s the bar has animated into level 1: 30 of the 100 needed, a fill of 0.3, with
        // the first star's animator on.
        Assert.Equal("30/100", bar.amount.text);
        Assert.Equal(0.3f, bar.slider.value, 3);
        Assert.True(bar.stars[0].GetComponent<Animator>().enabled);
        Assert.False(bar.stars[1].GetComponent<Animator>().enabled);
        // The level and experience survive destroying the manager, so the change was saved and not
        // just held in memory.
        Object.Destroy(DataManager.Instance.gameObject);
        Assert.Equal((1, 30), (Swan1.level, Swan1.exp));
    }

    [Fact]
    public void TheTopLevelDropsTheOverflowAndShowsTheMaxLevelWord()
    {
        ExperienceBar bar = Bar(4, 250, 100);
        Host.Frame(0.05f);
        // Adding 100 to 250 of 300 reaches level 5; the extra 50 is dropped, so the saved
        // experience is 0.
        Assert.Equal("250/300", bar.amount.text);
        Assert.Equal(Color.yellow, bar.stars[3].color);
        Assert.Equal(Color.clear, bar.stars[4].color);
        Assert.Equal((5, 0), (Swan1.level, Swan1.exp));
        Host.Run(8, 0.05f);
        Assert.Equal("Max level", bar.amount.text);
        Assert.Equal(1, bar.slider.value);
        Assert.True(bar.stars[4].GetComponent<Animator>().enabled);

        // Host.Reset clears the scene so the Spanish run starts with a new set of objects.
        Host.Reset();
        LocalizationManager.instance.SetLang("es");
        // At the top level, 40 more experience changes nothing: the bar stays full and all five
        // stars stay coloured.
        bar = Bar(5, 0, 40);
        Host.Run(3, 0.05f);
        Assert.Equal("Nivel máximo", bar.amount.text);
        Assert.Equal(1, bar.slider.value);
        Assert.All(bar.stars, s => Assert.Equal(Color.yellow, s.color));
    }

    [Fact]
    public void DescriptionsFillTheLevelsValue()
    {
        RPGManager rpg = Rpg();
        Assert.Equal("Every 18 items, a magnet and pulls items to you", rpg.GetDescription(0, 2));
        Assert.Equal("items turn rainbow for 3 s", rpg.GetDescription(1, 1));
        // The effect value is printed as 2.5 or 3, with no fixed number of decimals.
        Assert.Equal("After 10 items and items turn into coins worth 2.5 each", rpg.GetDescription(2, 3));
        Assert.Equal("items turn into coins worth 3 each", rpg.GetEffectText(2, 4));
    }

    [Theory]
    [InlineData(0, 2, AbilityCategory.Magnet, AbilityUpgrading.TriggerNumber, 5, 18, 1)]
    [InlineData(1, 1, AbilityCategory.ItemChanger, AbilityUpgrading.Duration, 3, 10, 1)]
    [InlineData(2, 5, AbilityCategory.CoinChanger, AbilityUpgrading.Effect, 5, 10, 4)]
    public void AbilitiesGrowByTheirKindAndTeachWhileTheTutorialIsDue(int id, int level, AbilityCategory cat,
        AbilityUpgrading up, float duration, float trigger, float effect)
    {
        RPGManager rpg = Rpg();
        AbilityDescription a = rpg.GetAbility(id, level);
        Assert.Equal((cat, up, duration, trigger, effect), (a.category, a.upgrading, a.duration, a.triggerAmount, a.effect));
        // The second call is made before TAbility is set. The third call, after setting it, brings
        // the total to two tutorial clones.
        rpg.GetAbility(id, level);
        PlayerPrefs.SetInt("TAbility", 1);
        rpg.GetAbility(id, level);
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "AbilityTutorial(Clone)"));
    }

    static Statistics Panel(Statistics.Span span, GameDomain mode)
    {
        return Host.Create<Statistics>("Stats", s =>
        {
            s.span = span; s.mode = mode; s.bestScore = T(); s.gamesPlayed = T(); s.averageScore = T();
            s.clonesCrashed = T(); s.itemsCollected = T(); s.questsCompleted = T("Quests");
            // The quests text is preset to "-" so the asserts can tell whether a panel writes it;
            // the multiplayer panels leave it as "-".
            s.questsCompleted.text = "-";
        });
    }

    static string Shown(Statistics s)
    {
        // Fields are listed in the order the statistics asserts read them: best, games, average,
        // crashes, items, quests.
        return string.Join(" ", new[] { s.bestScore, s.gamesPlayed, s.averageScore, s.clonesCrashed, s.itemsCollected, s.questsCompleted }.Select(t => t.text));
    }

    static void PlayRun(PlayerManager pm, float seconds, int crashes, int items)
    {
        Main().StartGame();
        // The expected scores are 10, 20 and 30 for runs of 2, 4 and 6 seconds, so the score grows
        // with the time run.
        Host.Run(seconds, 0.25f);
        for (int i = 0; i < crashes; i++) pm.PlayerCrashed(Host.Create<Player>("Player"));
        for (int i = 0; i < items; i++) DataManager.Instance.ItemCollected();
        pm.SaveScore();
    }

    [Fact]
    public void StatisticsShowWhatTheRunsSaved()
    {
        DataManager data = Host.Create<DataManager>("Data");
        PlayRun(Host.Create<PlayerManager>("PM"), 2, 1, 3);
        // The manager is destroyed before the panel is created, so the panel must read the saved
        // statistics.
        Object.Destroy(data.gameObject);
        Statistics s = Panel(Statistics.Span.Daily, GameDomain.Singleplayer);
        Host.Frame(0.25f);
        Assert.Equal("10 1 10 1 3 0", Shown(s));
    }

    [Fact]
    public void StatisticsKeepSpansAndModesApartAndDailyStartsAgain()
    {
        DataManager data = Host.Create<DataManager>("Data");
        PlayerManager pm = Host.Create<PlayerManager>("PM");
        PlayRun(pm, 2, 0, 1);
        PlayRun(pm, 4, 0, 0);
        // Only the third run is played in multiplayer, so it is kept apart from the two
        // singleplayer runs.
        Config.mode = GameDomain.Multiplayer;
        PlayRun(pm, 6, 2, 4);
        Statistics sd = Panel(Statistics.Span.Daily, GameDomain.Singleplayer);
        Statistics sa = Panel(Statistics.Span.AllTime, GameDomain.Singleplayer);
        Statistics md = Panel(Statistics.Span.Daily, GameDomain.Multiplayer);
        Statistics ma = Panel(Statistics.Span.AllTime, GameDomain.Multiplayer);
        Host.Frame(0.25f);
        // Two singleplayer runs of 10 and 20 give a best of 20, 2 games and an average of 15;
        // their crash and item counts add up to 0 and 1.
        Assert.Equal("20 2 15 0 1 0", Shown(sd));
        Assert.Equal("20 2 15 0 1 0", Shown(sa));
        Assert.Equal("30 1 30 2 4 -", Shown(md));
        Assert.Equal("30 1 30 2 4 -", Shown(ma));

        // Moving the stored day back by one day makes the daily panels start again at zero, while
        // the all-time panel keeps its totals.
        data.statsDay -= TimeSpan.TicksPerDay;
        sd = Panel(Statistics.Span.Daily, GameDomain.Singleplayer);
        md = Panel(Statistics.Span.Daily, GameDomain.Multiplayer);
        sa = Panel(Statistics.Span.AllTime, GameDomain.Singleplayer);
        Host.Frame(0.25f);
        Assert.Equal("0 0 0 0 0 0", Shown(sd));
        Assert.Equal("0 0 0 0 0 -", Shown(md));
        Assert.Equal("20 2 15 0 1 0", Shown(sa));
    }

    [Fact]
    public void TheLanguageButtonCyclesFromTheCurrentLanguageAndTheWordsFollow()
    {
        LocalizationManager.instance.SetLang("es");
        RPGManager rpg = Rpg();
        LanguageButton b = Host.Create<LanguageButton>("Lang", l => l.buttonImage = Host.Create<Image>("Flag"));
        // The button reads the current language on its first frame, so it shows the Spanish flag
        // before any press.
        Host.Frame(0.1f);
        Assert.Same(Resources.Load<Sprite>("Flags/es"), b.buttonImage.sprite);

        b.NextLanguage();
        Assert.Equal("en", LocalizationManager.instance.GetLang());
        Assert.Same(Resources.Load<Sprite>("Flags/en"), b.buttonImage.sprite);
        Assert.Equal("Free coins!", LocalizationManager.instance.GetWord("freecoins"));
        // After switching, both the localized words and the ability descriptions come out in the
        // new language without rebuilding the manager.
        Assert.Equal("Every 20 items, a magnet and pulls items to you", rpg.GetDescription(0, 1));

        b.NextLanguage();
        Assert.Equal("es", LocalizationManager.instance.GetLang());
        Assert.Same(Resources.Load<Sprite>("Flags/es"), b.buttonImage.sprite);
        Assert.Equal("¡Monedas gratis!", LocalizationManager.instance.GetWord("freecoins"));
        Assert.Equal("Cada 20 objetos, un imán y atrae los objetos hacia ti", rpg.GetDescription(0, 1));
    }

    [Fact]
    public void ScreenHelpersFitTheCoverPickTheCameraCountDownAndBlockPause()
    {
        Screen.SetResolution(2400, 1080, true);
        AspectRatioFitter fit = Host.Create<AspectRatioFitter>("Cover", f => f.gameObject.AddComponent<CoverAspectRatio>());
        Host.Frame(0.25f);
        // The fitter's value is recomputed from the screen size each frame, so changing the
        // resolution changes it after the next frame.
        Assert.Equal(1 / 6f, fit.aspectRatio, 3);
        Screen.SetResolution(1920, 1080, true);
        Host.Frame(0.25f);
        Assert.Equal(-1 / 18f, fit.aspectRatio, 3);

        Camera main = Host.Create<Camera>("Main Camera", c => c.tag = "MainCamera");
        Camera ui = Host.Create<Camera>("UICamera");
        Canvas a = Host.Create<GetCamera>("A").GetComponent<Canvas>();
        Canvas b = Host.Create<GetCamera>("B", g => { g.type = GetCamera.CameraType.UI; g.distance = 3; }).GetComponent<Canvas>();
        // With no settings the canvas gets the main-tagged camera and plane distance 1; the UI
        // type with distance 3 gets the other camera.
        Assert.Equal((main, 1f), (a.worldCamera, a.planeDistance));
        Assert.Equal((ui, 3f), (b.worldCamera, b.planeDistance));

        Text count = Host.Create<Text>("Count", t => { t.text = "3"; t.gameObject.AddComponent<Countdown>(); });
        Host.Run(1, 0.25f);
        // After four frames of 0.25 s the text is still "3"; the fifth frame turns it to "2".
        Assert.Equal("3", count.text);
        Host.Frame(0.25f);
        Assert.Equal("2", count.text);
        Host.Run(1, 0.25f);
        Assert.Equal("1", count.text);
        Host.Run(1, 0.25f);
        // One second after showing "1" the countdown object is gone, seen through Unity's
        // overloaded == returning true for null.
        Assert.True(count == null);

        Button pause = Host.Create<Button>("Pause");
        DisablePause d = Host.Create<DisablePause>("Panel", p => p.pauseButton = pause);
        // The pause button is blocked while the panel is active and is enabled again when the
        // panel is turned off.
        Assert.False(pause.interactable);
        d.gameObject.SetActive(false);
        Assert.True(pause.interactable);
    }

    [Fact]
    public void CreditsOpenTheirAddresses()
    {
        Credits c = Host.Create<Credits>("Credits");
        c.OpenPrivacyPolicy();
        c.OpenWebpage();
        c.OpenStorePage();
        // The three open calls are recorded in the order they were made.
        Assert.Equal(new[] { "https://www.studio.example/privacy-policy.html", "https://www.studio.example",
            "https://play.google.com/store/apps/dev?id=DEVELOPER_ID" }, Application.openedURLs);
    }
}
