using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Two-player in-game panel: one health text per player.
/// </summary>
public class PanelInGameTwoPlayer : MonoBehaviour
{
    public Text[] arrTxtHealth;

    public void SetHealth(int health, int playerNum)
    {
        arrTxtHealth[playerNum].text = health + string.Empty;
    }
}
