using UnityEngine;

/// <summary>
/// Settings screen state read after a match: the saved sound setting (PlayerPrefs key soundSave,
/// 1 = on) and the object carrying the music AudioSource.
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
        isONAudio = PlayerPrefs.GetInt(soundSave, 0);
    }
}
