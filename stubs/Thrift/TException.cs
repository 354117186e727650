// Stand-in for the Apache Thrift C# runtime (synchronous subset).
using System;

namespace Thrift
{
	public class TException : Exception
	{
		public TException(string message) : base(message)
		{
		}
	}
}
