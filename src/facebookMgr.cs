using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The first Facebook path (facebookLogin, getFriends, FacePost, leaderboards): logs in, reads the
/// scores of the player and friends for this app and hands them to Leaderboards as name/score
/// pairs, and shares the best score on the player's wall.
/// </summary>
public class facebookMgr
{
    public static event Action<List<StringPair>> Leaderboards;

    private const string Scope = "email,publish_actions";

    public static bool IsLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    public static void LogIn()
    {
        FB.Login(Scope);
    }

    public static void GetScore()
    {
        FB.API("/app/scores", Facebook.HttpMethod.GET, OnScores);
    }

    /// <summary>
    /// Each entry of the answer is an object holding "score" and a user object with "name"; an
    /// error leaves the board as it is.
    /// </summary>
    static void OnScores(FBResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Facebook scores: " + result.Error);
            return;
        }
        var scores = new List<StringPair>();
        foreach (Match entry in Regex.Matches(result.Text, @"\{[^{}]*(\{[^{}]*\}[^{}]*)*\}"))
        {
            Match name = Regex.Match(entry.Value, "\"user\"\\s*:\\s*\\{[^{}]*\"name\"\\s*:\\s*\"([^\"]*)\"");
            Match score = Regex.Match(entry.Value, "\"score\"\\s*:\\s*(\\d+)");
            if (name.Success && score.Success)
                scores.Add(new StringPair { Key = name.Groups[1].Value, Value = score.Groups[1].Value });
        }
        if (Leaderboards != null)
            Leaderboards(scores);
    }

    /// <summary>
    /// Logs in first when needed, then posts the best score on the player's wall.
    /// </summary>
    public static void ShareDialog()
    {
        if (!FB.IsLoggedIn)
        {
            FB.Login(Scope, result => { if (FB.IsLoggedIn) ShareDialog(); });
            return;
        }
        PlayerSettings.loadLeaderBoards();
        var form = new WWWForm();
        form.AddField("message", "My best score: " + PlayerSettings.leaderBoard_score[0]);
        FB.API("me/feed", Facebook.HttpMethod.POST, result => Debug.Log("Facebook share: " + (result.Error ?? result.Text)), form);
    }
}
