using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box; its button hides it.
/// </summary>
public class PanelQuest : MonoBehaviour
{
    public Text txtQuest;

    public void Init(string text)
    {
        txtQuest.text = text;
        gameObject.SetActive(true);
    }
}
