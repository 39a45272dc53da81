using UnityEngine;

/// <summary>
/// Base of the panels that GameNavigationController shows, one for each game state.
/// </summary>
public class BasePanel : MonoBehaviour
{
}
