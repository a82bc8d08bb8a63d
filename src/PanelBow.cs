/*
 * Calls Init on each bow element in arrBow; PanelShop.Show calls this.
 */
using UnityEngine;

public class PanelBow : MonoBehaviour
{
    public BowElement[] arrBow;

    public void Init()
    {
        for (int i = 0; i < arrBow.Length; i++)
        {
            arrBow[i].Init();
        }
    }
}
