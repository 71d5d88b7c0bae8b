// Stand-in for the Unity engine: scenes, loaded at the end of the frame.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex { get; internal set; }
}

public static class SceneManager
{
    public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };

    public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
}
