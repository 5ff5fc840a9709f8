/*
 * Packs one encoded audio frame into bytes and back: a 4-byte data length, a 2-byte Samples count,
 * then the data, all in BitConverter's machine byte order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public struct AudioFrameContainer
{
	public UInt16 Samples;
	public UInt16 sampleID;
	public Byte[] encodedData;

	public void LoadFrom(byte[] source)
	{
		Int32 len = BitConverter.ToInt32(source, 0);
		Samples = BitConverter.ToUInt16(source, 4);

		// The length must fit after the 6-byte header; a 16-byte source allows 0 to 10 bytes.
		if (len < 0 || len > source.Length - 6)
		{
			throw new ArgumentException("Encoded length does not match frame size.", "source");
		}
	   
		encodedData = new Byte[len];
		Array.Copy(source, 6, encodedData, 0, len);
	}

	public byte[] ToByteArray()
	{
		byte[] ret;
		ret = new byte[6 + encodedData.Length];
		byte[] size = BitConverter.GetBytes(encodedData.Length);
		size.CopyTo(ret, 0);

		byte[] samples = BitConverter.GetBytes(Samples);
		Array.Copy(samples, 0, ret, 4, 2);
		for (int i = 0; i < encodedData.Length; i++)
		{
			ret[i + 6] = encodedData[i];
		}

		return ret;
	}
}
