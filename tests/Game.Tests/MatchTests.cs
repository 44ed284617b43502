/*
 * Drives the game through Session commands and the Loop stepper, then checks the live singletons:
 * a touchdown and the kickoff reset after it, tackle outcomes by move state and facing, who keeps
 * the ball after an interception, how long bumps and ragdolls last, loose-ball pickup and
 * out-of-bounds drops, and the map, intercept and geometry helpers. Tests that touch players
 * create a Session first, because Players reads them from PlayerManager.Instance.
 */
using System.Collections.Generic;
using System.Linq;
using Managers;
using UnityEngine;
using UnityEngine.StandIn;
using VoodooMaths;
using Xunit;

public class MatchTests
{
	private static List<Player> Players(Team _Team)
	{
		return PlayerManager.Instance.GetPlayersFrom(_Team);
	}

	/// <summary>
	/// Compares by distance, not per axis: with the default 0.01, a difference of 0.008 on each of
	/// two axes fails, being about 0.0113 apart.
	/// </summary>
	private static void AssertNear(Vector3 _Expected, Vector3 _Actual, float _Tolerance = 0.01f)
	{
		Assert.True(Vector3.Distance(_Expected, _Actual) <= _Tolerance, "expected " + _Expected + ", got " + _Actual);
	}

	/// <summary>
	/// Yaw turns about Y: 0 faces +Z, 180 faces -Z and 90 faces +X. RunInto and the side-line check
	/// aim players this way.
	/// </summary>
	private static void Put(Player _Player, Vector3 _Position, float _Yaw)
	{
		_Player.transform.position = _Position;
		_Player.transform.rotation = Quaternion.Euler(0, _Yaw, 0);
	}

	[Fact]
	public void TouchdownScoresShowsTheOverlayAndPlayResumesAtKickoff()
	{
		Random.InitState(7);
		Session _Session = new Session("With_AB_Game60s");
		string _Shown = _Session.Run("click OnPlayButton", "show");
		Assert.Contains("phase KICKOFF, time scale 1", _Shown);
		Assert.Contains("[ProgressionView] 1:29 | You | 0 | ", _Shown);
		Player _Human = Players(Team.A)[0];
		Assert.Equal(PlayerType.Human, _Human.PlayerType);
		Assert.Equal(6, Players(Team.B).Count);

		// Screen up, turned by the camera, runs towards the opponents' end; the camera rig follows.
		float _CameraZ = Camera.main.transform.position.z;
		_Session.Run("drag 0 400 0.9");
		Assert.True(_Human.transform.position.z > -20f && Mathf.Abs(_Human.transform.position.x) < 10f, _Human.transform.position.ToString());
		Assert.True(Camera.main.transform.position.z > _CameraZ + 20f);
		// Waits in steps of 2 for at most 29 steps, 58 in all, stopping once the phase leaves
		// KICKOFF. Exactly one side must then have scored, once.
		for (int i = 0; i < 29 && FSMManager.Instance.currentPhase == GamePhase.KICKOFF; i++)
			_Session.Run("wait 2");
		int _A = GameManager.Instance.ScoreTeamA, _B = GameManager.Instance.ScoreTeamB;
		Assert.Equal(1, _A + _B);
		_Shown = _Session.Run("show");
		// During the touchdown pause time runs at 0.07, and the clock shown has moved off 1:29.
		Assert.Contains("phase TOUCHDOWN, time scale 0.07", _Shown);
		Assert.Matches(@"\[TimeStopView\] " + _A + " \\| " + _B + @" \| \d:\d\d \| Touchdown", _Shown);
		Assert.DoesNotContain("| 1:29 |", _Shown);

		// SkipDelayer ends the pause at once. The new kickoff leaves the ball unheld, 5 above the
		// origin, with every player within 0.5 of its spawn point.
		_Shown = _Session.Run("click SkipDelayer", "show");
		Assert.Contains("phase KICKOFF, time scale 1", _Shown);
		Assert.Matches(@"\[ProgressionView\] \d:\d\d \| You \| " + _A + @" \| .* \| " + _B + " \\|", _Shown);
		Assert.Null(Ball.Instance.Holder);
		AssertNear(Vector3.up * 5, Ball.Instance.transform.position, 0.1f);
		foreach (Player _Player in PlayerManager.Instance.GetPlayers())
			AssertNear(_Player.m_SpawnPosition.position, _Player.transform.position, 0.5f);

		// Untouched, the touchdown's pause ends by itself after a few seconds.
		Ball.Instance.OnTouchDown(Team.B, null);
		// OnTouchDown called directly with a null second argument is enough to start the pause; 4
		// waited seconds bring back KICKOFF.
		Assert.Contains("phase TOUCHDOWN", _Session.Run("show"));
		Assert.Contains("phase KICKOFF, time scale 1", _Session.Run("wait 4", "show"));
	}

