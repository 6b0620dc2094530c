using UnityEngine;

namespace Stuff
{
    public class InstantiateUtilities
    {
        /// <summary>
        /// A new object beside source (same parent, place, turn and scale) holding only a copy of
        /// its mesh and material.
        /// </summary>
        public static GameObject CopyObjectAsMeshRenderer(GameObject source)
        {
            GameObject copy = new GameObject(source.name);
            copy.transform.parent = source.transform.parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            copy.AddComponent<MeshFilter>().mesh = source.GetComponent<MeshFilter>().mesh;
            copy.AddComponent<MeshRenderer>().material = source.renderer.material;
            return copy;
        }
    }
}
