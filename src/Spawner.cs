using UnityEngine;

/// <summary>
/// Marks a spawn point under a team root of the TeamSpawnManager; players spawn at its transform.
/// </summary>
public class Spawner : MonoBehaviour
{
}
