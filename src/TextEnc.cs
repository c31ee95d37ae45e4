namespace ZalreDor.ID3
{
	/// <summary>
	/// The text encodings of a field, as id3lib's ID3_TextEnc numbers them.
	/// </summary>
	public enum TextEnc
	{
		NONE = -1,
		ISO8859_1,
		UTF16,
		UTF16BE,
		UTF8
	}
}
