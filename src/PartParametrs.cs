using UnityEngine;
using System.Collections.Generic;

public class PartParametrs : MonoBehaviour
{
    static int inicializedCount = 0;

    public List<PartLevel_ObstacleGeneration> obstaclesGenerationNodes;

    private bool setUp;

    int _id = -1;
    /// <summary>
    /// The first read with no id set assigns the next counter value; every read returns that value.
    /// </summary>
    public int id
    {
        get
        {
            if (setUp == false)
            {
                _id = inicializedCount++;
                setUp = true;
            }
            return _id;
        }
        set
        {
            setUp = true;
            _id = value;
        }
    }

    public void SetUp()
    {
        foreach (PartLevel_ObstacleGeneration o in obstaclesGenerationNodes)
        {
            o.SetUp();
        }
    }

    /// <summary>
    /// Restarts numbering at zero for parts that have not read their id yet.
    /// </summary>
    public static void ResetCounter()
    {
        inicializedCount = 0;
    }
}
