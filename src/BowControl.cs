/*
 * Drives one character's bow: it draws the string, spawns arrows from the "Pool" spawn pool and
 * fires them, either from mouse drags or from a timed AI routine for enemies. Init must run first,
 * because it sets up the string's three line vertices and the character type that Update uses to
 * choose between the two paths. For non-enemies, a press stores an anchor, a drag past 0.2 units
 * to its left spawns and aims an arrow, and release fires it; the tutorial methods run the same
 * steps with given positions. Enemies spawn an arrow, ease the draw toward a random or ballistic
 * aim, then shoot after timeAIShot seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
public class BowControl : MonoBehaviour
{
    public Character character;
    public Rigidbody2D rig;
    public LineRenderer bowStringLinerenderer;
    public GameObject gameManager;
    /// <summary>
    /// Arrow's local x at rest, read from GameConfig in Init; the player's arrow sits at this minus
    /// the draw length, the enemy's at its negation plus the eased length.
    /// </summary>
    float arrowStartX;
    /// <summary>
    /// Draw length shared by aiming and shooting: for the player it is drag distance over 5 clamped
    /// to 0..0.5, for the AI it always ends at 0.5, and it scales the launch impulse.
    /// </summary>
    float length;
    bool stringReleaseSoundPlayed;
    bool arrowSwooshSoundPlayed;

    public float timeAIShot;

    List<Vector3> bowStringPosition;

    /// <summary>
    /// Middle string vertex at rest, in the line renderer's local space; Init, shooting and death
    /// put stringPullout back to it.
    /// </summary>
    Vector3 stringRestPosition = new Vector3(-0.44f, -0.06f, 0);
    float mAngleZAI;
    float mAngleAIStep;
    float mLengthAIStep;
    /// <summary>
    /// Set once the arrow leaves the bow or the bow is released; while true the launch methods stop
    /// moving bow, hands and arrow. CreateArrow clears it.
    /// </summary>
    bool arrowShot;
    bool arrowPrepared;
    /// <summary>
    /// True from arrow creation until release; for the AI it stays true until SetDelayShoot runs
    /// one second after the shot, so no new arrow spawns in between.
    /// </summary>
    bool mHaveArrow;
    bool mShootTarget;
    Vector3 stringPullout;

    public GameObject arrow;

    float mPosX;
    float mPosY;
    float mAngleZ;
    float mAngleZLeftHand;
    float mAngleZHead;

    Vector3 mPositionTouch;
    Quaternion mRotationArrow;
    Vector3 mArrowPosition;
    /// <summary>
    /// Press position saved on touch begin; drags are measured from it, not from the previous
    /// frame.
    /// </summary>
    Vector3 mLastPosition;
    Vector3 mCurrentPosition;
    Vector3 mAIAngle;

    CHAR_TYPE mCharType;

    /// <summary>
    /// Seconds counter shared by the tutorial hint timer and the AI shot delay; ReleaseBow and a
    /// tutorial press reset it.
    /// </summary>
    float mTime;
    /// <summary>
    /// Aimed-shot chance: a roll of 0..99 wins when at most this value, so 0 still gives 1 in 100
    /// and 10 gives 11 in 100.
    /// </summary>
    float mPercentTarget;


    TYPE_ARROW mTypeArrow;
    /// <summary>
    /// Remaining arrows of mTypeArrow, loaded from and written back to PlayerPrefs under the type's
    /// name.
    /// </summary>
    int mNumArrow;
    /// <summary>
    /// Untargeted AI shots since the last raise; every second one raises mPercentTarget by 10.
    /// </summary>
    int mNumberShot;
    /// <summary>
    /// Must run before Update: the bow stays kinematic while held, the string gets its top, rest
    /// and bottom vertices, and a player's bow sprite is picked by the index stored in PlayerPrefs.
    /// </summary>
    public void Init(CHAR_TYPE charType)
    {
        mPercentTarget = 0;
        rig.bodyType = RigidbodyType2D.Kinematic;
        gameManager = GameManager.Instance.gameObject;
        
        mCharType = charType;
        mTypeArrow = TYPE_ARROW.Default;
        // Init bow string linerenderer
        bowStringLinerenderer.SetVertexCount(3);
        bowStringLinerenderer.SetWidth(0.02f, 0.02f);
        bowStringLinerenderer.useWorldSpace = false;
        bowStringLinerenderer.sortingOrder = 10;

        // Init its character to string linerenderer
        bowStringPosition = new List<Vector3>();
        bowStringPosition.Add(new Vector3(-0.44f, 0.6f, 0));
        bowStringPosition.Add(stringRestPosition);
        bowStringPosition.Add(new Vector3(-0.43f, -0.65f, 0));

        bowStringLinerenderer.SetPosition(0, bowStringPosition[0]);
        bowStringLinerenderer.SetPosition(1, bowStringPosition[1]);
        bowStringLinerenderer.SetPosition(2, bowStringPosition[2]);

        arrowStartX = GameConfig.arrowStartX;
        stringPullout = stringRestPosition;

        mAngleZAI = Random.Range(-60, 60);
        mAIAngle = transform.eulerAngles;

        if (charType == CHAR_TYPE.PLAYER)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.arrSpriteBow[PlayerPrefs.GetInt(GameConfig.TextBowUse)];
        }
        gameObject.SetActive(true);
    }
    void Update()
    {
        // A bow dropped by ReleaseBow falls and is switched off once below the screen's lower
        // bound, though the rest of this frame still runs.
        if(transform.position.y < -GameManager.screenSize.y)
        {
            gameObject.SetActive(false);
        }

        // Nothing is aimed or drawn while the character is frozen or dead, or outside the playing,
        // idle and tutorial states.
        if (character.state == CHAR_STATE.FREEZE || character.state == CHAR_STATE.DEAD 
            || (GameManager.Instance.gameState != GAME_STATE.PLAYING && GameManager.Instance.gameState != GAME_STATE.IDLE && GameManager.Instance.gameState != GAME_STATE.TUTORIAL))
        {
            return;
        }
        // In the tutorial, with no arrow drawn, the hint restarts after every 3 seconds without a
        // press; a press resets the timer.
        if (GameManager.Instance.gameState == GAME_STATE.TUTORIAL && !mHaveArrow)
        {
            mTime += Time.deltaTime;
            if(mTime > 3)
            {
                GameManager.Instance.tutorial.Init();
                mTime = 0;
            }
        }
        // Non-enemies follow the mouse and redraw the string every frame to show the current
        // pullout; enemies run the timed AI.
        if (mCharType != CHAR_TYPE.ENEMY)
        {
            TouchBegin();
            TouchMove();
            TouchUp();
            DrawBowString();
        }
        else
        {
            AIShoot();
        }


    }
    /// <summary>
    /// Function create arrow in bow.
    /// </summary>
    public void CreateArrow()
    {
        // Clearing these lets the swoosh play once for this new arrow.
        stringReleaseSoundPlayed = false;
        arrowSwooshSoundPlayed = false;
        // The arrow is parented to the bow and kept kinematic so it moves with the draw until
        // shot; the enemy's is turned 180 degrees because it faces the other way.
        arrow = PoolManager.Pools["Pool"].Spawn("Arrow").gameObject;
        arrow.transform.parent = transform;
		if(mCharType == CHAR_TYPE.PLAYER)
		{
        	arrow.transform.localEulerAngles = Vector3.zero;
		}
		else
		{
			arrow.transform.localEulerAngles = new Vector3(0,0,180);
		}
 
        arrow.transform.localPosition = Vector3.zero;
        arrow.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        // With a positive count one arrow is used up and the count shown on the selected special
        // button (1, else 2) drops; at zero the player reverts to the default type and button 0 is
        // selected.
        if (mCharType == CHAR_TYPE.PLAYER)
        {
            if (mNumArrow > 0)
            {
                mNumArrow--;
                if (UIManager.Instance.panelInGame.arrArrowButton[1].isSelected)
                {
                    UIManager.Instance.panelInGame.arrArrowButton[1].SetCount(mNumArrow);
                }
                else
                {
                    UIManager.Instance.panelInGame.arrArrowButton[2].SetCount(mNumArrow);
                }
            }
            else
            {
                GameManager.Instance.player.SetArrowType(TYPE_ARROW.Default);
                UIManager.Instance.panelInGame.arrArrowButton[0].OnClick();
                UIManager.Instance.panelInGame.arrArrowButton[1].DeSelect();
                UIManager.Instance.panelInGame.arrArrowButton[2].DeSelect();
            }
        }
        arrow.GetComponent<ArrowControl>().Init(gameObject, mCharType, mTypeArrow);
        // The remaining count is saved under the arrow type's name, the key SetArrowType reads
        // back.
        PlayerPrefs.SetInt(mTypeArrow.ToString(), mNumArrow);
        arrowShot = false;
        arrowPrepared = false;
        arrow.SetActive(true);
    }

    /// <summary>
    /// Function shoot arrow.
    /// </summary>
    public void ShootArrow(bool isAuto )
    {
        Vector3 angles = transform.rotation.eulerAngles;
        // The impulse is 40 times the draw length, so the clamp keeps it between 4 and 20; a 0.5
        // draw gives 20 along the bow's facing.
        length = Mathf.Clamp(length, 0.1f, 0.5f);
        Vector3 force = Quaternion.Euler(angles) * new Vector3(40f * length, 0, 0);
        if (arrow != null)
        {
            arrowShot = true;
            // Reparenting to the pool stops the arrow following the bow; making it dynamic lets
            // the impulse and gravity move it.
            arrow.transform.parent = PoolManager.Pools["Pool"].transform;
            arrow.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            arrow.GetComponent<Rigidbody2D>().AddForce(force, ForceMode2D.Impulse);
            arrow.GetComponent<ArrowControl>().isReleaseBow = true;
            arrow.GetComponent<ArrowControl>().trail.enabled = true;
            arrowPrepared = false;
            stringPullout = stringRestPosition;


        }
    }
    public void LaunchArrow(Vector3 position)
    {
        mPositionTouch = position;
        // Bow, left hand and head take the angle from the previous call, clamped to 60, 80 and 20
        // degrees either way; the angle computed below applies on the next call.
        if (!arrowShot)
        {
            mAngleZLeftHand = mAngleZ * 1.4f;
            mAngleZHead = mAngleZ * 0.5f;
            mAngleZHead = Mathf.Clamp(mAngleZ, -20, 20);
            mAngleZ = Mathf.Clamp(mAngleZ, -60, 60);
            mAngleZLeftHand = Mathf.Clamp(mAngleZLeftHand, -80, 80);
            transform.eulerAngles = new Vector3(0, 0, mAngleZ);
            character.RotationLeftHand(new Vector3(0, 0, mAngleZLeftHand));
            character.RotationHead(new Vector3(0, 0, mAngleZHead));

            mPosX = mPositionTouch.x;
            mPosY = mPositionTouch.y;

            // The drag vector is reversed so pulling back aims forward. Example: anchor (0,0) and
            // touch (-2,-1) give (2,1), about 26.6 degrees and magnitude 2.24, so length is 0.447.
            Vector2 force = new Vector2(mLastPosition.x - mPosX, mLastPosition.y - mPosY);
            // A zero vector has no direction, so the previous angle is kept.
            if (force.x != 0 || force.y != 0)
            {
                mAngleZ = Mathf.Atan2(force.y, force.x) * Mathf.Rad2Deg;
            }
            length = force.magnitude / 5;
            length = Mathf.Clamp(length, 0, 0.5f);
            // The string's middle moves left by the draw length, to x -0.887 for length 0.447, and
            // the arrow slides back by the same amount.
            stringPullout = new Vector3(-(0.44f + (length)), -0.06f, 0);
            mArrowPosition = arrow.transform.localPosition;
            mArrowPosition.x = arrowStartX - length;
            arrow.transform.localPosition = mArrowPosition;
            // The right hand is turned to the arrow's rotation and aimed at a point one unit
            // behind it along its world direction.
            character.RotationRightHand(arrow.transform.rotation, arrow.transform.position - new Vector3(Mathf.Cos(arrow.transform.eulerAngles.z * Mathf.Deg2Rad), Mathf.Sin(arrow.transform.eulerAngles.z * Mathf.Deg2Rad)));
        }
        // CreateArrow clears this, so a release fires only after at least one launch call on the
        // new arrow.
        arrowPrepared = true;
    }
    /// <summary>
    /// Function draw string
    /// </summary>
    public void DrawBowString()
    {
        bowStringLinerenderer.SetPosition(0, bowStringPosition[0]);
        // Only the middle vertex moves; the ends stay at the bow tips set in Init.
        bowStringLinerenderer.SetPosition(1, stringPullout);
        bowStringLinerenderer.SetPosition(2, bowStringPosition[2]);
    }

    /// <summary>
    /// Treats the touch move.
    /// </summary>
    void TouchMove()
    {
        if(Input.GetMouseButton(0))
        {
            mPositionTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Only a drag more than 0.2 units from the press and to its left counts; the first
            // such frame spawns the arrow, later frames re-aim it.
            if (Vector3.Distance(mLastPosition, mPositionTouch) > 0.2f && mLastPosition.x > mPositionTouch.x)
            {
                if (!mHaveArrow)
                {
                    mHaveArrow = true;
                    CreateArrow();
                }
                if (mHaveArrow)
                {
                    LaunchArrow(mPositionTouch);
                }
            }
        }
    }
    /// <summary>
    /// Handle touch began.
    /// </summary>
    void TouchBegin()
    {
        if(Input.GetMouseButtonDown(0))
        {
            if(GameManager.Instance.gameState == GAME_STATE.TUTORIAL)
            {
                GameManager.Instance.tutorial.DeActive();
                mTime = 0;
            }
            mPositionTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The press point becomes the fixed anchor the drag is measured from.
            mLastPosition = mPositionTouch;
            DrawBowString();
            GameManager.Instance.tutorial.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Hanle touch up.
    /// </summary>
    void TouchUp()
    {
        // A release with no aimed arrow does nothing.
        if (Input.GetMouseButtonUp(0) && arrowPrepared)
        {
            if (!stringReleaseSoundPlayed)
            {
                stringReleaseSoundPlayed = true;
            }
            if (!arrowSwooshSoundPlayed)
            {
                SoundManager.Instance.PlaySfx(SoundType.arrowSwoosh);
                arrowSwooshSoundPlayed = true;
            }
            ShootArrow(false);
            // Clearing mHaveArrow lets the next drag spawn a fresh arrow.
            mHaveArrow = false;
        }
    }
    /// <summary>
    /// Function Shoot for AI fake
    /// </summary>
    void AIShoot()
    {
        // With no arrow, one is spawned and aimed at once; otherwise the draw eases each frame and
        // fires when mTime passes timeAIShot.
        if (!mHaveArrow)
        {
            TouchDownAI();
        }
        else
        {
            TouchMoveAI();
            mTime += Time.deltaTime;
            if (mTime > timeAIShot)
            {
                mTime = 0;
                TouchUpAI();
            }
        }
    }
    void TouchDownAI()
    {
        mShootTarget = false;
        CreateArrow();
        DrawBowString();
        mHaveArrow = true;

        // AI Shoot
        mAngleZAI = Random.Range(-70, 20);

        // Integer Random.Range gives 10 to 29, so 1.0 to 2.9 before the clamp, and the length
        // always ends at 0.5.
        length = Random.Range(10, 30) * 0.1f;
        length = Mathf.Clamp(length, 0, 0.5f);


        mHaveArrow = true;
        // The roll is 0 to 99 and wins when at most mPercentTarget; a win aims along the ballistic
        // path to the player.
        if (Random.Range(0, 100) <= mPercentTarget)
        {
            mShootTarget = true;
            Vector2 velocity = GetParableInitialVelocity(transform.position, GameManager.Instance.player.transform.position);
            // The enemy's arrow points 180 degrees from its bow, so the bow takes the reversed
            // velocity's angle.
            mAngleZAI = Mathf.Atan2(-velocity.y, -velocity.x) * Mathf.Rad2Deg;
        }
        else
        {
            mShootTarget = false;
        }
    }
    void TouchMoveAI()
    {
        LaunchArrowAI();
    }
    void TouchUpAI()
    {

        if (mShootTarget)
        {
            ShootAI(true);
        }
        else
        {
            ShootAI(false);
        }
        mShootTarget = false;
    }

    void LaunchArrowAI()
    {
        if (!arrowShot)
        {
            // Each frame moves 10 percent of the way to the targets, so from 0 the length goes
            // 0.05, 0.095, 0.1355 toward 0.5; the angle keeps its last value between shots.
            mLengthAIStep = Mathf.Lerp(mLengthAIStep, length, 0.1f);
            mAngleAIStep = Mathf.Lerp(mAngleAIStep, mAngleZAI, 0.1f);

            float angleHandZ = mAngleAIStep * 1.4f;
            float angleHeadZ = mAngleAIStep * 0.5f;
            angleHeadZ = Mathf.Clamp(mAngleAIStep, -20, 20);
            // Storing the clamp back keeps the eased angle within 60 degrees either way, even for
            // a -70 target.
            mAngleAIStep = Mathf.Clamp(mAngleAIStep, -60, 60);
            angleHandZ = Mathf.Clamp(angleHandZ, -80, 80);

            transform.eulerAngles = new Vector3(0, 0, mAngleAIStep);
            character.RotationLeftHand(new Vector3(0, 0, angleHandZ));
            character.RotationHead(new Vector3(0, 0, angleHeadZ));

            // limit string
            stringPullout = new Vector3(-(0.44f - mLengthAIStep), -0.06f, 0);

            mArrowPosition = arrow.transform.localPosition;
            mArrowPosition.x = -arrowStartX + mLengthAIStep;
            arrow.transform.localPosition = mArrowPosition;
            character.RotationRightHand(arrow.transform.rotation, arrow.transform.position - new Vector3(Mathf.Cos(arrow.transform.eulerAngles.z * Mathf.Deg2Rad), Mathf.Sin(arrow.transform.eulerAngles.z * Mathf.Deg2Rad)));
            DrawBowString();
        }
        arrowPrepared = true;
    }
    void ShootAI( bool isShootTarget)
    {
        if(isShootTarget)
        {
            // The aimed shot sets the ballistic velocity directly instead of adding an impulse;
            // with length not over 0.4 the arrow would get no velocity.
            Vector2 velocity = GetParableInitialVelocity(transform.position, GameManager.Instance.player.transform.position);
            arrowShot = true;
            arrow.transform.parent = PoolManager.Pools["Pool"].transform;
            arrow.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            arrow.GetComponent<ArrowControl>().isReleaseBow = true;
            // Active trail  
            arrow.GetComponent<ArrowControl>().trail.enabled = true;
            if (length > 0.4f)
            {
                // Shoot arrvw
                arrow.GetComponent<Rigidbody2D>().velocity = velocity;
            }
            arrowPrepared = false;
            stringPullout = stringRestPosition;
            DrawBowString();
            // Invoke finds SetDelayShoot by name, so renaming it breaks the reload; a second later
            // the AI may spawn its next arrow.
            Invoke("SetDelayShoot", 1);
        }
        else
        {
            // The += updates the field before SetPercentTarget stores the same value and keeps the
            // current delay.
            mNumberShot++;
            if(mNumberShot >= 2)
            {
                SetPercentTarget((mPercentTarget += 10), timeAIShot);
                mNumberShot = 0;
            }
            Vector3 angles = arrow.transform.rotation.eulerAngles;
            // An untargeted shot is an impulse of 10 times the length along the arrow's own
            // rotation, 5 at the usual length of 0.5.
            Vector3 force = Quaternion.Euler(angles) * new Vector3(10f * length, 0, 0);
            arrowShot = true;
            arrow.transform.parent = PoolManager.Pools["Pool"].transform;
            arrow.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            arrow.GetComponent<ArrowControl>().isReleaseBow = true;
            if (length > 0.4f)
            {
                arrow.GetComponent<Rigidbody2D>().AddForce(force, ForceMode2D.Impulse);
            }
            arrowPrepared = false;
            stringPullout = stringRestPosition;
            DrawBowString();
            Invoke("SetDelayShoot", 1);
        }
    }

    private void SetDelayShoot()
    {
        // Lets AIShoot spawn the next arrow and restarts the eased draw length from zero.
        mHaveArrow = false;
        mLengthAIStep = 0;
    }

    /// <summary>
    /// Returns a launch velocity from origin to target under Physics2D gravity, choosing one of
    /// three arcs by the height difference; offsetY shifts only the height used, not the choice of
    /// arc.
    /// </summary>
    public Vector2 GetParableInitialVelocity(Vector3 origin, Vector3 target, float offsetY = 0)
    {
        float gravity = Physics2D.gravity.magnitude;
        float deltaY = Mathf.Abs(target.y - origin.y + offsetY);
        float deltaX = Mathf.Abs(target.x - origin.x);
 
        float velocityY = 0;
        float velocityX = 0;
 
        // Floors keep the square roots and divisions away from zero.
        if (deltaY < 0.1f)
            deltaY = 0.1f;
 
        if (gravity < 0.1f)
            gravity = 0.1f;
 
        // Target more than 1 above: launch just fast enough to peak at the target's height,
        // covering deltaX by then. With g 9.81, deltaY 2 and deltaX 10: vy 6.26, time 0.64, vx
        // 15.66.
        if ((target.y - origin.y)> 1)
        {
            velocityY = Mathf.Sqrt(2 * gravity * deltaY);
            float gravityDuration = (velocityY / gravity);
            velocityX = deltaX / gravityDuration;
        }
        else if ((target.y - origin.y) < -1)
        {
            // Target more than 1 below: launch level and cover deltaX while falling; with g 9.81
            // and deltaY 4.905 the fall takes 1 second, so vx equals deltaX.
            velocityY = 0;
            float gravityDuration = Mathf.Sqrt((2 * deltaY) / gravity);
            velocityX = deltaX / gravityDuration;
        }
        else
        {
            // Near the same level: a peak of deltaX/4 and the full up-and-down time make vx equal
            // vy, a 45-degree launch; deltaX 8 with g 9.81 gives about 6.26 each.
            deltaY = deltaX/4;
            velocityY = Mathf.Sqrt(2 * gravity * deltaY);
            float gravityDuration = (2 * velocityY / gravity);
            velocityX = deltaX / gravityDuration;
        }
 
        // A target straight below gives zero here; on the level branch deltaX 0 makes vx 0/0,
        // which fails the NaN checks and also returns zero.
        if(velocityY == 0 && velocityX == 0)
        {
            return new Vector2(0, 0);
        }
 
        // Horizontal speed is signed toward the target.
        if (target.x - origin.x > 0)
        {
            if(!float.IsNaN(velocityY) && !float.IsNaN(velocityX))
            {
                return new Vector2(velocityX, velocityY);
            }
        }
        else
        {
            if(!float.IsNaN(velocityY) && !float.IsNaN(velocityX))
            {
                return new Vector2(-velocityX, velocityY);
            }
        }
 
        return new Vector2(0, 0);
    }
    
    /// <summary>
    /// Function release bow when character die
    /// </summary>
    public void ReleaseBow()
    {
        // On death the string relaxes, and the bow leaves its parent and turns dynamic so it falls
        // until Update switches it off.
        mTime = 0;
        stringPullout = stringRestPosition;
        DrawBowString();
        rig.bodyType = RigidbodyType2D.Dynamic;
        transform.SetParent(null);
        // arrowShot stops the launch methods from moving the dropped bow; a held arrow goes to the
        // pool and turns dynamic.
        arrowShot = true;
        if (arrow != null)
        {
            arrow.transform.parent = PoolManager.Pools["Pool"].transform;
            arrow.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }
        arrow = null;
        mHaveArrow = false;
    }

    public void SetArrowType(TYPE_ARROW type)
    {
        // The count is read from PlayerPrefs under the type's enum name, the key CreateArrow
        // writes.
        mTypeArrow = type;
        mNumArrow = PlayerPrefs.GetInt(type.ToString());
    }
    /// <summary>
    /// Use is for tutorial
    /// </summary>
    /// <param name="position"></param>
    public void TouchMoveTutorial(Vector3 position)
    {
        
        // Same drag rule as TouchMove, with the position given by the caller instead of the mouse.
        mPositionTouch = position;
        
        if (Vector3.Distance(mLastPosition, mPositionTouch) > 0.2f && mLastPosition.x > mPositionTouch.x)
        {
            if (!mHaveArrow)
            {
                mHaveArrow = true;
                CreateArrow();
            }
            if (mHaveArrow)
            {
                LaunchArrow(mPositionTouch);
            }
        }
    }
    public void TouchBeginTutorial(Vector3 position)
    {
        // Like TouchBegin, but it only stores the anchor and redraws, leaving the tutorial as it
        // is.
        mPositionTouch = position;
        mLastPosition = mPositionTouch;
        DrawBowString();
    }
    public void TouchUpTutorial(Vector3 position)
    {
        // Same release steps as TouchUp.
        if(arrowPrepared)
        {
            if (!stringReleaseSoundPlayed)
            {
                stringReleaseSoundPlayed = true;
            }
            if (!arrowSwooshSoundPlayed)
            {
                SoundManager.Instance.PlaySfx(SoundType.arrowSwoosh);
                arrowSwooshSoundPlayed = true;
            }
            ShootArrow(false);
            mHaveArrow = false;
        }
    }

    public void SetPercentTarget(float percent, float time)
    {
        // Sets the aimed-shot chance, met by rolls 0..99 at or below it, and the seconds the AI
        // holds the draw before shooting.
        this.mPercentTarget = percent;
        timeAIShot = time;
    }
}
