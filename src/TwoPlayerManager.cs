using UnityEngine;

/// <summary>
/// Two-player mode manager; this game has no two-player scene, so Instance stays null.
/// </summary>
public class TwoPlayerManager : MonoBehaviour
{
    public static TwoPlayerManager Instance;
}
