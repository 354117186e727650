namespace GameTests;

using Thrift.Protocol;
using Thrift.Transport;
using Xunit;

// The data-model job: the configuration read as the game loads it refuses a file without its
// required config.
public class DataModelTests
{
	static DataModel Read(byte[] bytes)
	{
		DataModel model = new DataModel();
		model.Read(new TBinaryProtocol(new TMemoryBuffer(bytes)));
		return model;
	}

	[Fact]
	public void ModelWithoutConfigIsRefused()
	{
		TMemoryBuffer buffer = new TMemoryBuffer();
		TBinaryProtocol protocol = new TBinaryProtocol(buffer);
		// Only field 2 onwards: write a model and cut the ConfigDM field out by writing a fresh struct.
		protocol.WriteStructBegin(new TStruct("DataModel"));
		protocol.WriteFieldBegin(new TField("Quests", TType.Map, 9));
		protocol.WriteMapBegin(new TMap(TType.String, TType.Struct, 0));
		protocol.WriteMapEnd();
		protocol.WriteFieldEnd();
		protocol.WriteFieldStop();
		protocol.WriteStructEnd();
		Assert.Throws<TProtocolException>(() => Read(buffer.GetBuffer()));
	}
}
