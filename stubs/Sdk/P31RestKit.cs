// Stand-in for the P31RestKit plug-in's namespace: the game only imports it (using P31RestKit;).
// A namespace reaches another assembly only through a type in it, so it holds one internal,
// unused marker class.
namespace P31RestKit
{
	internal static class NamespaceMarker
	{
	}
}
