/*
 * Lazily created singleton, reached through I, that caches one SplineInfo per MapNode identifier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SplineManager
{

    private static SplineManager mgr;
    private SplineManager()
    {
    }

    static int num = 3;
    private Dictionary<Guid, SplineInfo> segments = new Dictionary<Guid, SplineInfo>();

    public static SplineManager I
    {
        get
        {
            if (mgr == null)
                mgr = new SplineManager();
            return mgr;
        }
    }
    /// <summary>
    /// The cache key is the prefab-and-rotation identifier, so every node sharing it gets the
    /// SplineInfo built from the first node requested. On a miss it scans RelatedNode and its
    /// descendants for the SplineMesh tag and converts each mesh with num and the negated world
    /// position of RelatedNode.
    /// </summary>
    public SplineInfo this[MapNode m]
    {
        get
        {
            if (segments.ContainsKey(m.nodeIdentifier))
                return segments[m.nodeIdentifier];
            var meshf = new List<Vector3[, ]>();
            Transform[] meshes = m.RelatedNode.GetComponentsInChildren<Transform>();
            foreach (Transform p in meshes)
            {
                if (p.tag == "SplineMesh")
                {
                    Vector3 substractVal = Vector3.zero - m.RelatedNode.transform.position;
                    meshf.Add(ImportSpline.GetWaypoints((p).gameObject.GetComponent<MeshFilter>().mesh, num,p,substractVal));
                }
                    
            }
            var info = new SplineInfo(meshf);
            segments.Add( m.nodeIdentifier, info);
            return segments[m.nodeIdentifier];
        }
    }

  

}
