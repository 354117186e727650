// Stand-in for TouchScript: the game imports TouchScript.Gestures and TouchScript.Layers but uses
// nothing from them; these placeholders only make the namespaces exist.
namespace TouchScript.Gestures
{
	class Placeholder { }
}

namespace TouchScript.Layers
{
	class Placeholder { }
}
