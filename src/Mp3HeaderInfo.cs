using System.Runtime.InteropServices;

namespace ZalreDor.ID3
{
	/// <summary>
	/// The MPEG header info of a linked file, laid out as id3lib's Mp3_Headerinfo struct. The
	/// enumerated members hold id3lib's numbers: Layer 1 is layer III, Version 3 is MPEG-1.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class Mp3HeaderInfo
	{
		public int Layer;			// Mpeg_Layers
		public int Version;			// Mpeg_Version
		public int Bitrate;			// MP3_BitRates, in bits per second
		public int ChannelMode;		// Mp3_ChannelMode
		public int ModeExt;			// Mp3_ModeExt
		public int Emphasis;		// Mp3_Emphasis
		public int Crc;				// Mp3_Crc
		public uint VbrBitrate;		// Average bitrate from the Xing header
		public uint Frequency;		// Sample rate
		public uint FrameSize;
		public uint Frames;			// Number of frames
		public uint Time;			// Number of seconds in the song
		[MarshalAs(UnmanagedType.I1)] public bool PrivateBit;
		[MarshalAs(UnmanagedType.I1)] public bool Copyrighted;
		[MarshalAs(UnmanagedType.I1)] public bool Original;
	}
}
