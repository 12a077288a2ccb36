using System.Linq;
using Floaties.Events;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class InputTests : SceneTest
{
    /// <summary>
    /// Shown in the lobby as "XBox 360 Controller"; it reads up on the Y axis and its stick on the
    /// 5th axis (see the mapping theory).
    /// </summary>
    const string XBoxPad = "Generic X-Box pad";
    MultiplayerPlayerGamepad[] fields;
    Image[] dots;
    GameObject play;
    PlayerManagerMulti manager;
    int backs;

    /// <summary>
    /// Sets the names before PadController is created, then runs one frame so the controller has
    /// seen them before a test holds any button.
    /// </summary>
    static PadController Pads(params string[] names)
    {
        Input.SetJoystickNames(names);
        PadController pads = Host.Create<PadController>("Pads");
        Frame();
        return pads;
    }

    /// <summary>
    /// Each frame advances 0.1 s of Host time.
    /// </summary>
    static void Frame() { Host.Frame(0.1f); }

    /// <summary>
    /// Pads are zero-based here but Input's button names are one-based, so pad 1, button 0 becomes
    /// "joystick 2 button 0".
    /// </summary>
    static void Hold(int pad, int button, bool down) { Input.SetButton("joystick " + (pad + 1) + " button " + button, down); }

    /// <summary>
    /// Holds the button for one frame and releases it for the next, so the lobby sees a single
    /// press and a release before the next step.
    /// </summary>
    static void Press(int pad, int button)
    {
        Hold(pad, button, true);
        Frame();
        Hold(pad, button, false);
        Frame();
    }

    /// <summary>
    /// Reads activeSelf, so a slot or dot counts as shown by its own flag even while a parent is
    /// hidden.
    /// </summary>
    static bool Shown(Component c) { return c.gameObject.activeSelf; }

    /// <summary>
    /// Joins the four seats' answers, seat one first, into a string such as "1011".
    /// </summary>
    static string Pressed(MultiplayerInput i) { return $"{i.GetPlayerOne()}{i.GetPlayerTwo()}{i.GetPlayerThree()}{i.GetPlayerFour()}"; }

    /// <summary>
    /// A seat that does not report the touch gives (-1, -1), as the seat theory checks.
    /// </summary>
    static Vector2[] Spots(MultiplayerInput i) { return new[] { i.GetPositionPlayerOne(), i.GetPositionPlayerTwo(), i.GetPositionPlayerThree(), i.GetPositionPlayerFour() }; }

    // The game scene's seats: touch zones and the player manager, started with the packed pad ids.
    static MultiplayerInput Seats(int players, params int[] ids)
    {
        // The ids have to be in Config before GameStartEvent, because the manager's input object
        // is only checked after that event.
        Host.Create<GameInput>("GameInput");
        PlayerManagerMulti pm = Host.Create<PlayerManagerMulti>("Players", m => m.NumberOfPlayers = players);
        Config.playerControllerIDs = ids;
        EventManager.instance.Raise(new GameStartEvent());
        return pm.input;
    }

    static MultiplayerMainMenus Menus()
    {
        // One XBox pad, so pad use is possible when the menus show.
        Pads(XBoxPad);
        Host.Create<InputVariant>("Variant");
        return Host.Create<MultiplayerMainMenus>("Menus", m => { m.menuTouch = new GameObject("T"); m.menuPads = new GameObject("P"); });
    }

    // The lobby scene (pads, event system and player manager once; slots, dots and buttons anew).
    MultiplayerRegisterPlayers Lobby(int padCount)
    {
        // xUnit makes a new test object for each test, so fields is null only on the first Lobby
        // call of a test; later calls stand for a reload of the lobby scene.
        bool fresh = fields == null;
        if (fresh)
        {
            Pads(Enumerable.Repeat(XBoxPad, padCount).ToArray());
            Host.Create<EventSystem>("EventSystem");
        }
        fields = Enumerable.Range(0, 4).Select(i => Host.Create<MultiplayerPlayerGamepad>("Slot" + i, f =>
        {
            f.padName = Host.Create<Text>("Name");
            // Slots and their ready marks start hidden; claiming a slot shows it and readying
            // shows its mark.
            f.readyMark = Host.Create<Image>("Ready", null, null, false).gameObject;
        }, null, false)).ToArray();
        dots = Enumerable.Range(0, 4).Select(i => Host.Create<Image>("Dot")).ToArray();
        // The play button starts hidden and is shown only when the lobby has enough ready players.
        play = Host.Create<Button>("Play", null, null, false).gameObject;
        Button back = Host.Create<Button>("Back");
        // Counts clicks on the back button so a test can see that B from an unclaimed pad leaves
        // the lobby.
        back.onClick.AddListener(() => backs++);
        MultiplayerRegisterPlayers lobby = Host.Create<MultiplayerRegisterPlayers>("Lobby", l =>
        {
            l.playerFields = fields;
            (l.playButton, l.backButton, l.dots) = (play, back, dots);
        });
        if (fresh)
        {
            // Only a game start clears the static claims: clear what an earlier test left.
            EventManager.instance.Raise(new GameStartEvent());
            // Set after the raise, so every slot begins unclaimed.
            Config.playerControllerIDs = new[] { -1, -1, -1, -1 };
            manager = Host.Create<PlayerManagerMulti>("Players");
        }
        // The same player manager is given to every lobby of the test, so the player count
        // survives reloads.
        lobby.playerManager = manager;
        Frame();
        return lobby;
    }

    [Fact]
    public void PadPressIsSeenOnOneFrameThenHeldThenReleased()
    {
        PadController pads = Pads("NVIDIA Corporation NVIDIA Controller", "Controller (XBOX 360 For Windows)");
        Hold(1, 0, true);
        Frame();
        // Pad index 1 is the second name; the press is reported once, together with the pad that
        // made it.
        Assert.True(pads.isPressed(ControllerButtons.BUTA, out int id) && id == 1);
        Assert.True(pads.anyKeyPressed());
        // Second frame with the button still held: the press edge is gone, but isDown and
        // anyKeyDown stay true, and only for pad 1.
        Frame();
        Assert.False(pads.isPressed(ControllerButtons.BUTA) || pads.anyKeyPressed());
        Assert.True(pads.isDown(1, ControllerButtons.BUTA) && pads.anyKeyDown());
        Assert.False(pads.isDown(0, ControllerButtons.BUTA));
        Hold(1, 0, false);
        Frame();
        // The release edge shows on one frame only, like the press.
        Assert.True(pads.isReleased(ControllerButtons.BUTA, out id) && id == 1);
        Frame();
        Assert.False(pads.isReleased(ControllerButtons.BUTA) || pads.anyKeyDown());
    }

    // Each name (and the device, for the remote) picks where A and up are read and whether a 0.15
    // stick passes (the unknown pad's dead zone is 0.2; the remote has no sticks).
    [Theory]
    [InlineData("NVIDIA Corporation NVIDIA Controller", "", 0, "6th", -1, "X", 0.15f)]
    [InlineData("Controller (XBOX 360 For Windows)", "", 0, "7th", 1, "X", 0.15f)]
    [InlineData(XBoxPad, "", 0, "Y", -0.9f, "5th", 0.15f)]
    [InlineData("Logitech Cordless RumblePad 2", "", 1, "6th", 1, "X", 0.15f)]
    [InlineData("USB Joystick", "Philips", 0, "6th", -1, "X", 0f)]
    [InlineData("USB Joystick", "", 0, "Y", -0.9f, "5th", 0f)]
    public void EachPadNamePicksItsMapping(string name, string maker, int a, string upAxis, float up, string stickAxis, float stick)
    {
        // Sets the Android Build MANUFACTURER that the remote row needs; the other rows clear it
        // to empty.
        new AndroidJavaObject("android.os.Build").SetStatic("MANUFACTURER", maker);
        PadController pads = Pads(name);
        Hold(0, a, true);
        // Axis names join the one-based pad number and the axis, as in "1_Y axis".
        Input.SetAxis("1_" + upAxis + " axis", up);
        Input.SetAxis("1_" + stickAxis + " axis", 0.15f);
        Frame();
        Assert.True(pads.isDown(0, ControllerButtons.BUTA));
        Assert.True(pads.isDown(0, ControllerButtons.UP));
        // Exact equality: a 0.15 stick comes back either unchanged or as 0.
        Assert.Equal(stick, pads.getAnalog(0, ControllerAnalogs.LEFTX));
        // Only the "USB Joystick" rows are unknown pads.
        Assert.Equal(name != "USB Joystick", pads.KnownPad(0));
    }

    [Fact]
    public void FifthPadIsIgnoredAndNamesAndSticksFollowTheirRules()
    {
        PadController pads = Pads("NYKO PLAYPAD PRO", "NYKO PLAYPAD", "Gamepad", "Wireless Gamepad X", "Controller (XBOX 360 For Windows)", "Logitech Cordless RumblePad 2");
        // Pad index 4 is the fifth pad, and its A button is not read.
        Hold(4, 0, true);
        Frame();
        Assert.False(pads.isPressed(ControllerButtons.BUTA) || pads.isDown(ControllerButtons.BUTA));
        // The only XBOX 360 name is on the fifth pad, so it does not count as connected, while
        // "PLAYPAD" matches part of the first two names.
        Assert.False(pads.isNameConnected("XBOX 360"));
        Assert.True(pads.isNameConnected("PLAYPAD"));
        // GetName still names pads past the fourth; three names are replaced by display names and
        // the rest are kept.
        Assert.Equal(new[] { "NYKO PLAYPAD PRO", "NYKO PLAYPAD", "Android TV Controller", "Wireless Gamepad X", "XBox 360 Controller", "Logitech Cordless RumblePad" },
            Enumerable.Range(0, 6).Select(pads.GetName));

        // Sticks of all pads add up and are clamped.
        Input.SetAxis("1_X axis", 0.7f);
        Input.SetAxis("2_X axis", 0.6f);
        Frame();
        Assert.Equal(1f, pads.getAnalog(ControllerAnalogs.LEFTX));
        // An empty name is not counted as a pad, so only the XBox pad remains.
        Input.SetJoystickNames("", XBoxPad);
        Frame();
        Assert.Equal(1, pads.PadCount());
    }

    [Fact]
    public void TwoPadsClaimAndReadyThenTheGameGetsTheirIds()
    {
        Lobby(2);
        // Pad 1 presses first, so it claims slot 0; its second press readies it.
        Press(1, 0);
        Press(1, 0);
        Assert.True(Shown(fields[0]) && fields[0].readyMark.activeSelf);
        Assert.False(play.activeSelf); // one ready player is no game
        Press(0, 0);
        // Pad 0 takes the next slot, which shows its pad's display name.
        Assert.Equal("XBox 360 Controller", fields[1].padName.text);
        Press(0, 0);
        Assert.True(play.activeSelf);
        EventManager.instance.Raise(new GameStartEvent());
        // The ids are stored in slot order, pad 1 then pad 0, with -1 for the unused seats.
        Assert.Equal(new[] { 1, 0, -1, -1 }, Config.playerControllerIDs);
    }

    [Fact]
    public void LobbyUnreadiesFreesTheSlotGoesBackAndPacksTheIds()
    {
        // Slots after each step (pad and ready): pads 0, 1 and 2 claim slots 0 to 2, pads 0 and 2
        // ready, and pad 1 frees slot 1.
        MultiplayerRegisterPlayers lobby = Lobby(4);
        Press(0, 0);
        Press(1, 0);
        Press(2, 0);
        Assert.Equal(3, manager.NumberOfPlayers);
        Assert.Equal(3, dots.Count(Shown));
        // The third dot's height is pinned while three players are claimed.
        Assert.Equal(-55, dots[2].rectTransform.localPosition.y);
        Press(0, 0);
        Press(2, 0);
        Assert.False(play.activeSelf); // the third claimed player is not ready
        Press(1, 1); // B from an unready player frees the slot
        Assert.False(Shown(fields[1]));
        Assert.True(play.activeSelf);
        Assert.Equal(2, manager.NumberOfPlayers);
        Assert.Equal(4, dots.Count(Shown));
        Press(0, 1); // B from a ready player only clears ready
        Assert.True(Shown(fields[0]));
        Assert.False(fields[0].readyMark.activeSelf || play.activeSelf);
        Press(1, 1); // B from an unclaimed pad goes back
        Assert.Equal(1, backs);
        // Pad 3 takes slot 1, the lowest free one, and pad 0 (claimed, unready) then frees slot 0,
        // leaving slots 1 and 2 to pads 3 and 2.
        Press(3, 0); // the lowest free slot
        Assert.True(Shown(fields[1]));
        Press(0, 1);
        Object.Destroy(lobby.gameObject);
        lobby = Lobby(4); // a reload keeps the claims, not the ready marks
        Assert.Equal(new[] { false, true, true, false }, fields.Select(Shown));
        Press(3, 0);
        // Pad 3 readies slot 1, but the reload cleared pad 2's ready mark, so play stays hidden.
        Assert.False(play.activeSelf);
        EventSystem.current.SetSelectedGameObject(null); // another element selected: the lobby ignores pads
        Press(0, 0);
        Assert.False(Shown(fields[0]));
        EventManager.instance.Raise(new GameStartEvent());
        // The claims in slots 1 and 2 are packed to the front of the ids: pad 3, then pad 2.
        Assert.Equal(new[] { 3, 2, -1, -1 }, Config.playerControllerIDs);
        Object.Destroy(lobby.gameObject);
        Lobby(4);
        // The game start cleared the claims, so a new lobby shows no slot.
        Assert.DoesNotContain(fields, Shown);
    }

    [Fact]
    public void FourSeatsReadTheirPadKeyAndTouch()
    {
        Pads(XBoxPad, XBoxPad, XBoxPad);
        // Seat one is pad 1, seat two pad 0 and seat three pad 2; seat four has no pad.
        MultiplayerInput seats = Seats(4, 1, 0, 2, -1);
        Assert.IsType<PlayerFourInput>(seats);
        Hold(1, 0, true);
        Input.SetKey(KeyCode.U, true);
        Input.touches = new[] { new Touch { position = new Vector2(1800, 100) } };
        Frame();
        // Pad 1's A presses seat one, key U seat three, and a touch at (1800, 100), lower right,
        // seat four.
        Assert.Equal("1011", Pressed(seats));
        Assert.Equal(new Vector2(1800, 100), seats.GetPositionPlayerFour());
    }

    // For each source in seat order (the pad packed for it, keys A L U V, touch zones upper-left,
    // lower-left, upper-right, lower-right): the seats it presses, and the seat that reports the touch.
    [Theory]
    [InlineData(2, "1100001100000000", "1100001100000000", "1100110000110011", "1122")]
    [InlineData(3, "1000010000100000", "1000010000100000", "1000010000100010", "1233")]
    [InlineData(4, "1000010000100001", "1000010000100001", "1000010000100001", "1234")]
    public void EachSeatAnswersItsPadKeyAndTouchZone(int players, string pads, string keys, string zones, string touchSeat)
    {
        Pads(XBoxPad, XBoxPad, XBoxPad, XBoxPad);
        // Ids 3, 2, 1, 0 give seat s the pad 3 - s, which is why the loop holds that pad.
        MultiplayerInput seats = Seats(players, 3, 2, 1, 0);
        KeyCode[] keyCodes = { KeyCode.A, KeyCode.L, KeyCode.U, KeyCode.V };
        Vector2[] spots = { new Vector2(100, 900), new Vector2(100, 100), new Vector2(1800, 900), new Vector2(1800, 100) };
        // For two players the first row reads: seat one's pad and key A light getters one and two,
        // seat two's pad and key L light three and four, the other pads and keys light none, the
        // left zones answer seat one and the right zones seat two.
        for (int s = 0; s < 4; s++)
        {
            Hold(3 - s, 0, true);
            Frame();
            Assert.Equal(pads.Substring(4 * s, 4), Pressed(seats));
            Hold(3 - s, 0, false);
            Input.SetKey(keyCodes[s], true);
            Frame();
            Assert.Equal(keys.Substring(4 * s, 4), Pressed(seats));
            Input.SetKey(keyCodes[s], false);
            Input.touches = new[] { new Touch { position = spots[s] } };
            Frame();
            Assert.Equal(zones.Substring(4 * s, 4), Pressed(seats));
            // touchSeat[s] - '0' turns the digit into a seat number; only that seat reports the
            // spot and every other gives (-1, -1).
            Assert.Equal(Enumerable.Range(1, 4).Select(p => p == touchSeat[s] - '0' ? spots[s] : new Vector2(-1, -1)), Spots(seats));
            // Touches are cleared so the next source starts with nothing pressed.
            Input.touches = new Touch[0];
        }
    }

    [Fact]
    public void MenusFollowTheLastInputKind()
    {
        MultiplayerMainMenus menus = Menus();
        GameObject hint = Host.Create<InputDependentUI>("TouchHint", u => u.onTouch = true).gameObject;
        // The pad gives the controller variant, so the pad menu is shown and the touch hint and
        // touch menu are hidden.
        menus.SetActive(true);
        Assert.False(hint.activeSelf || menus.menuTouch.activeSelf);
        Assert.True(menus.menuPads.activeSelf);

        Input.touches = new[] { new Touch { position = new Vector2(5, 5) } };
        Frame();
        Assert.Equal(InputMethod.TOUCH, InputVariant.variant);
        Assert.True(hint.activeSelf && menus.menuTouch.activeSelf);
        Assert.False(menus.menuPads.activeSelf);

        Input.touches = new Touch[0];
        Input.SetMouseButton(0, true);
        Frame();
        Assert.True(menus.menuTouch.activeSelf); // mouse and keyboard keep the touch menu
        Hold(0, 0, true);
        Frame();
        // Holding pad 0's A button switches to CONTROLLER and brings the pad menu back.
        Assert.Equal(InputMethod.CONTROLLER, InputVariant.variant);
        Assert.False(hint.activeSelf || menus.menuTouch.activeSelf);
        Assert.True(menus.menuPads.activeSelf);
    }

    [Fact]
    public void HiddenMenusStayHiddenAndUIShowsForEachFlaggedKind()
    {
        MultiplayerMainMenus menus = Menus();
        GameObject ui = Host.Create<InputDependentUI>("Hint", u => u.onKeyboard = u.onController = true).gameObject;
        // The menus are hidden here, and the last assertion shows that changes of input kind never
        // reopen them.
        menus.SetActive(false);
        Input.SetMouseButton(0, true);
        Frame();
        Assert.Equal(InputMethod.MOUSEKEYBOARD, InputVariant.variant);
        // The hint is flagged for keyboard and controller, so it shows for MOUSEKEYBOARD.
        Assert.True(ui.activeSelf);
        // A default Touch, at position zero, still counts as touch input and hides the hint.
        Input.touches = new[] { new Touch() };
        Frame();
        Assert.False(ui.activeSelf);
        Input.touches = new Touch[0];
        // The 5th axis is the XBox pad's stick.
        Input.SetAxis("1_5th axis", 0.5f); // a pushed stick is pad use too
        Frame();
        Assert.Equal(InputMethod.CONTROLLER, InputVariant.variant);
        Assert.True(ui.activeSelf);
        Assert.False(menus.menuTouch.activeSelf || menus.menuPads.activeSelf);
    }
}
