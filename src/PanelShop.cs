/*
 * Opens the shop. It activates the panel, writes the current coins, re-initialises the armour and
 * bow lists, and sets both arrow-slot buttons from the arrow types saved in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop: armour and bow lists, the item description and the saved arrow slots.
/// </summary>
public class PanelShop : MonoBehaviour
{
    public Text txtCoin;
    public Text txtDescrip;
    public PanelArmor panelArmor;
    public PanelBow panelBow;
    public BtnArrowSelect btnArrowSelect2;
    public BtnArrowSelect btnArrowSelect3;

    public void Show()
    {
        gameObject.SetActive(true);
        SetCoin();
        panelArmor.Init();
        panelBow.Init();
        int arrow1 = PlayerPrefs.GetInt(GameConfig.ArrowSelect1);
        int arrow2 = PlayerPrefs.GetInt(GameConfig.ArrowSelect2);
        // The saved int is used both as the index into arrIconArrow and as the TYPE_ARROW value,
        // so the icon array must follow the enum's order; a key never saved reads as 0.
        btnArrowSelect2.SetImage(GameManager.Instance.arrIconArrow[arrow1], (TYPE_ARROW)arrow1);
        btnArrowSelect3.SetImage(GameManager.Instance.arrIconArrow[arrow2], (TYPE_ARROW)arrow2);
    }

    public void SetCoin()
    {
        txtCoin.text = GameManager.Instance.coin + string.Empty;
    }

    public void SetDescrip(string descrip)
    {
        txtDescrip.text = descrip;
    }
}
