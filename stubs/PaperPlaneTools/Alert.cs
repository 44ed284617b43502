// Stand-in for PaperPlaneTools' Alert (native alert dialog package, absent here): the type the platform adapter names.
namespace PaperPlaneTools
{
	public class Alert { }
}
