using UnityEngine;

/// <summary>
/// Held by GameHandler; no member is called.
/// </summary>
public class EnemiesArrowHandler : MonoBehaviour
{
}//Class..
