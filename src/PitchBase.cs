/*
 * Tints the touchdown area of team A or team B; any other Team value changes nothing.
 * Renderer.material gives each renderer its own material instance.
 */
using UnityEngine;

public class PitchBase : MonoBehaviour
{
    [SerializeField] MeshRenderer m_TouchdownAreaTeamA = null;
    [SerializeField] MeshRenderer m_TouchdownAreaTeamB = null;

    public void SetColor(Team _Team, Color _Color)
    {
        if (_Team == Team.A)
        {
            m_TouchdownAreaTeamA.material.color = _Color;
        }
        else if (_Team == Team.B)
        {
            m_TouchdownAreaTeamB.material.color = _Color;
        }
    }


}
