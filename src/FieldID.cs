namespace ZalreDor.ID3
{
	/// <summary>
	/// The fields of a frame, as id3lib's ID3_FieldID numbers them.
	/// </summary>
	public enum FieldID
	{
		NOFIELD = 0,		// No field
		TEXTENC,			// Text encoding (unicode or ASCII)
		TEXT,				// Text field
		URL,				// A URL
		DATA,				// Data field
		DESCRIPTION,		// Description field
		OWNER,				// Owner field
		EMAIL,				// Email field
		RATING,				// Rating field
		FILENAME,			// Filename field
		LANGUAGE,			// Language field
		PICTURETYPE,		// Picture type field
		IMAGEFORMAT,		// Image format field
		MIMETYPE,			// Mimetype field
		COUNTER,			// Counter field
		ID,					// Identifier/Symbol field
		VOLUMEADJ,			// Volume adjustment field
		NUMBITS,			// Number of bits field
		VOLCHGRIGHT,		// Volume change on the right channel
		VOLCHGLEFT,			// Volume change on the left channel
		PEAKVOLRIGHT,		// Peak volume on the right channel
		PEAKVOLLEFT,		// Peak volume on the left channel
		TIMESTAMPFORMAT,	// SYLT timestamp format
		CONTENTTYPE			// SYLT content type
	}
}
