/*
 * Spawns the particle prefab from the pool named poolName at this object's position and rotation
 * every spawnInterval seconds, endlessly, starting at Start.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ReallySimpleParticleSpawner : MonoBehaviour {

	public string poolName;
	public ParticleSystem prefab;
	public float spawnInterval = 1f;

	void Start()
	{
		StartCoroutine( ParticleSpawner() );
	}

	IEnumerator ParticleSpawner()
	{
		while(true)
		{
			PoolManager.Pools[poolName].Spawn(prefab, transform.position, transform.rotation);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
