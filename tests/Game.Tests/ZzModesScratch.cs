using UnityEngine;
using Xunit;
public class ZzModesScratch
{
	[Fact]
	public void Trace()
	{
		Session s = new Session();
		string o = s.Run("click OnPlayButton", "drag 0 400 3");
		for (int i = 0; i < 120; i++)
		{
			o += s.Run("wait 1", "click SkipDelayer", "click OnSkip", "drag 0 400 1");
			Player h = Ball.Instance.Holder;
			o += i + " " + FSMManager.Instance.currentPhase + " ball " + Ball.Instance.transform.position + " holder " + (h ? h.Team + " " + h.PlayerType + " " + h.State + " " + h.transform.position : "-") + " human " + string.Join("", System.Linq.Enumerable.Select(Object.FindObjectsOfType<Player>(), p => p.PlayerType == PlayerType.Human ? p.transform.position.ToString() + p.State : "")) + "\n";
		}
		System.IO.File.WriteAllText("/tmp/zzm.txt", o);
	}
}
