/*
 * Runs one ragdoll archer, player or enemy, over its lifetime. Init resets it, dresses it, freezes
 * its limbs in a standing pose, puts a land platform under it and gives its type to the bow. The
 * aiming methods then turn the arms and head from outside. Dead turns the body into a loose
 * ragdoll, lets go of the bow, land and items, and scores an enemy's first death. Update counts
 * down the timed fire, freeze and poison states, and hides the character once it drops below the
 * screen; lstArrow and lstItem are shared by all these paths.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class Character : CharacterBase
{
    /// <summary>
    /// Switched on by AddHealth.
    /// </summary>
    public GameObject effectRecovery;
    /// <summary>
    /// A player's head armour copies this object's world position and rotation in AddItem.
    /// </summary>
    public GameObject positionArmor;
    public BowControl bowControl;
    /// <summary>
    /// Local position the bow goes back to under the left arm on every Reset.
    /// </summary>
    public Vector3 bowPosOrg;

    public Vector3 posLegBotLeft;
    public Vector3 posLegBotRight;
    public Vector3 posRightHand;

    /// <summary>
    /// Hidden when a player is initialised and shown again by AddShield.
    /// </summary>
    public Item shield;

    // Item in character
    public List<Item> lstItem;

    /// <summary>
    /// Seconds spent dead while still above the bottom of the screen; once it passes 2, Update
    /// calls AddForceToFall every frame.
    /// </summary>
    float mTimeDead;

    /// <summary>
    /// Both lists are created once here, so Init can already empty them through ResetListArrowItem.
    /// </summary>
    private void Awake()
    {
        lstArrow = new List<ArrowControl>();
        lstItem = new List<Item>();
    }

    public void Init(CHAR_TYPE charType)
    {

        GetOrgData();
        Reset();

        effectFire.SetActive(false);
        effectExplosion.SetActive(false);
        effectPosion.SetActive(false);
        // Items from any earlier run must be cleared first, because RandomItemArmor adds nothing
        // while lstItem still holds an item.
        ResetListArrowItem();

        // A player sets mCharType before RandomItemArmor, because that method picks the saved
        // armour only when mCharType is PLAYER; mCharType is then set to charType for both kinds
        // below.
        if (charType== CHAR_TYPE.PLAYER)
        {
            mCharType = CHAR_TYPE.PLAYER;
            shield.gameObject.SetActive(false);
            RandomItemArmor();
            SetSkin();
        }
        else
        {
            // Enemies only get their skin here; their armour is not chosen in Init.
            SetDefaultSkin();
        }

        mCharType = charType;
        typeCollision = TYPE_COLLISION.NULL;

        mNumBeHit = 0;
        mTimeDead = 0;
        state = CHAR_STATE.IDLE;

        // Every limb is static, so the character holds its pose until Dead makes the limbs
        // dynamic.
        rigBody.bodyType = RigidbodyType2D.Static;

        rigHead.bodyType = RigidbodyType2D.Static;
        rigLeftHand.bodyType = RigidbodyType2D.Static;
        rigRightHand.bodyType = RigidbodyType2D.Static;
        rigRightLeg.bodyType = RigidbodyType2D.Static;
        rigLeftLeg.bodyType = RigidbodyType2D.Static;
        rigLeftLegBot.bodyType = RigidbodyType2D.Static;
        rigRightLegBot.bodyType = RigidbodyType2D.Static;
        rigRightArm.bodyType = RigidbodyType2D.Static;
        rigLeftArm.bodyType = RigidbodyType2D.Static;

        hingeLeftArm.enabled = false;
        hingeHead.enabled = false;
        hingeLeftHand.enabled = false;
        hingeLeftLeg.enabled = false;
        // Of the hinges set here, only the right hand's stays enabled; hingeRightArm is not
        // touched by Init.
        hingeRightHand.enabled = true;
        hingeRightLeg.enabled = false;
        hingeLeftLegBot.enabled = false;
        hingeRightLegBot.enabled = false;

        // A new land piece is spawned on every Init, one unit below the character; Dead hides it
        // again.
        land = PoolManager.Pools["Pool"].Spawn("Land").gameObject.GetComponent<LandControl>();
        land.Init(new Vector3(transform.position.x, transform.position.y - 1f, 0), true);

        bowControl.Init(charType);

        gameObject.SetActive(true);
    }

    // Change skin
    public void SetSkin()
    {
        // The saved skin index picks one skin, and each body part reads its sprite by its
        // PART_BODY position; for example, index 2 gives head =
        // arrSkin[2].arrSprite[(int)PART_BODY.HEAD].
        int index = PlayerPrefs.GetInt(GameConfig.TextSkinUse);

        head.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.HEAD];
        leftArm.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.LEFT_ARM];
        leftHand.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.LEFT_HAND1];
        leftHand1.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.LEFT_HAND2];
        leftFinger.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.LEFT_FINGER];
        rightArm.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.RIGHT_ARM];
        rightHand.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.RIGHT_HAND1];
        rightHand1.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.RIGHT_HAND2];

        body.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.BODY];

        leftLeg.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.LEFT_LEG];
        leftLegBot.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.LEFT_BOT_LEG];
        leftFoot.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.LEFT_FOOT];

        rightLeg.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.RIGHT_LEG];
        rightLegBot.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.RIGHT_BOT_LEG];
        rightFoot.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSkin[index].arrSprite[(int)PART_BODY.RIGHT_FOOT];
    }

    // Rotaion left hand
    public void RotationLeftHand(Vector3 eulerAngle)
    {
        // A target z of 30 becomes 120.
        eulerAngle.z = 90f + eulerAngle.z;
        // With t = 1 the Lerp returns eulerAngle itself, so the arm takes the target angle,
        // offset by 90 degrees on z.
        leftArm.transform.eulerAngles = Vector3.Lerp(leftHand.transform.eulerAngles, eulerAngle, 1f);
    }

    // Rotation right hand
    public void RotationRightHand(Quaternion rotation, Vector3 position)
    {
        // The hand gets the given rotation turned a further 90 degrees about z, placed at the
        // given position.
        rotation.eulerAngles = rotation.eulerAngles + new Vector3(0f, 0f, 90f);

        rightHand.transform.position = position;
        rightHand.transform.rotation = rotation;

        // The hand's world position is used as a look direction. Only the z and w parts of the
        // result are kept, so the arm turns only around z.
        rotation = Quaternion.LookRotation(rightHand.transform.position);
        rotation.x = 0f;
        rotation.y = 0f;

        if (mCharType == CHAR_TYPE.ENEMY)
        {
            // Enemies get an extra half turn about z.
            rotation = rotation * Quaternion.Euler(new Vector3(0f, 0f, 180f));
        }
        rightArm.transform.rotation = rotation;
    }

    // Rotation head
    public void RotationHead(Vector3 eulerAngle)
    {
        head.transform.eulerAngles = eulerAngle;
    }

    public override void Dead()
    {
        // Stops any pending Invoke calls on this component before the body goes limp.
        CancelInvoke();
        Reset();
        SoundManager.Instance.PlaySfx(SoundType.dead);
        // All limbs become dynamic and every hinge is switched on, so the joints hold the falling
        // body together.
        rigBody.bodyType = RigidbodyType2D.Dynamic;
        rigHead.bodyType = RigidbodyType2D.Dynamic;
        rigLeftHand.bodyType = RigidbodyType2D.Dynamic;
        rigRightHand.bodyType = RigidbodyType2D.Dynamic;
        rigRightLeg.bodyType = RigidbodyType2D.Dynamic;
        rigLeftLeg.bodyType = RigidbodyType2D.Dynamic;
        rigLeftLegBot.bodyType = RigidbodyType2D.Dynamic;
        rigRightLegBot.bodyType = RigidbodyType2D.Dynamic;
        rigLeftArm.bodyType = RigidbodyType2D.Dynamic;
        rigRightArm.bodyType = RigidbodyType2D.Dynamic;

        hingeRightArm.enabled = true;
        hingeLeftArm.enabled = true;
        hingeHead.enabled = true;
        hingeLeftHand.enabled = true;
        hingeLeftLeg.enabled = true;
        hingeRightHand.enabled = true;
        hingeRightLeg.enabled = true;
        hingeLeftLegBot.enabled = true;
        hingeRightLegBot.enabled = true;

        body.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        body.GetComponent<Rigidbody2D>().simulated = true;

        bowControl.ReleaseBow();
        land.HideLand();
        // Items are released but stay in lstItem; ResetListArrowItem empties the list later.
        for (int i = 0; i < lstItem.Count; i++)
        {
            lstItem[i].Release();
        }

        // Check state effect
        if (mCharType == CHAR_TYPE.PLAYER)
        {
            
        }
        else
        {
            // An enemy that is already dead returns here, so a second call scores nothing and also
            // skips the state lines at the end.
            if (state == CHAR_STATE.DEAD)
            {
                return;
            }

            // Add score and coin
            GameManager.Instance.AddScore(1);
            GameManager.Instance.AddCoin(1);
            
            Vector3 tmpPos = transform.position;
            tmpPos.y = tmpPos.y + 1f;
            // A head hit adds one more point and coin, so a headshot totals 2 of each and a body
            // hit 1.
            if (typeCollision == TYPE_COLLISION.HEAD)
            {
                GameManager.Instance.AddScore(1);
                GameManager.Instance.AddCoin(1);
                PoolManager.Pools["PoolText"].Spawn("TextCoin").GetComponent<TextDamage>().Init(tmpPos, "Headshot +2");
            }
            else
            {
                PoolManager.Pools["PoolText"].Spawn("TextCoin").GetComponent<TextDamage>().Init(tmpPos, "+1");
            }

            // Dead enemies leave GameManager's enemy list.
            GameManager.Instance.lstEnemy.Remove(this);
        }

        // Players and first enemy deaths end here in DEAD, which stops the FIRE and POSION cases
        // from calling Dead again.
        typeCollision = TYPE_COLLISION.NULL;
        state = CHAR_STATE.DEAD;
    }

    void Update()
    {
        // Check state
        switch (state)
        {
            case CHAR_STATE.FIRE:
                // When the fire timer runs out, the fire effect is shown and the character dies.
                mTimeEffect -= Time.deltaTime;
                if (mTimeEffect < 0f && state!= CHAR_STATE.DEAD)
                {
                    effectFire.SetActive(true);
                    mTimeEffect = 0f;
                    Dead();
                }
                break;

            case CHAR_STATE.FREEZE:
                // When the freeze runs out, the state goes back to IDLE and the default skin is
                // put back, for players too.
                mTimeEffect -= Time.deltaTime;
                if (mTimeEffect < 0f)
                {
                    state = CHAR_STATE.IDLE;
                    SetDefaultSkin();
                }
                break;

            case CHAR_STATE.DEAD:
                Vector3 tmpPosition = transform.position;
                // A dead body above the bottom edge is pushed every frame after 2 seconds, until
                // it falls below the screen.
                if (tmpPosition.y > -GameManager.screenSize.y)
                {
                    mTimeDead += Time.deltaTime;
                    if (mTimeDead > 2f)
                    {
                        AddForceToFall();
                    }
                }
                break;

            // Same as FIRE, but it shows the poison effect.
            case CHAR_STATE.POSION:
                mTimeEffect -= Time.deltaTime;
                if (mTimeEffect < 0f && state != CHAR_STATE.DEAD)
                {
                    effectPosion.SetActive(true);
                    mTimeEffect = 0f;
                    Dead();
                }
                break;
        }

        // Check fall below screen
        if (transform.position.y < -GameManager.screenSize.y)
        {
            Reset();
            ResetListArrowItem();
            gameObject.SetActive(false);
   
            if (mCharType == CHAR_TYPE.ENEMY)
            {
                PoolManager.Pools["Pool"].Despawn(transform);
            }
            else
            {
                if (GameManager.Instance.gameState == GAME_STATE.PLAYING)
                {
                    GameManager.Instance.ShowPanelRevive();
                }
            }
        }
    }

    // Reset default variable
    public override void Reset()
    {
        // After the base reset, the bow goes back under the left arm at bowPosOrg. Arrows and
        // items are only cleared while the game is not PLAYING.
        base.Reset();

        if (mCharType == CHAR_TYPE.ENEMY)
        {
            // Enemies' left hands are set to the fixed enemy angle.
            leftHand.transform.eulerAngles = GameConfig.rotEnemy;
        }

        bowControl.gameObject.transform.SetParent(leftArm.transform);
        bowControl.transform.localPosition = bowPosOrg;
        if (GameManager.Instance.gameState != GAME_STATE.PLAYING)
        {
            ResetListArrowItem();
        }

    }

    // Add health to char
    public void AddHealth()
    {
        // Hit count goes back to zero and every arrow in lstArrow is reset, but the arrows stay in
        // the list.
        mNumBeHit = 0;
        for (int i = 0; i <lstArrow.Count;i++)
        {
            lstArrow[i].Reset();
        }
        effectRecovery.SetActive(true);
    }

    // Add item 
    public void AddItem(ItemType type)
    {
        // Types with no case here, such as Limit, add nothing.
        Item item;
        switch (type)
        {
            case ItemType.Apple:
                // An apple is placed one unit above the character and gets no owner.
                item = PoolManager.Pools["Pool"].Spawn("Apple").GetComponent<Item>();
                item.Init(new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z));
                lstItem.Add(item);
                break;

            case ItemType.ArmorHead1:
            case ItemType.ArmorHead2:
            case ItemType.ArmorHead3:
            case ItemType.ArmorHead4:
            case ItemType.ArmorHead5:
            case ItemType.ArmorHead6:
                // The pool entry is the enum name, so ArmorHead3 spawns "ArmorHead3".
                item = PoolManager.Pools["Pool"].Spawn(type.ToString()).GetComponent<Item>();
                item.SetOwner(this);
                if (mCharType == CHAR_TYPE.ENEMY)
                {
                    // Enemy armour sits 0.77 above the character and is flipped on x.
                    item.Init(new Vector3(transform.position.x, transform.position.y + 0.77f, transform.position.z));
                    item.spriteRender.flipX = true;
                }
                else
                {
                    // A player's armour is first placed 0.67 above the character, then moved onto
                    // positionArmor's position and rotation.
                    item.Init(new Vector3(transform.position.x, transform.position.y + 0.67f, transform.position.z));
                    item.transform.position = positionArmor.transform.position;
                    item.transform.rotation = positionArmor.transform.rotation;
                    item.spriteRender.flipX = false;
                }
               
                // Parenting the armour to the head makes it follow the head.
                item.transform.SetParent(head.transform);
                lstItem.Add(item);
                break;

        }
    }

    // Add shield
    public void AddShield()
    {
        // The shield is not added to lstItem, so Dead and ResetListArrowItem leave it alone.
        shield.SetOwner(this);
        shield.Init(transform.position);
        shield.gameObject.SetActive(true);
    }

    public int GetNumBeHit()
    {
        return mNumBeHit;
    }

    // Random Item: Armor
    public void RandomItemArmor()
    {
        // A character holds at most one armour from this method; any item already in the list
        // stops it.
        if (lstItem.Count > 0)
        {
            return;
        }

        // Limit means no armour, since AddItem has no case for it.
        ItemType type = ItemType.Limit;

        if (mCharType != CHAR_TYPE.PLAYER)
        {
            // Enemies wear armour only once the score is above 5. Random.Range with ints excludes
            // the upper bound, so the +1 lets ArmorHead6 be picked too.
            if (GameManager.Instance.score > 5)
            {
                type = (ItemType)Random.Range((int)ItemType.ArmorHead1, (int)ItemType.ArmorHead6 + 1);
            }
            else
            {
                type = ItemType.Limit;
            }
        }
        else
        {
            // A player's armour is the saved type; GetInt returns 0 when the key is missing.
            type = (ItemType)PlayerPrefs.GetInt(GameConfig.TextArmorUse);

        }

        AddItem(type);
    }

    public void SetArrowType(TYPE_ARROW type)
    {
        bowControl.SetArrowType(type);
    }

    /// <summary>
    /// Only active arrows and items are reset, but both lists are cleared completely.
    /// </summary>
    public void ResetListArrowItem()
    {
        // Reset arrow
        for (int i = 0; i < lstArrow.Count; i++)
        {
            if (lstArrow[i].gameObject.activeSelf)
            {
                lstArrow[i].Reset();
            }
        }


        // Reset Items
        for (int i = 0; i < lstItem.Count; i++)
        {
            if (lstItem[i].gameObject.activeSelf)
            {
                lstItem[i].Reset();
            }
        }
        lstItem.Clear();
        lstArrow.Clear();
    }

    // lvl:Percent --> 50f (50%)
    public void SetHardMode(float percent, float timeShoot)
    {
        // The percent and shot time are handed to the bow unchanged.
        bowControl.SetPercentTarget(percent, timeShoot);
    }
}
