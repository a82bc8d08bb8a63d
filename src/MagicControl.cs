/*
 * Runs a mage enemy standing on one of the GameManager's magic positions. Init resets it to idle
 * and spawns a land under it. While the game plays, Update adds up time and casts a MagicBall from
 * the left hand each time the total reaches timeAIShoot. Fire and poison count down and then kill
 * it, while freeze counts down and returns it to idle, skipping attacks until then. Dead awards
 * score and coins, frees the position and leaves the enemy list. Falling below the screen despawns
 * it along with the arrows in lstArrow.
 */
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Mage that teleports onto a free magic position and, while the round plays, throws a magic ball
/// at the player every timeAIShoot seconds. Its position is freed again when it dies.
/// </summary>
public class MagicControl : CharacterBase
{
    public Animator animator;
    public GameObject effectTeleport;

    GameObject mPosition;
    float mTimeAttack;

    public void SetTeleport()
    {
        // Turning the effect off before on makes it activate again even if it is already showing.
        effectTeleport.SetActive(false);
        effectTeleport.SetActive(true);
    }

    public void Init(GameObject position)
    {
        mPosition = position;
        transform.position = position.transform.position;
        GetOrgData();
        Reset();
        effectFire.SetActive(false);
        effectPosion.SetActive(false);
        effectExplosion.SetActive(false);
        lstArrow.Clear();

        state = CHAR_STATE.IDLE;
        mCharType = CHAR_TYPE.ENEMY;
        typeCollision = TYPE_COLLISION.NULL;
        mNumBeHit = 0;
        mTimeAttack = 0;
        gameObject.SetActive(true);
        animator.enabled = true;
        animator.Play(GameConfig.TextAnimIdle);

        land = PoolManager.Pools[GameConfig.TextPool].Spawn(GameConfig.TextLand).GetComponent<LandControl>();
        // The land is placed one unit below the mage.
        land.Init(new Vector3(transform.position.x, transform.position.y - 1f, 0), true);
    }

    void Update()
    {
        if (transform.position.y < -GameManager.screenSize.y)
        {
            Reset();
            for (int i = 0; i < lstArrow.Count; i++)
            {
                lstArrow[i].Reset();
            }
            PoolManager.Pools[GameConfig.TextPool].Despawn(transform);
            return;
        }
        if (GameManager.Instance.gameState != GAME_STATE.PLAYING || state == CHAR_STATE.DEAD)
        {
            return;
        }
        switch (state)
        {
            case CHAR_STATE.FIRE:
            case CHAR_STATE.POSION:
                mTimeEffect -= Time.deltaTime;
                if (mTimeEffect < 0)
                {
                    (state == CHAR_STATE.FIRE ? effectFire : effectPosion).SetActive(true);
                    mTimeEffect = 0;
                    Dead();
                    return;
                }
                break;
            case CHAR_STATE.FREEZE:
                mTimeEffect -= Time.deltaTime;
                if (mTimeEffect < 0)
                {
                    state = CHAR_STATE.IDLE;
                    SetDefaultSkin();
                }
                // A frozen mage returns here every frame, so its attack timer is paused until the
                // freeze ends.
                return;
        }

        mTimeAttack += Time.deltaTime;
        if (mTimeAttack >= GameConfig.timeAIShoot)
        {
            // The timer restarts from zero, not from the overshoot, so the gap between casts is at
            // least timeAIShoot.
            mTimeAttack = 0;
            animator.Play(GameConfig.TextAttack);
            MagicBall ball = PoolManager.Pools[GameConfig.TextPool].Spawn(GameConfig.TextMagicBall).GetComponent<MagicBall>();
            ball.Init(leftHand.transform.position);
        }
    }

    public override void Dead()
    {
        base.Dead();
        // If state is DEAD after base.Dead, nothing more happens, so the same death is not scored
        // or removed twice.
        if (state == CHAR_STATE.DEAD)
        {
            return;
        }
        animator.enabled = false;
        land.HideLand();
        GameManager.Instance.AddScore(1);
        GameManager.Instance.AddCoin(1);

        Vector3 pos = transform.position;
        pos.y += 1;
        // A head hit adds one more score and coin, 2 of each in total, matching "Headshot +2"; any
        // other hit gives 1 of each.
        if (typeCollision == TYPE_COLLISION.HEAD)
        {
            GameManager.Instance.AddScore(1);
            GameManager.Instance.AddCoin(1);
            PoolManager.Pools[GameConfig.TextPoolText].Spawn("TextCoin").GetComponent<TextDamage>().Init(pos, "Headshot +2");
        }
        else
        {
            PoolManager.Pools[GameConfig.TextPoolText].Spawn("TextCoin").GetComponent<TextDamage>().Init(pos, "+1");
        }

        GameManager.Instance.KillMagic();
        GameManager.Instance.RestoreMagicPos(mPosition);
        GameManager.Instance.lstEnemy.Remove(this);
        typeCollision = TYPE_COLLISION.NULL;
        // Set last, so the guard above catches any later call.
        state = CHAR_STATE.DEAD;
    }
}
