using System.IO;
using System.Linq;
using Xunit;

namespace ZalreDor.ID3.Tests
{
	// Files that the tests write to a temporary path.
	internal static class TestFiles
	{
		// Non-zero content: id3lib drops leading zero bytes as padding when it writes a tag.
		public static string Audio()
		{
			return Write(Enumerable.Repeat((byte) 0x55, 64).ToArray());
		}

		// Twenty MPEG-1 Layer III frames of 128 kbit/s at 44100 Hz, 417 bytes each.
		public static string Mpeg()
		{
			byte[] frame = new byte[417];
			new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.CopyTo(frame, 0);
			return Write(Enumerable.Repeat(frame, 20).SelectMany(f => f).ToArray());
		}

		public static string Write(byte[] content)
		{
			string path = Path.GetTempFileName();
			File.WriteAllBytes(path, content);
			return path;
		}

		// Writes the tag to its file, then links a new tag to that file.
		public static Tag Reload(Tag tag, string path)
		{
			Assert.Equal(Error.NoError, tag.Update());
			tag.Dispose();
			return new Tag(path);
		}
	}
}
