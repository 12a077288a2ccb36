/*
 * Covers the free coin gift and its growing wait, the choice of panels on the game-over screen, ad
 * payouts, the lottery and rating prompts, and the gift scene with its tap handling, prize payout
 * and reminder. Bank builds the data, coin and gift objects that every test relies on. Menu adds
 * the game-over screen on top of those objects, and GiftScene adds the pickable present and the
 * prize panels. Instance fields keep what the helpers built so the tests can assert on it.
 * GameOver re-activates the menu so that each call acts as one more game-over.
 */
using System;
using StandIn;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RewardTests : SceneTest
{
    /// <summary>
    /// These fields are set by the helpers and read by the asserts in the same test.
    /// </summary>
    DataManager data;
    CoinManager coins;
    CoinGift gift;
    GameOverMenuItems menu;
    CharacterLotteryButton lottery;

    /// <summary>
    /// Returns UTC ticks for the given number of seconds ago, the same unit the gift timestamp is
    /// stored and compared in.
    /// </summary>
    static long Ago(int seconds) => DateTime.UtcNow.AddSeconds(-seconds).Ticks;
    static GameObject Obj(string name) => new GameObject(name);

    void Bank(int balance, int opened, long last)
    {
        // All three values are set before the manager starts, so the gift is judged from this
        // balance, count and timestamp.
        data = Host.Create<DataManager>("Data", d => { d.balance = balance; d.giftsOpened = opened; d.lastGiftOpened = last; });
        coins = Host.Create<CoinManager>("Coins", c => c.display = Host.Create<Text>("Balance"));
        gift = Host.Create<CoinGift>("Gift", g => { g.button = Host.Create<Button>("B"); g.text = Host.Create<Text>("T"); g.gameObject.AddComponent<Animator>(); });
    }

    // The game-over screen, gift not due; a first game-over with no ad and no coins clears what
    // earlier tests left in its statics.
    void Menu(int balance)
    {
        // Five gifts opened just now puts the next gift six hours away.
        Bank(0, 5, Ago(0));
        lottery = Host.Create<CharacterLotteryButton>("Lottery", l => { l.button = Host.Create<Button>("Spin"); l.coinsMissing = Host.Create<Text>("Missing"); });
        menu = Host.Create<GameOverMenuItems>("GameOver", m =>
        {
            m.gift = gift; m.ad = Host.Create<VideoAd>("Ad"); m.lotteryButton = lottery;
            m.panelQuests = Obj("Quests"); m.panelGift = Obj("GiftPanel"); m.panelAd = Obj("AdPanel");
            m.panelLottery = Obj("LotteryPanel"); m.panelLike = Obj("LikePanel"); m.particleCoins = Obj("Particles");
        }, null, false);
        GameOver();
        // The balance is added after the first game-over, and the games count is reset, so the
        // lottery test's counting starts at game 1.
        coins.AddAmount(balance);
        GameOverMenuItems.gamesPlayed = 0;
    }

    void GameOver()
    {
        // Deactivating and then activating reruns the menu's enable logic, which picks the panels
        // again.
        menu.gameObject.SetActive(false);
        menu.gameObject.SetActive(true);
    }

    /// <summary>
    /// G is the gift panel, A the ad panel, S a spin that can be afforded, M plus the missing
    /// amount one that cannot, and R the rating prompt. For example, 90 coins gives M10 and 50
    /// gives M50.
    /// </summary>
    string Panels() => (menu.panelGift.activeSelf ? "G" : "") + (menu.panelAd.activeSelf ? "A" : "")
        + (menu.panelLottery.activeSelf ? (lottery.button.interactable ? "S" : "M" + lottery.coinsMissing.text) : "")
        + (menu.panelLike.activeSelf ? "R" : "");

    [Fact]
    public void FreeGiftCountsDownUntilDue()
    {
        // Four gifts opened means a three-hour wait, so 4030 seconds remain: 1 h 7 min 10 s.
        Bank(0, 4, Ago(3 * 3600 - 4030));
        Assert.False(gift.IsAvailable());
        // Asking twice gives the same answer, so the check does not change the timer.
        Assert.False(gift.IsAvailable());
        Assert.False(gift.button.interactable);
        Assert.StartsWith("Next gift in 1 h 7 min", gift.text.text);
        Host.Run(4000, 1);
        Assert.False(gift.button.interactable);
        Host.Run(40, 1);
        Assert.True(gift.button.interactable);
        Assert.Equal("Free coins!", gift.text.text);
        Assert.True(gift.GetComponent<Animator>().GetBool("Blink"));
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 300)]
    [InlineData(2, 1800)]
    [InlineData(3, 3600)]
    [InlineData(4, 3 * 3600)]
    [InlineData(5, 6 * 3600)]
    [InlineData(9, 6 * 3600)]
    public void GiftWaitGrowsWithGiftsOpened(int opened, int wait)
    {
        // A timestamp of zero ticks is far in the past, so any wait has passed.
        Bank(0, opened, 0);
        Assert.True(gift.IsAvailable());
        // Thirty seconds on either side of the wait separates due from not due without depending
        // on timing.
        data.lastGiftOpened = Ago(wait + 30);
        Assert.True(gift.IsAvailable());
        if (wait == 0) return;
        data.lastGiftOpened = Ago(wait - 30);
        Assert.False(gift.IsAvailable());
        Assert.False(gift.button.interactable);
    }

    [Fact]
    public void GameOverOffersTheAdAndAFinishedAdPays()
    {
        Menu(90);
        Advertisement.SetReadyForTest(true, ShowResult.Finished);
        GameOver();
        // A ready ad is offered, and 10 coins are still missing for a spin.
        Assert.Equal("AM10", Panels());
        Assert.True(menu.panelQuests.activeSelf);
        menu.StartAd();
        // A finished ad pays 20, which takes 90 to 110, enough for the spin the panel then offers.
        Assert.Equal(110, data.balance);
        Assert.True(menu.particleCoins.activeSelf);
        Assert.Equal("S", Panels());
        menu.OpenLottery();
        Assert.Equal("LotteryCharacter", SceneManager.requested);
        menu.OpenLotteryCoins();
        Assert.Equal("LotteryCoins", SceneManager.requested);
        Config.mode = GameDomain.Multiplayer;
        GameOver();
        // In multiplayer the quests panel is not shown.
        Assert.False(menu.panelQuests.activeSelf);
    }

    [Fact]
    public void GiftBeforeAdAndNoAdTwiceInARow()
    {
        Menu(0);
        GameOver();
        // With no ad ready the gift panel takes the ad's place, even though the gift is not due.
        Assert.Equal("GM100", Panels());
        Advertisement.SetReadyForTest(true);
        string seen = "";
        foreach (int day in new[] { 0, 0, 0, 1, 1, 0 })
        {
            data.lastGiftOpened = Ago(day * 86400);
            GameOver();
            // g only means the ad panel is hidden. The sequence shows that a due gift (day 1)
            // suppresses the ad, and that an ad is never offered on two game-overs in a row.
            seen += menu.panelAd.activeSelf ? "a" : "g";
        }
        Assert.Equal("agagga", seen);
    }

    [Fact]
    public void LotteryWhenAffordableElseRatingEveryFifthGameUnlessRated()
    {
        Menu(50);
        string seen = "";
        for (int game = 1; game <= 15; game++)
        {
            // Game 9 raises the balance to 150, so games 9 and 10 offer a spin. The rating prompt
            // due at game 10 then shows at game 11 once the spin is unaffordable again.
            if (game == 9) coins.AddAmount(100);
            if (game == 11) coins.SubstractAmount(100);
            // From game 12 on the version counts as rated, so game 15 gets no prompt.
            UniRate.Instance.ratedThisVersion = game > 11;
            GameOver();
            seen += Panels().Replace("G", "") + " ";
        }
        Assert.Equal("M50 M50 M50 M50 R M50 M50 M50 S S R M50 M50 M50 M50 ", seen);
        menu.ToTheAppstore();
        Assert.Equal(1, UniRate.Instance.rateRequests);
    }

    PrizeManager prize;
    CharacterGift present;
    CoinPrizeManager shown;
    GameObject near, far;

    void GiftScene(int balance, int opened)
    {
        Bank(balance, opened, 0);
        Host.Create<EventSystem>("Events");
        // The camera sits at z = -10 looking toward the origin, where the present's collider is.
        Host.Create<Camera>("Camera", c => c.tag = "MainCamera").transform.position = new Vector3(0, 0, -10);
        near = Obj("Pinned"); near.transform.position = new Vector3(0.5f, 0, 0);
        far = Obj("Pinned"); far.transform.position = new Vector3(3, 0, 0);
        // GiftClick starts disabled and the present is created inactive; the test asserts that one
        // frame later the present is shown.
        Animator box = Host.Create<Animator>("Present", a => { a.gameObject.AddComponent<BoxCollider>(); a.gameObject.AddComponent<GiftClick>().enabled = false; }, null, false);
        shown = Host.Create<CoinPrizeManager>("Prize", p =>
        {
            p.label = Host.Create<Text>("Won", null, p.transform); p.remainingText = Host.Create<Text>("Left", null, p.transform);
            p.buttonLottery = Host.Create<Button>("ToLottery", null, p.transform, false); Host.Create<Button>("Close", null, p.transform);
        }, null, false);
        prize = Host.Create<PrizeManager>("Prizes", p => p.coinPrize = shown);
        // The far pin comes first in the array. The tap test expects only the near pin to be
        // hidden once the present appears.
        present = Host.Create<CharacterGift>("Gifts", g => { g.gifts = new[] { far.transform, near.transform }; g.presentedGift = box; g.panelPrize = prize; });
        prize.gift = present;
    }

    static void Press(string how, Vector2 at, bool down)
    {
        Input.mousePosition = at;
        Input.SetMouseButton(0, down && how == "click");
        Input.SetButton("Submit", down && how == "submit");
        // A "held" touch is reported as stationary; any other touch method begins a touch.
        // Releasing clears the mouse button, Submit and all touches.
        Input.touches = down && how != "click" && how != "submit" ? new[] { new Touch { position = at, phase = how == "held" ? TouchPhase.Stationary : TouchPhase.Began } } : new Touch[0];
    }

    [Fact]
    public void TappedGiftPaysThePrizeAndLeavesWithAReminder()
    {
        GiftScene(0, 0);
        Host.Frame(0.25f);
        Assert.True(present.presentedGift.gameObject.activeSelf);
        Assert.False(near.activeSelf);
        Assert.True(far.activeSelf);
        Press("tap", new Vector2(960, 540), true);
        // The count stays 0 for 0.75 s after the tap and becomes 1 on the next frame, so the
        // opening is delayed.
        Host.Run(0.75f, 0.25f);
        Assert.Equal(0, data.giftsOpened);
        Host.Frame(0.25f);
        Assert.Equal(1, data.giftsOpened);
        Assert.True(shown.gameObject.activeSelf);
        Assert.Equal(shown.label.text, data.balance.ToString());
        // One gift opened means a five-minute wait, and the label shows the prize, which here is
        // the whole balance.
        Assert.StartsWith("Next gift in 0 h 5 min 0 s", shown.remainingText.text);
        Host.Run(40, 1);
        shown.Close();
        var reminder = LocalNotification.scheduled[0];
        // Closing after 40 of the 300 seconds schedules the reminder 260 seconds ahead.
        Assert.Equal((1, 260L, "Your free gift is ready!"), (reminder.id, reminder.delaySeconds, reminder.message));
        Assert.Equal("Splash", SceneManager.requested);
        Assert.Equal(new[] { "MainScene" }, SceneQueue.toBeLoaded);
        UnityEngine.Object.Destroy(data.gameObject);
        // A fresh manager reads back the saved count, balance and timestamp.
        Assert.Equal((1, shown.label.text), (DataManager.Instance.giftsOpened, DataManager.Instance.balance.ToString()));
        Assert.NotEqual(0, DataManager.Instance.lastGiftOpened);
    }

    [Theory]
    [InlineData(true, ShowResult.Finished, 20)]
    [InlineData(true, ShowResult.Skipped, 0)]
    [InlineData(true, ShowResult.Failed, 0)]
    [InlineData(false, ShowResult.Finished, 0)]
    public void OnlyAFinishedAdPays(bool ready, ShowResult result, int paid)
    {
        Menu(50);
        Advertisement.SetReadyForTest(ready, result);
        GameOver();
        menu.StartAd();
        Assert.Equal(50 + paid, data.balance);
        // A paid ad takes 50 to 70, so 30 are missing and the ad panel is gone. Without payment a
        // ready ad stays offered, and with no ad the gift panel shows.
        Assert.Equal(ready ? (paid > 0 ? "M30" : "AM50") : "GM50", Panels());
    }

    [Theory]
    [InlineData("tap", 1)]
    [InlineData("click", 1)]
    [InlineData("submit", 1)]
    [InlineData("off", 0)]
    [InlineData("blocked", 0)]
    [InlineData("held", 0)]
    public void GiftOpensOnceOnItsOwnTapClickOrSubmit(string how, int opened)
    {
        GiftScene(0, 0);
        Host.Frame(0.25f);
        // This collider sits between the camera and the present, so the ray hits it first and the
        // present does not open.
        if (how == "blocked") Host.Create<BoxCollider>("Front").transform.position = new Vector3(0, 0, -2);
        Vector2 at = how == "off" ? new Vector2(100, 100) : new Vector2(960, 540);
        // Two full press and release cycles check that a second press does not open the gift
        // again.
        for (int i = 0; i < 2; i++)
        {
            Press(how, at, true);
            Host.Run(1, 0.25f);
            Press(how, at, false);
            Host.Frame(0.25f);
        }
        Assert.Equal(opened, data.giftsOpened);
        Assert.Equal(opened == 1, present.presentedGift.GetBool("Open"));
    }

    [Theory]
    [InlineData(0, 0, PrizeTier.Small, "Close", 300)]
    [InlineData(80, 1, PrizeTier.Small, "ToLottery", 1800)]
    [InlineData(79, 2, PrizeTier.Small, "Close", 3600)]
    [InlineData(0, 3, PrizeTier.Large, "ToLottery", 3 * 3600)]
    [InlineData(0, 4, PrizeTier.Medium, "Close", 6 * 3600)]
    public void PrizePaysTheTierShowsTheNextWaitAndRemindsWithTheSecondsLeft(int balance, int opened, PrizeTier tier, string focus, int wait)
    {
        GiftScene(balance, opened);
        long before = DateTime.UtcNow.Ticks;
        prize.GetPrize(tier);
        // The tier's numeric value is the number of coins paid.
        Assert.Equal(balance + (int)tier, data.balance);
        Assert.Equal(opened + 1, data.giftsOpened);
        Assert.InRange(data.lastGiftOpened, before, DateTime.UtcNow.Ticks);
        Assert.False(gift.IsAvailable());
        Assert.Equal(((int)tier).ToString(), shown.label.text);
        // Balances of 80 and 79 with the same tier fall on either side of the lottery price, so
        // focus goes to the lottery button only when a spin becomes affordable.
        Assert.Equal(focus, EventSystem.current.currentSelectedGameObject.name);
        Assert.Equal(focus == "ToLottery", shown.buttonLottery.gameObject.activeSelf);
        // The wait shown is the one for the new count: opening the first gift gives 300 seconds,
        // and opening the fifth gives six hours.
        Assert.StartsWith($"Next gift in {wait / 3600} h {wait / 60 % 60} min 0 s", shown.remainingText.text);
        Host.Run(10, 1);
        shown.ToCharacterLottery();
        // The reminder delay is the wait minus the 10 seconds that have passed, measured when the
        // panel is left.
        Assert.Equal(wait - 10, LocalNotification.scheduled[0].delaySeconds);
        Assert.Equal("LotteryCharacter", SceneManager.requested);
        Assert.Empty(SceneQueue.toBeLoaded);
    }
}
