// Stand-in for the Apache Thrift C# runtime (synchronous subset).
namespace Thrift.Protocol
{
	public interface TBase : TAbstractBase
	{
		void Read(TProtocol iprot);
	}
}
