using UnityEngine;

/// <summary>
/// Marks a store screen's list of packs (MorePacks.goldList). Has no behaviour; MorePacks only
/// holds it.
/// </summary>
public class StoreList : MonoBehaviour
{
}
