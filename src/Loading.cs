using UnityEngine.SceneManagement;

/// <summary>
/// Goes to a scene through the loading scene, which loads nextScene.
/// </summary>
public class Loading
{
    public static string nextScene;

    public static void LoadScene(string scene, string loadingScene)
    {
        nextScene = scene;
        SceneManager.LoadScene(loadingScene);
    }
}
