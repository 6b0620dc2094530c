/// <summary>
/// What PayloadsAssembler.From_Params puts in a payload; the key is the name in lower case.
/// </summary>
public enum PayloadsType
{
    CURRENT_LEVEL,
    LAST_BOUGHT_ITEM,
    LEVEL_RESTARTED,
    RETURNING_USER
}
