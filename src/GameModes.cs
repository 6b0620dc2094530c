/// <summary>
/// The four game modes: normal, dropping, airport and crates.
/// </summary>
public enum GameModes
{
    Normal,
    Dropping,
    Airport,
    Crates
}
