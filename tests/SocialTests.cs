/*
 * Drives the main menu through taps and GUI input, and checks what the Facebook, game-service,
 * video-ad, analytics and feedback code sends, pays and saves. Each test first gets the TestScene
 * reset. The constructor then clears the recorded outgoing messages and the static flags these
 * tests change, so one test's leftovers cannot reach the next. Dispose turns the analytics
 * switches back on afterwards. Menu loads the first scene and runs one frame before any tap, and
 * Find and Icon look objects up by name in the engine's live object list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LeanplumSDK;
using UnityEngine;
using Xunit;

/// <summary>Facebook, game services, ads, analytics and feedback in the main menu, on the SDK stand-ins.</summary>
public class SocialTests : TestScene, IDisposable
{
    /// <summary>
    /// Every member set here is static and outlives a single test, so each one this class touches
    /// is put back to a known starting value before the test body runs.
    /// </summary>
    public SocialTests()
    {
        FB.IsLoggedIn = FB.StandInRefusesLogin = false;
        FB.Sent.Clear();
        PlayGameServices.StandInRefusesSignIn = false;
        AdColony.OnV4VCResult = null;
        AdColony.OnVideoFinished = null;
        AdColony.OnAdAvailabilityChange = null;
        GameSettings.Cash = 0;
        GameSettings.fo_fanpage_liked = 0;
        EventTrackManager.Inicialized = true;
        // The roadblock test expects follow-up event names to be built on the last roadblock, so
        // both values start from "none" rather than a previous test's value.
        EventTrackManager.last_roadblock = EventTrackManager.last_video_try = "none";
        SwrveSDK.Sent.Clear();
        Leanplum.Sent.Clear();
    }

    /// <summary>
    /// Runs after each test: it turns both analytics switches back on after the test that sets
    /// SWRVE_ON to false, and clears the login flags so a refused login does not carry over.
    /// </summary>
    public void Dispose()
    {
        DebugManager.SWRVE_ON = DebugManager.LEANPLUM_ON = true;
        EventTrackManager.Inicialized = false;
        FB.IsLoggedIn = FB.StandInRefusesLogin = false;
    }

    static void Menu()
    {
        Engine.StartScene(Scenes.First);
        Engine.Frame();
        // Signing out after the start-up frame means each test begins signed out of game services;
        // the Swrve log is cleared last so start-up events are not counted.
        PlayGameServices.StandInSignOut();
        SwrveSDK.Sent.Clear();
    }

    static GameObject Find(string name)
    {
        // First throws when no object has that name, so a missing button fails the test at the
        // lookup.
        return Engine.Objects.First(o => o.name == name);
    }

    static FaceBookIcon Icon(string button)
    {
        return Find(button).GetComponent<FBButton>().icon;
    }

    [Fact]
    public void ALikePaysItsRewardOnceAndTheButtonStaysOffAfter()
    {
        Menu();
        Assert.True(Program.Tap("FBLikeFanpage"));
        Assert.Contains("[Facebook] api POST /409002042541579_505530802888702/likes", FB.Sent);
        // Cash is read from PlayerPrefs here, which shows the reward was saved and not just held
        // in memory.
        Assert.Equal(250, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("fo_fanpage_liked"));
        Assert.Contains("[Swrve] event social.facebook.become_a_fan", SwrveSDK.Sent);

        // After a reload, the saved like flag alone disables the button and hides its icon, and a
        // further tap leaves cash at 250, so the reward is paid only once.
        Program.Load(Scenes.First);
        Assert.False(Find("FBLikeFanpage").GetComponent<BoxCollider>().enabled);
        Assert.False(Icon("FBLikeFanpage").facebookIcon.activeSelf);
        Program.Tap("FBLikeFanpage");
        Assert.Equal(250, GameSettings.Cash);
    }

    [Fact]
    public void AShareRefusedAtLoginReportsFailureAndOnceDonePaysOnceADay()
    {
        // A refused login must pay nothing, show the crash icon and disable the button, yet leave
        // the once-a-day share_app slot available.
        FB.StandInRefusesLogin = true;
        Menu();
        Program.Tap("FBShareApp");
        Assert.True(Icon("FBShareApp").crash.activeSelf);
        Assert.False(Find("FBShareApp").GetComponent<BoxCollider>().enabled);
        Assert.Equal(0, GameSettings.Cash);
        Assert.True(new SingleEventPerDay("share_app").Available);

        FB.StandInRefusesLogin = false;
        // After the reload the share succeeds and pays 250; the next reload finds the day's slot
        // used and the button disabled.
        Program.Load(Scenes.First);
        Program.Tap("FBShareApp");
        Assert.Equal(250, GameSettings.Cash);
        Assert.Contains("[Swrve] event social.facebook.tell_your_friends", SwrveSDK.Sent);
        Program.Load(Scenes.First);
        Assert.False(Find("FBShareApp").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void TheOldLoginShowsFriendsScoresHighestFirst()
    {
        FB.StandInScores.Clear();
        // The scores are entered as 900, 12500, 3100, so the expected order 12500, 3100, 900 shows
        // the board sorts highest first and does not keep insertion order.
        FB.StandInScores["Stand-in Player"] = 900;
        FB.StandInScores["Friend One"] = 12500;
        FB.StandInScores["Friend Two"] = 3100;
        Menu();
        Assert.Equal("Waiting for Facebook...", Find("FriendName0").GetComponent<TextMesh>().text);
        // A visit to another screen hides the board for a while; it still fills after the login.
        Program.Tap("Store");
        Program.Tap("BackStores");
        Program.Tap("FBLogin");
        // One frame after the login lets the board fill before its rows are read.
        Engine.Frame();
        var names = Enumerable.Range(0, 3).Select(i => Find("FriendName" + i).GetComponent<TextMesh>().text);
        var scores = Enumerable.Range(0, 3).Select(i => Find("FriendScore" + i).GetComponent<TextMesh>().text);
        Assert.Equal(new[] { "Friend One", "Friend Two", "Stand-in Player" }, names);
        Assert.Equal(new[] { "12500", "3100", "900" }, scores);
        // Only three scores exist, so the fourth row's renderer stays off; the login button hides
        // once the player is logged in.
        Assert.False(Find("FriendName3").GetComponent<MeshRenderer>().enabled);
        Assert.False(Find("FBLogin").activeSelf);
    }

    [Fact]
    public void LeaderboardsAndAchievementsSignInFirstThenShowAndSendTheirEvent()
    {
        Menu();
        // The first tap only signs in and shows nothing. The second achievements tap and the
        // scores tap then show, so only the last two GPG entries are compared.
        Program.Tap("GPGAchievements");
        Assert.True(PlayGameServices.isSignedIn());
        Assert.DoesNotContain("[GPG] show achievements", PlayGameServices.Sent);
        Program.Tap("GPGAchievements");
        Program.Tap("GPGScores");
        Assert.Equal(new[] { "[GPG] show achievements", "[GPG] show leaderboard YOUR_GPG_LEADERBOARD_ID_SCORE AllTime" },
            PlayGameServices.Sent.Skip(PlayGameServices.Sent.Count - 2));
        // Both click events carry the current level number as a parameter.
        Assert.Contains("[Swrve] event ui.main_menu.achievements.clicked {current_level=" + LevelsManager.currentLevelNumber + "}", SwrveSDK.Sent);
        Assert.Contains("[Swrve] event ui.main_menu.leaderboards.score.clicked {current_level=" + LevelsManager.currentLevelNumber + "}", SwrveSDK.Sent);
        Program.Tap("GPGSpeed");
        Assert.Equal("[Swrve] event ui.main_menu.leaderboards.speed.clicked {current_level=" + LevelsManager.currentLevelNumber + "}", SwrveSDK.Sent.Last());
    }

    [Fact]
    public void AFailedSignInStopsSignInAtStartUntilATappedOneSucceeds()
    {
        Menu();
        // A refused sign-in from a tap stores GPGDontAuthenticate = 1, and AuthenticateOnStart
        // then sends nothing, as the unchanged Sent count shows; a later successful tap sets the
        // flag back to 0.
        PlayGameServices.StandInRefusesSignIn = true;
        Program.Tap("GPGSpeed");
        Assert.Equal(1, PlayerPrefs.GetInt("GPGDontAuthenticate"));
        int sent = PlayGameServices.Sent.Count;
        GameServiceMgr.instance.AuthenticateOnStart();
        Assert.Equal(sent, PlayGameServices.Sent.Count);

        PlayGameServices.StandInRefusesSignIn = false;
        Program.Tap("GPGSpeed");
        Assert.Equal(0, PlayerPrefs.GetInt("GPGDontAuthenticate"));
    }

    [Fact]
    public void AnAchievementUnlocksOnce()
    {
        // Clearing have first lets the first checkAndSet unlock; the second finds it held, so
        // exactly one unlock follows the saved count and achievement7 is stored as 1.
        Achievements.ListOfAchievements[7].have = false;
        int sent = PlayGameServices.Sent.Count;
        Achievements.checkAndSet(7);
        Achievements.checkAndSet(7);
        Assert.Equal(new[] { "[GPG] unlock achievement YOUR_GPG_ACHIEVEMENT_ID_7" }, PlayGameServices.Sent.Skip(sent));
        Assert.Equal(1, PlayerPrefs.GetInt("achievement7"));
    }

    [Fact]
    public void AZoneWithAVideoPaysItsListenerAndReportsTheResultAndOneWithoutSaysNone()
    {
        Menu();
        string cash = PluginsConfiguration.adColonyZones["cash"];
        // Only the cash zone gets a video, worth 100, so the nitro request finds none and raises
        // OnVideoNotAvailable.
        AdColony.SetVideoAvailable(cash, true, "Cash", 100);
        var heard = new List<string>();
        Action<bool, int> paid = (success, amount) => heard.Add(success + " " + amount);
        Action none = () => heard.Add("none");
        // One handler serves both reward events, so the entries in heard show which outcome fired
        // and with what amount.
        AdColonyController.OnCashAdWatched += paid;
        AdColonyController.OnNitroAdWatched += paid;
        AdColonyController.OnVideoNotAvailable += none;
        try
        {
            EventTrackManager.instance.WatchVideoSpecifed("cash");
            AdColonyController.instance.CashAd();
            Assert.Equal(new[] { "True 100" }, heard);
            Assert.Contains("[Swrve] event ui.main_menu.earn_cash.success", SwrveSDK.Sent);

            AdColonyController.instance.NitroPackAd();
            Assert.Equal(new[] { "True 100", "none" }, heard);
        }
        finally
        {
            // These are static events, so the handlers are removed and the zone reset in finally,
            // even when an assertion fails.
            AdColonyController.OnCashAdWatched -= paid;
            AdColonyController.OnNitroAdWatched -= paid;
            AdColonyController.OnVideoNotAvailable -= none;
            AdColony.SetVideoAvailable(cash, false);
        }
    }

    [Fact]
    public void ARoadblockNamesTheActionsAfterItAndEachServiceGetsEventsOnlyWhenOn()
    {
        Menu();
        Leanplum.Sent.Clear();
        // Crash opens the roadblock and BuyGold names its action after it, giving
        // roadblock.crash.buy_gold in both services' logs.
        EventTrackManager.instance.Crash();
        EventTrackManager.instance.BuyGold();
        Assert.Equal(new[] { "[Swrve] event roadblock.crash", "[Swrve] event roadblock.crash.buy_gold" }, SwrveSDK.Sent);
        Assert.Equal(new[] { "[Leanplum] track roadblock.crash", "[Leanplum] track roadblock.crash.buy_gold" }, Leanplum.Sent);

        // With SWRVE_ON false, only Leanplum records the next roadblock: Leanplum gains two
        // entries after its first two, and Swrve's count stays at 2.
        DebugManager.SWRVE_ON = false;
        EventTrackManager.instance.RoadBlock("out_of_health");
        EventTrackManager.instance.RepairAfterRoadblock();
        Assert.Equal(new[] { "[Leanplum] track roadblock.out_of_health", "[Leanplum] track roadblock.out_of_health.repair" }, Leanplum.Sent.Skip(2));
        Assert.Equal(2, SwrveSDK.Sent.Count);
    }

    /// <summary>Runs frames until done (the service has answered), for up to 5 s.</summary>
    static void WaitFor(Func<bool> done)
    {
        // 250 tries with a 20 ms sleep each give the 5 s limit, and each try runs a frame so
        // pending requests can finish. A timeout returns quietly, and the caller's assert then
        // fails.
        for (int i = 0; i < 250 && !done(); i++)
        {
            Thread.Sleep(20);
            Engine.Frame();
        }
    }

    [Fact]
    public void TheFeedbackFormPostsItsFieldsAndUrlCheckFetchesTheCheckPageFromTheReplacementService()
    {
        var hosts = WWW.HostMap;
        // Every host ("*") is sent to a local feedback service on a free port (0); the old map is
        // restored in finally.
        WWW.HostMap = new Dictionary<string, string> { { "*", FeedbackService.Start("127.0.0.1:0") } };
        var console = Console.Out;
        var log = new System.IO.StringWriter();
        try
        {
            // Console output is captured so the game's log can be searched for the player's
            // details.
            Console.SetOut(log);
            Menu();
            int forms = FeedbackService.Forms.Count, sent = FeedbackService.Sent.Count;
            Program.Tap("UrlCheck");
            WaitFor(() => FeedbackService.Sent.Count > sent);
            Assert.Equal("[FeedbackService] served check page", FeedbackService.Sent.Last());

            Program.Tap("Feedback");
            // Pressing button 1 before any text is entered turns on FeedbackAlert and sends
            // nothing; the posted rating ends as 2.
            Program.Gui("button 2");
            Program.Gui("button 6");
            Program.Gui("button 1");
            Assert.True(Find("FeedbackAlert").GetComponent<Renderer>().enabled);
            Program.Gui("text 0 Too many police cars");
            Program.Gui("text 1 Ann");
            Program.Gui("text 2 ann@example.com");
            Program.Gui("button 1");
            WaitFor(() => FeedbackService.Forms.Count > forms);
            Assert.Equal(forms + 1, FeedbackService.Forms.Count);
            var form = FeedbackService.Forms.Last();
            Assert.Equal(new[] { "Ann", "ann@example.com", "Too many police cars", "2" }, new[] { form["name"], form["email"], form["feedback"], form["rating"] });
            // The game's own log keeps the player's name and email out.
            WaitFor(() => log.ToString().Contains("Rate::::"));
            Assert.DoesNotContain(log.ToString().Split('\n'), line => !line.StartsWith("[FeedbackService]") && (line.Contains("Ann") || line.Contains("ann@example.com")));
        }
        finally
        {
            // Restored even on failure, because later tests share the console and the host map.
            Console.SetOut(console);
            WWW.HostMap = hosts;
        }
    }
}
