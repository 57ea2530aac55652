/*
 * Loads the scene named in CurrentScene.sceneId asynchronously, shows progress on a fill image and
 * a percentage text, and shows an ad when loading finishes. The menu and game controllers set
 * sceneId and then open this loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Loading : MonoBehaviour
{
    public Image process;
    public Text text;

    private void Start()
    {
        StartCoroutine(LoadScene());
    }

    private IEnumerator LoadScene()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(CurrentScene.sceneId);
        operation.allowSceneActivation = false;

        while (!operation.isDone)
        {
            // Example: a raw progress of 0.45 gives 0.5, shown as 50%. The fill only grows,
            // because it is set only when it is lower.
            float progress = operation.progress / 0.9f; //На 90 процентов грузится, остальное доталкивается при активации

            if (process.fillAmount < progress)
            {
                process.fillAmount = progress;
                text.text = ((int)(progress * 100)).ToString() + "%";
            }

            if (operation.progress >= 0.9f)
                operation.allowSceneActivation = true;

            yield return null;
        }

        Advertisement.Show();
    }
}

public static class CurrentScene
{
    public static string sceneId = "Menu";
}
