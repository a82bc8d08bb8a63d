/*
 * Pooled platform that, after Move, slides left at speed units per second, but only while the game
 * state is PLAYING. Init clears movement so a reused platform starts still; HideLand stops it and
 * despawns it to the shared pool.
 */
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Platform under a character. A tanker's land moves left with it at the same speed.
/// </summary>
public class LandControl : MonoBehaviour
{
    public float speed;
    public GameObject effectAppear;
    bool mIsMove;

    public void Init(Vector3 position, bool isEffect = false)
    {
        transform.position = position;
        mIsMove = false;
        effectAppear.SetActive(isEffect);
        gameObject.SetActive(true);
    }

    public void Move()
    {
        mIsMove = true;
    }

    public void StopMove()
    {
        mIsMove = false;
    }

    public void HideLand()
    {
        mIsMove = false;
        PoolManager.Pools[GameConfig.TextPool].Despawn(transform);
    }

    void Update()
    {
        if (mIsMove && GameManager.Instance.gameState == GAME_STATE.PLAYING)
        {
            // Scaled by deltaTime, so speed 2 at 60 fps moves about 0.033 units per frame.
            transform.Translate(Vector3.left * Time.deltaTime * speed);
        }
    }
}
