/*
 * Turns mu-law bytes into 16-bit PCM samples by table lookup: the static constructor fills the
 * table from Decode once, and MuLawDecode maps each input byte to one sample.
 */
using UnityEngine;


public class MuLawDecoder
{
    static MuLawDecoder()
    {
        muLawToPcmMap = new short[256];
        for (byte i = 0; i < 255; i++)
        {
            muLawToPcmMap[i] = MuLawDecoder.Decode(i);
        }
    }

	public static short[] MuLawDecode(byte[] data)
	{
		int len = data.Length;
		short[] result = new short[len];
		for (int i = 0; i < len; i++)
		{
			result[i] = muLawToPcmMap[data[i]];
		}

		return result;
	}

    private static readonly short[] muLawToPcmMap;
    private static short Decode(byte mulaw)
    {
        // Example: 0xFF inverts to 0; 16, 32, 33, then 132 after shifts, minus 0x84 gives 0.
        mulaw = (byte)~mulaw;
        int sign = mulaw & 0x80;
        int exponent = (mulaw & 0x70) >> 4;
        int data = mulaw & 0x0f;
        data |= 0x10;
        data <<= 1;
        data += 1;
        data <<= (exponent + 2);
        data -= 0x84;
        return (short)(sign == 0 ? data : -data);
    }
}
