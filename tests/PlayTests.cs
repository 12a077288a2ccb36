using System;
using System.Collections.Generic;
using System.Linq;
using Floaties.Events;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;
using Scenes = UnityEngine.SceneManagement.SceneManager;

public class PlayTests : SceneTest
{
	GameUI ui;
	Ressurection panel;
	/// <summary>
	/// Filled by OnGot while it is subscribed; tests unsubscribe before asserting so later events
	/// do not add to it.
	/// </summary>
	List<CollectedItemEvent> got = new();

	static T Make<T>(string name, Action<T> setup = null) where T : Component { return Host.Create(name, setup); }

	/// <summary>
	/// A tagged box at (x, 0, 0) that crashes a player and returns an item touching it.
	/// </summary>
	static void Kill(float x) { Make<BoxCollider>("KillZone", b => { b.tag = "KillZone"; b.transform.position = new Vector3(x, 0, 0); }); }

	static Player NewPlayer(string name, float y, int colour = 0, float x = 0)
	{
		// colour is cast to ItemColour; colour 2 comes back as ItemColour.Red in the pickup test.
		return Make<Player>(name, p => { p.tag = "Player"; p.originalColour = (ItemColour)colour; p.gameObject.AddComponent<BoxCollider>(); p.transform.position = new Vector3(x, y, 0); });
	}

	static Collectible Item(ItemType type, bool active = false, float x = 0)
	{
		// Built inactive by default to serve as a pool prefab; FreezeRotationX lets the ball test
		// see the constraints cleared.
		return Host.Create<Collectible>(type.ToString(), c =>
		{
			c.type = type;
			c.gameObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX;
			c.gameObject.AddComponent<AudioSource>();
			c.gameObject.AddComponent<BoxCollider>();
			c.transform.position = new Vector3(x, 0, 0);
		}, null, active);
	}

	static Collectible Spawn(Collectible prefab, float x, float y = 0)
	{
		// Takes a copy from the prefab's pool; the pickup test shows a collected item coming back
		// from it.
		Collectible c = prefab.GetPooledInstance<Collectible>();
		c.transform.position = new Vector3(x, y, 0);
		return c;
	}

	static PlayerManager Zone<T>(Action<T> setup) where T : Component
	{
		// A PlayerManager that also holds the component T, with a box of size 10 at x = 20, so
		// items spawned at x 20 or 21 start inside it.
		return Make<PlayerManager>("PM", p =>
		{
			p.tag = "PlayerManager";
			setup(p.gameObject.AddComponent<T>());
			p.gameObject.AddComponent<BoxCollider>().size = Vector3.one * 10;
			p.transform.position = new Vector3(20, 0, 0);
		});
	}

	/// <summary>
	/// An inactive object, so a check that a menu is shown cannot pass unless the code turned it
	/// on.
	/// </summary>
	static GameObject Off(string name) { GameObject g = new GameObject(name); g.SetActive(false); return g; }

	void BuildMenus()
	{
		Make<EventSystem>("Events");
		Make<MainController>("Main");
		// The revive panel and its experience bar start hidden.
		panel = Host.Create<Ressurection>("Ressurect", r => r.experienceBar = Host.Create<ExperienceBar>("Exp", null, null, false), null, false);
		GameObject over = new GameObject("GameOver");
		// Three children; give-up selects the third.
		for (int i = 0; i < 3; i++) new GameObject("B" + i).transform.SetParent(over.transform);
		ui = Make<GameUI>("UI", g =>
		{
			g.HUD = new GameObject("HUD");
			g.GameOverUI = over;
			// The menu objects start hidden so the GameUI setup decides which to show.
			g.MainMenuUI = Off("Menu");
			g.MainMenusMP = Make<MultiplayerMainMenus>("MP", m => { m.menuTouch = Off("Touch"); m.menuPads = Off("Pads"); });
			g.ressurectPanel = panel;
			g.pauseButton = new GameObject("Pause");
		});
	}

