/*
 * Serializes a ProtoMessage through the shared ProtoFactory instance into a fresh MemoryStream and
 * returns that stream's contents as a byte array.
 */
using UnityEngine;
using System.IO;
using Proto;

namespace AssemblyCSharp {
class ProtobufNet
{
	
	public static ProtoFactory protoSerializer = ProtoFactory.Instance();
	
	public static byte[] Serialize(ProtoMessage data)
	{
		byte[] result;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			protoSerializer.Serialize(memoryStream, data);
			if (memoryStream == null)
			{
				OutLog.Log("fuck-you");
				OutLog.forceUpdate();
			}
			result = memoryStream.ToArray();
		}
		return result;
	}
	
}
}
