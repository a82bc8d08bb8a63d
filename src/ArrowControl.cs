using UnityEngine;
using PathologicalGames;

/// <summary>
/// Pooled arrow. Once released it faces its velocity; it sticks where it hits, and goes back to
/// the pool when it leaves the screen.
/// </summary>
public class ArrowControl : MonoBehaviour
{
    public bool isCollision;
    public bool isReleaseBow;
    public TrailRenderer trail;
    public SpriteRenderer spriteRender;
    public Rigidbody2D rig;

    CHAR_TYPE mOwner;
    TYPE_ARROW mType;

    public void Init(GameObject bow, CHAR_TYPE owner, TYPE_ARROW type)
    {
        mOwner = owner;
        mType = type;
        isCollision = false;
        isReleaseBow = false;
        trail.enabled = false;
        spriteRender.sprite = GameManager.Instance.arrSpriteArrow[(int)type];
    }

    // The arrow's TYPE_ARROW, not its runtime type.
    public new TYPE_ARROW GetType()
    {
        return mType;
    }

    public CHAR_TYPE GetOwner()
    {
        return mOwner;
    }

    public void SetCollider(Transform target)
    {
        rig.bodyType = RigidbodyType2D.Kinematic;
        trail.enabled = false;
    }

    public void Reset()
    {
        isCollision = false;
        isReleaseBow = false;
        rig.bodyType = RigidbodyType2D.Kinematic;
        PoolManager.Pools[GameConfig.TextPool].Despawn(transform);
    }

    void Update()
    {
        if (isCollision)
        {
            return;
        }
        Vector2 velocity = rig.velocity;
        if (isReleaseBow && velocity.magnitude > 0.01f)
        {
            transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg);
        }
        Vector3 pos = transform.position;
        if (pos.y < -GameManager.screenSize.y || Mathf.Abs(pos.x) > GameManager.screenSize.x + 1f)
        {
            Reset();
        }
    }
}
