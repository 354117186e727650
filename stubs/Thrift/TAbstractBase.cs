// Stand-in for the Apache Thrift C# runtime (synchronous subset).
namespace Thrift.Protocol
{
	public interface TAbstractBase
	{
		void Write(TProtocol oprot);
	}
}
