// Stand-in for SimpleJSON: the game imports the namespace but uses nothing from it; this
// placeholder only makes the namespace exist.
namespace SimpleJSON
{
	class Placeholder { }
}
