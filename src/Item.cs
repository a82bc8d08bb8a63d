using UnityEngine;
using PathologicalGames;

/// <summary>
/// Apple, shield or armour held by a character. A released arrow of the other side that hits it:
/// an apple heals the player and goes, armour or a shield stops the arrow.
/// </summary>
public class Item : MonoBehaviour
{
    public ItemType type;
    public SpriteRenderer spriteRender;
    public Rigidbody2D rig;

    CharacterBase mOwner;
    bool mIsRelease;

    public void Init(Vector3 position)
    {
        transform.position = position;
        mIsRelease = false;
        rig.bodyType = RigidbodyType2D.Kinematic;
        gameObject.SetActive(true);
    }

    public void SetOwner(CharacterBase owner)
    {
        mOwner = owner;
    }

    // Falls free once its owner dies.
    public void Release()
    {
        mIsRelease = true;
        transform.SetParent(PoolManager.Pools[GameConfig.TextPool].transform);
        rig.bodyType = RigidbodyType2D.Dynamic;
    }

    public void Reset()
    {
        mIsRelease = false;
        mOwner = null;
        rig.bodyType = RigidbodyType2D.Kinematic;
        PoolManager.Pools[GameConfig.TextPool].Despawn(transform);
    }

    void Update()
    {
        if (mIsRelease && transform.position.y < -GameManager.screenSize.y)
        {
            Reset();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (mIsRelease || other.gameObject.tag != GameConfig.TEXT_TAG_ARROW)
        {
            return;
        }
        ArrowControl arrow = other.gameObject.GetComponent<ArrowControl>();
        if (arrow.isCollision || !arrow.isReleaseBow)
        {
            return;
        }
        if (type == ItemType.Apple)
        {
            if (arrow.GetOwner() == CHAR_TYPE.PLAYER)
            {
                GameManager.Instance.player.AddHealth();
                Reset();
            }
        }
        else if (mOwner != null && arrow.GetOwner() != mOwner.GetCharType())
        {
            arrow.isCollision = true;
            other.transform.SetParent(transform);
            arrow.SetCollider(transform);
        }
    }
}
