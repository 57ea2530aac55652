/*
 * Sets up ads once, keeps this object across scene loads, and applies the stored master volume,
 * which defaults to full on the first run.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AudioAdsController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Advertisement.Initialize("YOUR_GAME_ID");
        if (PlayerPrefs.GetInt("First") == 0)
        {
            PlayerPrefs.SetFloat("Volume", 1);
            PlayerPrefs.SetInt("First", 1);
        }
        AudioListener.volume = PlayerPrefs.GetFloat("Volume");
    }
}
