// Stand-in for the Unity engine's scene manager: the scenes are built by the start.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement;

public record struct Scene(string name, int buildIndex);

public static class SceneManager
{
    // The build settings: each scene's name and what builds it, handed over by the start.
    public static (string name, Action build)[] scenes;
    static Scene active;

    public static Scene GetActiveScene() => active;

    // Drops every object not kept by DontDestroyOnLoad, then builds the scene at once.
    public static void LoadScene(int sceneBuildIndex)
    {
        Engine.objects.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
        active = new Scene(scenes[sceneBuildIndex].name, sceneBuildIndex);
        scenes[sceneBuildIndex].build();
    }
}
