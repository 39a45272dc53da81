using UnityEngine;

/// <summary>
/// The player, held by GameManager.player.
/// </summary>
public class Player : MonoBehaviour
{
}
