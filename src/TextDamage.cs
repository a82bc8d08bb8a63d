using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

/// <summary>
/// Floating reward text; rises for timeShow seconds, then goes back to its pool.
/// </summary>
public class TextDamage : MonoBehaviour
{
    public Text txtDamage;
    public float speed = 1f;
    public float timeShow = 1f;

    float mTime;

    public void Init(Vector3 position, string text)
    {
        transform.position = position;
        txtDamage.text = text;
        mTime = 0;
        gameObject.SetActive(true);
    }

    void Update()
    {
        transform.Translate(Vector3.up * speed * Time.deltaTime);
        mTime += Time.deltaTime;
        if (mTime > timeShow)
        {
            PoolManager.Pools[GameConfig.TextPoolText].Despawn(transform);
        }
    }
}
