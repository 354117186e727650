// Stand-in for the Apache Thrift C# runtime (synchronous subset).
using System.IO;

namespace Thrift.Transport
{
	public abstract class TTransport
	{
		public abstract int Read(byte[] buf, int off, int len);
		public abstract void Write(byte[] buf, int off, int len);

		public void ReadAll(byte[] buf, int off, int len)
		{
			int got = 0;
			while (got < len)
			{
				int n = Read(buf, off + got, len - got);
				// Thrift throws TTransportException here; this stub throws EndOfStreamException.
				if (n <= 0)
					throw new EndOfStreamException("Thrift transport: " + (len - got) + " bytes missing");
				got += n;
			}
		}
	}
}
