// A small working replacement for the Lean pool plug-in (namespace Lean). Spawn reuses an inactive clone of the prefab
// or clones it (components copied, as Instantiate does), places it and activates it; Despawn deactivates the clone
// after the delay and keeps it for reuse. Clones belong to the scene they were spawned in.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    public static class LeanPool
    {
        static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            if (!pools.TryGetValue(prefab, out var clones))
                pools[prefab] = clones = new List<GameObject>();
            clones.RemoveAll(c => c.destroyed);
            var clone = clones.Find(c => !c.activeSelf);
            if (clone == null)
            {
                clone = prefab.Clone();
                clone.SetActive(false);
                clones.Add(clone);
            }
            clone.transform.parent = null;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.SetActive(true);
            return clone;
        }

        public static void Despawn(GameObject clone, float delay)
        {
            if (delay <= 0)
                clone.SetActive(false);
            else
                Timer.Start(clone, delay);
        }

        /// <summary>Counts a delay down on the clone itself, so the wait ends with the scene.</summary>
        class Timer : MonoBehaviour
        {
            internal static void Start(GameObject clone, float delay) =>
                clone.AddComponent<Timer>().StartCoroutine(Wait(clone, delay));

            static IEnumerator Wait(GameObject clone, float delay)
            {
                yield return new WaitForSeconds(delay);
                clone.SetActive(false);
            }
        }
    }
}