	[Fact]
	public void StartCrashReviveGiveUpAndRestart()
	{
		BuildMenus();
		Make<PlayerManager>("PM");
		Player player = NewPlayer("Swan", 0);
		// Before StartGame only the main menu is shown.
		Assert.Equal((true, false, false), (ui.MainMenuUI.activeSelf, ui.HUD.activeSelf, ui.GameOverUI.activeSelf));
		ui.StartGame();
		Assert.Equal((false, true), (ui.MainMenuUI.activeSelf, ui.HUD.activeSelf));
		Host.Run(1);
		Kill(0);
		Host.Run(1);
		// After the crash on the kill zone at x 0, the pause button hides, the revive panel opens,
		// and the run's distance reads 5.5.
		Assert.Equal((false, true, 5.5f), (ui.pauseButton.activeSelf, panel.gameObject.activeSelf, PlayerManager.distanceTraveled));

		panel.Ressurect();
		Assert.Equal((true, false, true), (ui.pauseButton.activeSelf, panel.gameObject.activeSelf, player.active));
		Host.Run(1);
		// Leaving the kill zone for a frame and coming back makes a second crash, which reopens
		// the panel.
		player.transform.position = new Vector3(5, 0, 0);
		Host.Frame(0.1f);
		player.transform.position = Vector3.zero;
		Host.Frame(0.1f);
		Assert.True(panel.gameObject.activeSelf);
		DataManager.Instance.itemsCollectedRun = 7;
		panel.GiveUp();
		Assert.Equal((false, true, false, 7), (ui.HUD.activeSelf, ui.GameOverUI.activeSelf, ui.pauseButton.activeSelf, panel.experienceBar.expAdded));
		// The game-over screen's third child is the selected button.
		Assert.Same(ui.GameOverUI.transform.GetChild(2).gameObject, EventSystem.current.currentSelectedGameObject);

		Config.mode = GameDomain.Tutorial;
		ui.Restart();
		// Restart turns Tutorial into Singleplayer and requests build index 0, recorded as "0".
		Assert.Equal((GameDomain.Singleplayer, "0"), (Config.mode, Scenes.requested));
		DataManager.Statistics s = DataManager.Instance.statsSingleplayer;
		// The run counts one game with best and average score 11 and two crashes.
		Assert.Equal(new[] { 1, 11, 11, 2 }, new[] { s.gamesPlayed, s.bestScore, s.averageScore, s.clonesCrashed });
		ui.StartGame();
		Assert.Equal(0, DataManager.Instance.itemsCollectedRun); // a new run counts its own items
	}

	[Theory]
	[InlineData(GameDomain.Singleplayer, InputMethod.CONTROLLER, "Menu")]
	[InlineData(GameDomain.Tutorial, InputMethod.TOUCH, "Menu")]
	[InlineData(GameDomain.Multiplayer, InputMethod.CONTROLLER, "Pads")]
	[InlineData(GameDomain.Multiplayer, InputMethod.TOUCH, "Touch")]
	public void AwakeShowsTheModesMenuAndStartHidesIt(GameDomain mode, InputMethod input, string shown)
	{
		// Mode and input kind are set before BuildMenus because the menu to show is chosen as
		// GameUI is set up.
		Config.mode = mode;
		InputVariant.variant = input;
		BuildMenus();
		GameObject[] menus = { ui.MainMenuUI, ui.MainMenusMP.menuPads, ui.MainMenusMP.menuTouch };
		// Single and Tutorial show the main menu whatever the input; Multiplayer picks the pad or
		// touch menu from the input kind.
		Assert.Equal(shown, menus.Single(m => m.activeSelf).name);
		Make<MainMenu>("Buttons").StartGame();
		Assert.True(ui.HUD.activeSelf);
		Assert.DoesNotContain(menus, m => m.activeSelf);
	}

