/*
 * Calls Init on each armour element in arrArmor; PanelShop.Show calls this.
 */
using UnityEngine;

public class PanelArmor : MonoBehaviour
{
    public ArmorElement[] arrArmor;

    public void Init()
    {
        for (int i = 0; i < arrArmor.Length; i++)
        {
            arrArmor[i].Init();
        }
    }
}
