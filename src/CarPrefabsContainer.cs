using UnityEngine;

/// <summary>
/// The car prefabs, found by car id (Parametrs.prefabId, saved as GameSettings.carPrefab).
/// </summary>
public class CarPrefabsContainer : SingletonBehaviour<CarPrefabsContainer>
{
    public GameObject[] cars;

    private Parametrs[] _cars;

    /// <summary>
    /// The car of that id, as its Parametrs; load must have run.
    /// </summary>
    public Component this[int id]
    {
        get { return _cars[id]; }
    }

    /// <summary>
    /// Files each car under its prefabId.
    /// </summary>
    public void load()
    {
        _cars = new Parametrs[cars.Length];
        foreach (GameObject car in cars)
        {
            Parametrs parametrs = car.GetComponent<Parametrs>();
            _cars[parametrs.prefabId] = parametrs;
        }
    }
}
