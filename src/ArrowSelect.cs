/*
 * Runs one arrow-type button of the in-game panel. It shows the icon and saved count for its type,
 * and on click sets or clears that type as the player's arrow through GameManager. The highlight
 * is kept to a single button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowSelect : MonoBehaviour {
	public TYPE_ARROW type;

	public bool isSelected;

	public GameObject imgSelect;
	public Image imgIcon;
	public Text txtCount;


	public void Init(TYPE_ARROW type)
	{
		this.type = type;
		imgIcon.sprite = GameManager.Instance.arrIconArrow[(int)type];
		imgSelect.SetActive(false);
		isSelected = false;
		if(type == TYPE_ARROW.Null || type == TYPE_ARROW.Default)
			txtCount.text = string.Empty;
		else
			txtCount.text = PlayerPrefs.GetInt(type.ToString())+string.Empty;
	}
	
	public void OnClick()
	{
		// && binds tighter than ||, so Default is chosen here whatever isSelected holds. Other
		// types must be unselected and have a saved count above 0. A second click on a selected
		// non-Default button falls to the else branch and goes back to Default.
		if(!isSelected &&  PlayerPrefs.GetInt(type.ToString()) > 0 || type == TYPE_ARROW.Default)
		{
			GameManager.Instance.SetArrowType(type);
			isSelected = true;
            for(int i = 0;i<UIManager.Instance.panelInGame.arrArrowButton.Length;++i)
            {
                UIManager.Instance.panelInGame.arrArrowButton[i].imgSelect.SetActive(false);
            }
			imgSelect.SetActive(true);

		}
		else
		if(type != TYPE_ARROW.Default)
		{
			GameManager.Instance.SetArrowType(TYPE_ARROW.Default);
			isSelected = false;
			imgSelect.SetActive(false);
		}
	}
    /// <summary>
    /// Highlights the first button in the panel's list but leaves the arrow type in GameManager
    /// unchanged.
    /// </summary>
    public void DeSelect()
    {
        if(type == TYPE_ARROW.Default)
            return;
        isSelected = false;
        imgSelect.SetActive(false);
        UIManager.Instance.panelInGame.arrArrowButton[0].imgSelect.SetActive(true);
    }
	public bool CheckSelect()
	{
		return isSelected;
	}

	public void SetCount(int count)
	{
		txtCount.text = count + string.Empty;
	}
}
