/// <summary>
/// One leaderboard row from facebookMgr: Key is the friend's name, Value the score as digits.
/// </summary>
public class StringPair
{
    public string Key;
    public string Value;
}
