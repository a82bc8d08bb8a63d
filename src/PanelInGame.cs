using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Score, coins and the three arrow buttons: Default, then the two saved slots.
/// </summary>
public class PanelInGame : MonoBehaviour
{
    public Text txtScore;
    public Text txtCoin;
    public ArrowSelect[] arrArrowButton;

    public void Init()
    {
        SetScore(0);
        SetCoin(0);
        arrArrowButton[0].Init(TYPE_ARROW.Default);
        arrArrowButton[1].Init((TYPE_ARROW)PlayerPrefs.GetInt(GameConfig.ArrowSelect1));
        arrArrowButton[2].Init((TYPE_ARROW)PlayerPrefs.GetInt(GameConfig.ArrowSelect2));
    }

    public void SetScore(int score)
    {
        txtScore.text = score + string.Empty;
    }

    public void SetCoin(int coin)
    {
        txtCoin.text = coin + string.Empty;
    }
}
