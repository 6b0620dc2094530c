using UnityEngine;

/// <summary>
/// The road ahead of the car, as a ring of road nodes laid end to end along z: when the car has
/// passed the current node, that node is moved to the front and the next becomes current.
/// </summary>
public class WorldManager : SingletonBehaviour<WorldManager>
{
    /// <summary>
    /// The random numbers of the run, shared by the traffic and the chests.
    /// </summary>
    public static System.Random rand = new System.Random();

    /// <summary>
    /// The road nodes in road order; they are laid nodeLength apart from z = 0.
    /// </summary>
    public GameObject[] nodes;
    public float nodeLength = 210f;
    [HideInInspector] public GameObject currentNode;

    private int _current;

    void Awake()
    {
        for (int i = 0; i < nodes.Length; i++)
            nodes[i].transform.position = Vector3.forward * nodeLength * i;
        currentNode = nodes[0];
    }

    /// <summary>
    /// The parts are set up once the chest pools exist.
    /// </summary>
    void Start()
    {
        foreach (GameObject node in nodes)
            SetUp(node);
    }

    /// <summary>
    /// The passed node is switched off, put after the last one and switched on again, so its parts
    /// start afresh.
    /// </summary>
    public void moveToNextNode()
    {
        GameObject last = nodes[(_current + nodes.Length - 1) % nodes.Length];
        currentNode.SetActive(false);
        currentNode.transform.position = last.transform.position + Vector3.forward * nodeLength;
        currentNode.SetActive(true);
        SetUp(currentNode);
        _current = (_current + 1) % nodes.Length;
        currentNode = nodes[_current];
    }

    private static void SetUp(GameObject node)
    {
        PartParametrs part = node.GetComponent<PartParametrs>();
        if (part != null)
            part.SetUp();
    }
}
