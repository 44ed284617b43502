// Stand-in for the Facebook SDK (absent here): only its namespace, which src/ imports and never uses.
namespace Facebook.Unity
{
	internal static class Marker { }
}
