using UnityEngine;
using Xunit;
public class ZzModesScratch
{
	[Fact]
	public void Trace()
	{
		string o = "";
		for (int m = 0; m < 16; m++)
		{
			Session s = new Session("With_AB_Game60s");
			s.Run("click OnPlayButton");
			string strat = m % 4 == 0 ? "wait 1" : m % 4 == 1 ? "drag 0 -400 1" : m % 4 == 2 ? "drag 400 0 1" : "drag 0 400 1";
			string seen = "";
			for (int i = 0; i < 40; i++)
			{
				s.Run(strat, "wait 1", "click SkipDelayer");
				string p = FSMManager.Instance.currentPhase.ToString();
				if (!seen.EndsWith(p + " ")) seen += p + " ";
			}
			o += strat + ": " + Managers.GameManager.Instance.ScoreTeamA + "-" + Managers.GameManager.Instance.ScoreTeamB + " " + seen + "\n";
		}
		System.IO.File.WriteAllText("/tmp/zzm.txt", o);
	}
}
