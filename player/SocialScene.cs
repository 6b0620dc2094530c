using UnityEngine;

/// <summary>
/// The main menu's social, game-services, ad, analytics and feedback controllers and buttons
/// (SocialButtons, called by the menu builder with the main screen).
/// </summary>
public static partial class Scenes
{
    static partial void SocialButtons(Transform main)
    {
        var facebook = Add<FacebookController>("FacebookController", main);
        facebook.showDebug = true;
        facebook.rockyPicture = new Texture2D(8, 8);
        facebook.screenShot = new Texture2D(8, 8);
        facebook.gameObject.AddComponent<FaceScreenShotPost>();
        Add<GameServiceMgr>("GameServices", main);
        Add<FlurryController>("Flurry", main);

        // Facebook: shares and likes paid once (FBButton), the share-score button and the like button.
        FbButton("FBShareApp", main, -8, 4.2f, FBButton.ShareTypes.shareApplication, "Tell your friends +250");
        FbButton("FBLikeFanpage", main, -6, 4.2f, FBButton.ShareTypes.likeApplicationFanpage, "Like us +250");
        FbButton("FBLikeAK", main, -4, 4.2f, FBButton.ShareTypes.likeAKFanpage, "Like AK +250");
        FbButton("FBShareScore", main, -2, 4.2f, FBButton.ShareTypes.shareNewScore, "Share score");
        FbButton("FBShareRecord", main, 0, 4.2f, FBButton.ShareTypes.shareNewRecord, "Share record");
        FbButton("FBScreenshot", main, 2, 4.2f, FBButton.ShareTypes.postSceenshot, "Share screenshot");
        var share = Button<FBShareButton>("FBPostScore", main, 4, 4.2f);
        share.type = FBShareButton.ShareTypes.shareScore;
        share.alwaysActive = true;
        share.stuffToDisable = new GameObject[0];
        Label(share, "POST SCORE");
        var like = Button<FBLikeButton>("FBLike", main, 6, 4.2f);
        Label(like, "LIKE");
        like.icon = FbIcon(like.transform);
        like.objectToDisable = like.gameObject;

        // The first Facebook path: log in, friends' scores on the board, post the best score.
        Label(Button<facebookLogin>("FBLogin", main, -8, 3.2f), "FACEBOOK LOGIN");
        Label(Button<getFriends>("FBFriends", main, -6, 3.2f), "FRIENDS");
        Label(Button<FacePost>("FBWall", main, -4, 3.2f), "POST BEST SCORE");
        var board = Add<leaderboards>("FriendsBoard", main, -8, 2.5f);
        board.users = new TextMesh[5];
        board.points = new TextMesh[5];
        for (int i = 0; i < 5; i++)
        {
            board.users[i] = Text("FriendName" + i, board.transform, "", 0, -0.3f * i);
            board.points[i] = Text("FriendScore" + i, board.transform, "", 1.5f, -0.3f * i);
            board.users[i].gameObject.AddComponent<MeshRenderer>();
            board.points[i].gameObject.AddComponent<MeshRenderer>();
        }

        // Game services: the two leaderboards, the old speed board and the achievements.
        var scores = Button<GameServiceLeaderboards>("GPGScores", main, -2, 3.2f);
        scores.type = GameServiceLeaderboards.LeaderboardsType.SCORE;
        Label(scores, "LEADERBOARD");
        var speed = Button<GameServiceLeaderboards>("GPGSpeed", main, 0, 3.2f);
        speed.type = GameServiceLeaderboards.LeaderboardsType.SPEED;
        Label(speed, "SPEED BOARD");
        Label(Button<SpeedLEader>("SpeedLeader", main, 2, 3.2f), "SPEED LEADER");
        Label(Button<GameServiceAchievments>("GPGAchievements", main, 4, 3.2f), "ACHIEVEMENTS");

        // Ads: AdColony's reward zones on the lasting ads object (KeepOnePlayHaven drops later
        // copies, so the zones' handlers are added once).
        var ads = Obj("Ads");
        ads.AddComponent<KeepOnePlayHaven>();
        ads.AddComponent<AdColonyController>();

        // Feedback: the form (OnGUI, fed by the start's `gui` command), the check page, the tweet.
        var form = FeedbackForm(main);
        var open = Button<OnTouchEnableObj>("Feedback", main, 6, 3.2f);
        open.objects = new GameObject[0];
        open.objectsToShow = new[] { form };
        Label(open, "FEEDBACK");
        Label(Button<urlCheck>("UrlCheck", main, 8, 3.2f), "URL CHECK");
        Label(Button<TwitterShare>("Twitter", main, -8, -3), "TWEET");
    }

    /// <summary>The sign beside a Facebook button: the logo shown, loading and failure hidden.</summary>
    static FaceBookIcon FbIcon(Transform button)
    {
        var icon = Add<FaceBookIcon>("FacebookIcon", button, 0.7f, 0);
        icon.facebookIcon = Text("FacebookLogo", icon.transform, "f").gameObject;
        icon.loading = Text("FacebookLoading", icon.transform, "...").gameObject;
        icon.crash = Text("FacebookFailed", icon.transform, "failed").gameObject;
        icon.loading.SetActive(false);
        icon.crash.SetActive(false);
        return icon;
    }

    static FBButton FbButton(string name, Transform parent, float x, float y, FBButton.ShareTypes type, string label)
    {
        var button = Button<FBButton>(name, parent, x, y);
        button.type = type;
        button.icon = FbIcon(button.transform);
        button.BeforeClickStuff = new[] { Text(name + "Label", button.transform, label).gameObject };
        button.OnProcessingFinishedStuff = button.OnLoadingStuff = button.OnFaildStuff = button.OnDisabledStuff = new GameObject[0];
        button.SWRVE_NamedEvent = "facebook." + type;
        return button;
    }

    /// <summary>FeedBack's rating and comment form, hidden until the Feedback button shows it.</summary>
    static GameObject FeedbackForm(Transform parent)
    {
        var form = Add<FeedBack>("FeedbackForm", parent);
        form.gameObject.AddComponent<SpriteRenderer>();
        form.Name = form.Email = form.feedback = form.blank = "";
        System.Func<string, GameObject> part = name => { var go = Obj("Feedback" + name, form.transform); go.AddComponent<MeshRenderer>(); return go; };
        form.g1 = part("Star1"); form.g2 = part("Star2"); form.g3 = part("Star3"); form.g4 = part("Star4"); form.g5 = part("Star5");
        form.b1 = part("Blank1"); form.b2 = part("Blank2"); form.b3 = part("Blank3"); form.b4 = part("Blank4"); form.b5 = part("Blank5");
        form.text_field = part("TextBox");
        form.Alert_field = part("Alert");
        form.cross_btn = part("Close");
        form.gameObject.SetActive(false);
        return form.gameObject;
    }
}
