/*
 * Holds a boost speed for one PhysicBody. Active sets the body's speed to that value and raises
 * OnBoosterActivated, but only while IsActive is true.
 */
using UnityEngine;
using UnityEngine.Events;

public class Booster
{
    PlayerType m_PlayerType;
    /// <summary>
    /// Defaults to a no-op, so Invoke needs no subscriber.
    /// </summary>
    public UnityAction OnBoosterActivated = () => { };
    PhysicBody m_PhysicBody;

    bool m_IsActive;
    float m_BoostSpeed;

    public Booster(PhysicBody _PhysicBody, float _BoostSpeed, bool _IsActive)
    {
        // The player type is copied once from the body's player at construction.
        PlayerType = _PhysicBody.Player.PlayerType;
        m_PhysicBody = _PhysicBody;
        IsActive = _IsActive;
        m_BoostSpeed = _BoostSpeed;
    }

    public bool IsActive
    {
        get => m_IsActive;
        set => m_IsActive = value; 
    }

    public PlayerType PlayerType
    {
        get => m_PlayerType;
        set => m_PlayerType = value;
    }

    public void Active()
    {
        if (IsActive)
        {
            m_PhysicBody.Speed = m_BoostSpeed;
            OnBoosterActivated.Invoke();
        }
    }
}