	[Fact]
	public void MenuButtonsSetTheModeAndOpenTheirScenes()
	{
		BuildMenus();
		ui.OpenMultiplayer();
		Assert.Equal((GameDomain.Multiplayer, "0"), (Config.mode, Scenes.requested));
		// Its request is overwritten by the next call; it is checked on its own below.
		ui.OpenCharactersMultiplayer();
		ui.OpenSingleplayer();
		Assert.Equal((GameDomain.Singleplayer, "0"), (Config.mode, Scenes.requested));
		Make<MainMenu>("Buttons").OpenCharacters();
		Assert.Equal("Characters", Scenes.requested);
		ui.OpenCharactersMultiplayer();
		Assert.Equal("CharactersMultiplayer", Scenes.requested);
		ui.SoundClick();
		ui.OpenAchievements();
		ui.OpenLeaderboards();
		Assert.True(UIAudio.Instance.GetComponent<AudioSource>().isPlaying);
		// Achievements and leaderboards each add one entry to the shown list.
		Assert.Equal(2, Social.shown.Count);
	}

	void OnGot(CollectedItemEvent e) { got.Add(e); }

	[Fact]
	public void OnlyTheActivePlayerCollectsAndKillZonesReturnItems()
	{
		EventManager.instance.AddListener<CollectedItemEvent>(OnGot);
		Make<PlayerManager>("PM");
		// The inactive ghost sits on the item's first spot at (0, 5), so it shows that an inactive
		// player does not collect.
		NewPlayer("Ghost", 5).active = false;
		NewPlayer("Swan", 0, 2);
		Collectible prefab = Item(ItemType.Item);
		Collectible item = Spawn(prefab, 0, 5);
		item.colour = ItemColour.Green;
		Host.Frame(0.1f);
		Assert.True(item.gameObject.activeSelf);
		Assert.Empty(got);
		item.transform.position = Vector3.zero;
		Host.Frame(0.1f);
		EventManager.instance.RemoveListener<CollectedItemEvent>(OnGot);
		Assert.False(item.gameObject.activeSelf);
		// The event carries the item type, the item's colour and the collecting player's colour.
		Assert.Equal((ItemType.Item, ItemColour.Green, ItemColour.Red), (got[0].collectedItem, got[0].colour, got[0].playerColour));
		DataManager data = DataManager.Instance;
		Assert.Equal((1, 1), (data.itemsCollectedRun, data.statsSingleplayer.itemsCollected));
		// The collected item is back in the pool and is handed out again.
		Assert.Same(item, Spawn(prefab, 1));

		Collectible coin = Spawn(Item(ItemType.Coin), 20);
		Kill(20);
		Host.Frame(0.1f);
		// The kill zone returns the coin to the pool without a pickup event.
		Assert.False(coin.gameObject.activeSelf);
		Assert.Single(got);
	}

	[Fact]
	public void SoccerBallIsKickedAwayAndPooledAfterOneSecond()
	{
		Make<PlayerManager>("PM");
		NewPlayer("Swan", 0);
		Collectible ball = Spawn(Item(ItemType.SoccerBall), 0.6f, 0.8f);
		// The ball sits at (0.6, 0.8, 0.5) from the player at the origin.
		ball.transform.position += Vector3.forward / 2;
		Host.Frame(0.1f);
		Rigidbody rb = ball.GetComponent<Rigidbody>();
		Assert.Equal(RigidbodyConstraints.None, rb.constraints);
		// The kick velocity is the ball's x and y offset from the player, with z dropped.
		Assert.True(rb.velocity == new Vector3(0.6f, 0.8f, 0), rb.velocity.ToString());
		Assert.False(ball.GetComponent<Collider>().enabled);
		Assert.Equal(0, DataManager.Instance.itemsCollectedRun);
		Host.Run(0.8f);
		Assert.True(ball.gameObject.activeSelf);
		// The ball is still out 0.9 s after the kick and back in the pool by 1.1 s.
		Host.Run(0.2f);
		Assert.False(ball.gameObject.activeSelf);
	}

