/*
 * Covers XP, ranks, career stats, match history and the tournament bracket. Some tests play
 * through a Session, with Touchdown raising the Ball's event for either team and no scorer. Others
 * call RankingManager, GameManager and the mode managers directly. Saved data is fed in by writing
 * PlayerPrefs keys such as historySave before Restart. Reflection reaches TeamGenerator's
 * m_CurrentOpponent field and TournamentManager's OnGamePhaseChanged method, and Bar reads a
 * Slider under a named view.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using History;
using HistoryTeam = History.Team;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressionTests
{
	/// <summary>The ball crossing a goal line, as Ball reports it.</summary>
	private static void Touchdown(Team _Team)
	{
		Ball.Instance.OnTouchDown(_Team, null);
	}

	private static float Bar(string _View, string _Bar)
	{
		// If the view or the child is missing, Find gives null and the call throws.
		return GameObject.Find(_View).transform.Find(_Bar).GetComponent<Slider>().value;
	}

	[Fact]
	public void WonStreakRaisesXpShownByPopupAndMenuWidget()
	{
		Session _Session = new Session();
		_Session.Run("click OnPlayButton");
		// Five wins end the default streak; each break and post-score pause is skipped.
		for (int i = 0; i < 5; i++)
		{
			Touchdown(Team.A);
			_Session.Run("wait 1", "click OnSkip", "click SkipDelayer");
		}
		string _Shown = _Session.Run("wait 8", "show");
		Assert.Contains("phase SUCCESS", _Shown);
		// The win pays +10 gems and +20 XP, reaching Bronze 2, and the menu widget then shows 10
		// of 20.
		Assert.Contains("[RankingView] +10 | +20 | Bronze 2", _Shown);
		Assert.Equal(10, UserInfo.Instance.Currency);
		Assert.Equal(20, RankingManager.Instance.XP);
		Assert.Contains("10/20 | Bronze 2", _Session.Run("click OnContinueButton", "wait 1", "show"));
	}

	[Fact]
	public void LostMatchRaisesXpAndKeepsItOverARestart()
	{
		// The Chinese Simplified language makes the rank name localized; the restart without a
		// language shows it in English.
		Session _Session = new Session("With_AB_Game60s", "ChineseSimplified");
		_Session.Run("click OnPlayButton");
		Touchdown(Team.B);
		// GameManager GameOver ends the match at once; the lost match then offers extra time,
		// which ContinueToDefeat declines.
		_Session.Run("click SkipDelayer", "message GameManager GameOver", "wait 3");
		string _Shown = _Session.Run("click ContinueToDefeat", "wait 3", "show");
		Assert.Contains("phase FAILURE", _Shown);
		Assert.Contains("[RankingView] +1 | 青铜 1", _Shown);
		// 1 of the 10 XP that Bronze 1 needs fills the final bar to 0.1.
		Assert.Equal(0.1f, Bar("RankingView", "m_ProgressBarFinal"), 2);
		Assert.Contains("1/10 | Bronze 1", _Session.Restart().Run("show"));
	}

	[Fact]
	public void DoubleRewardMessageFillsTheBarOnceWithoutSkippingRanksAndKeepsTheXp()
	{
		// With golden goal off, the GameOver message ends the match straight in the failure
		// screen.
		string[] _LostMatch = { "option GoaldenGoal false", "click OnPlayButton", "message GameManager GameOver", "wait 3" };
		Session _Session = new Session("With_AB_Game60s", "ChineseSimplified");
		_Session.Run(_LostMatch);
		// DealDoubleStar turns +1 into +2, and the bar shows 3 of 10, 0.3, to one decimal.
		Assert.Contains("[RankingView] +2 | 青铜 1", _Session.Run("message RankingView DealDoubleStar", "show"));
		Assert.Equal(0.3f, Bar("RankingView", "m_ProgressBarFinal"), 1);
		_Session = new Session("With_AB_Game60s", "ChineseSimplified");
		_Session.Run("option BecomeChampion");
		_Session.Run(_LostMatch);
		_Session.Run("message RankingView DealDoubleStar");
		// On a champion account the same message is checked against the exact total of 2197 XP.
		Assert.Equal(2197, RankingManager.Instance.XP);
	}

	[Fact]
	public void StarsScreenPlaysOnlyTheEarnedStars()
	{
		Session _Session = new Session();
		// The view is built by hand with three star animators; Show(2) plays "Show" on the first
		// two only, and the third's playedState stays null.
		Dalmevan.LevelViews.SuccessStarsView _Stars = new GameObject("SuccessStarsView").AddComponent<Dalmevan.LevelViews.SuccessStarsView>();
		_Stars.m_ContinueButton = new GameObject("OnContinueButton");
		_Stars.m_Stars = Enumerable.Range(0, 3).Select(i => new GameObject("Star" + i).AddComponent<Animator>()).ToList();
		_Stars.Show(2);
		_Session.Run("wait 2");
		Assert.Equal(new[] { "Show", "Show", null }, _Stars.m_Stars.Select(a => a.playedState));
	}

	[Fact]
	public void CareerScreenListsTheStatsByCohortAndLeadsBackOrToAMatch()
	{
		Session _Session = new Session();
		_Session.Run("click OnPlayButton");
		Touchdown(Team.A);
		_Session.Run("wait 1", "click OnSkip", "click SkipDelayer");
		Touchdown(Team.B);
		// LoadGameOver ends the match, and the continue click returns to the menu before the
		// career screen opens.
		_Session.Run("wait 1", "click OnSkip", "click SkipDelayer", "message GameManager LoadGameOver", "wait 2", "click OnContinueButton", "wait 1");
		string _Shown = _Session.Run("click OnCarreerButton", "show");
		// 1 win out of 3 matches gives 33.3 percent; touchdowns stay 0 because the events name no
		// scorer.
		Assert.Contains("[CarreerView] You | Matches played | 3 | Wins | 1 | 获胜率% | 33.3 | Best win streak | 1 | Touchdowns | 0 | Touchdowns per match | 0.0", _Shown);
		Assert.Contains("phase MAIN_MENU", _Session.Run("click OnContinueButton", "show"));
		Assert.Contains("phase KICKOFF", _Session.Run("click OnCarreerButton", "click OnStartButton", "show"));
		// The default cohort shows a Tackles row; the With_AB_FourQuarters40s cohort does not.
		Assert.Matches(@"\| Tackles \| \d+ \|", _Shown);
		Assert.DoesNotContain("| Tackles |", new Session("With_AB_FourQuarters40s").Run("click OnCarreerButton", "show"));
	}

	[Fact]
	public void TypedNicknameNamesTeamAAndSurvivesARestart()
	{
		Session _Session = new Session();
		// Typing an empty name keeps "You".
		_Session.Run("click OnCarreerButton", "type NameField ");
		Assert.Equal("You", UserInfo.Instance.Name);
		Assert.Contains("[CarreerView] Bob |", _Session.Run("type NameField Bob", "show"));
		_Session = _Session.Restart();
		Assert.Contains("[CarreerView] Bob |", _Session.Run("click OnCarreerButton", "show"));
		// The kickoff scoreboard shows the saved name for team A.
		Assert.Contains("| Bob | 0 |", _Session.Run("click OnStartButton", "show"));
	}

	[Fact]
	public void HistoryRecordsAMatchAndForfeitsAnUnfinishedOneOnQuit()
	{
		Session _Session = new Session();
		_Session.Run("click OnPlayButton");
		Touchdown(Team.A);
		// Pressing Play again and restarting leaves a match unfinished, and history records it as
		// Forfeit.
		_Session.Run("wait 1", "message GameManager LoadGameOver", "wait 2", "click OnContinueButton", "wait 1", "click OnPlayButton");
		// The opponent is read before Restart, while the second match is still set up.
		string _Opponent = PlayerManager.Instance.m_TeamBInfos.Name;
		_Session = _Session.Restart();
		List<Match> _History = HistoryManager.Instance.MatchHistory;
		Assert.Equal(new[] { MatchResult.Success, MatchResult.Forfeit }, _History.Select(m => m.Result));
		Assert.True(_History.All(m => m.IsCompleted));
		Assert.Equal(1, _History[0].TeamAUser.Score);
		Assert.Equal(_Opponent, _History[1].TeamBOpponent.Name);
	}

	[Fact]
	public void HistoryStaysWithinItsLimitAsMatchesAreAddedAndLoaded()
	{
		Session _Session = new Session("With_AB_Game60s");
		string _Old = JsonUtility.ToJson(new Match { Result = MatchResult.Defeat, IsCompleted = true, TeamAUser = new HistoryTeam { Name = "YOU" }, TeamBOpponent = new HistoryTeam { Name = "Titans" } });
		// 23 saved entries joined with '|' load as 20, and a new match keeps 20 both in memory and
		// in storage, with the last one completed.
		PlayerPrefs.SetString("historySave", string.Join("|", Enumerable.Repeat(_Old, 23)));
		_Session = _Session.Restart("With_AB_Game60s");
		Assert.Equal(20, HistoryManager.Instance.MatchHistory.Count);
		_Session.Run("option GoaldenGoal false", "click OnPlayButton", "message GameManager GameOver", "wait 3");
		Assert.Equal(20, HistoryManager.Instance.MatchHistory.Count);
		Assert.Equal(20, PlayerPrefs.GetString("historySave").Split('|').Length);
		Assert.True(HistoryManager.Instance.MatchHistory[19].IsCompleted);
	}

	[Fact]
	public void TournamentAdvancesOnAWinAndEndsOnALoss()
	{
		Session _Session = new Session("With_AB_Tournament60s");
		TournamentManager _Tournament = TournamentManager.Instance;
		_Session.Run("click OnPlayButton");
		PersistentTeamInfos _First = _Tournament.GetCurrentEnemyTeam();
		Assert.Same(_First, PlayerManager.Instance.m_TeamBInfos);
		Touchdown(Team.A);
		_Session.Run("click SkipDelayer", "message GameManager LoadGameOver", "wait 2");
		// A win moves the tournament to step 1.
		Assert.Equal(1, _Tournament.TournamentInfos.Step);
		_Session.Run("click OnContinueButton", "wait 1", "click OnPlayButton");
		Assert.Equal(TournamentManager.EState.PLAYING, TournamentManager.Instance.m_State);
		// The second match faces GetEnemyTeam(1), a different team from the first.
		Assert.Equal(TournamentManager.Instance.GetEnemyTeam(1).Name, PlayerManager.Instance.m_TeamBInfos.Name);
		Assert.NotEqual(_First.Name, PlayerManager.Instance.m_TeamBInfos.Name);
		// Losing this match marks the tournament LOST and clears Initialized.
		_Session.Run("message GameManager LoadGameOver", "wait 2");
		Assert.Equal(TournamentManager.EState.LOST, TournamentManager.Instance.m_State);
		Assert.False(TournamentManager.Instance.TournamentInfos.Initialized);
	}

	[Fact]
	public void OpponentTeamFollowsTheRankThenEasesAfterAConcededTouchdown()
	{
		Session _Session = new Session();
		_Session.Run("option BecomeChampion");
		_Session = _Session.Restart();
		TeamGenerator _Generator = PlayerManager.Instance.GetComponent<TeamGenerator>();
		// The private field is read through reflection to see which opponent the generator picked.
		FieldInfo _Opponent = typeof(TeamGenerator).GetField("m_CurrentOpponent", BindingFlags.Instance | BindingFlags.NonPublic);
		_Session.Run("click OnPlayButton");
		// A champion meets Hornets; after conceding a touchdown the next opponent is Bulldogs.
		Assert.Equal("Hornets", ((TeamData)_Opponent.GetValue(_Generator)).m_TeamName);
		Touchdown(Team.B);
		_Session.Run("wait 1", "click OnSkip");
		Assert.Equal("Bulldogs", ((TeamData)_Opponent.GetValue(_Generator)).m_TeamName);
	}

	/// <summary>
	/// Each row gives XP, rank, step, division, XP into the rank, and XP the rank needs. 29 XP is
	/// rank 1, Bronze 2, 19 of 20, since rank 0 took 10. 1710 starts Champion at 200 per level.
	/// 2194 - 1710 = 484 = 2 * 200 + 84 gives level 2 with 84 and rank 18 + 2 = 20. -5 stays in
	/// rank 0 at -5.
	/// </summary>
	[Theory]
	[InlineData(-5, 0, Ranks.BRONZE, 1, -5, 10)]
	[InlineData(0, 0, Ranks.BRONZE, 1, 0, 10)]
	[InlineData(29, 1, Ranks.BRONZE, 2, 19, 20)]
	[InlineData(30, 2, Ranks.BRONZE, 3, 0, 30)]
	[InlineData(1709, 17, Ranks.CHALLENGER, 3, 179, 180)]
	[InlineData(1710, 18, Ranks.CHAMPION, 0, 0, 200)]
	[InlineData(2194, 20, Ranks.CHAMPION, 2, 84, 200)]
	public void RankFollowsTheXpTableAndChampionLevelsRepeatTheLastCost(int _Xp, int _Rank, Ranks _Step, int _Division, int _Left, int _ToReach)
	{
		new Session();
		RankingInfo _Info = RankingManager.Instance.Rank(_Xp);
		Assert.Equal((_Rank, _Step, _Division, _Left, _ToReach), (_Info.Rank, _Info.RankStep, _Info.RankDivision, _Info.Xp, _Info.XpToReach));
		// ChampionLevel equals the division only in Champion and is 0 below it.
		Assert.Equal(_Step == Ranks.CHAMPION ? _Division : 0, _Info.ChampionLevel);
	}

	[Fact]
	public void RankUpPaysTenGemsOnceAndRaisesOnRankUp()
	{
		Session _Session = new Session();
		RankingManager _Ranking = RankingManager.Instance;
		List<int> _Raised = new List<int>();
		_Ranking.OnRankUp += r => _Raised.Add(r);
		// 9 XP stays in rank 0 with no gems and no event.
		_Ranking.EarnXP(9);
		Assert.Equal((0, 0), (UserInfo.Instance.Currency, _Raised.Count));
		_Ranking.EarnXP(1);
		_Ranking.EarnXP(100);
		// Of the three calls, the two that cross a rank raise OnRankUp with the values 2 and 5.
		// Each pays 10 gems, 20 in all.
		Assert.Equal(20, UserInfo.Instance.Currency);
		Assert.Equal(new[] { 2, 5 }, _Raised);
		// ResetXp sets XP back to 0 but keeps the gems.
		_Session.Run("option ResetXp");
		Assert.Equal(0, _Ranking.XP);
		Assert.Equal(20, UserInfo.Instance.Currency);
	}

	[Fact]
	public void StreakCountersKeepTheBestAndResetOnADefeat()
	{
		Session _Session = new Session();
		GameTracker _Tracker = GameTracker.Instance;
		_Session.Run("click OnPlayButton");
		foreach (Team _Team in new[] { Team.A, Team.A, Team.B, Team.A })
		{
			Touchdown(_Team);
			_Session.Run("wait 1", "click OnSkip", "click SkipDelayer");
		}
		// Win, win, loss, win gives a best round streak of 2, a current streak of 1, 3 round wins
		// and 5 rounds played.
		Assert.Equal((2, 1, 3, 5), (_Tracker.NbBestRoundWinStreak, _Tracker.NbCurrentRoundWinStreak, _Tracker.NbRoundVictory, _Tracker.NbRoundPlayed));
		foreach (GamePhase _Phase in new[] { GamePhase.SUCCESS, GamePhase.SUCCESS, GamePhase.FAILURE, GamePhase.SUCCESS })
			Managers.GameManager.Instance.OnGameOver(_Phase);
		Assert.Equal((2, 1, 3), (_Tracker.NbBestMatchWinStreak, _Tracker.NbCurrentMatchWinStreak, _Tracker.NbMatchVictory));
	}

	[Fact]
	public void HistoryJsonRoundTripsAndCountsForfeitsAsLosses()
	{
		Session _Session = new Session();
		Match _Won = new Match { Result = MatchResult.Success, IsCompleted = true, TeamAUser = new HistoryTeam { Name = "YOU", Score = 3, Color = Color.blue, Rank = 4 }, TeamBOpponent = new HistoryTeam { Name = "Hornets", Score = 1 } };
		Match _Left = new Match { Result = MatchResult.Forfeit, IsCompleted = true, TeamAUser = new HistoryTeam { Name = "YOU" }, TeamBOpponent = new HistoryTeam { Name = "Titans" } };
		// The two matches are written in the '|'-joined format that history loads.
		PlayerPrefs.SetString("historySave", JsonUtility.ToJson(_Won) + "|" + JsonUtility.ToJson(_Left));
		_Session.Restart();
		List<Match> _History = HistoryManager.Instance.MatchHistory;
		Assert.Equal(2, _History.Count);
		Assert.Equal(JsonUtility.ToJson(_Won), JsonUtility.ToJson(_History[0]));
		Assert.Equal(Color.blue, _History[0].TeamAUser.Color);
		Assert.Equal(("Titans", MatchResult.Forfeit), (_History[1].TeamBOpponent.Name, _History[1].Result));
		// The forfeit counts as a loss, so 1 win of 2 gives 0.5.
		Assert.Equal(0.5f, HistoryManager.Instance.GetHistoryWinRate());
	}

	[Fact]
	public void BracketMovesThePlayerUpAndEndsOnTheFinalOrALoss()
	{
		new Session("With_AB_Tournament60s");
		TournamentManager _Tournament = TournamentManager.Instance;
		// Invoking the private phase handler moves the bracket without playing a match.
		MethodInfo _Phase = typeof(TournamentManager).GetMethod("OnGamePhaseChanged", BindingFlags.Instance | BindingFlags.NonPublic);
		void Change(GamePhase p) => _Phase.Invoke(_Tournament, new object[] { p });
		List<PersistentTeamInfos> _Teams = _Tournament.TournamentInfos.m_Teams;
		Change(GamePhase.GAME);
		// Entering GAME sets up 16 teams at step 0, with the player at index 0 and the opponent at
		// index 1.
		Assert.Equal((16, 0, true), (_Teams.Count(t => t.Step == 0), _Tournament.TournamentInfos.Step, _Tournament.TournamentInfos.Initialized));
		Assert.Same(_Teams[1], _Tournament.GetCurrentEnemyTeam());
		for (int _Round = 1; _Round <= 4; _Round++)
		{
			Change(GamePhase.SUCCESS);
			// Each win halves the teams that reach the round, 16 >> 1 = 8 then 4, 2 and 1, and the
			// player's step equals the round.
			Assert.Equal(16 >> _Round, _Teams.Count(t => t.Step == _Round));
			Assert.Equal(_Round, _Teams[0].Step);
		}
		Assert.Equal(TournamentManager.EState.WON, _Tournament.m_State);
		Assert.True(_Tournament.IsOver());
		Assert.False(_Tournament.TournamentInfos.Initialized);
		// Going to the menu and back to GAME starts a new bracket at step 0, and FAILURE then
		// marks it LOST.
		Change(GamePhase.MAIN_MENU);
		Change(GamePhase.GAME);
		Assert.Equal(0, _Tournament.TournamentInfos.Step);
		Change(GamePhase.FAILURE);
		Assert.Equal(TournamentManager.EState.LOST, _Tournament.m_State);
		Change(GamePhase.MAIN_MENU);
		// After a loss and the menu, a SUCCESS phase no longer moves the step.
		Change(GamePhase.SUCCESS);
		Assert.Equal(0, _Tournament.TournamentInfos.Step);
	}
}
