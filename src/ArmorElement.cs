/*
 * Runs one armor entry in the shop. Init reads the saved state from PlayerPrefs and shows the
 * entry as locked, owned or equipped. Buy pays for a locked armor with coins, or equips it once it
 * is owned. Ownership is saved as 1 under the type's name, and the equipped armor as the type's
 * int under one shared key. The sprite arrays are indexed by state: 0 to 2 for locked, owned and
 * equipped, and 3 to 5 for the matching pressed sprites. Init must run before Buy because it
 * caches the Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorElement : MonoBehaviour {

    public Sprite[] arrSpriteBG;
    public Sprite[] arrSpriteButton;

    public Image imgButton;
    public Image imgBG;
    public GameObject coin;
    public ItemType type;
    public Text txtPrice;
    public Text txtBtnName;
    public string txtDesc;
    public int price;

    bool mIsUnLock;
    bool mActive;
    Button mBtnBG;
    SpriteState mSpriteState;
    
    string mTextActive = "ACTIVATED";
    string mTextReady = "READY";
    
    /// <summary>
    /// The ownership branch sets a base state, and the equipped check then overrides it. An owned,
    /// equipped armor ends on sprite index 2 and pressed sprite 5, not 1 and 4.
    /// </summary>
    public void Init()
    {
        mBtnBG = gameObject.GetComponent<Button>();
        mSpriteState = new SpriteState();
        // A missing key reads as 0, so an armor with no saved value counts as locked.
        if(PlayerPrefs.GetInt(type.ToString())<1)
        {
            txtPrice.gameObject.SetActive(true);
            txtPrice.text = price + string.Empty;
            txtBtnName.gameObject.SetActive(false);

            mIsUnLock = false;
            imgBG.sprite = arrSpriteBG[0];
            imgButton.sprite = arrSpriteButton[0];
            mSpriteState.pressedSprite = arrSpriteBG[3];
        }
        else
        {
            mIsUnLock = true;
            txtBtnName.text = mTextReady;
            txtBtnName.gameObject.SetActive(true);
            txtPrice.gameObject.SetActive(false);
            imgBG.sprite = arrSpriteBG[1];
            imgButton.sprite = arrSpriteButton[1];
            mSpriteState.pressedSprite = arrSpriteBG[4];
            coin.SetActive(false);
        }
        if(PlayerPrefs.GetInt(GameConfig.TextArmorUse) == (int)type)
        {
            txtPrice.gameObject.SetActive(false);
            txtBtnName.gameObject.SetActive(true);
            txtBtnName.text = mTextActive;
            imgBG.sprite = arrSpriteBG[2];
            imgButton.sprite = arrSpriteButton[2];
            mSpriteState.pressedSprite = arrSpriteBG[5];
        }
        // SpriteState is a struct, so the pressed sprite takes effect only when the struct is
        // assigned back to the button.
        mBtnBG.spriteState = mSpriteState;
           
    }
    public void Buy()
    {
        SoundManager.Instance.PlaySfx(SoundType.Click);
        if(mIsUnLock)
        {
            Equip();
            return;
        }
        // The price can be met exactly: with 150 coins and a price of 150, the purchase goes
        // through and leaves 0.
        if(GameManager.Instance.coin>=price)
        {
            PlayerPrefs.SetInt(type.ToString(),1);
            GameManager.Instance.AddCoin(-price);
            mIsUnLock = true;

            txtPrice.gameObject.SetActive(false);
            txtBtnName.gameObject.SetActive(true);
            txtBtnName.text = mTextReady;
            imgBG.sprite = arrSpriteBG[1];
            imgButton.sprite = arrSpriteButton[1];
            mSpriteState.pressedSprite = arrSpriteBG[4];
            mBtnBG.spriteState = mSpriteState;

            coin.SetActive(false);
            FBAnalytics.Instance.OnBuyEvent("BuyArmor",type.ToString());
        }
        else
        {
            UIManager.Instance.panelQuest.Init(GameConfig.TextNotEnoughCoin);
        }

    }
    /// <summary>
    /// Saves the type as the equipped armor before calling Init on the player and on the shop's
    /// armor panel, so both calls run after the new value is stored.
    /// </summary>
    void Equip()
    {
        PlayerPrefs.SetInt(GameConfig.TextArmorUse,(int)type);
        imgBG.sprite = arrSpriteBG[2];
        imgButton.sprite = arrSpriteButton[2];
        GameManager.Instance.player.Init(CHAR_TYPE.PLAYER);
        UIManager.Instance.panelShop.panelArmor.Init();
      
        
    }
    public void SetDescription()
    {
        UIManager.Instance.panelShop.SetDescrip(txtDesc);
    }

}
