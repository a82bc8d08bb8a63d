using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop slot showing an arrow chosen for the round.
/// </summary>
public class BtnArrowSelect : MonoBehaviour {
   public Image img;
   public TYPE_ARROW type;
   public void SetImage(Sprite sprite,TYPE_ARROW type)
   {
       img.sprite = sprite;
       this.type = type;
   }
    public void OnClick()
    {
        SoundManager.Instance.PlaySfx(SoundType.Click);
        // Clicking a non-Default slot empties it; the Null icon is the empty-slot sprite.
        if(type!= TYPE_ARROW.Default)
        {
            type = TYPE_ARROW.Null;
            img.sprite = GameManager.Instance.arrIconArrow[(int)TYPE_ARROW.Null];
            // The saved slot is reset to Null only when the matching panel button is empty.
            if(UIManager.Instance.panelShop.btnArrowSelect2.type == TYPE_ARROW.Null)
            {
                PlayerPrefs.SetInt(GameConfig.ArrowSelect1,(int)TYPE_ARROW.Null);
            }
            if(UIManager.Instance.panelShop.btnArrowSelect3.type == TYPE_ARROW.Null)
            {
                PlayerPrefs.SetInt(GameConfig.ArrowSelect2,(int)TYPE_ARROW.Null);
            }
        }
    }
}