	#region Tackles

	private TackleResult? m_ResultA, m_ResultB;

	/// <summary>_A runs at _B, which stands 12 ahead facing _A or turning its back. In the menu nothing steers the
	/// players nor rewrites their states; in play the ball's holder changes need the match's trackers.</summary>
	private void RunInto(Player _A, MoveState _StateA, Player _B, MoveState _StateB, bool _BFacesA)
	{
		// Handlers from earlier calls are never removed and still fire. Resetting both fields
		// first and ??= keep only the first report of this run.
		m_ResultA = m_ResultB = null;
		_A.m_MoveSystem.m_PhysicBody.OnTackleResult += (_Data, _Result) => m_ResultA ??= _Result;
		_B.m_MoveSystem.m_PhysicBody.OnTackleResult += (_Data, _Result) => m_ResultB ??= _Result;
		Put(_A, new Vector3(250, 0, 400), 0);
		Put(_B, new Vector3(250, 0, 412), _BFacesA ? 180 : 0);
		_A.State = _StateA;
		_B.State = _StateB;
		PhysicBody _Body = _A.m_MoveSystem.m_PhysicBody;
		// Only A moves, at speed 100; B just needs collision on for the contact to register.
		_Body.MovementActive = _Body.CollisionActive = _B.m_MoveSystem.m_PhysicBody.CollisionActive = true;
		_Body.Speed = 100;
		for (int i = 0; i < 20 && m_ResultA == null; i++)
			Loop.Frame();
	}

	/// <summary>
	/// Rows: a sprinter beats a facing runner, who ragdolls; two facing runners draw and both bump;
	/// hitting a turned back draws for A but ragdolls B; an idle A hit against a runner fails, and
	/// both end bumped.
	/// </summary>
	[Theory]
	[InlineData(MoveState.Sprint, MoveState.Run, true, TackleResult.Success, MoveState.Sprint, TackleResult.Failure, MoveState.Ragdoll)]
	[InlineData(MoveState.Run, MoveState.Run, true, TackleResult.Draw, MoveState.Bumped, TackleResult.Draw, MoveState.Bumped)]
	[InlineData(MoveState.Run, MoveState.Run, false, TackleResult.Draw, MoveState.Bumped, TackleResult.Failure, MoveState.Ragdoll)]
	[InlineData(MoveState.Idle, MoveState.Run, true, TackleResult.Failure, MoveState.Bumped, TackleResult.Success, MoveState.Bumped)]
	public void TackleOutcomeFollowsStateOrderAndFacing(MoveState _Human, MoveState _Ai, bool _AiFaces, TackleResult _HumanResult, MoveState _HumanAfter, TackleResult _AiResult, MoveState _AiAfter)
	{
		new Session();
		Player _A = Players(Team.A)[0], _B = Players(Team.B)[1];
		RunInto(_A, _Human, _B, _Ai, _AiFaces);
		Assert.Equal(_HumanResult, m_ResultA);
		Assert.Equal(_HumanAfter, _A.State);
		Assert.Equal(_AiResult, m_ResultB);
		Assert.Equal(_AiAfter, _B.State);
		// A ragdolled player is put straight back on its spawn point, and a RagDoll object
		// appears.
		if (_AiAfter == MoveState.Ragdoll)
		{
			Assert.Equal(_B.m_SpawnPosition.position, _B.transform.position);
			Assert.NotNull(Object.FindObjectOfType<RagDoll>());
		}
		// The human's bump booster (speed 150, from 100 before) fires on a clean success only.
		Assert.Equal(_HumanResult == TackleResult.Success, _A.m_MoveSystem.m_PhysicBody.Speed > 110f);
	}

	[Fact]
	public void InterceptionHandsTheBallToAHumanWinnerOnly()
	{
		new Session().Run("click OnPlayButton");
		Player _Human = Players(Team.A)[0], _Carrier = Players(Team.B)[1], _Tackler = Players(Team.B)[2];
		Ball.Instance.Holder = _Carrier;
		RunInto(_Human, MoveState.Run, _Carrier, MoveState.BallHolder, true);
		Assert.Equal(TackleResult.SuccessInterception, m_ResultA);
		Assert.Same(_Human, Ball.Instance.Holder);
		Assert.Equal(MoveState.BallHolder, _Human.State);
		// An interception gives no bump booster: the speed stays under 110, from 100.
		Assert.True(_Human.m_MoveSystem.m_PhysicBody.Speed < 110f);
		Assert.Equal(MoveState.Ragdoll, _Carrier.State);

		_Tackler.m_MoveSystem.m_PhysicBody.Speed = 60;
		// Roles swap: the human now carries and runs into a facing tackler. The AI winner takes
		// the ball off the human but does not keep it, so the ball ends unheld.
		RunInto(_Human, MoveState.BallHolder, _Tackler, MoveState.Run, true);
		Assert.Equal(TackleResult.Failure, m_ResultA);
		Assert.Equal(TackleResult.SuccessInterception, m_ResultB);
		Assert.Null(Ball.Instance.Holder);
		Assert.Equal(MoveState.Bumped, _Human.State);
	}

