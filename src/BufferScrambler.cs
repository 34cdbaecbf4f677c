/// <summary>
/// XORs each byte of ProvidedData in place with InputData[1], the previous input byte plus 3, and a
/// key stream seeded from InputData[0..2] and the length, then returns that same array.
/// </summary>
internal static class BufferScrambler
{
	public static byte[] ApplyKeyStream(byte[] InputData, byte[] ProvidedData)
	{
		byte seedByte = InputData[1];
		int length = ProvidedData.Length;
		byte previous = (byte)(length + 11 ^ (seedByte + 7));
		uint state = ((uint)InputData[0] | ((uint)InputData[2] << 8)) + (uint)previous * 8u;
		ushort randomBits = 0;
		for (int i = 0; i < length; i++)
		{
			if ((i & 1) == 0)
			{
				// One step yields 16 bits: the low byte serves an even i and the high byte the
				// next odd i.
				state = state * 214013 + 2531011;
				randomBits = (ushort)(state >> 16);
			}
			byte keyByte = (byte)randomBits;
			randomBits >>= 8;
			byte current = ProvidedData[i];
			ProvidedData[i] = (byte)(current ^ seedByte ^ (previous + 3) ^ keyByte);
			previous = current;
		}
		return ProvidedData;
	}
}
