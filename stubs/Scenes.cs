// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement and AsyncOperation). There are no scene
// files: the host names each scene and what builds it. A load swaps the scene at the end of the frame; an
// AsyncOperation finishes on a later frame, or waits at 0.9 while allowSceneActivation is false.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone;
        public float progress;
        public bool allowSceneActivation = true;
        internal string scene;
        internal int frame;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static Scene active;
        static string next;

        /// <summary>The host names a scene and the code that builds it, as the editor's scene file would hold it.</summary>
        public static void AddScene(string sceneName, Action build) => builders[sceneName] = build;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => next = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { scene = sceneName, frame = Engine.frame };
            loading.Add(operation);
            return operation;
        }

        internal static void EndOfFrame()
        {
            foreach (var operation in loading.Where(o => o.frame < Engine.frame).ToList())
            {
                operation.progress = operation.allowSceneActivation ? 1 : 0.9f;
                if (!operation.allowSceneActivation) continue;
                operation.isDone = true;
                loading.Remove(operation);
                next = operation.scene;
            }
            if (next == null) return;
            var sceneName = next;
            next = null;
            foreach (var o in Engine.objects)
            {
                o.destroyed = true;
                foreach (var b in o.components.OfType<MonoBehaviour>()) b.StopAllCoroutines();
            }
            Engine.objects.Clear();
            loading.Clear();
            Engine.building = true;
            builders[sceneName]();
            Engine.building = false;
            active = new Scene { name = sceneName };
            foreach (var o in Engine.objects.Where(o => o.transform.parent == null && o.activeInHierarchy).ToList())
                o.Activated(true);
        }
    }
}
