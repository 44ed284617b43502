using UnityEngine;
using Voodoo.Core;
using Dalmevan.LevelViews;

public class _MTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Restores normal speed so scaled timers and WaitForSeconds advance.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
