/*
 * On Start, asynchronously loads the build index in the static SceneToLoad, which GameManager sets
 * before loading scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    public static int SceneToLoad = 0;
    private static bool LoadPreviousScene = false;

    void Start()
    {
        StartSceneLoading();
    }

    public static void ChangeSceneToLoad(int newScene)
    {
        SceneToLoad = newScene;
        return;
    }

    void StartSceneLoading()
    {
        SceneManager.LoadSceneAsync(SceneToLoad);
    }
}