	[Fact]
	public void BumpedAndRagdolledPlayersRecoverAfterTheirStateDuration()
	{
		new Session();
		Player _Bumped = Players(Team.B)[1], _Knocked = Players(Team.B)[2];
		float _RunMinAngularSpeed = _Bumped.m_MoveSystem.m_PhysicBody.MinAngularSpeed;
		// Moved far off first, so that the spawn check below shows the ragdoll moved it back.
		_Knocked.transform.position = new Vector3(200, 0, 0);
		// Entering Bumped from BallHolder shows the carrier's turning limits are undone.
		_Bumped.State = MoveState.BallHolder;
		_Bumped.State = MoveState.Bumped;
		_Knocked.State = MoveState.Ragdoll;
		Assert.Equal(_Knocked.m_SpawnPosition.position, _Knocked.transform.position);
		// Still bumped at 0.5 s and running at 0.7 s, so a bump lasts between 0.5 and 0.7 s. The
		// ragdoll still holds at 0.7 s and is over by 2.1 s.
		Loop.RunSeconds(0.5f);
		Assert.Equal(MoveState.Bumped, _Bumped.State);
		Loop.RunSeconds(0.2f);
		Assert.Equal(MoveState.Run, _Bumped.State);
		Assert.True(_Bumped.m_MoveSystem.m_PhysicBody.MovementActive);
		// A carrier's turning limits do not outlast the ball.
		Assert.Equal(_RunMinAngularSpeed, _Bumped.m_MoveSystem.m_PhysicBody.MinAngularSpeed);
		Assert.Equal(MoveState.Ragdoll, _Knocked.State);
		Loop.RunSeconds(1.4f);
		Assert.Equal(MoveState.Run, _Knocked.State);
	}

	[Fact]
	public void EachKickoffKeepsOneCollisionEffectPerContact()
	{
		new Session().Run("click OnPlayButton");
		// After three extra kickoffs, one collision must still add exactly one SelfDestroy object,
		// not one per kickoff.
		for (int i = 0; i < 3; i++)
			GameManager.Instance.LoadKickOff();
		int _Before = Object.FindObjectsOfType<SelfDestroy>().Length;
		Players(Team.B)[1].m_MoveSystem.m_PhysicBody.OnCollisionAnyDirection(default);
		Assert.Equal(_Before + 1, Object.FindObjectsOfType<SelfDestroy>().Length);
	}

	#endregion

	#region Ball

	[Fact]
	public void LooseBallIsPickedUpOnContactUnlessBumpedAndDroppedOutOfBounds()
	{
		new Session().Run("click OnPlayButton");
		Ball _Ball = Ball.Instance;
		Vector3 _Spot = new Vector3(_Ball.transform.position.x, 0, _Ball.transform.position.z);
		Player _Bumped = Players(Team.B)[0], _Human = Players(Team.A)[0];
		_Bumped.State = MoveState.Bumped;
		_Bumped.transform.position = _Spot;
		Loop.Frame();
		Loop.Frame();
		Assert.Null(_Ball.Holder);

		_Bumped.transform.position = new Vector3(-200, 0, 0);
		Loop.Frame();
		_Human.transform.position = _Spot;
		for (int i = 0; i < 3 && _Ball.Holder == null; i++)
			Loop.Frame();
		Assert.Same(_Human, _Ball.Holder);
		Assert.Equal(MoveState.BallHolder, _Human.State);
		Assert.Equal(Team.A, _Ball.Team);

		// Facing the side line 5 inside it, the carried ball is 3 beyond it.
		Put(_Human, new Vector3(_Ball.m_PitchSizeX - 5, 0, 0), 90);
		// The carried ball, at PitchSizeX + 3, must within 3 frames lose holder and team, lie more
		// than 10 inside the line and move back toward the pitch.
		for (int i = 0; i < 3 && _Ball.Holder != null; i++)
			Loop.Frame();
		Assert.Null(_Ball.Holder);
		Assert.Equal(Team.None, _Ball.Team);
		Assert.True(_Ball.transform.position.x < _Ball.m_PitchSizeX - 10, _Ball.transform.position.ToString());
		Assert.True(_Ball.GetComponent<Rigidbody>().velocity.x < 0);
	}

	#endregion

	#region Queries and geometry

