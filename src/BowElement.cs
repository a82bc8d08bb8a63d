/*
 * Runs one bow entry in the shop, with the same flow as the armor entries. Init picks the locked,
 * owned or equipped look from PlayerPrefs. Buy spends coins on a locked bow or equips an owned
 * one. Ownership is stored as 1 under the bow type's name, and the equipped bow as its int under
 * the Bow key. Sprites 0 to 2 are the normal locked, owned and equipped images, and 3 to 5 are
 * their pressed versions.
 */
using UnityEngine;
using UnityEngine.UI;


public class BowElement : MonoBehaviour {

    public Sprite[] arrSpriteBG;
    public Sprite[] arrSpriteButton;

    public Image imgButton;
    public Image imgBG;
    public GameObject coin;
    public BowType type;
    public Text txtPrice;
    public Text txtBtnName;
    public int price;

    bool mIsUnLock;
    bool mActive;
    Button mBtnBG;
    SpriteState mSpriteState;
    
    string mTextActive = "ACTIVATED";
    string mTextReady = "READY";
    
    public void Init()
    {
        mBtnBG = gameObject.GetComponent<Button>();
        mSpriteState = new SpriteState();
        // Keys that were never written read as 0, which means locked. GameManager writes 1 for
        // Bow1 on first run, so that bow starts as owned.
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
        // Runs after the ownership branch so that an equipped bow shows ACTIVATED with index 2 and
        // pressed sprite 5.
        if(PlayerPrefs.GetInt(GameConfig.TextBowUse) == (int)type)
        {
            txtPrice.gameObject.SetActive(false);
            txtBtnName.gameObject.SetActive(true);
            txtBtnName.text = mTextActive;
            imgBG.sprite = arrSpriteBG[2];
            imgButton.sprite = arrSpriteButton[2];
            mSpriteState.pressedSprite = arrSpriteBG[5];
        }
        // The struct copy is assigned back here so the button uses the pressed sprite chosen
        // above.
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
        // An exact match buys the bow: with 200 coins and a price of 200, the balance drops to 0.
        if(GameManager.Instance.coin>=price)
        {
            PlayerPrefs.SetInt(type.ToString(),1);
            // AddCoin with a negative amount also lowers the round's coin count and saves the new
            // balance.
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
             FBAnalytics.Instance.OnBuyEvent("BuyBow",type.ToString());
        }
        else
        {
            UIManager.Instance.panelQuest.Init(GameConfig.TextNotEnoughCoin);
        }

    }
    /// <summary>
    /// Stores the bow type under the Bow key first, then calls Init on the player and on the shop's
    /// bow panel.
    /// </summary>
    void Equip()
    {
        PlayerPrefs.SetInt(GameConfig.TextBowUse,(int)type);
        imgBG.sprite = arrSpriteBG[2];
        imgButton.sprite = arrSpriteButton[2];
        GameManager.Instance.player.Init(CHAR_TYPE.PLAYER);
        UIManager.Instance.panelShop.panelBow.Init();
      
        
    }

}
