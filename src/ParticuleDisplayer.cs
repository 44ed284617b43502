/*
 * Shows a particle effect while the PhysicBody's movement is inactive and hides it when active,
 * re-centring it on its parent each time.
 */
using UnityEngine;

public class ParticuleDisplayer : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem m_Particule;

    void Awake()
    {
        GetComponent<PhysicBody>().OnMovementActiveChange += OnMovementActive;
    }

    private void OnMovementActive(bool _IsActive)
    {
        DisplayParticule(!_IsActive);
    }

    public void DisplayParticule(bool _IsDisplayed)
    {
        m_Particule.gameObject.SetActive(_IsDisplayed);
        m_Particule.gameObject.transform.localPosition = Vector3.zero;

        if (_IsDisplayed)
        {
            m_Particule.Play();
        }
        else
        {
            // Pausing freezes the simulation in place rather than clearing it.
            m_Particule.Pause();
        }
    }
}
