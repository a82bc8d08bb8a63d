/*
 * Holds a character's ragdoll rig, its rest pose and the rules for arrow hits and status effects.
 * CharacterCollider calls one SetCollision method per struck part; each applies the arrow's effect
 * through CheckTypeArrow, decides death, pushes the part and keeps the arrow. The virtual Dead
 * drops the rig by making every body part dynamic, and Reset makes them kinematic again, restores
 * the pose stored by GetOrgData and rebuilds any null hinge, so GetOrgData must run before the
 * first Reset. Fire, Poison and Freeze only set state and mTimeEffect; counting the timer down is
 * left to a subclass such as CharRun.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterBase : MonoBehaviour
{
    /// <summary>
    /// Limb objects whose local pose GetOrgData stores and Reset restores; hinge joints are added
    /// to them at run time.
    /// </summary>
    public GameObject head;
    public GameObject leftHand;
    public GameObject leftHand1;
    public GameObject leftFinger;
    public GameObject rightHand;
    public GameObject rightHand1;
    public GameObject rightFinger;
    public GameObject leftArm;
    public GameObject rightArm;
    public GameObject body;
    public GameObject rightLeg;
    public GameObject leftLeg;
    public GameObject leftLegBot;
    public GameObject leftFoot;
    public GameObject rightLegBot;
    public GameObject rightFoot;
    
    /// <summary>
    /// rig is the root body; Reset and DeadAnimation switch it and every rig* part together between
    /// Kinematic and Dynamic.
    /// </summary>
    public Rigidbody2D rig;
    public Rigidbody2D rigHead;
    public Rigidbody2D rigLeftArm;
    public Rigidbody2D rigLeftHand;
    public Rigidbody2D rigRightArm;
    public Rigidbody2D rigRightHand;
    public Rigidbody2D rigBody;
    public Rigidbody2D rigRightLeg;
    public Rigidbody2D rigLeftLeg;
    public Rigidbody2D rigLeftLegBot;
    public Rigidbody2D rigRightLegBot;

    /// <summary>
    /// Reset rebuilds any of these that is null through ResetHinge, using the matching anchor field
    /// as the joint's local anchor.
    /// </summary>
    public HingeJoint2D hingeLeftHand;
    public HingeJoint2D hingeRightHand;
    public HingeJoint2D hingeRightLeg;
    public HingeJoint2D hingeRightLegBot;
    public HingeJoint2D hingeLeftLeg;
    public HingeJoint2D hingeLeftLegBot;
    public HingeJoint2D hingeHead;
    public HingeJoint2D hingeLeftArm;
    public HingeJoint2D hingeRightArm;    

    public Vector2 anchorLeftHand;
    public Vector2 anchorRightHand;
    public Vector2 anchorRightLeg;
    public Vector2 anchorRightLegBot;
    public Vector2 anchorLeftLeg;
    public Vector2 anchorLeftLegBot;
    public Vector2 anchorHead;
    public Vector2 anchorLeftArm;
    public Vector2 anchorRightArm;

    /// <summary>
    /// Local rest pose captured by GetOrgData and written back by Reset, so values are relative to
    /// each part's parent.
    /// </summary>
    protected Vector3 mPosHead;
    protected Vector3 mPosRightHand;
    protected Vector3 mPosLeftHand;
    protected Vector3 mPosRightArm;
    protected Vector3 mPosLeftArm;
    protected Vector3 mPosBody;
    protected Vector3 mPosLeftLeg;
    protected Vector3 mPosRightLeg;
    protected Vector3 mPosLeftLegBot;
    protected Vector3 mPosRightLegBot;

    protected Quaternion mRotHead;
    protected Quaternion mRotRightHand;
    protected Quaternion mRotLeftHand;
    protected Quaternion mRotRightArm;
    protected Quaternion mRotLeftArm;
    protected Quaternion mRotBody;
    protected Quaternion mRotLeftLeg;
    protected Quaternion mRotRightLeg;
    protected Quaternion mRotRightBotLeg;
    protected Quaternion mRotLeftBotLeg;

    /// <summary>
    /// Freeze and SetDefaultSkin read indices 0 to 10, with 10 used for both feet, so each array
    /// needs at least 11 sprites.
    /// </summary>
    public Sprite[] arraySpriteChar;
    public Sprite[] arraySpriteCharDefault;
    /// <summary>
    /// Chooses which health bar the two-player UI updates in CheckTypeArrow.
    /// </summary>
    public int playerNum;

    /// <summary>
    /// Last part struck, set by CharacterCollider and again by the SetCollision methods; CharRun
    /// pays a bonus when it is HEAD.
    /// </summary>
    public TYPE_COLLISION typeCollision;

    public LandControl land;

    public CHAR_STATE state;

    public GameObject effectFire;
    public GameObject effectExplosion;
    public GameObject effectPosion;

    /// <summary>
    /// When true, CharacterCollider hides an arriving arrow instead of calling any SetCollision
    /// method.
    /// </summary>
    public bool isImortal;

    /// <summary>
    /// Every arrow that hits is added, even on a killing hit, so Reset can reset it later.
    /// </summary>
    public List<ArrowControl> lstArrow;
    /// <summary>
    /// Counts non-head hits and is set back to 0 by CharRun.Init; the second one kills.
    /// </summary>
    protected int mNumBeHit;
    /// <summary>
    /// Status timer in seconds, set by Fire, Poison and Freeze and counted down by the subclass.
    /// </summary>
    protected float mTimeEffect;
    protected bool mAttackEffect;
    protected CHAR_TYPE mCharType;

    /// <summary>
    /// All limb and body hits follow one rule. The arrow effect is applied first, already counting
    /// this hit. A second hit then kills unless state is DEAD. While DEAD a hit never kills; it
    /// only pushes the struck part with half the arrow's velocity.
    /// </summary>
    public void SetCollisionHandLeft(Vector3 velocity, ArrowControl arrow)
    {       
        typeCollision = TYPE_COLLISION.LEFT_HAND;
        mNumBeHit++;
        CheckTypeArrow(arrow);    
        
        // A first limb hit cannot pass this test; within this call only an Explosion arrow inside
        // CheckTypeArrow can kill on it.
        if (mNumBeHit > 1 && state != CHAR_STATE.DEAD)
        {
            Dead();
        }

        if (state == CHAR_STATE.DEAD)
        {
            // Half the arrow's velocity, e.g. (12, -4) becomes (6, -2).
            leftHand.GetComponent<Rigidbody2D>().velocity = velocity * 0.5f;      
        }

        lstArrow.Add(arrow);    
    }

    /// <summary>
    /// Same rule as SetCollisionHandLeft, applied to the right hand.
    /// </summary>
    public void SetCollisionHandRight(Vector3 velocity, ArrowControl arrow)
    {       
        typeCollision = TYPE_COLLISION.RIGHT_HAND;
        mNumBeHit++;
        CheckTypeArrow(arrow);

        if (mNumBeHit > 1 && state != CHAR_STATE.DEAD)
        {
            Dead();
        }

        if (state == CHAR_STATE.DEAD)
        {
            rightHand.GetComponent<Rigidbody2D>().velocity = velocity * 0.5f;            
        }

        lstArrow.Add(arrow);       
    }

    /// <summary>
    /// Same rule as SetCollisionHandLeft, applied to the left leg.
    /// </summary>
    public void SetCollisionLegLeft(Vector3 velocity, ArrowControl arrow)
    {       
        typeCollision = TYPE_COLLISION.LEFT_LEG;
        mNumBeHit++;
        CheckTypeArrow(arrow);

        // Example: a leg hit raises mNumBeHit from 0 to 1 and only applies the arrow's effect; a
        // later body or limb hit raises it to 2 and kills.
        if (mNumBeHit > 1 && state != CHAR_STATE.DEAD)
        {
            Dead();
        }

        if (state == CHAR_STATE.DEAD)
        {
            leftLeg.GetComponent<Rigidbody2D>().velocity = velocity * 0.5f;           
        }

        lstArrow.Add(arrow);
    }

    /// <summary>
    /// Same rule as SetCollisionHandLeft, applied to the right leg.
    /// </summary>
    public void SetCollisionLegRight(Vector3 velocity, ArrowControl arrow)
    {       
        typeCollision = TYPE_COLLISION.RIGHT_LEG;
        mNumBeHit++;
        CheckTypeArrow(arrow);

        if (mNumBeHit > 1 && state != CHAR_STATE.DEAD)
        {
            Dead();
        }

        if (state == CHAR_STATE.DEAD)
        {
            rightLeg.GetComponent<Rigidbody2D>().velocity = velocity * 0.5f;            
        }

        lstArrow.Add(arrow);
    }

    /// <summary>
    /// A head hit kills on the first arrow unless the character is DEAD. It does not raise
    /// mNumBeHit, and it pushes the head whether DEAD or not.
    /// </summary>
    public void SetCollisionHead(Vector3 velocity, ArrowControl arrow)
    {        
        typeCollision = TYPE_COLLISION.HEAD;
        // The effect runs first, so an Explosion arrow kills through Explosion, and with CharRun's
        // DEAD state the check below then skips a second Dead.
        CheckTypeArrow(arrow);

        if (state != CHAR_STATE.DEAD)
        {
            Dead();
        }

        head.GetComponent<Rigidbody2D>().velocity = velocity * 0.5f;       
        lstArrow.Add(arrow);
    }

    /// <summary>
    /// Same rule as the limb handlers, except the push goes to rigBody.
    /// </summary>
    public void SetCollisionBody(Vector3 velocity, ArrowControl arrow)
    {      
        typeCollision = TYPE_COLLISION.BODY;
        mNumBeHit++;
        CheckTypeArrow(arrow);

        // When an Explosion arrow already killed inside CheckTypeArrow and the subclass set DEAD,
        // this check does not kill a second time.
        if (mNumBeHit > 1 && state != CHAR_STATE.DEAD)
        {
            Dead();
        }

        if (state == CHAR_STATE.DEAD)
        {
            rigBody.velocity = velocity * 0.5f;
        }
               
        lstArrow.Add(arrow);     
    }
    
    /// <summary>
    /// Returns the ragdoll to an animated rest pose: every part kinematic, transforms restored from
    /// the GetOrgData snapshot, and each missing hinge recreated.
    /// </summary>
    public virtual void  Reset()
    {
        // Parts go kinematic before the pose is written so physics stops driving them.
        rigBody.bodyType = RigidbodyType2D.Kinematic;
        rigHead.bodyType = RigidbodyType2D.Kinematic;
        rigLeftArm.bodyType = RigidbodyType2D.Kinematic;
        rigRightArm.bodyType = RigidbodyType2D.Kinematic;
        rigLeftHand.bodyType = RigidbodyType2D.Kinematic;
        rigRightHand.bodyType = RigidbodyType2D.Kinematic;
        rigLeftLeg.bodyType = RigidbodyType2D.Kinematic;
        rigLeftLegBot.bodyType = RigidbodyType2D.Kinematic;
        rigRightLeg.bodyType = RigidbodyType2D.Kinematic;
        rigRightLegBot.bodyType = RigidbodyType2D.Kinematic;
        rig.bodyType = RigidbodyType2D.Kinematic;

        head.transform.localRotation = mRotHead;
        head.transform.localPosition = mPosHead;

        body.transform.localRotation = mRotBody;
        body.transform.localPosition = mPosBody;

        leftHand.transform.localRotation = mRotLeftHand;
        leftHand.transform.localPosition = mPosLeftHand;

        leftArm.transform.localRotation = mRotLeftArm;
        leftArm.transform.localPosition = mPosLeftArm;

        rightArm.transform.localPosition = mPosRightArm;
        rightArm.transform.localRotation = mRotRightArm;

        rightHand.transform.localPosition = mPosRightHand;      
        rightHand.transform.localRotation = mRotRightHand;

        leftLeg.transform.localRotation = mRotLeftLeg;
        leftLeg.transform.localPosition = mPosLeftLeg;

        leftLegBot.transform.localRotation = mRotLeftBotLeg;
        leftLegBot.transform.localPosition = mPosLeftLegBot;

        rightLeg.transform.localPosition = mPosRightLeg;
        rightLeg.transform.localRotation = mRotRightLeg;

        rightLegBot.transform.localPosition = mPosRightLegBot;
        rightLegBot.transform.localRotation = mRotRightBotLeg;
        
        // The head pivots on the root within 0 to 45 degrees.
        if (hingeHead == null)
        {
            JointAngleLimits2D limit = new JointAngleLimits2D();
            limit.max = 45;
            limit.min = 0;
            // Passing hingeHead by ref lets ResetHinge store the new joint in the field, so the
            // null check skips it on later Resets while it exists.
            ResetHinge(ref hingeHead, head, rig,limit ,anchorHead);
        }

        // Arms and upper legs are built with useLimit false, so the limits passed for them are
        // never applied and they swing freely.
        if (hingeRightArm == null)
        {
            JointAngleLimits2D limit = new JointAngleLimits2D();
            limit.max = 360;
            limit.min = 0;
            ResetHinge(ref hingeRightArm, rightArm, rig, limit, anchorRightArm, false);          
        }

        if (hingeLeftArm == null)
        {
            JointAngleLimits2D limit = new JointAngleLimits2D();
            limit.max = 360;
            limit.min = 0;
            ResetHinge(ref hingeLeftArm,leftArm , rig, limit, anchorLeftArm, false);
        }
        
        // Hands hang from their arms within -45 to 45 degrees.
        if (hingeLeftHand == null)
        {
            JointAngleLimits2D limit = new JointAngleLimits2D();
            limit.max = 45;
            limit.min = -45;
            ResetHinge(ref hingeLeftHand, leftHand, rigLeftArm, limit, anchorLeftHand);
        }

        if (hingeRightHand == null)
        {
            JointAngleLimits2D limit = new JointAngleLimits2D();
            limit.max = 45;
            limit.min = -45;
            ResetHinge(ref hingeRightHand, rightHand, rigRightArm, limit, anchorRightHand);
        }

        if (hingeLeftLeg == null)
        {
            JointAngleLimits2D limit = new JointAngleLimits2D();
            limit.max = 0;
            limit.min = 360;
            ResetHinge(ref hingeLeftLeg, leftLeg, rig, limit, anchorLeftLeg, false);
        }

        if (hingeRightLeg == null)
        {
            JointAngleLimits2D limit = new JointAngleLimits2D();
            limit.max = 0;
            limit.min = 360;
            ResetHinge(ref hingeRightLeg, rightLeg, rig, limit, anchorRightLeg, false);
        }

        // Lower legs hang from the upper legs within -110 to -70 degrees.
        if (hingeLeftLegBot == null)
        {
            JointAngleLimits2D limit = new JointAngleLimits2D();
            limit.max = -70;
            limit.min = -110;
            ResetHinge(ref hingeLeftLegBot, leftLegBot, rigLeftLeg, limit, anchorLeftLegBot);
        }

        if (hingeRightLegBot == null)
        {
            JointAngleLimits2D limit = new JointAngleLimits2D();
            limit.max = -70;
            limit.min = -110;
            ResetHinge(ref hingeRightLegBot, rightLegBot, rigRightLeg, limit, anchorRightLegBot);
        }
    }

    /// <summary>
    /// Adds a new HingeJoint2D to parent, joined to rigConnect at the local anchor;
    /// autoConfigureConnectedAnchor lets Unity place the matching point on the connected body, and
    /// breakForce 7000 lets a strong enough pull snap the joint. Angle limits are set only when
    /// useLimit is true.
    /// </summary>
    protected void ResetHinge(ref HingeJoint2D hinge, GameObject parent, Rigidbody2D rigConnect, JointAngleLimits2D angle, Vector2 anchor, bool useLimit = true)
    {
        hinge = parent.AddComponent<HingeJoint2D>();
        hinge.connectedBody = rigConnect;      
        hinge.anchor = anchor;
        hinge.autoConfigureConnectedAnchor = true;
        hinge.breakForce = 7000;
        if (useLimit)
        {
            hinge.limits = angle;
            hinge.useLimits = true;
        }
        else
        {
            hinge.useLimits = false;
        }           
        
    }

    /// <summary>
    /// Making every part Dynamic hands the rig to physics so it falls as a ragdoll; Reset reverses
    /// this.
    /// </summary>
    public void DeadAnimation()
    {      
        rigBody.bodyType = RigidbodyType2D.Dynamic;
        rigHead.bodyType = RigidbodyType2D.Dynamic;
        rigLeftArm.bodyType = RigidbodyType2D.Dynamic;
        rigRightArm.bodyType = RigidbodyType2D.Dynamic;
        rigLeftHand.bodyType = RigidbodyType2D.Dynamic;
        rigRightHand.bodyType = RigidbodyType2D.Dynamic;
        rigLeftLeg.bodyType = RigidbodyType2D.Dynamic;
        rigLeftLegBot.bodyType = RigidbodyType2D.Dynamic;
        rigRightLeg.bodyType = RigidbodyType2D.Dynamic;
        rigRightLegBot.bodyType = RigidbodyType2D.Dynamic;
        rig.bodyType = RigidbodyType2D.Dynamic;
    }

    /// <summary>
    /// The base death only drops the ragdoll; CharRun adds scoring and the DEAD state on top.
    /// </summary>
    public virtual void Dead()
    {
        DeadAnimation();
    }

    /// <summary>
    /// Snapshots each part's local pose; call it while the rig stands at rest, because Reset writes
    /// these values back.
    /// </summary>
    public void GetOrgData()
    {
        mRotHead = head.transform.localRotation;
        mPosHead = head.transform.localPosition;

        mRotBody = body.transform.localRotation;
        mPosBody = body.transform.localPosition;

        mRotLeftArm = leftArm.transform.localRotation;
        mPosLeftArm = leftArm.transform.localPosition;

        mRotLeftHand = leftHand.transform.localRotation;
        mPosLeftHand = leftHand.transform.localPosition;

        mRotRightHand = rightHand.transform.localRotation;
        mPosRightHand = rightHand.transform.localPosition;

        mPosRightArm = rightArm.transform.localPosition;
        mRotRightArm = rightArm.transform.localRotation;

        mPosRightLeg = rightLeg.transform.localPosition;
        mRotRightLeg = rightLeg.transform.localRotation;

        mRotRightBotLeg = rightLegBot.transform.localRotation;
        mPosRightLegBot = rightLegBot.transform.localPosition;

        mRotLeftLeg = leftLeg.transform.localRotation;
        mPosLeftLeg = leftLeg.transform.localPosition;

        mRotLeftBotLeg = leftLegBot.transform.localRotation;
        mPosLeftLegBot = leftLegBot.transform.localPosition;
    }

    /// <summary>
    /// ArrowControl.GetType returns the arrow's TYPE_ARROW here, not the runtime type. Effects only
    /// apply when state is not DEAD.
    /// </summary>
    protected void CheckTypeArrow(ArrowControl arrow)
    {
        switch (arrow.GetType())
        {
            case TYPE_ARROW.Default:              
                break;
            case TYPE_ARROW.Explosion:
                if (state != CHAR_STATE.DEAD)
                {
                    Explosion();                       
                }                
                break;
            case TYPE_ARROW.Fire:
                if (state != CHAR_STATE.DEAD)
                {
                    Fire();
                }                
                break;
            case TYPE_ARROW.Freeze:
                // A Freeze arrow on a frozen character explodes it from the second counted hit,
                // e.g. two body hits with Freeze arrows: the first freezes at mNumBeHit 1, the
                // second arrives at 2 while FREEZE.
                if (mNumBeHit > 1 && state == CHAR_STATE.FREEZE)
                {
                    Explosion();
                }
                if (state != CHAR_STATE.DEAD)
                {
                    Freeze();                   
                }
                
                break;
            case TYPE_ARROW.Posion:
                if (state != CHAR_STATE.DEAD)
                {                    
                    Poison();
                }                
                break;
        }

        // Two-player health bar shows 2 - mNumBeHit: 1 after the first hit, 0 after the second,
        // and always 0 while DEAD.
        if (TwoPlayerManager.Instance != null)
        {
            if (state == CHAR_STATE.DEAD)
            {
                UIManagerTwoPlayer.Instance.inGamePanel.SetHealth(0, playerNum);
            }
            else
            {
                UIManagerTwoPlayer.Instance.inGamePanel.SetHealth(2 - mNumBeHit, playerNum);
            }
        }
    }
 
    /// <summary>
    /// Kills the character, then sets each part's velocity to GameConfig.forceExplosion or its
    /// negative so the parts fly apart; with (15, 15) the body gets (15, 15) and the head (-15,
    /// -15). A frozen character explodes without showing effectExplosion.
    /// </summary>
    public void Explosion()
    {      
        if (state == CHAR_STATE.FREEZE)
        {
            effectExplosion.SetActive(false);
        }
        else
        {     
            effectExplosion.SetActive(true);
        }        
        Dead();
        rigBody.velocity = GameConfig.forceExplosion;
        rigHead.velocity = -1 * GameConfig.forceExplosion;
        rigLeftHand.velocity = GameConfig.forceExplosion;
        rigRightHand.velocity = -1 * GameConfig.forceExplosion;
        rigLeftLeg.velocity = -1 * GameConfig.forceExplosion;
        rigRightLeg.velocity = GameConfig.forceExplosion;
        rigRightLegBot.velocity = GameConfig.forceExplosion;
        rigLeftLegBot.velocity = GameConfig.forceExplosion;
        rig.velocity = GameConfig.forceExplosion;      
    }  

    /// <summary>
    /// Enters FIRE with a GameConfig.timeEffect countdown; the subclass kills the character when it
    /// passes zero.
    /// </summary>
    private void Fire()
    {        
        mAttackEffect = true;
        state = CHAR_STATE.FIRE;
        mTimeEffect = GameConfig.timeEffect;
    }

    /// <summary>
    /// Same as Fire but enters POSION.
    /// </summary>
    private void Poison()
    {
        mAttackEffect = true;
        state = CHAR_STATE.POSION;
        mTimeEffect = GameConfig.timeEffect;
    }

    /// <summary>
    /// Sets the freeze countdown and state, then swaps each part to its frozen sprite; a
    /// NullReferenceException, such as a part without a SpriteRenderer, is logged and stops the
    /// remaining swaps.
    /// </summary>
    protected void Freeze()
    {
        mTimeEffect = GameConfig.timeFreeze;
        state = CHAR_STATE.FREEZE;
        try
        {
            head.GetComponent<SpriteRenderer>().sprite = arraySpriteChar[0];
            leftArm.GetComponent<SpriteRenderer>().sprite = arraySpriteChar[1];
            leftHand.GetComponent<SpriteRenderer>().sprite = arraySpriteChar[2];
            rightArm.GetComponent<SpriteRenderer>().sprite = arraySpriteChar[3];
            rightHand.GetComponent<SpriteRenderer>().sprite = arraySpriteChar[4];
            body.GetComponent<SpriteRenderer>().sprite = arraySpriteChar[5];
            leftLeg.GetComponent<SpriteRenderer>().sprite = arraySpriteChar[6];
            leftLegBot.GetComponent<SpriteRenderer>().sprite = arraySpriteChar[7];
            rightLeg.GetComponent<SpriteRenderer>().sprite = arraySpriteChar[8];
            rightLegBot.GetComponent<SpriteRenderer>().sprite = arraySpriteChar[9];
            leftFoot.GetComponent<SpriteRenderer>().sprite = arraySpriteChar[10];
            rightFoot.GetComponent<SpriteRenderer>().sprite = arraySpriteChar[10];

        }
        catch (NullReferenceException)
        {
            Debug.Log("Null exception");
        }       
    }
    /// <summary>
    /// Restores the default sprites with the same index layout as Freeze.
    /// </summary>
    protected void SetDefaultSkin()
    {
        try
        {
            head.GetComponent<SpriteRenderer>().sprite = arraySpriteCharDefault[0];
            leftArm.GetComponent<SpriteRenderer>().sprite = arraySpriteCharDefault[1];
            leftHand.GetComponent<SpriteRenderer>().sprite = arraySpriteCharDefault[2];
            rightArm.GetComponent<SpriteRenderer>().sprite = arraySpriteCharDefault[3];
            rightHand.GetComponent<SpriteRenderer>().sprite = arraySpriteCharDefault[4];
            body.GetComponent<SpriteRenderer>().sprite = arraySpriteCharDefault[5];
            leftLeg.GetComponent<SpriteRenderer>().sprite = arraySpriteCharDefault[6];
            leftLegBot.GetComponent<SpriteRenderer>().sprite = arraySpriteCharDefault[7];
            rightLeg.GetComponent<SpriteRenderer>().sprite = arraySpriteCharDefault[8];
            rightLegBot.GetComponent<SpriteRenderer>().sprite = arraySpriteCharDefault[9];
            leftFoot.GetComponent<SpriteRenderer>().sprite = arraySpriteCharDefault[10];
            rightFoot.GetComponent<SpriteRenderer>().sprite = arraySpriteCharDefault[10];

        }
        catch (NullReferenceException)
        {
            Debug.Log("Null exception");
        }
    }

    /// <summary>
    /// Impulse on the root, weaker than the explosion and reversed on both axes. With
    /// forceExplosion (15, 15) it is (-1.5, -4.5).
    /// </summary>
    public void AddForceToFall()
    {
        rig.AddForce(new Vector3(-0.1f * GameConfig.forceExplosion.x,  GameConfig.forceExplosion.y * - 0.3f, 0f), ForceMode2D.Impulse);
    }
    
    /// <summary>
    /// Empty in the base; CharRun overrides it to play an Animator state.
    /// </summary>
    public virtual void PlayAnimation(string nameAnim)
    {

    }
    
    public CHAR_TYPE GetCharType()
    {
        return mCharType;
    }
}
