/*
 * Plays a drag-and-release hint on the player's bow. Init restarts a coroutine that slides the
 * hand from the bow along dragOffset over timeDrag seconds, feeding each position to the bow's
 * tutorial touch methods, then releases at the end point. DeActive stops the hint and hides it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Tutorial hint: a hand drags from the player's bow and shoots, played on the bow itself.
/// </summary>
public class Tutorial : MonoBehaviour
{
    public GameObject hand;
    public Vector3 dragOffset = new Vector3(-1.5f, -1f, 0);
    public float timeDrag = 1f;

    public void Init()
    {
        // Stopping first keeps a repeated Init from running two hints that drive the same bow at
        // once.
        StopAllCoroutines();
        gameObject.SetActive(true);
        StartCoroutine(PlayHint());
    }

    IEnumerator PlayHint()
    {
        BowControl bow = GameManager.Instance.player.bowControl;
        Vector3 start = bow.transform.position;
        Vector3 end = start + dragOffset;
        hand.transform.position = start;
        bow.TouchBeginTutorial(start);
        for (float time = 0; time < timeDrag; time += Time.deltaTime)
        {
            hand.transform.position = Vector3.Lerp(start, end, time / timeDrag);
            bow.TouchMoveTutorial(hand.transform.position);
            yield return null;
        }
        bow.TouchUpTutorial(end);
    }

    public void DeActive()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }
}
