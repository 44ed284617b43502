/*
 * Cycles through objects, activating one at a time and showing its name in text. NextCamera wraps
 * to index 0 after the last object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraSwitch : MonoBehaviour
{
    public GameObject[] objects;

    public Text text;

    private int m_CurrentActiveObject;

    void OnEnable()
    {
        // Shows the current name without changing which object is active.
        text.text = this.objects[m_CurrentActiveObject].name;
    }

    public void NextCamera()
    {
        int newActiveObject = m_CurrentActiveObject + 1;

        if (newActiveObject >= objects.Length) { newActiveObject = 0; }

        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(i == newActiveObject);
        }

        m_CurrentActiveObject = newActiveObject;

        text.text = this.objects[m_CurrentActiveObject].name;
    }
}
