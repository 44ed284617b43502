/*
 * Records one match as a serializable value. AssignMatchEntry starts it: team A is labelled "YOU",
 * both scores and possessions start at zero, the date is the local time, and the result is
 * InProgress and not completed. AssignMatchResult then stores both scores and marks the match
 * completed.
 */
using System;
using UnityEngine;

namespace History
{
    [System.Serializable]
    public class Match
    {
        #region HEADER 

        [Header("RESULT")]public MatchResult Result;
        public System.DateTime Date;
        public bool IsCompleted;
        
        [Header("TEAMS")]public Team TeamAUser;
        public                  Team TeamBOpponent;
        
        private PlayerManager m_PlayerManager;

        #endregion

        public void AssignMatchEntry(TeamInfos _TeamA,TeamInfos _TeamB)
        {
            IsCompleted = false;
            Date        = DateTime.Now;
            TeamAUser   = new Team
            {
                Color      = _TeamA.ColorData.m_TeamDarkColor,
                Name       = "YOU",
                Score      = 0,
                Possession = 0f,
                Rank       = _TeamA.Rank
            };
            TeamBOpponent = new Team
            {
                Color      = _TeamB.ColorData.m_TeamDarkColor,
                Name       = _TeamB.Name,
                Score      = 0,
                Possession = 0f,
                Rank       = _TeamB.Rank
            };
            Result      = MatchResult.InProgress;
        }
        public void AssignMatchResult(GamePhase _GamePhase, int _TeamAScore,int _TeamBScore)
        {
            // Only FAILURE and SUCCESS change Result; any other phase leaves the earlier value,
            // such as InProgress, while the match is still marked completed.
            if (_GamePhase == GamePhase.FAILURE)
            {
                Result = MatchResult.Defeat;
            }
            if (_GamePhase == GamePhase.SUCCESS)
            {
                Result = MatchResult.Success;
            }
            TeamAUser.Score     = _TeamAScore;
            TeamBOpponent.Score = _TeamBScore;
            IsCompleted         = true;
        }
    }
}
