using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
public class MatchScratch3
{
	[Fact]
	public void Observe()
	{
		var log = new System.Text.StringBuilder();
		Session s = new Session(System.Environment.GetEnvironmentVariable("M3COHORT"));
		s.Run("click OnPlayButton");
		float T() => Time.time;
		Ball b = Ball.Instance;
		b.OnBallHolderChange += (n, o, y) => log.AppendLine($"{T():0.00} holder {(n ? n.name + " " + n.PlayerType : "none")} <- {(o ? o.name : "none")} ball {b.transform.position}");
		b.OnTouchDown += (t, p) => log.AppendLine($"{T():0.00} TOUCHDOWN {t} by {p?.name}");
		FSMManager.Instance.onGamePhaseChanged += ph => { log.AppendLine($"{T():0.00} phase {ph} ball {b.transform.position} holder {b.Holder} score {Managers.GameManager.Instance.ScoreTeamA}-{Managers.GameManager.Instance.ScoreTeamB}"); if (ph == GamePhase.KICKOFF) foreach (Player p in PlayerManager.Instance.GetPlayers()) if (p.transform.position != p.m_SpawnPosition.position || p.State != MoveState.Run) log.AppendLine($"  not reset {p.name} {p.transform.position} {p.State}"); };
		foreach (Player p in PlayerManager.Instance.GetPlayers())
		{
			Player q = p;
			log.AppendLine($"player {p.name} {p.Team} {p.PlayerType} at {p.transform.position} skin {p.SkinController.ColorData?.name}/{p.SkinController.SkinData?.name} label '{p.GetComponentInChildren<TMPro.TextMeshPro>(true).text}' ctrl {p.GetComponent<Controller>()?.GetType().Name}");
			p.OnStateChange += st => { if (st == MoveState.Bumped || st == MoveState.Ragdoll || (st == MoveState.Run && (q.State == MoveState.Bumped || q.State == MoveState.Ragdoll))) log.AppendLine($"{T():0.00} {q.name} {q.State}->{st} at {q.transform.position}"); };
			p.m_MoveSystem.m_PhysicBody.OnTackleResult += (c, r) => log.AppendLine($"{T():0.00} tackle {q.name} {c.ThisPlayer.State} vs {c.CollidedPlayer.State} attacking {c.ThisPlayer.IsPlayerAttacking} -> {r}");
		}
		var seen = new HashSet<string>();
		var fld = typeof(IAController).GetField("m_CurrentBehaviour", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		float minZ = 0; UnityEngine.StandIn.Loop.OnFrame += () => { if (Ball.Instance.Holder && Ball.Instance.Holder.Team == Team.B) minZ = Mathf.Min(minZ, Ball.Instance.transform.position.z); foreach (var ia in Object.FindObjectsOfType<IAController>()) seen.Add(ia.GetComponent<Player>().Team + ":" + fld.GetValue(ia)); };
		Player pb = PlayerManager.Instance.GetPlayersFrom(Team.B)[1];
		string cmds = System.Environment.GetEnvironmentVariable("M3CMDS") ?? "drag 0 400 6|wait 20|show";
		foreach (string c in cmds.Split('|'))
		{
			log.AppendLine("> " + c);
			if (c == "fx") { int n0 = Object.FindObjectsOfType<SelfDestroy>().Length; pb.m_MoveSystem.m_PhysicBody.OnCollisionAnyDirection(default); log.AppendLine("fx per contact " + (Object.FindObjectsOfType<SelfDestroy>().Length - n0)); continue; }
			log.Append(s.Run(c));
			Player h = PlayerManager.Instance.GetPlayers()[0];
			log.AppendLine($"{T():0.00} human {h.transform.position} state {h.State} fwd {h.transform.forward} ball {b.transform.position} holder {b.Holder?.name} fx {Object.FindObjectsOfType<SelfDestroy>().Length}");
		}
		log.AppendLine("B min z " + minZ);
		log.AppendLine("behaviours " + string.Join(", ", seen.OrderBy(x => x)));
		System.IO.File.WriteAllText("/tmp/m3/obs.txt", log.ToString());
	}
}
