namespace ZalreDor.ID3
{
	/// <summary>
	/// The kinds of field contents, as id3lib's ID3_FieldType numbers them.
	/// </summary>
	public enum FieldType
	{
		NONE = -1,
		INTEGER,
		BINARY,
		TEXTSTRING
	}
}
