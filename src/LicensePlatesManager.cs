using System;
using System.Collections.Generic;

/// <summary>
/// The license plates: every plate, the plates by kind, the one on the car and the ones newly
/// owned that NewLicensePlatesArray has still to show. Two plates are registered, both owned from
/// the start: id 0, the empty plate, and id 1, the plate on the car.
/// </summary>
public class LicensePlatesManager
{
    public static Action OnNewPlatesEvent = delegate { };
    public static Action<LicensePlateEntity> OnChangePlateEvent;
    public static Action<LicensePlateEntity> OnChangePossesionEvent;

    public static List<LicensePlateEntity> ListOfLicensePlates = new List<LicensePlateEntity>();
    public static Dictionary<LicensePlateEnum, List<LicensePlateEntity>> ListOfLicensePlate_SortedBy_Type = new Dictionary<LicensePlateEnum, List<LicensePlateEntity>>();
    public static List<LicensePlateEntity> NewLicensePlates = new List<LicensePlateEntity>();
    public static LicensePlateEntity currentPlate;

    static LicensePlatesManager()
    {
        foreach (LicensePlateEnum type in Enum.GetValues(typeof(LicensePlateEnum)))
            ListOfLicensePlate_SortedBy_Type[type] = new List<LicensePlateEntity>();
        new LicensePlateEntity(LicensePlateEnum.Standard, 0, 0, 0, string.Empty, true, 0, false, false);
        currentPlate = new LicensePlateEntity(LicensePlateEnum.Standard, 1, 0, 1, string.Empty, true, 0, false, false);
    }
}
