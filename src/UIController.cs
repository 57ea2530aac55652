/*
 * Runs the in-game HUD: elapsed time, a counter of items left, a health bar, pause and end panels,
 * and timed ads. Count lowers the counter from 10, and when it reaches zero Update shows an ad and
 * calls EndGame once. EndGame stores a per-level best time if the player is alive. Level-change
 * handlers set CurrentScene.sceneId and open the loading scene, while Restart reloads the active
 * scene directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using UnityEngine.Advertisements;

public class UIController : MonoBehaviour
{
    public Image health;

    private int count = 10; //Количество памятников
    /// <summary>
    /// Accumulates scaled deltaTime, so it stops while the game is paused at timeScale 0.
    /// </summary>
    private float time;
    public Text record;
    public Text result;
    public GameObject endPanel;
    public GameObject pausePanel;
    public Text countText;

    private bool end;
    private Player player;
    /// <summary>
    /// The first ad comes after 45 s of scaled time, then one every 60 s.
    /// </summary>
    private float adTimer = 45;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if(count == 0 && !end)
        {
            Advertisement.Show();
            EndGame();
            end = true;
        }
        adTimer -= Time.deltaTime;

        if(adTimer < 0)
        {
            Advertisement.Show();
            adTimer = 60;
        }
            

    }

    public void GetDamage()
    {
        // Each hit removes a tenth, so ten calls empty a full bar.
        health.fillAmount -= 0.1f;
    }

    public void Continue()
    {
        Advertisement.Show();
        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void Pause()
    {
        Advertisement.Show();
        Time.timeScale = 0;
        pausePanel.SetActive(true);
    }

    public void Menu()
    {
        Advertisement.Show();
        // Resets time in case the menu is chosen from the pause panel.
        Time.timeScale = 1;
        CurrentScene.sceneId = "Menu";
        SceneManager.LoadScene("Load");
    }

    public void Next()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", new ShowOptions());
        }
        else
            Advertisement.Show();

        // Any scene not named Scene1 switches to Scene1.
        if (SceneDetection.Name() == "Scene1")
        {
            CurrentScene.sceneId = "Scene2";
            SceneManager.LoadScene("Load");
        }
        else
        {
            CurrentScene.sceneId = "Scene1";
            SceneManager.LoadScene("Load");
        }
    }

    public void Restart()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", new ShowOptions());
        }
        else
            Advertisement.Show();
        Time.timeScale = 1;

        SceneManager.LoadScene(SceneDetection.Name());
    }

    public void Count()
    {
        count--;
        countText.text = count.ToString();
    }

    public void EndGame()
    {
        endPanel.SetActive(true);

        string recordKey;

        if (SceneDetection.Name() == "Scene1")
            recordKey = "Record";
        else
            recordKey = "RecordForest";

        float bestTime = PlayerPrefs.GetFloat(recordKey);

        if (player.checkLive())
        {
            // A lower time wins. GetFloat returns 0 for a missing key, so 0 counts as no record
            // yet.
            if (bestTime > time || bestTime == 0)
            {
                bestTime = time;
                PlayerPrefs.SetFloat(recordKey, time);
            }
            // The cast binds to time first. Example: 125.7 s shows as 2:5, with the seconds not
            // zero-padded.
            result.text = ((int)time / 60).ToString() + ":" + (int)time % 60;
        }
        else
        {
            // A death leaves the stored record untouched.
            result.text = "You dead!";
        }

        record.text = ((int)bestTime / 60).ToString() + ":" + (int)bestTime % 60;
    }
}

public static class SceneDetection
{
    public static string Name()
    {
        return SceneManager.GetActiveScene().name;
    }
}
