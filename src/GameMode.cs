/*
 * Base class for match rules. Subclasses decide break handling, match end, winner, step and
 * progress counters, while default members read scores from GameManager. Init must run before any
 * member that uses the managers, since it is the only place those fields are set.
 */
using Managers;
using UnityEngine;

public abstract class GameMode
{
    protected GameManager m_GameManager;
    protected GameModeManager m_GameModeManager;
    protected int m_XPReward;

    /// <summary>
    /// Only a Team A win counts as Success. Any other outcome, a draw included, is Defeat.
    /// </summary>
    public virtual MatchResult MatchResult
    {
        get
        {
            if (IsWinner(Team.A))
                return MatchResult.Success;
            return MatchResult.Defeat;
        }
    }

    #region Methods

    public virtual void Init()
    {
        m_GameManager = SingletonMB<GameManager>.Instance;
        m_GameModeManager = SingletonMB<GameModeManager>.Instance;
    }

    public virtual void GetGameProgress(out int _ScoreA, out int _ScoreB)
    {
        _ScoreA = m_GameManager.ScoreTeamA;
        _ScoreB = m_GameManager.ScoreTeamB;
    }

    #endregion

    #region Event Methods

    public virtual void OnGameInit()
    {
    }

    public virtual void OnTouchDown(Team _Team)
    {
    }

    public virtual void OnGameOver()
    {
    }

    public virtual void OnGameStopBreak()
    {
    }

    public virtual void OnLoadExtraTime()
    {
    }

    /// <summary>
    /// By default, a rewarded video shown during failure loads extra time.
    /// </summary>
    public virtual void OnRVShownWhileFailure()
    {
        m_GameManager.LoadExtraTime();
    }

    #endregion

    public virtual string GetCurrentStateText()
    {
        return string.Empty;
    }

    /// <summary>
    /// Same XP for every result unless overridden. It is 0 unless a subclass sets m_XPReward.
    /// </summary>
    public virtual int GetRewardXP(MatchResult _Result)
    {
        return m_XPReward;
    }
    #region Abstract Methods

    public abstract void OnGameBreak();
    public abstract bool IsOver();
    public abstract bool IsWinner(Team _Team);
    public abstract int GetCurrentStep();
    public abstract int GetPlayerProgression();
    public abstract int GetEnemyProgression();

    #endregion
}
