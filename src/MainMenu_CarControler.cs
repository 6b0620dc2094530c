using UnityEngine;

/// <summary>
/// The car on show in the garage: a copy of a car prefab (CarPrefabsContainer) standing at this
/// object, fitted with the paint and parts saved for that car. It starts with the current car.
/// </summary>
public class MainMenu_CarControler : SingletonBehaviour<MainMenu_CarControler>
{
    public GameObject currentCarObject;

    void Start()
    {
        GetSettingsForCar(GameSettings.carPrefab);
    }

    /// <summary>
    /// Replaces the car on show with car id and fits its saved paint, rims, spoilers and neon.
    /// </summary>
    public void GetSettingsForCar(int id)
    {
        if (currentCarObject)
            Destroy(currentCarObject);
        CarPrefabsContainer.instance.load();
        currentCarObject = Instantiate(CarPrefabsContainer.instance[id].gameObject, transform.position, transform.rotation) as GameObject;
        currentCarObject.transform.parent = transform;
        currentCarObject.GetComponent<CarPaintChange>().setFromIndex(GameSettings.loadCarpaint(id));
        currentCarObject.GetComponent<AttachWheels>().setFromIndex(GameSettings.loadRims(id));
        currentCarObject.GetComponent<AttachSpoiler>().setFromIndexFrontSpoiler(GameSettings.loadFrontSpoiler(id));
        currentCarObject.GetComponent<AttachSpoiler>().setFromIndexRearSpoiler(GameSettings.loadRearSpoiler(id));
        currentCarObject.GetComponent<AttachNeon>().setFromIndex(GameSettings.loadNeon(id));
    }
}
