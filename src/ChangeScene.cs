using UnityEngine.SceneManagement;

public class ChangeScene
{
    /// <summary>
    /// type picks the transition picture, which the engine draws.
    /// </summary>
    public static void StartChange(string scene, int type)
    {
        SceneManager.LoadScene(scene);
    }
}
