/// <summary>
/// Kinds of item on sale; FrontSpoiler and RearSpoiler are also part of the spoiler possession keys
/// in PlayerPrefs, so renaming them orphans saved possessions.
/// </summary>
public enum itemTypes
{
    FrontSpoiler,
    RearSpoiler,
    Health,
    Nitro
}
