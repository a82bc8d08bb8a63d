/*
 * Switches the game's panels on and off. Tutorial swaps the menu for the tutorial panel, and
 * Result hides the in-game panel and fills the result texts from GameManager's score and the best
 * score Profile has stored. RateUsCheck counts game overs to decide when the rate-us panel
 * appears.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the panels; the scene wires their buttons.
/// </summary>
public class UIManager : SingletonTemplate<UIManager>
{
    public PanelInGame panelInGame;
    public PanelShop panelShop;
    public PanelQuest panelQuest;
    public GameObject panelMenu;
    public GameObject panelTutorial;
    public GameObject panelRevive;
    public GameObject panelResult;
    public GameObject panelRateUs;
    public Text txtScore;
    public Text txtBestScore;
    // The rate-us panel shows on every this many game overs.
    public int numGameOverRateUs = 3;

    int mNumGameOver;

    public void Tutorial()
    {
        panelMenu.SetActive(false);
        panelTutorial.SetActive(true);
    }

    public void SetActivePanelRevive()
    {
        panelRevive.SetActive(true);
    }

    public void Result()
    {
        panelInGame.gameObject.SetActive(false);
        panelResult.SetActive(true);
        txtScore.text = GameConfig.TextScore + GameManager.Instance.score;
        txtBestScore.text = GameConfig.TextBestScore + Profile.Instance.GetBestScore();
    }

    public void RateUsCheck()
    {
        mNumGameOver++;
        // With numGameOverRateUs at 3, the panel opens on the 3rd, 6th and 9th call; the count
        // lives only in this instance and is not saved.
        if (mNumGameOver % numGameOverRateUs == 0)
        {
            panelRateUs.SetActive(true);
        }
    }
}
