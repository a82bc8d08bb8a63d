/*
 * Holds constants shared across the game: time and spawn tuning, spawn limits, physics layer
 * numbers, PlayerPrefs keys, pool and prefab names, animation names, UI messages, and store and
 * link identifiers. Every member is const or static, so nothing needs an instance.
 */
using UnityEngine;
using PathologicalGames;
public class GameConfig : MonoBehaviour {

    public const float timePlay = 180f;
    public const float timeEffect = 2f;
    public const float timeFreeze = 5f;
    public const float timeInitStar = 20f;
    /// <summary>
    /// These Vector3 fields are static but not readonly, so a change made anywhere affects every
    /// reader.
    /// </summary>
    public static Vector3 rotEnemy = new Vector3(0,0,90);
    public static Vector3 rotPlayer = new Vector3(0,0,0);
    public static Vector3 forceExplosion = new Vector3(15,15,0);

    public const float arrowStartX = 0.4f;
    public const float timeAIShoot = 4f;
    /// <summary>
    /// The starting upper bound, in the same units as Time.deltaTime, for the random enemy spawn
    /// delay. MainMenuState restores it.
    /// </summary>
    public const float timeInitEnemy = 5;
    /// <summary>
    /// GameManager spawns archers at an x drawn between limitLeftX and limitRightX.
    /// </summary>
    public const float limitLeftX = -2f;
    public const float limitRightX = 8f;



	public const string TEXT_TAG_ARROW = "arrow";

	/// <summary>
	/// Unity layer indices, which must lie between 0 and 31.
	/// </summary>
	public const int LayerBody = 8;
	public const int LayerArrow = 10;

    public const string TextScore = "Score : ";
	public const string TextBestScore = "Best : ";
    /// <summary>
    /// Several Text strings serve as PlayerPrefs keys. Coin holds the saved coin balance, and Login
    /// marks that the first run is done.
    /// </summary>
    public const string TextCoin = "Coin";
    public const string TextArchers = "Archers";
    public const string TextKill = "TextCoin";
    public const string TextLand = "Land";
	public const string TextArrow = "Arrow";
	public const string TextArrow2Player = "ArrowTwoPlayer";
	public const string TextTanker = "Tanker";
	public const string TextApple = "Apple";
	public const string TextArmorHead = "ArmorHead";
	public const string TextMagicBall = "MagicBall";
	public const string TextMagic = "Magic";
	public const string TextPool = "Pool";
    public const string TextPoolText = "PoolText";
	public const string TextTrap = "Trap";
	public const string TextStar = "Star";
	/// <summary>
	/// These keys store the two chosen arrow slots as TYPE_ARROW ints. GameManager sets both to
	/// Null on first run.
	/// </summary>
	public const string ArrowSelect1 = "Arrow1";
	public const string ArrowSelect2 = "Arrow2";
	

    public const string TextAttack = "enemy3_attack";
    public const string TextAnimIdle = "enemy3_idle";
    public const string TextEffExplosion = "ExplosionMagicBall";
    /// <summary>
    /// ArmorUse and Bow hold the int of the equipped armor type and bow type, which the shop
    /// entries compare against their own type.
    /// </summary>
    public const string TextArmorUse = "ArmorUse";
    public const string TextSkinUse = "SkinUse";
    public const string TextBowUse = "Bow";
    public const string TextAnimRun = "enemy2_run";
    public const string TextAnimAttack = "enemy2_attack";
    public const string TextAnimWalk = "enemy2_walk";
	public const string TextAnimFreeze = "enemy2_freeze";
    public const string TextRecovery = "PlayerRecover";
	public const string TextGetItem = "GetItem";
	public const string TextSound = "Sound";
	public const string TextMusic = "Music";
    public const string TextFirstTime = "Login";

    public const string TextPurchaseFail = "PURCHASE FAILED ! YOU CAN TRY THIS AGAIN !";
    /// <summary>
    /// Shop entries pass this message to the quest panel when the balance is below the price.
    /// </summary>
    public const string TextNotEnoughCoin = "NOT ENOUGH COIN";
    public const string TextPurchaseSuccess = "PURCHASE SUCCESS";
    public const string TextNoADS = "NoADS";
    public const string TextCheckADS = "CheckAds";
	public const string IOS_DEVELOPER = "YOUR_IOS_DEVELOPER_ID";
	public const string ANDROID_DEVELOPER ="RenveVo";
    public const string PRODUCT_ID_IOS ="YOUR_IOS_APP_ID";
    public const string PRODUCT_ID_ANDROID = "com.lorralin.archers";
    public const string PRODUCT_ID_NO_ADS = "removeads";
    public const string FACEBOOK_LINK = "https://www.facebook.com/dreamzgame/";
    public const string TWITTER_LINK = "https://twitter.com/zalmetrogame";

}
