using UnityEngine;

/// <summary>
/// Settings screen state read after a match: the saved sound setting (PlayerPrefs key soundSave,
/// 1 = on) and the object carrying the music AudioSource. It lives across scenes: FSMManager.AfterGame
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
}
