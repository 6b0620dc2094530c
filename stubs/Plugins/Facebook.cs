// Stand-in of the Facebook SDK for Unity (FB, FBResult, its delegates, and the Facebook namespace's
// HttpMethod, IFacebook, IOSFacebook, FBComponentFactory) and of the Android Facebook plugin's
// FacebookAndroid.init. Reaches no network: calls are logged to FB.Sent / FacebookAndroid.Sent,
// login succeeds unless FB.StandInRefusesLogin is set, and FB.API answers with a small JSON text
// (a GET of .../scores: the players in FB.StandInScores, filled from the setting FB_SCORES, e.g.
// "Ann=12500;Bob=3100", or by a test).
using System.Collections.Generic;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

/// <summary>Answer of a login or an API call: Error is null on success, Text holds the JSON reply.</summary>
public class FBResult
{
    public string Error { get; private set; }
    public string Text { get; private set; }

    internal FBResult(string text, string error)
    {
        Text = text;
        Error = error;
    }
}

public sealed class FB
{
    /// <summary>Every call, one line each.</summary>
    public static readonly List<string> Sent = new List<string>();

    /// <summary>Test control: when true, Login answers with an Error and the user stays logged out.</summary>
    public static bool StandInRefusesLogin;

    /// <summary>Test control: when not null, every API call answers with this Error.</summary>
    public static string StandInApiError;

    /// <summary>True after a successful Login; a test may set it to log the user in or out.</summary>
    public static bool IsLoggedIn { get; set; }

    /// <summary>The app's players and their scores, as the scores query answers them.</summary>
    public static readonly Dictionary<string, int> StandInScores = new Dictionary<string, int>();

    private static int nextPostId = 1;

    static FB()
    {
        foreach (string entry in (System.Environment.GetEnvironmentVariable("FB_SCORES") ?? "").Split(';'))
        {
            string[] pair = entry.Split('=');
            int score;
            if (pair.Length == 2 && int.TryParse(pair[1], out score))
                StandInScores[pair[0].Trim()] = score;
        }
    }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        StandInLog.Record(Sent, "[Facebook] init");
        if (onInitComplete != null)
            onInitComplete();
    }

    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        StandInLog.Record(Sent, "[Facebook] login " + scope);
        FBResult result;
        if (StandInRefusesLogin)
        {
            IsLoggedIn = false;
            result = new FBResult("", "login refused (stand-in)");
        }
        else
        {
            IsLoggedIn = true;
            result = new FBResult("{\"is_logged_in\":true,\"user_id\":\"1000\",\"access_token\":\"stand-in-token\"}", null);
        }
        if (callback != null)
            callback(result);
    }

    public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback = null, WWWForm formData = null)
    {
        StandInLog.Record(Sent, "[Facebook] api " + method + " " + query + (formData != null ? " (with form)" : ""));
        FBResult result;
        if (StandInApiError != null)
            result = new FBResult("", StandInApiError);
        else if (!IsLoggedIn)
            result = new FBResult("", "not logged in (stand-in)");
        else if (method == Facebook.HttpMethod.POST && query.EndsWith("/likes"))
            result = new FBResult("{\"success\":true}", null);
        else if (method == Facebook.HttpMethod.POST)
        {
            int id = nextPostId++;
            result = new FBResult("{\"id\":\"" + id + "\",\"post_id\":\"1000_" + id + "\"}", null);
        }
        else if (query.EndsWith("/scores"))
        {
            var entries = new List<string>();
            foreach (KeyValuePair<string, int> player in StandInScores)
                entries.Add("{\"score\":" + player.Value + ",\"user\":{\"name\":\"" + player.Key + "\"}}");
            result = new FBResult("{\"data\":[" + string.Join(",", entries) + "]}", null);
        }
        else
            result = new FBResult("{\"id\":\"1000\",\"name\":\"Stand-in Player\"}", null);
        if (callback != null)
            callback(result);
    }

    /// <summary>Base of a platform loader component that names the platform's implementation.</summary>
    public abstract class CompiledFacebookLoader : MonoBehaviour
    {
        protected abstract Facebook.IFacebook fb { get; }
    }
}

namespace Facebook
{
    public enum HttpMethod
    {
        GET,
        POST
    }

    /// <summary>A platform implementation of the SDK.</summary>
    public interface IFacebook
    {
    }

    /// <summary>The iOS implementation; in the stand-in it does nothing on its own.</summary>
    public class IOSFacebook : MonoBehaviour, IFacebook
    {
    }

    public class FBComponentFactory
    {
        /// <summary>Creates a new GameObject holding a new T and returns that T.</summary>
        public static T GetComponent<T>() where T : MonoBehaviour
        {
            var holder = new GameObject("FacebookStandIn_" + typeof(T).Name);
            return holder.AddComponent<T>();
        }
    }
}

/// <summary>Android Facebook plugin entry point.</summary>
public class FacebookAndroid
{
    public static readonly List<string> Sent = new List<string>();

    public static void init(bool printDebug)
    {
        StandInLog.Record(Sent, "[FacebookAndroid] init " + printDebug);
    }
}
