// Stand-in for the Apache Thrift C# runtime (synchronous subset).
using System.Collections.Generic;

namespace Thrift.Collections
{
	public class THashSet<T> : HashSet<T>
	{
	}
}
