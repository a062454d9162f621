/*
 * Checks that the Vector2, Vector3 and Vector4 converters write a Keys array first, naming the
 * fields in order, and then each field under its own name; 1 comes out as 1.0 because Json.NET
 * writes a float with a decimal point.
 */
using JsonDotNet.Extras.CustomConverters;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class ConverterTests
{
	[Fact]
	public void VectorsWriteTheirKeysFirstThenTheirFields()
	{
		Assert.Equal("{\"Keys\":[\"x\",\"y\"],\"x\":1.0,\"y\":2.0}",
			JsonConvert.SerializeObject(new Vector2(1, 2), new Vector2Converter()));
		Assert.Equal("{\"Keys\":[\"x\",\"y\",\"z\"],\"x\":1.0,\"y\":2.0,\"z\":3.0}",
			JsonConvert.SerializeObject(new Vector3 { x = 1, y = 2, z = 3 }, new Vector3Converter()));
		Assert.Equal("{\"Keys\":[\"x\",\"y\",\"z\",\"w\"],\"x\":1.0,\"y\":2.0,\"z\":3.0,\"w\":4.0}",
			JsonConvert.SerializeObject(new Vector4 { x = 1, y = 2, z = 3, w = 4 }, new Vector4Converter()));
	}
}
