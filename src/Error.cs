namespace ZalreDor.ID3
{
	/// <summary>
	/// The errors that id3lib reports from parsing, updating and stripping, as its ID3_Err
	/// numbers them.
	/// </summary>
	public enum Error
	{
		NoError = 0,			// No error reported
		NoMemory,				// No available memory
		NoData,					// No data to parse
		BadData,				// Improperly formatted data
		NoBuffer,				// No buffer to write to
		SmallBuffer,			// Buffer is too small
		InvalidFrameID,			// Invalid frame id
		FieldNotFound,			// Requested field not found
		UnknownFieldType,		// Unknown field type
		TagAlreadyAttached,		// Tag is already attached to a file
		InvalidTagVersion,		// Invalid tag version
		NoFile,					// No file to parse
		ReadOnly,				// Attempting to write to a read-only file
		zlibError				// Error in compression/uncompression
	}
}
