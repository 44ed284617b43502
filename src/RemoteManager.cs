/*
 * Keeps a single instance alive across scene loads and, on Awake, chooses the active cohort
 * string. When the RemoteSettings asset's index is 0, the cohort comes from the Unity remote
 * settings key VERSION; otherwise it comes from the asset's own cohort field.
 */
using RemoteTool;
using UnityEngine;

public class RemoteManager : MonoBehaviour
{
    [HideInInspector]
    public RemoteTool.RemoteSettings remoteSettings;
    [ReadOnly]
    public string actualCohort;


    public static RemoteManager instance;

    public void InitGame()
    {
        // Init remote
        if(remoteSettings == null)
        {
            // Loaded from the Resources asset named RemoteSettings only when none was assigned.
            remoteSettings = Resources.Load<RemoteTool.RemoteSettings>("RemoteSettings");
        }

        if (remoteSettings.index ==0)
        {
            // The default WithoutPass is returned when the remote key is absent.
            actualCohort = UnityEngine.RemoteSettings.GetString("VERSION", "WithoutPass");
        }
        else
        {
            actualCohort = remoteSettings.cohort;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // Destroy is deferred, so a duplicate still runs DontDestroyOnLoad and InitGame in
            // this call.
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        // 初始化
        InitGame();
    }
}
