/*
 * Drives each game mode through a Session and reads back what the scene prints. Play starts a
 * match for a cohort. Score raises the Ball's touchdown event. Until and End poll the `show`
 * output in half-second steps until a phase appears, and Clock turns the ProgressionView clock
 * into seconds. The scene tests assert on the printed views and on GameModeManager's current mode.
 * The later tests call mode methods such as OnGameInit, OnGameOver and OnTouchDown in a set order
 * and set the two score fields with SetScore, so the order of those calls is the scenario under
 * test.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Dalmevan.LevelViews;
using Managers;
using UnityEngine;
using Xunit;

/// <summary>Each game mode run to its end through the scene, then the rules the ends rest on. Real touchdowns are
/// turned off (the end zone is moved out of the pitch) so the test decides the score by raising the Ball's event.</summary>
public class ModesTests
{
	private static GameManager Game => GameManager.Instance;

	/// <summary>
	/// A null cohort is passed straight to Session; the streak tests use Play(null) to get the
	/// touchdown-streak mode, as their casts show.
	/// </summary>
	private static Session Play(string _Cohort)
	{
		Session _Session = new Session(_Cohort);
		_Session.Run("click OnPlayButton");
		Ball.Instance.m_TouchDownPositionZ = 1e5f;
		return _Session;
	}

	/// <summary>A touchdown of _Team (team A's by the human, so it counts in the human's stats).</summary>
	private static void Score(Session _Session, Team _Team, bool _SkipPause = true)
	{
		// Only a team A touchdown names a scorer, the first Player whose PlayerType is Human, and
		// First throws if there is none; a team B touchdown passes null.
		Ball.Instance.OnTouchDown(_Team, _Team == Team.A ? Object.FindObjectsOfType<Player>().First(p => p.PlayerType == PlayerType.Human) : null);
		// SkipDelayer clears the pause after the score; the tests that inspect the break screen
		// pass false and skip it themselves.
		if (_SkipPause)
			_Session.Run("click SkipDelayer");
	}

	/// <summary>Runs half seconds until `show` prints the phase; returns all that was shown.</summary>
	private static string Until(Session _Session, string _Phase, float _Limit = 200)
	{
		string _All = "";
		// t only counts waits, so the default limit of 200 allows 400 polls of half a second
		// before giving up.
		for (float t = 0; t < _Limit; t += 0.5f)
		{
			string _Shown = _Session.Run("wait 0.5", "show");
			_All += _Shown;
			// The trailing comma makes the match exact, so a phase whose name only begins with
			// _Phase does not end the wait.
			if (_Shown.Contains("phase " + _Phase + ","))
				return _All;
		}
		// The failure message carries everything shown so far, so it lists the phases that did
		// appear.
		throw new Xunit.Sdk.XunitException("no phase " + _Phase + " in:\n" + _All);
	}

	/// <summary>Until the result phase, then a second more for the screen's delayed parts (the continue button).</summary>
	private static string End(Session _Session, string _Phase)
	{
		return Until(_Session, _Phase) + _Session.Run("wait 1", "show");
	}

	private static int Clock(string _Shown)
	{
		// The optional + accepts the overtime clock form. Group 1 holds the minutes and group 2
		// the two-digit seconds, so "1:29" gives 89. With no match the groups are empty and
		// int.Parse throws.
		Match _Match = Regex.Match(_Shown, @"\[ProgressionView\] \+?(\d+):(\d\d)");
		return int.Parse(_Match.Groups[1].Value) * 60 + int.Parse(_Match.Groups[2].Value);
	}

	[Theory]
	[InlineData("With_AB_Game60s", 60, 90)]
	[InlineData("With_AB_Game90s", 90, 120)]
	[InlineData("With_AB_Game120s", 120, 120)]
	public void OneTimedGameRunsOnTheScaledClockToItsResult(string _Cohort, int _Real, int _GameSeconds)
	{
		Session _Session = Play(_Cohort);
		// The expected value is real seconds per game second: 60/90 ≈ 0.667, 90/120 = 0.75 and
		// 120/120 = 1, compared to three decimals.
		Assert.Equal((float)_Real / _GameSeconds, Game.FakeSecondMultiplier, 3);
		int _Left = Clock(_Session.Run("wait 6", "show"));
		// After 6 real seconds the clock has lost 6*_GameSeconds/_Real game seconds in integer
		// division, with 2 seconds of slack. For 60 real over 90 game seconds that is 6*90/60 = 9,
		// so the clock must read 79 to 81.
		Assert.InRange(_Left, _GameSeconds - 2 - 6 * _GameSeconds / _Real, _GameSeconds - 6 * _GameSeconds / _Real);
		Score(_Session, Team.A);
		string _End = End(_Session, "SUCCESS");
		Assert.Contains("[TimeStopView] 1 | 0 | 0:00 | Time up", _End);
		// The two \d+ fields vary from run to run and are matched loosely.
		Assert.Matches(@"\[SuccessView\] Continue \| 1 \| 0 \| 1 \| \d+ \| \d+ \| 0  buttons: OnContinueButton", _End);
		Assert.Contains("phase MAIN_MENU", _Session.Run("click OnContinueButton", "show"));
	}

	[Theory]
	[InlineData("With_AB_TwoQuarters60s", "Half 2|1:29|Half time")]
	[InlineData("With_AB_FourQuarters40s", "Quarter 2|0:59|Quarter 2", "Quarter 3|0:59|Quarter 3", "Quarter 4|0:59|Quarter 4")]
	public void PeriodsEndInABreakUntilSkipped(string _Cohort, params string[] _Breaks)
	{
		Session _Session = Play(_Cohort);
		// Each break string splits into the next period's clock, its label, and the break title,
		// in that order.
		foreach (string[] _Break in _Breaks.Select(b => b.Split('|')))
		{
			string _Shown = Until(_Session, "GAME_MODE_BREAK");
			Assert.Contains("Time up", _Shown);
			Assert.Contains("[GameModeView] " + _Break[2] + "  buttons: OnSkip", _Shown);
			// After the skip, the next period must start with its own clock and label, for example
			// 1:29 and "Half 2" for the two-halves cohort.
			Assert.Contains("[ProgressionView] " + _Break[1] + " | " + _Break[0] + " |", _Session.Run("click OnSkip", "show"));
		}
		Score(_Session, Team.A);
		Assert.Contains("[SuccessView] Continue | 1 | 0 | 1 |", End(_Session, "SUCCESS"));
	}

	[Fact]
	public void TournamentWinsMoveUpAndTheFinalShowsTheVictory()
	{
		Session _Session = new Session("With_AB_Tournament60s");
		// The comparison with 4 inside the loop expects the final round to be the fourth; every
		// earlier round returns to the main menu.
		for (int i = 1; i <= TournamentManager.Instance.TournamentSteps; i++)
		{
			_Session.Run("click OnPlayButton");
			// The end-zone move from Play is repeated for every match of the same session.
			Ball.Instance.m_TouchDownPositionZ = 1e5f;
			Score(_Session, Team.A);
			End(_Session, "SUCCESS");
			Assert.Equal(i, TournamentManager.Instance.TournamentInfos.Step);
			Assert.Contains(i < 4 ? "phase MAIN_MENU" : "phase TOURNAMENT_VICTORY", _Session.Run("click OnContinueButton", "show"));
		}
		Assert.Equal(TournamentManager.EState.WON, TournamentManager.Instance.m_State);
		Assert.Matches(@"\[SuccessView\] .*buttons: OnContinueButton", _Session.Run("show"));
		Assert.Contains("phase MAIN_MENU", _Session.Run("click OnContinueButton", "show"));
		_Session.Run("click OnPlayButton");
		// Pressing Play after a won tournament starts a new bracket at step 0.
		Assert.Equal(0, TournamentManager.Instance.TournamentInfos.Step);
	}

	[Fact]
	public void BestOfThreeEndsWhenATeamHasTwoGames()
	{
		Session _Session = Play("With_AB_BestOfThree60s");
		BestOfSeriesSubView _Dots = GameModeView.Instance.m_BestOfSeriesSubView;
		Score(_Session, Team.B);
		Assert.Contains("[GameModeView] Defeat | Match 1  buttons: OnSkip", Until(_Session, "GAME_MODE_BREAK"));
		// A first loss is written into the last slot (index 2), and only that dot turns yellow.
		Assert.Equal(new[] { Team.None, Team.None, Team.B }, ((BestOfSeriesMode)GameModeManager.Instance.GameMode).m_SeriesWon);
		Assert.Equal(new[] { MatchSerieDot.EDisplayMode.BLACK, MatchSerieDot.EDisplayMode.BLACK, MatchSerieDot.EDisplayMode.YELLOW }, _Dots.m_MatchSeries.Select(d => d.m_VisualMode));
		Assert.Contains("[ProgressionView] 0:59 | Match 2 | You | 0 |", _Session.Run("click OnSkip", "show"));
		Score(_Session, Team.A);
		Assert.Contains("[GameModeView] Victory | Match 2  buttons: OnSkip", Until(_Session, "GAME_MODE_BREAK"));
		_Session.Run("click OnSkip");
		// A second win for team A ends the series, so this match finishes on SUCCESS instead of
		// another break.
		Score(_Session, Team.A);
		Assert.Contains("[SuccessView] Continue | 2 |", End(_Session, "SUCCESS"));
		GameResultSubView _Result = SuccessView.Instance.m_GameResultSubView;
		Assert.True(_Result.m_BestOfSeriesGameObject.activeSelf && !_Result.m_TimeBreakGameObject.activeSelf);
		Assert.All(_Result.m_MatchSerieDots, d => Assert.Equal(MatchSerieDot.EDisplayMode.YELLOW, d.m_VisualMode));
	}

	[Fact]
	public void StreakOfFiveWinsWithARevivedLoss()
	{
		Session _Session = Play(null);
		WinStreakSubView _Streak = GameModeView.Instance.m_WinStreakSubView;
		// The pause is left in place so the break screen stays up and the streak sprite and cursor
		// can be read.
		Score(_Session, Team.A, false);
		Assert.Contains("Match 1 | Victory  buttons: OnSkip", _Session.Run("show"));
		Assert.Same(_Streak.winOrFailImageArray[0], _Streak.winOrFailImage.sprite);
		Assert.Equal(_Streak.m_MatchSeries[0].RectTransform.position.y, _Streak.m_Cursor.rectTransform.position.y);
		_Session.Run("wait 2");
		// Two seconds later the cursor has moved from the first dot to the second, compared to two
		// decimals.
		Assert.Equal(_Streak.m_MatchSeries[1].RectTransform.position.y, _Streak.m_Cursor.rectTransform.position.y, 2);

		TouchdownStreakMode _Mode = (TouchdownStreakMode)GameModeManager.Instance.GameMode;
		_Session.Run("click OnSkip");
		Score(_Session, Team.B, false);
		// A loss at step 0 offers the rewarded-video button and leaves the step at 0.
		Assert.Contains("Defeat  buttons: OnRVButton, OnSkip", _Session.Run("show"));
		Assert.Same(_Streak.winOrFailImageArray[1], _Streak.winOrFailImage.sprite);
		Assert.Equal(0, _Mode.GetCurrentStep());
		// The Resurgence 1 message counts as a watched video. The loss is undone, the step becomes
		// 1, the last result becomes Success, and play goes on to Match 2.
		Assert.Contains("[ProgressionView] Match 2 |", _Session.Run("message MyselfAdsManager Resurgence 1", "show"));
		Assert.Equal(1, _Mode.GetCurrentStep());
		Assert.Equal(MatchResult.Success, _Mode.GetLastResult());

		// Four more wins take the streak from 1 to 5 and end the series.
		for (int i = 0; i < 4; i++)
		{
			Score(_Session, Team.A, false);
			_Session.Run("click OnSkip");
		}
		Assert.Contains("[SuccessView] Continue |", End(_Session, "SUCCESS"));
		Assert.True(SuccessView.Instance.m_GameResultSubView.m_WinStreakGameObject.activeSelf);
		Assert.Contains("phase MAIN_MENU", _Session.Run("click OnContinueButton", "show"));
	}

	[Fact]
	public void DrawGoesToGoldenGoalAndALostMatchOffersExtraTime()
	{
		Session _Session = Play("With_AB_Game60s");
		// With no score the 60-second game is a draw. It goes to OVERTIME, then to a kickoff with
		// a +0:0 clock in golden goal.
		Assert.Contains("[TimeStopView] 0 | 0 | 0:00 | Overtime", Until(_Session, "OVERTIME"));
		Assert.Contains("[ProgressionView] +0:0", Until(_Session, "KICKOFF"));
		Assert.True(Game.IsGoldenGoal());
		Score(_Session, Team.B, false);
		// Conceding in golden goal passes through ENDTIME to EXTRATIME, which offers a revive, a
		// continue and a defeat.
		string _Lost = Until(_Session, "EXTRATIME");
		Assert.Contains("phase ENDTIME", _Lost);
		Assert.Contains("buttons: OnRvContinueButton, ContinueButton, ContinueToDefeat", _Lost);

		// The revive kicks off with 16 seconds and golden goal off; after 5 more seconds the clock
		// reads 16 - 5 = 11.
		string _Revived = _Session.Run("message MyselfAdsManager Resurgence 1", "show");
		Assert.Contains("phase KICKOFF", _Revived);
		Assert.Contains("[ProgressionView] 0:16 | You | 0 |", _Revived);
		Assert.False(Game.IsGoldenGoal());
		Assert.Equal(11, Clock(_Session.Run("wait 5", "show")));
		// A limit of 20 covers the 11 seconds left.
		Until(_Session, "EXTRATIME", 20);
		string _Failed = _Session.Run("click ContinueToDefeat", "show");
		Assert.Matches(@"\[FailureView\] Continue \| 0 \| 1 \| 0 \| \d+ \| \d+ \| 0  buttons: OnContinueButton", _Failed);
		Assert.Contains("phase MAIN_MENU", _Session.Run("click OnContinueButton", "wait 1", "show"));
	}

	[Fact]
	public void WithTheFlagsOffADrawOrADefeatEndsTheMatch()
	{
		Session _Session = Play("With_AB_Game60s");
		// With golden goal off, a 0-0 draw ends straight in FAILURE with no OVERTIME phase.
		_Session.Run("option GoaldenGoal false");
		string _Draw = End(_Session, "FAILURE");
		Assert.DoesNotContain("OVERTIME", _Draw);
		Assert.Contains("[FailureView] Continue | 0 | 0 |", _Draw);

		_Session = Play("With_AB_Game60s");
		// With extra time off, a defeat ends at time up without an EXTRATIME phase.
		Game.ExtraTimeActive = false;
		Score(_Session, Team.B);
		string _Defeat = End(_Session, "FAILURE");
		Assert.Contains("Time up", _Defeat);
		Assert.DoesNotContain("EXTRATIME", _Defeat);
		Assert.Contains("[FailureView] Continue | 0 | 1 |", _Defeat);
	}

	private static void SetScore(int _A, int _B)
	{
		// The private score fields are written through SceneKit.Set, so the modes read a score
		// that no touchdown produced.
		SceneKit.Set(Game, "m_ScoreTeamA", _A);
		SceneKit.Set(Game, "m_ScoreTeamB", _B);
	}

	[Fact]
	public void TimeBreakIsOverAfterItsPeriodsAndComparesScores()
	{
		Play("With_AB_TwoQuarters60s");
		TimeBreakMode _Mode = (TimeBreakMode)GameModeManager.Instance.GameMode;
		// At time 0 the first OnGameOver ends only the first of two periods; the second call ends
		// the mode.
		_Mode.OnGameInit();
		Game.SetTime(0);
		_Mode.OnGameOver();
		Assert.False(_Mode.IsOver());
		_Mode.OnGameOver();
		Assert.True(_Mode.IsOver());
		SetScore(1, 1);
		Assert.Equal(MatchResult.Draw, _Mode.MatchResult);
		Assert.False(_Mode.IsWinner(Team.A) || _Mode.IsWinner(Team.B));
		SetScore(1, 2);
		Assert.Equal(MatchResult.Defeat, _Mode.MatchResult);
		Assert.True(_Mode.IsWinner(Team.B));
		SetScore(3, 2);
		Assert.Equal(MatchResult.Success, _Mode.MatchResult);
		// For this 3 to 2 win the reward is c_WinXP + 3.
		Assert.Equal(TimeBreakMode.c_WinXP + 3, _Mode.GetRewardXP(MatchResult.Success));
		// With time left the mode is not over, but ForceGoldenGoal makes IsOver true again.
		Game.SetTime(5);
		Assert.False(_Mode.IsOver());
		Game.ForceGoldenGoal();
		Assert.True(_Mode.IsOver());
	}

	[Fact]
	public void BestOfSeriesFillsWinsFromBothEndsAndRevivesByUndoingALoss()
	{
		Play("With_AB_BestOfThree60s");
		BestOfSeriesMode _Mode = (BestOfSeriesMode)GameModeManager.Instance.GameMode;
		_Mode.OnGameInit();
		SetScore(2, 2);
		// A 2-2 draw records Draw and does not move the step.
		_Mode.OnGameOver();
		Assert.Equal(MatchResult.Draw, _Mode.GetLastResult());
		Assert.Equal(0, _Mode.GetCurrentStep());
		// The loss goes into the last slot and the win into the first, so wins fill from both
		// ends: [A, None, B].
		SetScore(0, 1);
		_Mode.OnGameOver();
		SetScore(1, 0);
		_Mode.OnGameOver();
		Assert.Equal(new[] { Team.A, Team.None, Team.B }, _Mode.m_SeriesWon);
		Assert.False(_Mode.IsOver());
		SetScore(0, 3);
		_Mode.OnGameOver();
		Assert.True(_Mode.IsOver() && _Mode.IsWinner(Team.B));
		Assert.Equal(MatchResult.Defeat, _Mode.MatchResult);
		// OnLoadExtraTime takes back the deciding loss. The array returns to [A, None, B] and the
		// series is open again.
		_Mode.OnLoadExtraTime();
		Assert.Equal(new[] { Team.A, Team.None, Team.B }, _Mode.m_SeriesWon);
		Assert.False(_Mode.IsOver());
	}

	[Fact]
	public void StreakIsClampedEndsAtItsLengthAndAReviveRollsBackOneResult()
	{
		Play(null);
		TouchdownStreakMode _Mode = (TouchdownStreakMode)GameModeManager.Instance.GameMode;
		_Mode.OnGameInit();
		Assert.True(Game.IsGoldenGoal());
		// A loss at step 0 keeps the step at 0, because the streak is clamped there.
		_Mode.OnTouchDown(Team.B);
		Assert.Equal(0, _Mode.GetCurrentStep());
		// Two wins reach step 2, then the loss drops it to 1 and sets LastGameWasLost.
		_Mode.OnTouchDown(Team.A);
		_Mode.OnTouchDown(Team.A);
		_Mode.OnTouchDown(Team.B);
		Assert.Equal(1, _Mode.GetCurrentStep());
		Assert.True(_Mode.LastGameWasLost);
		// The revive rolls back that one loss: step 2 again, last result Success, phase KICKOFF.
		_Mode.OnRVShownWhileFailure();
		Assert.Equal(2, _Mode.GetCurrentStep());
		Assert.Equal(MatchResult.Success, _Mode.GetLastResult());
		Assert.Equal(GamePhase.KICKOFF, FSMManager.Instance.currentPhase);
		// Six wins from step 2 stop at 5, the streak length.
		for (int i = 0; i < 6; i++)
			_Mode.OnTouchDown(Team.A);
		Assert.Equal(5, _Mode.GetCurrentStep());
		Assert.True(_Mode.IsOver() && _Mode.IsWinner(Team.A) && !_Mode.IsWinner(Team.B));
		// The reward for the finished streak here is 8 * c_WinXP + 2.
		Assert.Equal(8 * TouchdownStreakMode.c_WinXP + 2, _Mode.GetRewardXP(MatchResult.Success));
	}
}
