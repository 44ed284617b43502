using UnityEngine;

/// <summary>
/// Snapshot of a body's motion: its own run along the facing direction plus the bump it undergoes.
/// </summary>
public struct Velocity
{
    #region Attributes
    private float m_Speed;
    private float m_BumpSpeed;
    private Vector3 m_Direction;
    private Vector3 m_BumpDirection;
    #endregion

    public Velocity(float _Speed, float _BumpSpeed, Vector3 _Direction, Vector3 _BumpDirection)
    {
        m_Speed = _Speed;
        m_BumpSpeed = _BumpSpeed;
        m_Direction = _Direction;
        m_BumpDirection = _BumpDirection;
    }

    /// <summary>
    /// The facing direction.
    /// </summary>
    public Vector3 Direction { get { return m_Direction; } }

    /// <summary>
    /// Direction * speed + bump direction * bump speed.
    /// </summary>
    public Vector3 Value { get { return m_Direction * m_Speed + m_BumpDirection * m_BumpSpeed; } }
}
