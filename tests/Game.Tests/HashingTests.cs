namespace GameTests;

using Xunit;

// The request hashing job: Crypto and HashUtility as the networking layer calls them.
public class HashingTests
{
	[Fact]
	public void RequestHashIsUppercaseSha512AndParamsJoinWithCommas()
	{
		Assert.Equal("DDAF35A193617ABACC417349AE20413112E6FA4E89A97EA20A9EEEE64B55D39A2192992A274FC1A836BA3C23A3FEEBBD454D4423643CE80E2A9AC94FA54CA49F", Crypto.CalcHashRequest("abc"));
		Assert.Equal("q1,7,True", Crypto.CreateParamString("q1", 7, true));
	}

	[Fact]
	public void DataModelHashIsLowercaseMd5()
	{
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HashUtility.MD5(System.Text.Encoding.ASCII.GetBytes("abc")));
	}
}
