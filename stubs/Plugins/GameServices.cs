// Stand-in of the Google Play Game Services plugin (PlayGameServices, GPGManager and its enums),
// plus the placeholder of the native `gpg` namespace. Reaches no network: calls are logged to
// PlayGameServices.Sent; sign-in succeeds unless PlayGameServices.StandInRefusesSignIn is set.
using System;
using System.Collections.Generic;

public enum GPGToastPlacement
{
    Top
}

public enum GPGLeaderboardTimeScope
{
    AllTime
}

public class GPGManager
{
    public static event Action<string> authenticationSucceededEvent;
    public static event Action<string> authenticationFailedEvent;
    public static event Action userSignedOutEvent;

    internal static void RaiseAuthenticationSucceeded(string playerId)
    {
        if (authenticationSucceededEvent != null)
            authenticationSucceededEvent(playerId);
    }

    internal static void RaiseAuthenticationFailed(string error)
    {
        if (authenticationFailedEvent != null)
            authenticationFailedEvent(error);
    }

    internal static void RaiseUserSignedOut()
    {
        if (userSignedOutEvent != null)
            userSignedOutEvent();
    }
}

public class PlayGameServices
{
    public static readonly List<string> Sent = new List<string>();

    /// <summary>Test control: when true, authenticate fails (authenticationFailedEvent).</summary>
    public static bool StandInRefusesSignIn;

    private static bool signedIn;

    /// <summary>Test control: signs the user out and raises userSignedOutEvent.</summary>
    public static void StandInSignOut()
    {
        signedIn = false;
        StandInLog.Record(Sent, "[GPG] signed out");
        GPGManager.RaiseUserSignedOut();
    }

    public static void init(string clientId, bool option1, bool option2, bool option3)
    {
        StandInLog.Record(Sent, "[GPG] init " + clientId);
    }

    public static bool isSignedIn()
    {
        return signedIn;
    }

    public static void authenticate()
    {
        if (StandInRefusesSignIn)
        {
            signedIn = false;
            StandInLog.Record(Sent, "[GPG] authenticate refused");
            GPGManager.RaiseAuthenticationFailed("sign-in refused (stand-in)");
        }
        else
        {
            signedIn = true;
            StandInLog.Record(Sent, "[GPG] authenticate");
            GPGManager.RaiseAuthenticationSucceeded("stand-in-player");
        }
    }

    public static void setWelcomeBackToastSettings(GPGToastPlacement placement, int offset)
    {
        StandInLog.Record(Sent, "[GPG] welcome back toast " + placement + " " + offset);
    }

    public static void showAchievements()
    {
        StandInLog.Record(Sent, "[GPG] show achievements");
    }

    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
    {
        StandInLog.Record(Sent, "[GPG] show leaderboard " + leaderboardId + " " + timeScope);
    }

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        StandInLog.Record(Sent, "[GPG] unlock achievement " + achievementId);
    }
}

namespace gpg
{
    /// <summary>Only makes the namespace exist, which the game names in a using.</summary>
    internal class NamespaceMarker
    {
    }
}