	[Fact]
	public void MagnetPullsOnlyItsTypeToTheActivePlayer()
	{
		EventManager.instance.AddListener<CollectedItemEvent>(OnGot);
		Zone<ItemMagnet>(m => m.attracts = ItemType.Coin);
		Host.Create<CoinManager>("Coins", c => c.display = Host.Create<Text>("Balance"));
		NewPlayer("Ghost", 0, 0, 10).active = false;
		// The ghost is placed at x 10, in line with the coin, so the pull toward the active player
		// is not a pull toward the ghost.
		NewPlayer("Swan", 3, 0, 10);
		Collectible coin = Spawn(Item(ItemType.Coin), 20);
		Collectible item = Spawn(Item(ItemType.Item), 20, 2);
		Host.Run(1);
		Assert.True(item.transform.position == new Vector3(20, 2, 0));
		// After one second the coin has moved from x 20 to below 19, while the item stays put.
		Assert.True(coin.transform.position.x < 19, coin.transform.position.ToString());
		Host.Run(3);
		EventManager.instance.RemoveListener<CollectedItemEvent>(OnGot);
		Assert.Equal(ItemType.Coin, got.Single().collectedItem);
		// The coin's pickup raises the balance from 0 to 1.
		Assert.Equal(1, DataManager.Instance.balance); // a coin pays 1
	}

	[Fact]
	public void ChangersTurnItemsRainbowOrIntoPooledCoins()
	{
		Collectible coinPrefab = Item(ItemType.Coin);
		// The list maps Coin to coinPrefab, which the changer uses to make coins.
		Make<CollectibleList>("List", l => { l.typePrefab = new CollectibleList.ItemTypePrefab(); l.typePrefab.indexer.Add(ItemType.Coin); l.typePrefab.values.Add(coinPrefab); });
		Collectible prefab = Item(ItemType.Item);
		prefab.hasColour = true;
		// Material slot 1 is the one replaced by the rainbow material.
		prefab.materialIndex = 1;
		prefab.materialRainbow = new Material("Rainbow");
		Host.Create<MeshRenderer>("Model", r => r.sharedMaterials = new[] { new Material("Body"), new Material("Blue") }, prefab.transform);
		Host.Create<SetScale>("Scale", r => r.scale = Vector3.one * 2, prefab.transform);

		PlayerManager pm = Zone<ItemChanger>(c => c.changesItemTo = ItemType.Item);
		Collectible item = Spawn(prefab, 20);
		Host.Frame(0.1f);
		Assert.Equal(ItemColour.Rainbow, item.colour);
		// Only slot 1 changed, from Blue to Rainbow.
		Assert.Equal("Body Rainbow", string.Join(" ", item.GetComponentInChildren<MeshRenderer>().sharedMaterials.Select(m => m.name)));
		// The child's scale of 2 is kept through the change.
		Assert.True(item.GetComponentInChildren<SetScale>().transform.localScale == Vector3.one * 2);

		pm.GetComponent<ItemChanger>().changesItemTo = ItemType.Coin;
		// The item leaves the zone for a frame and enters again at (21, 1) under the coin setting.
		item.transform.position = new Vector3(50, 0, 0);
		Host.Frame(0.1f);
		item.transform.position = new Vector3(21, 1, 0);
		Host.Run(0.2f);
		// Exactly one Collectible is found, and it is the coin in the item's place.
		Collectible coin = UnityEngine.Object.FindObjectsOfType<Collectible>().Single();
		Host.Frame(0.1f);
		Assert.True(coin.gameObject.activeSelf);
		Assert.Equal((ItemType.Coin, new Vector3(21, 1, 0)), (coin.type, coin.transform.position));
	}

	[Fact]
	public void CollectibleListAlternatesFlagsAndKeepsFlagsAndSoccerToSingleplayer()
	{
		CollectibleList list = Make<CollectibleList>("List", l =>
		{
			l.typePrefab = new CollectibleList.ItemTypePrefab();
			l.typePrefab.indexer.AddRange(new[] { ItemType.FlagEU, ItemType.FlagUK, ItemType.SoccerBall });
			l.typePrefab.values.AddRange(l.typePrefab.indexer.Select(t => Item(t)));
		});
		// GetFlag alternates starting with FlagUK: UK, EU, UK.
		Assert.Equal("FlagUK FlagEU FlagUK SoccerBall", string.Join(" ", list.GetFlag().type, list.GetFlag().type, list.GetFlag().type, list.GetSoccer().type));
		Assert.True(list.hasFlags && list.hasSoccer);
		Config.mode = GameDomain.Multiplayer;
		Assert.False(list.hasFlags || list.hasSoccer);
		Config.mode = GameDomain.Singleplayer;
		list.typePrefab.indexer.Remove(ItemType.FlagEU);
		// With FlagEU gone, only FlagUK is left and hasFlags turns false.
		Assert.False(list.hasFlags);
	}

