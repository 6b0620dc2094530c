using UnityEngine;

/// <summary>
/// Marks a store screen's back control (MorePacks.back). Has no behaviour; MorePacks only holds it.
/// </summary>
public class ChangeMenu_ByActive : MonoBehaviour
{
}
