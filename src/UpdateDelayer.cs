using UnityEngine;

/// <summary>
/// Throttles a recomputation to once per delay of game time. The first call always runs. Callers
/// keep their result in m_LastDirection and return it between runs.
/// </summary>
public class UpdateDelayer
{
    #region Attributes
    public Vector2 m_LastDirection;

    private float m_Delay;
    private float m_NextUpdateTime = float.NegativeInfinity;
    #endregion

    public UpdateDelayer(float _Delay)
    {
        m_Delay = _Delay;
    }

    public void Update(System.Action _Action)
    {
        if (Time.time < m_NextUpdateTime)
            return;

        m_NextUpdateTime = Time.time + m_Delay;
        _Action();
    }
}