	[Theory]
	[InlineData("Leaves", 1, "True 6.5 1.5", "False 5 0")]
	[InlineData("Leaves", 2, "True 3.5 -1.5", "False 5 0")]
	[InlineData("Darkness", 0, "True 0.5 0.61", "False 0 0.61")]
	[InlineData("Earthquake", 0, "True True", "False False")]
	[InlineData("Faster", 0, "True 2", "False 1")]
	[InlineData("Fish", 2, "True False True", "False False True")]
	[InlineData("Flip", 0, "True 1", "False 0")]
	[InlineData("Rain", 0, "True 0.5 0", "False 0 1")]
	[InlineData("Sand", 0, "True 0.5", "False 0")]
	[InlineData("Snow", 0, "True 0.5", "False 0")]
	public void DebuffStartsTheHazardOnceAndItsEndRestoresTheScene(string kind, int seed, string during, string after)
	{
		Camera cam = Make<Camera>("Cam", c => { c.tag = "MainCamera"; c.gameObject.AddComponent<CameraShake>(); });
		PlayerManager pm = Make<PlayerManager>("PM");
		NewPlayer("Swan", 1, 0, 2);
		// The overlay starts clear, so the probes show the darkening hazards raising its alpha.
		CanvasGroup g = new GameObject("Overlay", typeof(RectTransform)).AddComponent<CanvasGroup>();
		g.alpha = 0;
		ParticleSystem[] ps = { Make<ParticleSystem>("A"), Make<ParticleSystem>("B") };
		AudioSource snd = Make<AudioSource>("Sound");
		Renderer sun = Make<Renderer>("Sun");
		string a = "0.##";
		MyDebuff d = null;
		// Sand and Snow keep this probe of the overlay's alpha; each other case replaces it with
		// its own.
		Func<string> probe = () => g.alpha.ToString(a);
		T H<T>(Action<T> s, Func<string> p = null) where T : MyDebuff { probe = p ?? probe; return Host.Create("Hazard", s); }
		switch (kind)
		{
			case "Leaves": d = H<BlowingLeaves>(b => { b.gameObject.AddComponent<ObjectFollow>(); b.sound = snd; b.leavesLeft = b.leavesRight = new ParticleEmitter[0]; },
				() => pm.speed + " " + d.GetComponent<ObjectFollow>().offset.x); break;
			case "Darkness": d = H<Darkness>(b => { b.group = g; b.darkAlpha = 0.5f; b.timeClear = 1; },
				() => g.alpha.ToString(a) + " " + g.GetComponent<RectTransform>().anchorMin.x.ToString(a)); break;
			case "Earthquake": d = H<Earthquake>(b => b.sound = snd, () => (cam.transform.position != Vector3.zero).ToString()); break;
			case "Faster": d = H<Faster>(b => b.speedUp = 2, () => Time.timeScale.ToString("0.#")); break;
			case "Fish": d = H<Fish>(b => b.fish = ps, () => ps[0].isPlaying + " " + ps[1].isPlaying); break;
			case "Flip": d = H<FlipCamera>(null, () => Math.Abs(cam.transform.localRotation.z).ToString(a)); break;
			case "Rain": d = H<Rain>(b => { b.group = g; b.darkAlpha = 0.5f; b.rain = b.clouds = ps[0]; b.sound = snd; b.sun = sun; },
				() => g.alpha.ToString(a) + " " + sun.material.GetColor("_TintColor").a); break;
			case "Sand": d = H<Sandstorm>(b => { b.group = g; b.darkAlpha = 0.5f; b.sand = ps[0]; }); break;
			case "Snow": d = H<Snow>(b => { b.group = g; b.darkAlpha = 0.5f; b.snow = ps[0]; b.sound = snd; }); break;
		}
		// Seeds Random so that hazards with a random choice play the same way each run.
		Random.InitState(seed);
		// The second pickup, 3.1 s after the first, finds the debuff still active and the probe
		// unchanged, so the hazard is not started again.
		foreach (float t in new[] { 3.1f, 0.1f })
		{
			// Built active at x 2 and moved onto the player at (2, 1).
			Item(ItemType.Debuff, true, 2).transform.position = new Vector3(2, 1, 0);
			Host.Run(t);
			Assert.Equal(during, d.active + " " + probe());
		}
		// 3.3 s after the second pickup the debuff has ended and the probe shows the restored
		// scene.
		Host.Run(3.3f);
		Assert.Equal(after, d.active + " " + probe());
	}

