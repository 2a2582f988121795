// Stand-in for UnityEngine.SceneManagement: scenes by build index. Loading unloads every root object
// not kept by DontDestroyOnLoad, then the host's loader (registered in `loader`) builds the new scene.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static int active;

        public static int sceneCountInBuildSettings = 1;
        public static Action<int> loader;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= sceneCountInBuildSettings)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
                return;
            }
            Engine.Unload();
            active = sceneBuildIndex;
            loader?.Invoke(sceneBuildIndex);
        }
    }
}
