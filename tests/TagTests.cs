/*
 * Runs a Tag against audio files and in memory, covering link and update, the per-frame text and
 * number properties, stripping tags, parsing raw tag bytes, the ToString summary, and behaviour
 * after Dispose. Get and Set reach properties by name through reflection, so one loop covers every
 * text property.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using ZalreDor.ID3;

namespace ZalreDor.ID3.Tests
{
	public class TagTests
	{
		[Fact]
		public void TitleIsWrittenAndReadBack()
		{
			string path = TestFiles.Audio();
			using (Tag tag = new Tag())
			{
				tag.Link(path);
				tag.Title = "hello";
				// The second Tag links the same path afresh, so the title can only come from the
				// file.
				Assert.Equal(Error.NoError, tag.Update());
			}
			using (Tag tag = new Tag())
			{
				tag.Link(path);
				Assert.Equal("hello", tag.Title);
			}
		}

		[Fact]
		public void LinkReadsTheTagTypesAsked()
		{
			string path = TestFiles.Audio();
			using (Tag tag = new Tag(path))
			{
				tag.Title = "t";
				tag.Album = "a";
				// Writing Type.ID3 produces both versions, which the next block confirms.
				Assert.Equal(Error.NoError, tag.Update(Tag.Type.ID3));
			}
			using (Tag tag = new Tag())
			{
				// Link returns nonzero when it reads a tag, and a missing file gives zero and no
				// frames.
				Assert.NotEqual(0u, tag.Link(path));
				Assert.Equal(2, tag.NumFrames);
				Assert.True(tag.HasTagType(Tag.Type.ID3V1));
				Assert.True(tag.HasTagType(Tag.Type.ID3V2));
			}
			using (Tag tag = new Tag())
			{
				tag.Link(path, Tag.Type.ID3V1);
				Assert.False(tag.HasTagType(Tag.Type.ID3V2));
				Assert.Equal("t", tag.Title);
			}
			using (Tag tag = new Tag())
			{
				Assert.Equal(0u, tag.Link(path + ".missing"));
				Assert.Equal(0, tag.NumFrames);
			}
		}

		private static readonly string[] texts = { "Title", "Album", "Year", "Track", "Group", "Lyrics", "SubTitle", "Publisher", "ISRC", "Comment" };
		/// <summary>
		/// Each name here also has a plural property, reached by appending s, that holds a string
		/// array.
		/// </summary>
		private static readonly string[] pairs = { "Artist", "Band", "Genre", "Lyricist", "Composer", "Conductor", "MixArtist", "Language" };

		private static object Get(Tag tag, string name)
		{
			return typeof(Tag).GetProperty(name).GetValue(tag, null);
		}

		private static void Set(Tag tag, string name, object value)
		{
			typeof(Tag).GetProperty(name).SetValue(tag, value, null);
		}

		[Fact]
		public void TextPropertiesKeepTheirOwnFrames()
		{
			using (Tag tag = new Tag())
			{
				string[] all = texts.Concat(pairs).ToArray();
				foreach (string name in all)
				{
					Set(tag, name, name + "!");
				}
				// Each property keeps its own frame, so eighteen names give eighteen frames.
				Assert.Equal(all.Length, tag.NumFrames);
				foreach (string name in all)
				{
					Assert.Equal(name + "!", Get(tag, name));
				}
				foreach (string name in pairs)
				{
					Set(tag, name + "s", new string[] { "x", "y" });
					Assert.Equal(new string[] { "x", "y" }, Get(tag, name + "s"));
					// Setting the singular form replaces the whole list with one item.
					Set(tag, name, "z");
					Assert.Equal(new string[] { "z" }, Get(tag, name + "s"));
				}
				Assert.Equal(all.Length, tag.NumFrames);
				foreach (string name in all)
				{
					// Title is cleared with null and the others with empty text, and either must
					// delete the frame, as the final count of zero shows.
					Set(tag, name, name == "Title" ? null : "");
					Assert.Null(Get(tag, name));
				}
				tag.Moods = new string[] { "calm", "dark" };
				tag.Mood = "calm";
				Assert.Equal(new string[] { "calm" }, tag.Moods);
				tag.Moods = null;
				Assert.Equal(0, tag.NumFrames);
			}
		}

		[Fact]
		public void NumbersReadBackAndMinusOneRemovesTheFrame()
		{
			string path = TestFiles.Audio();
			Tag tag = new Tag(path);
			tag.BPM = 120;
			tag.Length = 180000;
			tag.Delay = 5;
			tag.PlayCount = 42;
			using (tag = TestFiles.Reload(tag, path))
			{
				Assert.Equal(120, tag.BPM);
				Assert.Equal(180000, tag.Length);
				Assert.Equal(5, tag.Delay);
				Assert.Equal(42, tag.PlayCount);
				Assert.Equal(42u, tag.FindFrame(FrameID.PLAYCOUNTER).Counter.IntValue);
				// Minus one removes the frame, and a missing number reads as -1, so two of the
				// four frames remain.
				tag.BPM = -1;
				tag.PlayCount = -1;
				Assert.Equal(-1, tag.BPM);
				Assert.Equal(-1, tag.PlayCount);
				Assert.Equal(2, tag.NumFrames);
				tag.SetFrameText(FrameID.SONGLEN, "3 minutes");
				// Non-numeric length text makes Length throw FormatException rather than return
				// -1.
				Assert.Throws<FormatException>(() => tag.Length);
			}
		}

		[Fact]
		public void UpdateAndStripWriteAndRemoveTags()
		{
			byte[] audio = File.ReadAllBytes(TestFiles.Audio());
			string path = TestFiles.Write(audio);
			Tag tag = new Tag(path);
			tag.Title = "t";
			tag.Unsync = true;
			tag.ExtendedHeader = true;
			tag.Padding = false;
			Assert.Equal(Error.NoError, tag.Update(Tag.Type.ID3V2));
			using (tag = TestFiles.Reload(tag, path))
			{
				Assert.Equal("t", tag.Title);
				Assert.True(tag.HasTagType(Tag.Type.ID3V1));
				// Stripping ID3V1 leaves ID3V2 in place, as the next block checks.
				Assert.Equal(Error.NoError, tag.Strip(Tag.Type.ID3V1));
			}
			using (tag = new Tag(path))
			{
				Assert.False(tag.HasTagType(Tag.Type.ID3V1));
				Assert.True(tag.HasTagType(Tag.Type.ID3V2));
				Assert.Equal(Error.NoError, tag.Strip());
			}
			// Stripping every tag must restore the file to its original bytes.
			Assert.Equal(audio, File.ReadAllBytes(path));
		}

		[Fact]
		public void ParseReadsTheBytesUpdateWrote()
		{
			string path = TestFiles.Audio();
			using (Tag tag = new Tag(path))
			{
				tag.Title = "parsed";
				tag.Update(Tag.Type.ID3V2);
			}
			byte[] bytes = File.ReadAllBytes(path);
			// The ID3v2 header size is four synchsafe bytes of seven bits each; for example, bytes
			// 0, 0, 2, 1 give 2 × 128 + 1 = 257.
			int size = (bytes[6] << 21) | (bytes[7] << 14) | (bytes[8] << 7) | bytes[9];
			using (Tag tag = new Tag())
			{
				// Parse takes the ten-byte header and the tag body as separate arrays.
				tag.Parse(bytes.Take(10).ToArray(), bytes.Skip(10).Take(size).ToArray());
				Assert.Equal("parsed", tag.Title);
			}
		}

		[Fact]
		public void ToStringListsOnlyValuesPresent()
		{
			using (Tag tag = new Tag())
			{
				tag.Title = "t";
				string summary = tag.ToString();
				// Labels are padded to a fixed column, and each line ends in a newline.
				Assert.Contains("Title:          t\n", summary);
				foreach (string name in new string[] { "Album", "BPM", "Length", "Delay", "PlayCount", "Popularimeters", "Picture" })
				{
					Assert.DoesNotContain(name + ":", summary);
				}
				tag.Length = 5;
				tag.SetPopularimeter("a@b", 3, 4);
				summary = tag.ToString();
				Assert.Contains("Length:         5\n", summary);
				Assert.Contains("a@b: Rating: 3, PlayCount: 4", summary);
			}
		}

		[Fact]
		public void DisposedObjectsThrow()
		{
			Tag tag = new Tag();
			tag.Title = "t";
			Frame frm = tag.FindFrame(FrameID.TITLE);
			Field fld = frm.Text;
			TagIterator iterator = (TagIterator) tag.GetEnumerator();
			// Each object is disposed twice to show that a repeated Dispose does not throw, and
			// the tag is disposed last.
			foreach (IDisposable disposable in new IDisposable[] { iterator, fld, frm, tag })
			{
				disposable.Dispose();
				disposable.Dispose();
			}
			Assert.Throws<ObjectDisposedException>(() => tag.Title);
			Assert.Throws<ObjectDisposedException>(() => frm.FrameID);
			Assert.Throws<ObjectDisposedException>(() => fld.Size);
			Assert.Throws<ObjectDisposedException>(() => iterator.MoveNext());
		}
	}
}
