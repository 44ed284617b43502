/*
 * Runs a match in ModeValue timed periods, such as halves or quarters. Each game over counts one
 * finished period. The match ends once enough periods are done and the clock has run out or a
 * golden goal is in play.
 */
using UnityEngine;
using Managers;

/// <summary>
/// Simple TimeBreakMode, will break any time that much
/// </summary>
public class TimeBreakMode : GameMode
{
    public const int c_WinXP = 10;
    public const int c_LoseXP = 1;
    public int m_FinishedPeriods;

    public override void OnGameInit()
    {
        base.OnGameInit();
        m_FinishedPeriods = 0;
    }

    public override bool IsOver()
    {
        // Running out of time only counts while no golden goal is active.
        bool l_IsTimeOut = m_GameManager.TimeLeft <= 0 && !m_GameManager.IsGoldenGoal();
        bool l_IsGG = m_GameManager.IsGoldenGoal();
        // With ModeValue 2, this stays false until two periods have been counted, whatever the
        // clock shows.
        return m_FinishedPeriods >= m_GameModeManager.ModeValue && (l_IsTimeOut || l_IsGG);
    }

    public override bool IsWinner(Team _Team)
    {
        bool l_IsWinner = false;
        if (IsOver())
        {
            // A draw leaves both teams as non-winners, and so does any team value other than A or
            // B.
            l_IsWinner = _Team == Team.A ? m_GameManager.ScoreTeamA > m_GameManager.ScoreTeamB :
             (_Team == Team.B) ? m_GameManager.ScoreTeamB > m_GameManager.ScoreTeamA : false;
        }
        return l_IsWinner;
    }

    public override void OnGameOver()
    {
        base.OnGameOver();
        m_FinishedPeriods++;
    }

    public override void OnGameStopBreak()
    {
        // At the end of a break the clock is reloaded for the next period.
        m_GameManager.ReloadTime();
    }

    public override MatchResult MatchResult
    {
        get
        {
            if (m_GameManager.ScoreTeamA > m_GameManager.ScoreTeamB)
            {
                return MatchResult.Success;
            }
            else if(m_GameManager.ScoreTeamB > m_GameManager.ScoreTeamA)
            {
                return MatchResult.Defeat;
            }
            return MatchResult.Draw;
        }
    }

    public override void OnGameBreak()
    {
    }

    public override int GetCurrentStep()
    {
        return m_FinishedPeriods;
    }

    public override int GetPlayerProgression()
    {
        return m_GameManager.ScoreTeamA;
    }

    public override int GetEnemyProgression()
    {
        return m_GameManager.ScoreTeamB;
    }

    public override string GetCurrentStateText()
    {
        if(m_GameModeManager.ModeValue > 1)
        {
            // For halves the number is 1 until one period is finished, then 2. For quarters it is
            // finished periods + 1. Any other ModeValue uses the base text.
            if (m_GameModeManager.ModeValue == 2)
                return RunTimeLocalization.GetTranslation("Game_Half") + " " + (m_FinishedPeriods >= 1 ? 2 : 1);
            if (m_GameModeManager.ModeValue == 4)
                return RunTimeLocalization.GetTranslation("Game_Quarter") + " " + (m_FinishedPeriods + 1);
        }
        return base.GetCurrentStateText();
    }

    public override int GetRewardXP(MatchResult _Result)
    {
        // A win with 3 touchdowns for team A gives 10 + 3 = 13 XP, and a loss with 1 touchdown
        // gives 1 + 1 = 2 XP.
        return (_Result == MatchResult.Success ? c_WinXP : c_LoseXP) + m_GameManager.ScoreTeamA;
    }
}
