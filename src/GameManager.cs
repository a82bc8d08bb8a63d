/*
 * Controls a round. Start loads saved coins and arrow counts, then resets to the menu. Play
 * switches to PLAYING, and while playing, each Update calls InitEnemy, which spawns pooled enemies
 * on a random timer up to a cap. AddScore tightens the cap, spawn delay and archer accuracy in
 * steps. Magic spawn points move between a free list and a used list, and MainMenuState or
 * RestoreMagicPos move them back. A revive is allowed once per round: the flag set by Rivive makes
 * the next ShowPanelRevive end the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
public class GameManager : MonoBehaviour {

    public static GameManager Instance
    {
        get { return _instance; }
    }

    private static GameManager _instance;
    /// <summary>
    /// The lower bound of the random spawn delay; the upper bound is mMaxTimeSpawnEnemy.
    /// </summary>
    public float minTimeSpawnEnemy = 1f;
	
    /// <summary>
    /// The world position of the top-right screen corner, computed once in Awake. Spawns use its x
    /// and y.
    /// </summary>
    public static Vector3 screenSize;
    public GameMode gameMode;
    public Character player;

    public Tutorial tutorial;

	//object Magic
	public List<GameObject> arrayPositionMagic; //pos of magic
	public List<GameObject> arrPosMagicUse; //pos use

	//Spawn
	public List<CharacterBase> lstEnemy;

    public GAME_STATE gameState;
    public Skin[] arrSkin;
	public Sprite[] arrSpriteArrow;
	public Sprite[] arrIconArrow;
    public Sprite[] arrSpriteBow;
	public int score;
	public int highScore;
	public int headShot;
	public int coin;
	public int coinInRound;

	TYPE_ARROW mArrowType;
	/// <summary>
	/// The cap on listed enemies; InitEnemy spawns nothing while lstEnemy.Count is at least this
	/// value.
	/// </summary>
	int mNumberEnemy; //qty of enemy
	int mNumEnemyActive; //qty of enemy active
	/// <summary>
	/// Counts magic enemies spawned, minus those reported through KillMagic.
	/// </summary>
	int mNumberMagic;
    int mNumberPlay;
	int[] mArrNumberArrow;
	
    float mTime;
    float mTimeSpawnEnemy;
    float mMaxTimeSpawnEnemy;
    float mTimeShoot;
    float mPercentTarget;

    Vector3 mPosOrgPlayer;

    /// <summary>
    /// Set by Rivive and cleared by GameOver.
    /// </summary>
    bool mIsRevive;
    void Awake()
    {
        mNumberPlay = 0;
        mPosOrgPlayer = player.transform.position;
        screenSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height,0));

        // The first instance is kept; any later copy destroys its own GameObject.
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update() 
    {
		switch(gameState)
		{
			case GAME_STATE.LOSE:
			break;
			case GAME_STATE.PLAYING:
				InitEnemy();
			break;
			case GAME_STATE.WIN:
			break;
			case GAME_STATE.PAUSE:
			break;
            case GAME_STATE.IDLE:
            break;
	    }
    }

    // Use this for initialization
    void Start ()
	{
        LoadData();
		MainMenuState();

        // First run: grant default bow and skin, fill both arrow slots with the empty value Null,
        // and start the tutorial.
        if(PlayerPrefs.GetInt(GameConfig.TextFirstTime)==0)
        {
            PlayerPrefs.SetInt(GameConfig.ArrowSelect1,(int)TYPE_ARROW.Null);
            PlayerPrefs.SetInt(GameConfig.ArrowSelect2,(int)TYPE_ARROW.Null);
            PlayerPrefs.SetInt(GameConfig.TextFirstTime,1);
            PlayerPrefs.SetInt(BowType.Bow1.ToString(),1);
            PlayerPrefs.SetInt(SkinType.Char1.ToString(),1);
            gameState = GAME_STATE.TUTORIAL;
            tutorial.Init();
            UIManager.Instance.Tutorial();
        }


        
	}
	
    public void LoadData()
    {
        coin = PlayerPrefs.GetInt(GameConfig.TextCoin);
        // Loads five counts, keyed by the name of (TYPE_ARROW)i for i from 0 to 4.
        mArrNumberArrow = new int[5];
        for (int i = 0; i < 5; i++)
        {
            mArrNumberArrow[i] = PlayerPrefs.GetInt(((TYPE_ARROW)i).ToString());

        }
    }
	public void MainMenuState()
	{
        gameState = GAME_STATE.IDLE;
		mNumberEnemy = 1;
		mNumEnemyActive = 0;
        score = 0;
        // Returns used magic positions to the free list, from the end so Remove skips none.
        for (int i = arrPosMagicUse.Count - 1; i >= 0; --i)
        {
            arrayPositionMagic.Add(arrPosMagicUse[i]);
            arrPosMagicUse.Remove(arrayPositionMagic[arrayPositionMagic.Count-1]);
        }


		// Each enemy is reset and hidden along with its land before the list is cleared.
		for(int i = lstEnemy.Count-1;i>=0;i--)
		{
			lstEnemy[i].Reset();
			lstEnemy[i].gameObject.SetActive(false);
            lstEnemy[i].land.gameObject.SetActive(false);
		}
        lstEnemy.Clear();
        mMaxTimeSpawnEnemy = GameConfig.timeInitEnemy;
        // With the default minimum of 1 and timeInitEnemy of 5, the first delay falls between 1
        // and 5 seconds.
        mTimeSpawnEnemy = Random.Range(minTimeSpawnEnemy,mMaxTimeSpawnEnemy);
        
        player.transform.position = mPosOrgPlayer;
        player.Init(CHAR_TYPE.PLAYER);
        player.land.Init(player.land.transform.position,false);
	}
    public void InitEnemy()
    {
   
        // The cap is checked before the timer, so no time accumulates while the cap is reached.
        if(mNumberEnemy <= lstEnemy.Count)    
            return;
        
        mTime+=Time.deltaTime;
        
        if(mTime>=mTimeSpawnEnemy)
        {
            mNumEnemyActive+=1;

            // The int Random.Range excludes its maximum, so this gives 0, 1 or 2. The value drops
            // by one when mNumberMagic is 10 or more, and is forced to 0 while the score is below
            // 2.
            int numType = Random.Range(0,3);
           
            if(mNumberMagic>=10)
                numType--;
            
            Vector3 pos = Vector3.zero;

            if(score < 2)
                numType = 0;
            
            TYPE_ENEMY type = (TYPE_ENEMY)numType;
            switch(type)
            {   
                case TYPE_ENEMY.ARCHER:
                    pos.x = Random.Range(GameConfig.limitLeftX,GameConfig.limitRightX);
                    Vector3 posPlayer = player.transform.position;
                    // The archer's y lies between the player's y and 1.5 below the top edge.
                    pos.y = Random.Range(posPlayer.y,screenSize.y-1.5f);
                    Character archer = PoolManager.Pools["Pool"].Spawn(GameConfig.TextArchers).gameObject.GetComponent<Character>();
                    archer.transform.position = pos;
                    archer.Init(CHAR_TYPE.ENEMY);
                    archer.SetHardMode(mPercentTarget,mTimeShoot);
                    
                    // The archer gets an apple only if the player has been hit and the archer
                    // holds no items. Random.Range(0,4) gives 0 to 3, so the chance is 3 in 4.
                    if(player.GetNumBeHit() > 0 && Random.Range(0,4)<=2&&archer.lstItem.Count==0)
                    {
                        archer.AddItem(ItemType.Apple);
                    }
                    archer.RandomItemArmor();



                    // Added only when not already present, so a reused pool object is not listed
                    // twice.
                    if(!lstEnemy.Contains(archer))
                        lstEnemy.Add(archer);
                break;

                case TYPE_ENEMY.TANKER:
                
                    // The tanker starts at the right screen edge, 0.3 below the player's y.
                    pos.y = player.transform.position.y-0.3f;
                    pos.x = screenSize.x;
                    CharRun run = PoolManager.Pools["Pool"].Spawn(GameConfig.TextTanker).gameObject.GetComponent<CharRun>();
                    run.transform.position = pos;

                    run.Init();

                    if(!lstEnemy.Contains(run))
                        lstEnemy.Add(run);
                break;

                case TYPE_ENEMY.MAGIC:
                    mNumberMagic++;
                    // Moves a random free position into the used list. The last used entry is that
                    // position, and it supplies the spawn point and the Init argument.
                    arrPosMagicUse.Add(arrayPositionMagic[Random.Range(0,arrayPositionMagic.Count)]);
                    arrayPositionMagic.Remove(arrPosMagicUse[arrPosMagicUse.Count-1]);
                    pos = arrPosMagicUse[arrPosMagicUse.Count-1].transform.position;

                    MagicControl magic = PoolManager.Pools[GameConfig.TextPool].Spawn(GameConfig.TextMagic).GetComponent<MagicControl>();
                    magic.SetTeleport();
                    magic.Init(arrPosMagicUse[arrPosMagicUse.Count-1]);
                    lstEnemy.Add(magic);

                break;
            }
            // The next delay uses the current maximum, which AddScore may have lowered.
            mTimeSpawnEnemy = Random.Range(minTimeSpawnEnemy,mMaxTimeSpawnEnemy);
            mTime = 0;
        }
    }
    /// <summary>
    /// The first call pauses the game and shows the revive panel. Once Rivive has set the flag, the
    /// next call goes straight to GameOver.
    /// </summary>
    public void ShowPanelRevive()
    {
        if(mIsRevive)
        {
            GameOver();
            return;
        }
        gameState = GAME_STATE.PAUSE;
        UIManager.Instance.SetActivePanelRevive();
    }
    public void ShowGameover(float delayTime)
	{
        StartCoroutine(DelayGameOver(delayTime));
    }
    public IEnumerator DelayGameOver(float time)
    {
        yield return new WaitForSeconds(time);
        UIManager.Instance.panelQuest.gameObject.SetActive(false);
        GameOver();
    }
	public void GameOver()
	{
        mIsRevive = false;
        gameState = GAME_STATE.LOSE;
        UIManager.Instance.RateUsCheck();
		highScore = Profile.Instance.GetBestScore();
		// Only a strictly higher score is saved and reported.
		if(highScore < score)
		{
			Profile.Instance.SaveBestScore(score);
            Plugin.GameServiceController.instance.ReportScore(score);
		}
        UIManager.Instance.Result();
        FBAnalytics.Instance.OnGameOver(score);
        SoundManager.Instance.StopMusic();
        SoundManager.Instance.PlaySfx(SoundType.GameOver);
        Plugin.AdmobController.instance.showInterstitialWithCount();
          
	}
    /// <summary>
    /// Sets the easiest archer settings, shoot time 2 and target 10, which InitEnemy passes to each
    /// archer through SetHardMode. The enemy cap and spawn delay keep the values MainMenuState set.
    /// </summary>
    public void Play()
	{
        gameState = GAME_STATE.PLAYING;
        coinInRound = 0;
        UIManager.Instance.panelInGame.Init();
        mTimeShoot = 2f;

        mPercentTarget = 10;
        SoundManager.Instance.StopMusic();
        SoundManager.Instance.PlayMusic(SoundType.bg,true);

	}

    public void AddScore(int score)
    {
        this.score+=score;
        UIManager.Instance.panelInGame.SetScore(this.score);
        // Tiers are checked from the top down, and each one returns. Above 40: 4 enemies, max
        // delay 2.5, target 70. Above 30: the same but target 40. Above 20: 3 enemies, max delay
        // 3.5, target 30. Above 5: 2 enemies, max delay 4, shoot time 1.5. A score of 5 or less
        // changes nothing, so going from 5 to 6 sets the cap to 2.
        if(this.score > 40)
        {
            mNumberEnemy = 4;
            mMaxTimeSpawnEnemy = 2.5f;
            mTimeShoot = 1f;
            mPercentTarget = 70;
            return;
        }
        else
        if(this.score > 30)
        {
            mNumberEnemy = 4;
            mMaxTimeSpawnEnemy = 2.5f;
            mTimeShoot = 1f;
            mPercentTarget = 40;
            return;
        }
       
        else
        if(this.score > 20)
        {
            mNumberEnemy = 3;
            mMaxTimeSpawnEnemy = 3.5f;
            mTimeShoot = 1f;
            mPercentTarget = 30;
            return;
        }
		else
        if(this.score > 5)
        {
            mNumberEnemy = 2;
            mMaxTimeSpawnEnemy = 4f;
            mTimeShoot = 1.5f;
            mPercentTarget = 20;
            return;
        }
            
    }

    /// <summary>
    /// A negative amount spends coins. The balance is saved to PlayerPrefs on every call.
    /// </summary>
    public void AddCoin(int coin)
    {
        this.coin +=coin;
        coinInRound+=coin;
        UIManager.Instance.panelInGame.SetCoin(coinInRound);
        PlayerPrefs.SetInt(GameConfig.TextCoin,this.coin);
        UIManager.Instance.panelShop.SetCoin();
    }
	
    /// <summary>
    /// Reverses the move made when a magic enemy takes a position.
    /// </summary>
    public void RestoreMagicPos(GameObject position)
    {
        arrayPositionMagic.Add(position);
        arrPosMagicUse.Remove(position);
    }

	public void SetArrowType(TYPE_ARROW type)
	{
		mArrowType = type;

		player.SetArrowType(type);
	}
    public void KillMagic()
    {
        mNumberMagic--;
    }
    /// <summary>
    /// Sets the flag before resuming play, then restores the player with Init followed by
    /// AddHealth.
    /// </summary>
    public void Rivive()
    {
        mIsRevive = true;
        Instance.gameState = GAME_STATE.PLAYING;
        Instance.player.Init(CHAR_TYPE.PLAYER);
        Instance.player.AddHealth();
    }
}
