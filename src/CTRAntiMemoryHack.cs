/// <summary>
/// Keeps values scrambled in memory so a memory scanner does not find them. The scramble is a bit
/// rotation (ints) and a mantissa mask (floats): both round-trip exactly, and 0 stays 0 for ints.
/// </summary>
public static class CTRAntiMemoryHack
{
	private const int	m_nShift = 13;
	private const int	m_nFloatMask = 0x005A5A5A;

	public static int	EncryptionInt(int nValue)
	{
		uint	uValue = (uint)nValue;
		return (int)((uValue << m_nShift) | (uValue >> (32 - m_nShift)));
	}
	public static int	DecryptionInt(int nValue)
	{
		uint	uValue = (uint)nValue;
		return (int)((uValue >> m_nShift) | (uValue << (32 - m_nShift)));
	}

	public static float	EncryptionFloat(float fValue)
	{
		return System.BitConverter.Int32BitsToSingle(System.BitConverter.SingleToInt32Bits(fValue) ^ m_nFloatMask);
	}
	public static float	DecryptionFloat(float fValue)
	{
		return EncryptionFloat(fValue);
	}
}
