/*
 * Moves a pooled ball straight at the player by speed units per second, stepping each frame. When
 * the remaining distance fits within one frame's step, it spawns an explosion on the player, kills
 * him unless he is already dead, and despawns itself. Any game state other than PLAYING despawns
 * it at once.
 */
using UnityEngine;
using PathologicalGames;

/// <summary>
/// A mage's magic ball: flies at the player and kills him on reaching him.
/// </summary>
public class MagicBall : MonoBehaviour
{
    public float speed = 4f;

    public void Init(Vector3 position)
    {
        transform.position = position;
        gameObject.SetActive(true);
    }

    void Update()
    {
        SpawnPool pool = PoolManager.Pools[GameConfig.TextPool];
        if (GameManager.Instance.gameState != GAME_STATE.PLAYING)
        {
            pool.Despawn(transform);
            return;
        }
        Character player = GameManager.Instance.player;
        Vector3 direction = player.transform.position - transform.position;
        // At speed 4 and 1/60 s a frame, the step is about 0.067 units.
        if (direction.magnitude > speed * Time.deltaTime)
        {
            transform.position = transform.position + direction.normalized * speed * Time.deltaTime;
            return;
        }
        Transform explosion = pool.Spawn(GameConfig.TextEffExplosion);
        explosion.position = player.transform.position;
        pool.Despawn(explosion, 1f);
        if (player.state != CHAR_STATE.DEAD)
        {
            player.Dead();
        }
        pool.Despawn(transform);
    }
}
