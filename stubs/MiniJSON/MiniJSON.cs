// Stand-in for MiniJSON: the game imports the namespace but its Json calls bind to Facebook.MiniJSON;
// this placeholder only makes the namespace exist.
namespace MiniJSON
{
	class Placeholder { }
}
