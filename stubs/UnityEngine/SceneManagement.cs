// Stand-in for Unity's scene loading (UnityEngine.SceneManagement), written from the game's calls:
// the host registers the build list, each scene with the code that fills it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's AsyncOperation also has allowSceneActivation and a completed event. This one has
    /// neither, so an operation always finishes once its progress reaches 0.9.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal Action complete;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        public string name;
        public int buildIndex = -1;
        public bool loaded;
    }

    public struct Scene
    {
        internal SceneData data;
        internal Scene(SceneData data) => this.data = data;
        public string name => data?.name;
        public int buildIndex => data?.buildIndex ?? -1;
        public bool IsValid() => data != null && data.loaded;
        public override string ToString() => name;
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        internal static readonly List<SceneData> loadedScenes = new List<SceneData>();
        static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static SceneData active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount => loadedScenes.Count;
        public static int sceneCountInBuildSettings => buildList.Count;
        public static Scene GetActiveScene() => new Scene(active);
        public static Scene GetSceneAt(int index) => new Scene(loadedScenes[index]);
        public static Scene GetSceneByName(string name) => new Scene(loadedScenes.FirstOrDefault(s => s.name == name));
        public static Scene GetSceneByBuildIndex(int index) => new Scene(loadedScenes.FirstOrDefault(s => s.buildIndex == index));

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid()) return false;
            active = scene.data;
            return true;
        }

        internal static void Reset()
        {
            buildList.Clear();
            loadedScenes.Clear();
            operations.Clear();
            active = null;
            sceneLoaded = null;
        }

        internal static int IndexOf(string name) => buildList.FindIndex(s => s.name == name);

        // A plain load completes with the frame's scene loads, as Unity's does on the next frame.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(IndexOf(sceneName), mode);

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = Queue(sceneBuildIndex, mode);
            if (op != null) op.progress = 0.9f;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Queue(IndexOf(sceneName), mode);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Queue(sceneBuildIndex, mode);

        /// <summary>
        /// Unity will not unload the last loaded scene and returns null for it. This stub always
        /// queues the unload, so it can empty the scene list and leave no active scene.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var data = scene.data;
            var op = new AsyncOperation { progress = 0.9f, complete = () => Unload(data) };
            operations.Add(op);
            return op;
        }

        static AsyncOperation Queue(int index, LoadSceneMode mode)
        {
            if (index < 0 || index >= buildList.Count)
            {
                Debug.LogError($"Scene {index} couldn't be loaded: it is not in the build list");
                return null;
            }
            var op = new AsyncOperation { complete = () => Build(index, mode) };
            operations.Add(op);
            return op;
        }

        // Each frame an operation climbs toward 0.9; the frame after it gets there it completes.
        internal static void Update()
        {
            foreach (var op in operations.ToArray())
            {
                if (op.progress >= 0.9f)
                {
                    operations.Remove(op);
                    op.complete();
                    op.progress = 1f;
                    op.isDone = true;
                }
                else op.progress = Math.Min(0.9f, op.progress + 0.3f);
            }
        }

        static void Unload(SceneData data)
        {
            if (data == null || !loadedScenes.Remove(data)) return;
            data.loaded = false;
            foreach (var go in Engine.Objects().Where(g => g.Scene == data && g.transform.parent == null)) Engine.DestroyNow(go);
            if (active == data) active = loadedScenes.FirstOrDefault();
        }

        internal static void Build(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var scene in loadedScenes.ToArray()) Unload(scene);
            }
            var data = new SceneData { name = buildList[index].name, buildIndex = index };
            loadedScenes.Add(data);
            if (active == null || mode == LoadSceneMode.Single) active = data;
            var before = Engine.building;
            Engine.building = data;
            try
            {
                buildList[index].build();
            }
            finally
            {
                Engine.building = before;
            }
            // Awake and OnEnable wait until the whole scene is built, as with a scene file.
            data.loaded = true;
            foreach (var go in Engine.Objects().Where(g => g.Scene == data && g.transform.parent == null)) Engine.RefreshTree(go);
            sceneLoaded?.Invoke(new Scene(data), mode);
        }
    }
}
