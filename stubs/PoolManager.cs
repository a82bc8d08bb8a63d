// Working replacement for the PathologicalGames Pool Manager asset (not served by any registry):
// pools register by name, spawn copies of their prefabs and keep despawned ones for reuse.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        // Inactive templates, found by name.
        public List<Transform> prefabs;

        readonly Dictionary<Transform, Transform> mPrefabOf = new Dictionary<Transform, Transform>();
        readonly List<Transform> mDespawned = new List<Transform>();

        void Awake()
        {
            PoolManager.Pools[poolName] = this;
        }

        public Transform Spawn(string prefabName)
        {
            return SpawnInstance(prefabs.Find(p => p.name == prefabName), null, Quaternion.identity);
        }

        /// <summary>
        /// A spawned sound or particle effect plays, and goes back to the pool when it ends.
        /// </summary>
        public T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
        {
            T inst = SpawnInstance(prefab.transform, position, rotation).GetComponent<T>();
            AudioSource audio = inst as AudioSource;
            ParticleSystem particles = inst as ParticleSystem;
            if (audio != null)
            {
                audio.Play();
                Despawn(inst.transform, audio.clip != null ? audio.clip.length / audio.pitch : 0);
            }
            if (particles != null)
            {
                particles.Play();
                Despawn(inst.transform, particles.duration);
            }
            return inst;
        }

        Transform SpawnInstance(Transform prefab, Vector3? position, Quaternion rotation)
        {
            Transform inst = mDespawned.Find(t => mPrefabOf[t] == prefab);
            if (inst != null) mDespawned.Remove(inst);
            else
            {
                inst = Instantiate(prefab);
                inst.name = prefab.name + "(Clone)" + mPrefabOf.Count.ToString("000");
                mPrefabOf[inst] = prefab;
            }
            inst.SetParent(transform);
            if (position.HasValue)
            {
                inst.position = position.Value;
                inst.rotation = rotation;
            }
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
            if (mPrefabOf.ContainsKey(instance) && !mDespawned.Contains(instance)) mDespawned.Add(instance);
        }

        public void Despawn(Transform instance, float seconds)
        {
            StartCoroutine(DelayDespawn(instance, seconds));
        }

        IEnumerator DelayDespawn(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Despawn(instance);
        }
    }
}