	[Fact]
	public void MapQueriesTakeSquaredRadiiSkipTheIgnoredFilterKindsAndClearTheList()
	{
		MapManager _Map = new GameObject("Map").AddComponent<MapManager>();
		GameObject _Self = new GameObject("Self"), _Near = new GameObject("Near"), _Far = new GameObject("Far");
		// Near is 3 away, squared 9; Far is 10 away, squared 100. Near alone is registered with
		// the extra argument 1.
		_Map.Register(_Self, Vector3.zero);
		_Map.Register(_Near, new Vector3(3, 0, 0), 1);
		_Map.Register(_Far, new Vector3(0, 0, 10));
		// Radii are squared and inclusive: 9 finds Near at squared distance 9 and 8.9 does not.
		// With 0 as the last argument, Near is not seen at all.
		Assert.True(_Map.IsEntityPresent(_Self, Vector3.zero, 9f));
		Assert.False(_Map.IsEntityPresent(_Self, Vector3.zero, 8.9f));
		Assert.False(_Map.IsEntityPresent(_Self, Vector3.zero, 9f, 0));
		// The querier itself is skipped: asked from Near with radius 0, Self at distance 0 is
		// found.
		Assert.True(_Map.IsEntityPresent(_Near, Vector3.zero, 0f));

		// Far is put in first to show that FindEntities clears the list; at squared distance 100,
		// Far lies outside 9.
		List<GameObject> _Found = new List<GameObject> { _Far };
		_Map.FindEntities(_Self, Vector3.zero, 9f, ref _Found);
		Assert.Equal(new[] { _Near }, _Found);
		_Map.FindEntities(_Self, Vector3.zero, 100f, ref _Found, 0);
		Assert.Equal(new[] { _Far }, _Found);
		// Near moves to squared distance 400, beyond 100, and Far is gone. A null querier skips
		// nothing, so only Self remains.
		_Map.UpdatePosition(_Near, new Vector3(0, 0, 20));
		_Map.Unregister(_Far);
		_Map.FindEntities(null, Vector3.zero, 100f, ref _Found);
		Assert.Equal(new[] { _Self }, _Found);
	}

	[Fact]
	public void InterceptPointAndGeometryServeTheRushAndTheBallMarker()
	{
		// A runner at speed 10 meets a target 30 away crossing at 5: t = sqrt(12), so the point is 10t from the runner.
		Vector3 _Meet = Trajectory.FirstOrderIntercept(Vector3.zero, Vector3.zero, 10f, new Vector3(30, 0, 0), new Vector3(0, 0, 5));
		AssertNear(new Vector3(30, 0, 5 * Mathf.Sqrt(12)), _Meet);
		Assert.Equal(10 * Mathf.Sqrt(12), _Meet.magnitude, 3);
		// A target running away faster is never met: its own position comes back.
		AssertNear(new Vector3(10, 0, 0), Trajectory.FirstOrderIntercept(Vector3.zero, Vector3.zero, 5f, new Vector3(10, 0, 0), new Vector3(20, 0, 0)));

		// In X-Z the segments cross at (5, 5) though they lie at heights 3 and 0. The crossing
		// takes the first segment's height.
		Assert.True(Geometry.AreLineSegmentsCrossing(new Vector3(0, 3, 0), new Vector3(10, 3, 10), new Vector3(0, 0, 10), new Vector3(10, 0, 0), out Vector3 _Cross));
		AssertNear(new Vector3(5, 3, 5), _Cross);
		// The first segment stops at (4, 4), short of the line x + z = 10, so the result is false
		// with a zero point. The parallel segments at z = 0 and z = 1 below give the same.
		Assert.False(Geometry.AreLineSegmentsCrossing(Vector3.zero, new Vector3(4, 0, 4), new Vector3(0, 0, 10), new Vector3(10, 0, 0), out _Cross));
		Assert.Equal(Vector3.zero, _Cross);
		Assert.False(Geometry.AreLineSegmentsCrossing(Vector3.zero, new Vector3(10, 0, 0), new Vector3(0, 0, 1), new Vector3(10, 0, 1), out _Cross));
		Assert.Equal(Vector3.zero, _Cross);

		// A camera ray down to the ground; a ray along the ground or away from it gives no point.
		Assert.True(Geometry.LinePlaneIntersection(out Vector3 _Ground, new Vector3(0, 10, 0), new Vector3(0, -1, 1), Vector3.up, Vector3.zero));
		AssertNear(new Vector3(0, 0, 10), _Ground);
		Assert.False(Geometry.LinePlaneIntersection(out _Ground, new Vector3(0, 10, 0), Vector3.forward, Vector3.up, Vector3.zero));
		Assert.Equal(Vector3.zero, _Ground);
		Assert.False(Geometry.LinePlaneIntersection(out _Ground, new Vector3(0, 10, 0), Vector3.up, Vector3.up, Vector3.zero));
		Assert.Equal(Vector3.zero, _Ground);
	}

	#endregion
}
