using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Two-player UI; only the health display CharacterBase reports to.
/// </summary>
public class UIManagerTwoPlayer : SingletonTemplate<UIManagerTwoPlayer>
{
    public PanelInGameTwoPlayer inGamePanel;
}
