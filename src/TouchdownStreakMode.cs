/*
 * Plays a match as a series of golden-goal games, each decided by one touchdown. A team A
 * touchdown moves the streak up one and a team B touchdown moves it down one, always clamped
 * between 0 and ModeValue. The mode ends when the streak reaches ModeValue. Two levels of streak
 * and result history allow a rewarded-video continue to undo the last touchdown. Win and loss
 * totals drive the XP and the cohort-specific progress score.
 */
using UnityEngine;
using Managers;

/// <summary>
/// TouchDown Streak game mode, you have to succeed a given amount of Touchdown in a row, each time you win the 
/// streack increase, each time you loose, la scoreline is reloaded, no matter if you have a remaining amount of Streak.
/// !Warning! Always Keeps Streak Continuous, when any other team has received Score during match, inactive match score is reloaded
/// </summary>
public class TouchdownStreakMode : GameMode
{
    public const int c_WinXP = 4;
    public const int c_LoseXP = 1;
    /// <summary>
    /// m_AnteLastStreak and m_LastStreak hold the streak one and two touchdowns back, which lets
    /// OnRVShownWhileFailure roll back one step.
    /// </summary>
    public int m_AnteLastStreak;
    public int m_LastStreak;
    public int m_MostAdvancedStep;
    public int m_CurrentStreak;
    public MatchResult m_AnteLastResult;
    public MatchResult m_LastResult;
    /// <summary>
    /// True when the most recent touchdown was by team B.
    /// </summary>
    public bool LastGameWasLost { get;private set; }
    public int m_TotalWins;
    public int m_TotalLosses;
    
    public override bool IsOver()
    {
        return m_CurrentStreak >= m_GameModeManager.ModeValue;
    }

    public override bool IsWinner(Team _Team)
    {
        return _Team == Team.A && IsOver();
    }

    public override void OnGameInit()
    {
        base.OnGameInit();
        m_CurrentStreak = 0;
        m_LastStreak = 0;
        m_AnteLastStreak = 0;
        m_MostAdvancedStep = 0;
        m_GameManager.ResetScore();
        m_GameManager.SetTime(0);
        m_TotalWins = 0;
        m_TotalLosses = 0;
        // Every run starts with a zero score and zero time, in golden goal, so the next touchdown
        // decides the game.
        m_GameManager.ForceGoldenGoal();
    }

    public override void OnTouchDown(Team _Team)
    {
        TrackStats(_Team);

        LastGameWasLost = _Team == Team.B;

        m_AnteLastResult = m_LastResult;
        m_LastResult = (_Team == Team.A) ? MatchResult.Success : MatchResult.Defeat;

        if (m_LastResult == MatchResult.Success) {
            m_TotalWins += 1;
        }
        else if (m_LastResult == MatchResult.Defeat)
        {
            m_TotalLosses += 1;
        }


        m_AnteLastStreak = m_LastStreak;
        m_LastStreak = m_CurrentStreak;
        // With ModeValue 3, a streak of 2 plus a team A touchdown becomes 3 and ends the mode. A
        // team B touchdown at 0 stays at 0.
        m_CurrentStreak = Mathf.Clamp(m_CurrentStreak + (_Team == Team.A? 1 : -1), 0, m_GameModeManager.ModeValue);
        if(m_MostAdvancedStep < m_CurrentStreak)
        {
            m_MostAdvancedStep = m_CurrentStreak;
        }
        base.OnTouchDown(_Team);
    }

    private void TrackStats(Team _Team)
    {
        m_CurrentStreak.ToString();
        if(_Team == Team.A)
        {

        }
    }
    
    public int GetLastStep()
    {
        return m_LastStreak;
    }

    public int GetMostAdvancedStep()
    {
        return m_MostAdvancedStep;
    }

    public override void OnGameBreak()
    {
    }

    /// <summary>
    /// Restores the streak and result from before the last touchdown, then restarts in golden goal
    /// from kick-off.
    /// </summary>
    public override void OnRVShownWhileFailure()
    {
        m_LastResult = m_AnteLastResult;
        m_CurrentStreak = m_LastStreak;
        m_LastStreak = m_AnteLastStreak;
        ResetToGoldenGoal();
        m_GameManager.LoadKickOff();
    }

    public override string GetCurrentStateText()
    {
        if(m_GameModeManager.ModeValue > 1)
        {
            // Shows the streak + 1, so a streak of 0 reads as match 1.
            return RunTimeLocalization.GetTranslation("Game_Match") + " " + (GetCurrentStep() + 1);
        }
        return base.GetCurrentStateText();
    }

    public override void OnGameStopBreak()
    {
        ResetToGoldenGoal();
    }

    private void ResetToGoldenGoal()
    {
        m_GameManager.ResetScore();
        m_GameManager.SetTime(0);
        m_GameManager.ForceGoldenGoal();
    }

    public override int GetCurrentStep()
    {
        return m_CurrentStreak;
    }

    public override int GetPlayerProgression()
    {
        return m_GameManager.ScoreTeamA;
    }

    public override int GetEnemyProgression()
    {
        return m_GameManager.ScoreTeamB;
    }

    public MatchResult GetLastResult()
    {
        return m_LastResult;
    }

    /// <summary>
    /// Builds a progress score whose second value is always 0. The first value is normally the
    /// streak + 1 after a win or - 1 after a loss. Each cohort caps it differently: Plateau gives
    /// -2 or 0 after any loss, Pyramid2 gives -2 from two losses, Control_V6 never caps, and the
    /// default gives -2 from three losses. For example, under the default a streak of 2 after a win
    /// gives 3.
    /// </summary>
    public override void GetGameProgress(out int _ScoreA, out int _ScoreB)
    {
        switch (VoodooSauce.GetPlayerCohort()) {
            case "With_Balancing_Plateau":
                if (m_TotalLosses > 0) { _ScoreA = LastGameWasLost ? -2 : 0; }
                else _ScoreA = GetCurrentStep() + (LastGameWasLost ? -1 : 1);
                _ScoreB = 0;
                break;
            case "With_Balancing_Pyramid2":
                if (m_TotalLosses >= 2) { _ScoreA = -2; }
                else _ScoreA = GetCurrentStep() + (LastGameWasLost ? -1 : 1);
                _ScoreB = 0;
                break;
            case "With_Control_V6":
                _ScoreA = GetCurrentStep() + (LastGameWasLost ? -1 : 1);
                _ScoreB = 0;
                break;
            default:
                if (m_TotalLosses >= 3) { _ScoreA = -2; }
                else _ScoreA = GetCurrentStep() + (LastGameWasLost ? -1 : 1);
                _ScoreB = 0;
                break;
        }
    }

    public override int GetRewardXP(MatchResult _Result)
    {
        // Ignores _Result. For example, 3 wins and 2 losses give 3 * 4 + 2 = 14 XP.
        return (m_TotalWins * c_WinXP) + m_TotalLosses;
    }
}
