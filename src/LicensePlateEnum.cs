/// <summary>
/// The kinds of license plate, by which LicensePlatesManager groups them.
/// </summary>
public enum LicensePlateEnum
{
    Standard
}
