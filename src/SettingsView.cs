using UnityEngine;

/// <summary>
/// Settings screen: the saved sound setting (PlayerPrefs key soundSave, 1 = on), its button, and the
/// object carrying the music AudioSource. It lives across scenes: FSMManager.AfterGame
/// and SuccessView reach it right after asking for scene 1 to reload.
/// </summary>
public class SettingsView : MonoBehaviour
{
    public static SettingsView instance;

    public int isFirstButSound;
    public int isONAudio;
    public string soundSave = "soundSave";
    public GameObject bgmSound;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        isONAudio = PlayerPrefs.GetInt(soundSave, 0);
    }

    private void Start()
    {
        PlaySound();
    }

    /// <summary>The sound button: turns the music on or off and saves the setting.</summary>
    public void OnSoundButton()
    {
        isONAudio = 1 - isONAudio;
        PlayerPrefs.SetInt(soundSave, isONAudio);
        PlaySound();
    }

    private void PlaySound()
    {
        if (isONAudio == 1)
        {
            bgmSound.GetComponent<AudioSource>().Play();
        }
        else
        {
            bgmSound.GetComponent<AudioSource>().Stop();
        }
    }
}
