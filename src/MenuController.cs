/*
 * Runs the main menu: a volume slider saved in PlayerPrefs, an options panel toggle, a
 * level-choice panel, and buttons that pick a level and open the loading scene. Each public
 * handler shows an ad first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MenuController : MonoBehaviour
{
    private GameObject changeGamePanel;
    private GameObject option;
    private Slider volume;
    private Button forest;

    // Use this for initialization
    void Start()
    {
        // Objects are found by name before they are deactivated, because GameObject.Find does not
        // return inactive objects.
        volume = GameObject.Find("Slider").GetComponent<Slider>();
        volume.onValueChanged.AddListener(delegate { Volume(); });
        option = GameObject.Find("Option");
        option.SetActive(false);
        volume.value = PlayerPrefs.GetFloat("Volume");
        forest = GameObject.Find("Forest").GetComponent<Button>();
        changeGamePanel = GameObject.Find("Play");
        changeGamePanel.SetActive(false);
    }

    public void Play()
    {
        Advertisement.Show();
        changeGamePanel.SetActive(true);
        option.SetActive(false);
    }

    public void Exit()
    {
        Advertisement.Show();
        Application.Quit();
    }

    public void Forest()
    {
        Advertisement.Show();
        // Forest maps to Scene2 and Castle to Scene1. Loading reads this static value.
        CurrentScene.sceneId = "Scene2";
        SceneManager.LoadScene("Load");
    }

    public void Castle()
    {
        Advertisement.Show();
        CurrentScene.sceneId = "Scene1";
        SceneManager.LoadScene("Load");
    }

    private void Volume()
    {
        PlayerPrefs.SetFloat("Volume", volume.value);
        AudioListener.volume = PlayerPrefs.GetFloat("Volume");
    }

    public void Option()
    {
        Advertisement.Show();
        option.SetActive(!option.activeInHierarchy);
    }
}