	[Theory]
	[InlineData(2, "Swan0 Turtle1", false, typeof(PlayerTwoInput))]
	[InlineData(3, "Swan0 Flamingo2 Turtle1", true, typeof(PlayerThreeInput))]
	[InlineData(4, "Swan0 Swan3 Flamingo2", true, typeof(PlayerFourInput))]
	public void PodiumShowsTheLastThreeFromTheWinnerWithTheirColours(int n, string podium, bool third, Type input)
	{
		Config.mode = GameDomain.Multiplayer;
		PlayerManagerMulti pm = Make<PlayerManagerMulti>("PM", x => x.NumberOfPlayers = n);
		MultiplayerGameoverScore score = Make<MultiplayerGameoverScore>("Score", s =>
		{
			s.spots = new[] { 0, 1, 2 }.Select(i => new GameObject("Spot").transform).ToArray();
			s.plaques = new[] { 0, 1, 2 }.Select(i => Make<Image>("Plaque")).ToArray();
			s.colours = new[] { 0, 1, 2, 3 }.Select(i => new Color32((byte)i, 0, 0, 255)).ToArray();
		});
		string[] names = { "Swan", "Turtle", "Flamingo", "Swan" };
		// Player i stands at y = 2i with colour i, so each plaque's red channel names its player's
		// colour.
		Player[] players = Enumerable.Range(0, n).Select(i => NewPlayer(names[i], 2 * i, i)).ToArray();
		Make<MainController>("Main").StartGame();
		Assert.IsType(input, pm.input);
		Kill(10);
		// All players but the first are moved onto the kill zone one per frame in order, leaving
		// player 0 as the last one.
		foreach (Player p in players.Skip(1))
		{
			p.transform.position = new Vector3(10, 0, 0);
			Host.Frame(0.1f);
		}
		// For each spot that holds a model: the model's name without "(Clone)" and the plaque's
		// red value times 255.
		string shown = string.Join(" ", score.spots.Where(s => s.childCount > 0).Select((s, j) =>
			s.GetChild(0).name.Replace("(Clone)", "") + Math.Round(score.plaques[j].color.r * 255)));
		Assert.Equal(podium, shown);
		// The first model is on layer 5, and the third plaque is shown only with three or more
		// players.
		Assert.Equal((5, third), (score.spots[0].GetChild(0).gameObject.layer, score.plaques[2].gameObject.activeSelf));
	}

	[Fact]
	public void TentaclesRiseBeforeThePlayerAndDropBehindAudioTriggerPlaysOnContact()
	{
		Animator anim = Make<Animator>("Tentacles", x => { x.gameObject.AddComponent<Tentacles>(); x.transform.localPosition = new Vector3(20, 0, 0); });
		string ups = "";
		// With the tentacles at x 20, Up reads false at 15 and 20, true at 17 and 25, and false
		// again from 25.1.
		foreach (float d in new[] { 15, 20, 17, 25, 25.1f, 30 })
		{
			PlayerManager.distanceTraveled = d;
			Host.Frame(0.1f);
			ups += anim.GetBool("Up") ? "T" : "F";
		}
		Assert.Equal("FFTTFF", ups);

		// The bell's own collider is disabled, so it cannot set off the trigger by itself.
		AudioSource sound = Make<AudioSource>("Bell", x => { x.gameObject.AddComponent<BoxCollider>().enabled = false; x.gameObject.AddComponent<AudioTrigger>(); });
		Host.Frame(0.1f);
		Assert.False(sound.isPlaying);
		// A new box overlapping the bell sets the trigger off and the sound plays.
		Make<BoxCollider>("Log");
		Host.Frame(0.1f);
		Assert.True(sound.isPlaying);
	}
}
