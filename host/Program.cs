// The start: a short console program doing the engine's part (Unity is absent): it registers the scene builders,
// loads the game scene and runs the player loop on commands typed one a line (see README.md).
using System;

public static class Program
{
	public static int Main(string[] _Args)
	{
		string _Cohort = null, _Language = null, _Prefs = "playerprefs.json";
		for (int i = 0; i + 1 < _Args.Length; i += 2)
		{
			switch (_Args[i])
			{
				case "--cohort": _Cohort = _Args[i + 1]; break;
				case "--language": _Language = _Args[i + 1]; break;
				case "--prefs": _Prefs = _Args[i + 1]; break;
				default: Console.Error.WriteLine("unknown setting " + _Args[i]); return 2;
			}
		}
		Commands _Commands = Commands.Start(_Cohort, _Language, _Prefs, Console.Out);
		string _Line;
		while ((_Line = Console.ReadLine()) != null)
		{
			if (!_Commands.Execute(_Line))
				return 0;
		}
		_Commands.Execute("quit");
		return 0;
	}
}
