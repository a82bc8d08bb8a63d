/*
 * Spawns the audio source prefab from the SpawnPool on this object at its position and rotation
 * every spawnInterval seconds, endlessly, giving each instance a random pitch from 0.7 to 1.4.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ReallySimpleAudioSpawner : MonoBehaviour {

	public AudioSource prefab;
	public float spawnInterval = 2f;
	SpawnPool pool;

	void Start()
	{
		// This approach requires the object be in SpawnPool already.
		pool = GetComponent<SpawnPool>();

		StartCoroutine( Spawner() );
	}

	IEnumerator Spawner()
	{
		while(true)
		{
			AudioSource inst = pool.Spawn(prefab, transform.position, transform.rotation);
			inst.pitch = Random.Range(0.7f, 1.4f);
			yield return new WaitForSeconds(spawnInterval);
		}
		
	}
}
