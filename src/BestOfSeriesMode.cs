/// <summary>
/// Game mode with a number of game to win in order to win the series
/// </summary>
public class BestOfSeriesMode : GameMode
{
    /// <summary>
    /// Games won by Team.A in this series.
    /// </summary>
    public int m_PlayerSeries;
    /// <summary>
    /// Games won by Team.B in this series.
    /// </summary>
    public int m_EnemySeries;
    /// <summary>
    /// One slot per game. Team.A wins fill from the front and Team.B wins from the back; unfilled
    /// slots stay Team.None.
    /// </summary>
    public Team[] m_SeriesWon;
    public MatchResult m_LastResult;

    /// <summary>
    /// A majority of ModeValue, for example 5 gives 3.
    /// </summary>
    int m_GamesToWin;

    public override bool IsOver()
    {
        if (m_PlayerSeries >= m_GamesToWin || m_EnemySeries >= m_GamesToWin)
            return true;

        return false;
    }

    public override bool IsWinner(Team _Team)
    {
        if (_Team == Team.A)
            return m_PlayerSeries >= m_GamesToWin;

        if (_Team == Team.B)
            return m_EnemySeries >= m_GamesToWin;

        return false;
    }

    public override string GetCurrentStateText()
    {
        // A series longer than one game shows the 1-based game number.
        if (m_GameModeManager.ModeValue > 1)
        {
            return string.Format("{0} {1}", RunTimeLocalization.GetTranslation("Game_Match"), GetCurrentStep() + 1);
        }

        return base.GetCurrentStateText();
    }

    public override void OnGameOver()
    {
        base.OnGameOver();
        // A draw records no slot and leaves both counters unchanged, so GetCurrentStep does not
        // advance.
        int scoreDifference = m_GameManager.ScoreTeamA - m_GameManager.ScoreTeamB;
        if (scoreDifference > 0)
        {
            m_SeriesWon[m_PlayerSeries] = Team.A;
            m_PlayerSeries++;
            m_LastResult = MatchResult.Success;
        }
        else if (scoreDifference < 0)
        {
            // Team.B's nth win goes to index Length - n. With five games, its wins land at 4, then
            // 3.
            m_SeriesWon[m_SeriesWon.Length - (m_EnemySeries+1)] = Team.B;
            m_EnemySeries++;
            m_LastResult = MatchResult.Defeat;
        }
        else
        {
            m_LastResult = MatchResult.Draw;
        }
    }

    public override void OnLoadExtraTime()
    {
        // Takes back one Team.B win. With ModeValue 5, Team.B's third win sat at index 5 - 3 = 2,
        // which equals m_GamesToWin - 1 and is the slot cleared here.
        m_EnemySeries--;
        m_GamesToWin = m_GameModeManager.ModeValue / 2 + 1;
        m_SeriesWon[m_GamesToWin - 1] = Team.None;
        base.OnLoadExtraTime();
    }

    #region GameStates
    public override void OnGameInit()
    {
        base.OnGameInit();
        m_GamesToWin = m_GameModeManager.ModeValue / 2 + 1;
        // Sized to ModeValue; all slots are reset to Team.None below.
        m_SeriesWon = new Team[m_GameModeManager.ModeValue];
        for (int i = 0; i < m_SeriesWon.Length; i++)
        {
            m_SeriesWon[i] = Team.None;
        }
    }

    public override void OnGameBreak()
    {
    }

    public override void OnGameStopBreak()
    {
        // Between games, the match score is reset and the timer reloaded.
        m_GameManager.ResetScore();
        m_GameManager.ReloadTime();
    }
    #endregion

    public override int GetCurrentStep()
    {
        // Counts decided games only; draws are not included.
        return m_PlayerSeries + m_EnemySeries;
    }

    public override int GetPlayerProgression()
    {
        return m_PlayerSeries;
    }

    public override int GetEnemyProgression()
    {
        return m_EnemySeries;
    }

    public MatchResult GetLastResult()
    {
        return m_LastResult;
    }

    public override void GetGameProgress(out int _ScoreA, out int _ScoreB)
    {
        base.GetGameProgress(out _ScoreA, out _ScoreB);
        // Adds series wins on top of the base progress values.
        _ScoreA += m_PlayerSeries;
        _ScoreB += m_EnemySeries;
    }
}
