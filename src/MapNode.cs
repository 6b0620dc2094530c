/*
 * Defines a generic pair with a Swap that builds a new exchanged pair, a serializable connection
 * point, and a map node whose identifier depends on its rotation.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Pair<T>
{
    public T First;
    public T Second;

    public Pair()
    {

    }
    public Pair(T f, T s)
    {
        First = f;
        Second = s;
    }

    public Pair<T> Swap()
    {
        return new Pair<T>() { First = Second, Second = First };
    }

}

[Serializable]
public class ConnectionPoint
{
    public WorldDirection Direction;
    public int Field;
}



public class MapNode
{
    public Vector3 Position;
    public PrefabPrototype NodePrefab;
    public List<MapNode> NodeExits = new List<MapNode>();
    public GameObject RelatedNode = null;

    public int Rotation
    {
        get { return _rotation; }
        // The C# remainder keeps the sign: 5 is stored as 1 and -1 stays -1; nodeIdentifier
        // indexes the prefab's array with this value.
        set { _rotation = value % 4; }
    }

    public Guid nodeIdentifier
    {
        get
        {
            return NodePrefab.nodeIdentifier[Rotation];
        }
    }

    private int _rotation;

}
