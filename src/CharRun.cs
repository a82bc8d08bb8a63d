/*
 * Drives one pooled enemy that runs left on its own land platform and kills the player once it is
 * within 2 units on x. Init must run after each spawn: it snapshots and resets the rig,
 * reactivates the object and, from a score of 10, adds head armor and maybe a shield. Update
 * counts down the fire, poison and freeze timers set by arrow hits, then moves and checks range.
 * Dead pays score and coin once and frees items, and falling below the screen resets and despawns.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharRun : CharacterBase
{
    /// <summary>
    /// Items attached by RandomShield and AddItem; Dead releases the active ones, and Reset resets
    /// them and empties the list.
    /// </summary>
    public List<Item> lstItem;
    public Vector2 anchorBody;
    public float speed;
    public Animator animator;
    /// <summary>
    /// Turned off by the attack, which keeps the enemy in place for the rest of this life.
    /// </summary>
    bool mIsRun;
    bool mIsAttack;
    bool mIsAnimFreeze;

    private void Awake()
    {
        GetOrgData();
    }

    public void Init()
    {
        effectFire.SetActive(false);
        effectPosion.SetActive(false);
        effectExplosion.SetActive(false);     

        GetOrgData();
        // Reset deactivates the object, so the SetActive(true) below must come after it.
        Reset();
        mIsRun = true;
        mIsAttack = false;
        mIsAnimFreeze = false;

        state = CHAR_STATE.IDLE;
        mCharType = CHAR_TYPE.ENEMY;
        mNumBeHit = 0;
        animator.enabled = true;
        gameObject.SetActive(true);

        animator.Play("enemy2_run");
        
        // Each life spawns its own platform from the "Pool" pool, sets it 0.7 units below the
        // enemy and starts it moving.
        land = PathologicalGames.PoolManager.Pools["Pool"].Spawn("Land").gameObject.GetComponent<LandControl>();
         
        land.Init(new Vector3(transform.position.x, transform.position.y - 0.7f,0));
        land.Move();

        // From a score of 10 the shield is a chance and the head armor is certain.
        if (GameManager.Instance.score >= 10)
        {
            RandomShield();
            RandomItemArmorHead();
        }
    }

    public void RandomItemArmorHead()
    {
        // Integer Random.Range excludes the upper bound, so this picks ArmorHead1 to ArmorHead6.
        ItemType type = (ItemType)Random.Range((int)ItemType.ArmorHead1, (int)ItemType.ArmorHead6 + 1);
        AddItem(type);        
    }

    public void RandomShield()
    {
        // Range(0, 11) yields 0 to 10, so 0, 1 and 2 give a 3 in 11 chance.
        int rand = Random.Range(0, 11);
        if (rand < 3)
        {
            Item item = PathologicalGames.PoolManager.Pools["Pool"].Spawn(ItemType.Shield.ToString()).GetComponent<Item>();
            item.Init(new Vector3(transform.position.x - 0.65f, transform.position.y + 0.15f, transform.position.z));
            item.SetOwner(this);
            item.transform.SetParent(leftArm.transform.parent);
            lstItem.Add(item);

            PlayAnimation("enemy2_walk");
        }
    }

    public void AddItem(ItemType type)
    {
        Item item = PathologicalGames.PoolManager.Pools["Pool"].Spawn(type.ToString()).GetComponent<Item>();
        // Placed 0.12 left of and 0.85 above the root, then parented to the head so it follows it.
        item.Init(new Vector3(transform.position.x - 0.12f, transform.position.y + 0.85f, transform.position.z));
        item.transform.SetParent(head.transform);
        item.spriteRender.flipX = true;
        item.SetOwner(this);
        lstItem.Add(item);
    }

    void Update()
    {
        Vector3 pos = transform.position;
        // Checked before the game state, so an enemy below the screen is cleared even when play
        // has stopped.
        if (pos.y < -GameManager.screenSize.y)
        {
            Reset();
            PathologicalGames.PoolManager.Pools["Pool"].Despawn(transform);
        }

        if (GameManager.Instance.gameState != GAME_STATE.PLAYING)
        {
            return;
        }
        if (state == CHAR_STATE.DEAD)
        {
            return;
        }
        switch (state)
        {
            case CHAR_STATE.FIRE:
                // Counts down from GameConfig.timeEffect set by the base Fire; past zero the fire
                // effect shows and the enemy dies.
                mTimeEffect -= Time.deltaTime;
                if (mTimeEffect < 0 )
                {
                    if (state != CHAR_STATE.DEAD)
                    {
                        effectFire.SetActive(true);
                        mTimeEffect = 0;
                        Dead();
                    }                    
                }
                break;
            case CHAR_STATE.FREEZE:
                mTimeEffect -= Time.deltaTime;             
                if (!mIsAnimFreeze)
                {
                    animator.Play("enemy2_freeze");
                    land.StopMove();                   
                    mIsAnimFreeze = true;
                }                
                // When the timer passes zero the enemy returns to IDLE and resumes its run
                // animation and platform.
                if (mTimeEffect < 0)
                {                    
                    state = CHAR_STATE.IDLE;
                    mIsAnimFreeze = false;
                    animator.Play("enemy2_run");
                    land.Move();
                }              
                break;
            case CHAR_STATE.POSION:
                mTimeEffect -= Time.deltaTime;
                if (mTimeEffect < 0)
                {
                    if (state != CHAR_STATE.DEAD)
                    {
                        effectPosion.SetActive(true);
                        mTimeEffect = 0;
                        Dead();
                    }	
                }
                break;
        }

        if (mIsRun && state != CHAR_STATE.FREEZE)
        {
            transform.Translate(Vector3.left * Time.deltaTime * speed);
        }

        Vector3 posPlayer = GameManager.Instance.player.transform.position;
        // Attacks once within 2 units on x, e.g. player at 0 and enemy at 1.8, killing the player
        // and halting the platform.
        if (Mathf.Abs(posPlayer.x - transform.position.x) <= 2 && !mIsAttack)
        {
            mIsAttack = true;
            mIsRun = false;
            animator.Play("enemy2_attack");
            GameManager.Instance.player.Dead();
            land.StopMove();
        }
    }

    public override void Dead()
    {
        // The ragdoll drops again on a repeat death, but it gives no score or coin.
        base.Dead();
        animator.enabled = false;
        land.StopMove();
        land.HideLand();
        if (state == CHAR_STATE.DEAD)
        {
            return;
        }
        // The DEAD check above limits scoring to the first death; a head kill adds a second point
        // and coin, so the pop-up shows +2.
        GameManager.Instance.AddScore(1);
        GameManager.Instance.AddCoin(1);


        Vector3 pos = transform.position;
        pos.y += 1;
        if (typeCollision == TYPE_COLLISION.HEAD)
        {
            GameManager.Instance.AddScore(1);
            GameManager.Instance.AddCoin(1);
            PathologicalGames.PoolManager.Pools["PoolText"].Spawn("TextCoin").GetComponent<TextDamage>().Init(pos, "Headshot +2");
        }
        else
        {
            PathologicalGames.PoolManager.Pools["PoolText"].Spawn("TextCoin").GetComponent<TextDamage>().Init(pos, "+1");
        }
        

        for (int i = 0; i < lstItem.Count; i++)
        {
            if (lstItem[i].gameObject.activeSelf)
            {
                lstItem[i].Release();
            }
        }

        GameManager.Instance.lstEnemy.Remove(this);
        typeCollision = TYPE_COLLISION.NULL;
        state = CHAR_STATE.DEAD;       
    }

    public override void Reset()
    {
        base.Reset();

        // Arrows stuck in the enemy and its items are reset while active, then both lists are
        // emptied.
        for (int i = 0; i < lstArrow.Count; i++)
        {
            if (lstArrow[i].gameObject.activeSelf)
            {
                lstArrow[i].Reset();
            }
        }

        for (int i = 0; i < lstItem.Count; i++)
        {
            if (lstItem[i].gameObject.activeSelf)
            {
                lstItem[i].Reset();
            }
        }
        
        lstItem.Clear();        
        lstArrow.Clear();       
        gameObject.SetActive(false);       
    }

    public override void PlayAnimation(string nameAnim)
    {
        animator.Play(nameAnim);
    }
}
