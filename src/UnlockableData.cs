using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Base of the shop items. Unlocked state, challenge progress and novelty are saved under keys
/// made of the item's class and ID (e.g. "BallSkinData3_progress"), so IDs must be set before Load.
/// </summary>
public abstract class UnlockableData : ScriptableObject
{
    /// <summary>
    /// Raised whenever an item becomes new or stops being new.
    /// </summary>
    public static event UnityAction OnItemNoveltyChanged;

    [Header("Unlocking")]
    public EUnlockingMethod m_UnlockingMethod;
    public EUnlockingTimeframe m_UnlockingTimeframe;
    /// <summary>
    /// Progress to reach (for REACH_RANK: the 1-based rank).
    /// </summary>
    public float m_UnlockingGoal;
    public bool m_UnlockedByDefault;

    private PersistentVariable<bool> m_Unlocked;
    private PersistentVariable<float> m_Progress;
    private PersistentVariable<bool> m_Novelty;

    public int ID { get; private set; }

    public bool Unlocked
    {
        get { return m_Unlocked.Value; }
    }

    /// <summary>
    /// Reaching the goal unlocks the item and makes it new; subscription items only unlock
    /// through Unlock.
    /// </summary>
    public float Progress
    {
        get { return m_Progress.Value; }
        set
        {
            m_Progress.Value = value;
            if (!Unlocked && m_UnlockingMethod != EUnlockingMethod.SUBSCRIPTION && value >= m_UnlockingGoal)
            {
                Unlock();
                Novelty = true;
            }
        }
    }

    public bool Novelty
    {
        get { return m_Novelty.Value; }
        set
        {
            if (m_Novelty.Value != value)
            {
                m_Novelty.Value = value;
                if (OnItemNoveltyChanged != null)
                    OnItemNoveltyChanged();
            }
        }
    }

    public void SetID(int _ID)
    {
        ID = _ID;
    }

    public virtual void Load()
    {
        string l_Key = GetType().Name + ID;
        m_Unlocked = new PersistentVariable<bool>(l_Key + "_unlocked", m_UnlockedByDefault);
        m_Progress = new PersistentVariable<float>(l_Key + "_progress", 0f);
        m_Novelty = new PersistentVariable<bool>(l_Key + "_novelty", false);
    }

    public void Unlock()
    {
        m_Unlocked.Value = true;
    }

    public void Lock()
    {
        m_Unlocked.Value = false;
        Novelty = false;
    }

    /// <summary>
    /// Shows the item on a shop icon.
    /// </summary>
    public abstract void Show(Image _Icon);
}
