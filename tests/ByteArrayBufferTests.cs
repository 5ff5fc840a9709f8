using System;
using System.Collections.Generic;
using AssemblyCSharp;
using Xunit;

// The socket reader of Connection: bytes arrive in pieces and ByteArrayBuffer cuts them into frames
// (4-byte length, then the head: type id and error code, then the body).
public class ByteArrayBufferTests
{
	static byte[] Frame(int typeId, int error, byte[] body)
	{
		List<byte> b = new List<byte>();
		b.AddRange(BitConverter.GetBytes(8 + body.Length));
		b.AddRange(BitConverter.GetBytes(typeId));
		b.AddRange(BitConverter.GetBytes(error));
		b.AddRange(body);
		return b.ToArray();
	}

	[Fact]
	public void AFrameCutAcrossTwoReadsIsJoined()
	{
		byte[] first = Frame(50700101, 0, new byte[] { 1, 2, 3 });
		byte[] second = Frame(80400101, 7, new byte[] { 9, 8, 7, 6, 5 });
		byte[] stream = new byte[first.Length + second.Length];
		first.CopyTo(stream, 0);
		second.CopyTo(stream, first.Length);
		int cut = first.Length + 6; // inside the second frame's head
		ByteArrayBuffer buffer = new ByteArrayBuffer();

		buffer.pushByteArray(stream[..cut]);
		List<byte[]> got = buffer.split();
		Assert.Single(got);
		Assert.Equal(first[4..], got[0]);

		buffer.pushByteArray(stream[cut..]);
		got = buffer.split();
		Assert.Single(got);
		Assert.Equal(80400101, BitConverter.ToInt32(got[0], 0));
		Assert.Equal(7, BitConverter.ToInt32(got[0], 4));
		Assert.Equal(new byte[] { 9, 8, 7, 6, 5 }, got[0][8..]);
		Assert.Null(buffer.split());
	}

	[Fact]
	public void ALengthHeaderCutInTwoWaitsForTheRest()
	{
		byte[] frame = Frame(50999999, 0, new byte[0]);
		ByteArrayBuffer buffer = new ByteArrayBuffer();
		buffer.pushByteArray(frame[..2]);
		Assert.Null(buffer.split());
		buffer.pushByteArray(frame[2..]);
		List<byte[]> got = buffer.split();
		Assert.Single(got);
		Assert.Equal(50999999, BitConverter.ToInt32(got[0], 0));
	}
}
