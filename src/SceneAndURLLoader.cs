using UnityEngine;
using UnityEngine.SceneManagement;


public class SceneAndURLLoader : MonoBehaviour
{
    private PauseMenu m_PauseMenu;

    private void Awake()
    {
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }
    /// <summary>
    /// Scene Name (Only for Premium TO scene Management)
    /// </summary>
    /// <param name="sceneName"></param>
    public void SceneLoad(string sceneName)
    {
        // Turns the menu off before loading. Needs a PauseMenu among the children, found in Awake.
        // The scene name must be in the build settings.
        m_PauseMenu.MenuOff();
        SceneManager.LoadScene(sceneName);
    }

    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }
}
