// Stand-in for Unity's scene loading: a scene is what the host registered under its name
// (Engine.RegisterScene); a name with none loads an empty scene.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>Single destroys every object not kept by DontDestroyOnLoad first; Additive builds over the loaded scenes.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            Engine.LoadScene(sceneName, mode == LoadSceneMode.Additive);

        public static void UnloadSceneAsync(string sceneName) => Engine.UnloadScene(sceneName);
    }
}
