// Stand-in for SRDebugger (debug panel package, absent here): the types its service interfaces in src/ name.
namespace SRDebugger.Services
{
	public class BugReport { }

	public interface IConsoleService { }
}
