/*
 * Covers features that the existing comment credits to the stubs library: MPEG header info, adding
 * a batch of frames, ID3v2.4 date and text frames, and UTF-16 text in searches, item lists,
 * encoding switches and files. Several tests run the Unicode and plain forms of the same call, so
 * a match in one form and null in the other show which text each form compares.
 */
using System;
using System.Linq;
using System.Text;
using Xunit;
using ZalreDor.ID3;

namespace ZalreDor.ID3.Tests
{
	// The jobs that reach what the stubs library adds to id3lib.
	public class NativeTests
	{
		[Fact]
		public void Mp3HeaderInfoReadsTheMpegHeader()
		{
			using (Tag tag = new Tag(TestFiles.Mpeg()))
			{
				Mp3HeaderInfo info = tag.Mp3HeaderInfo;
				Assert.Equal(1, info.Layer);
				Assert.Equal(3, info.Version);
				Assert.Equal(128000, info.Bitrate);
				Assert.Equal(44100u, info.Frequency);
			}
			using (Tag tag = new Tag())
			{
				// A tag with no linked file has no header to read, so the property is null.
				Assert.Null(tag.Mp3HeaderInfo);
			}
		}

		[Fact]
		public void AddFramesAddsCopiesOfTheCallersFrames()
		{
			using (Tag tag = new Tag())
			{
				Frame title = new Frame(FrameID.TITLE);
				title.Text.TextValue = "t";
				Frame album = new Frame(FrameID.ALBUM);
				album.Text.TextValue = "a";
				// The caller's frames are disposed right after AddFrames, so the values read below
				// must come from the tag's own copies.
				tag.AddFrames(new Frame[] { title, album });
				title.Dispose();
				album.Dispose();
				Assert.Equal(2, tag.NumFrames);
				Assert.Equal("t", tag.Title);
				Assert.Equal("a", tag.Album);
			}
		}

		[Fact]
		public void Id3v24FramesAreWrittenAndReadBack()
		{
			string path = TestFiles.Audio();
			DateTime released = new DateTime(2001, 2, 3, 4, 5, 6);
			DateTime tagged = new DateTime(2010, 11, 12, 13, 14, 15, DateTimeKind.Local);
			Tag tag = new Tag(path);
			tag.ReleasedUTC = released;
			tag.TaggedLocal = tagged;
			tag.Mood = "calm";
			tag.SetSubTitle = "Side A";
			using (tag = TestFiles.Reload(tag, path))
			{
				Assert.Equal(released, tag.ReleasedUTC);
				Assert.Equal("2001-02-03T04:05:06", tag.Released);
				Assert.Equal(tagged, tag.TaggedLocal);
				// The tagged time is set once and read back as local time, as UTC and as timestamp
				// text, and all three must agree.
				Assert.Equal(tagged.ToUniversalTime(), tag.TaggedUTC);
				Assert.Equal(Field.LocalToTimeStamp(tagged), tag.Tagged);
				Assert.Equal("calm", tag.Mood);
				Assert.Equal("Side A", tag.SetSubTitle);
			}
		}

		[Fact]
		public void UnicodeFindFrameMatchesOnlyUtf16Text()
		{
			using (Tag tag = new Tag())
			{
				tag.Comments["ascii"] = "x";
				Frame frm = new Frame(FrameID.COMMENT);
				frm.Description.Encoding = TextEnc.UTF16;
				frm.Description.TextValue = "wide ü";
				tag.AttachFrame(frm);
				Assert.Equal(TextEnc.UTF16, tag.FindFrame(FrameID.COMMENT, FieldID.DESCRIPTION, "wide ü", true).Description.Encoding);
				// The Unicode search matches whole text only, so the prefix wide is not found, and
				// ascii is not found because it was stored as plain text.
				Assert.Null(tag.FindFrame(FrameID.COMMENT, FieldID.DESCRIPTION, "wide", true));
				Assert.Null(tag.FindFrame(FrameID.COMMENT, FieldID.DESCRIPTION, "ascii", true));
				Assert.NotNull(tag.FindFrame(FrameID.COMMENT, FieldID.DESCRIPTION, "ascii"));
			}
		}

		[Fact]
		public void Utf16TextListReadsItemByItem()
		{
			using (Frame frm = new Frame(FrameID.LEADARTIST))
			{
				Field text = frm.Text;
				text.Encoding = TextEnc.UTF16;
				text.Value = new string[] { "ü1", "日2x" };
				Assert.Equal("ü1", text.TextItem[0]);
				Assert.Equal("日2x", text.TextItem[1]);
				// Reading past the last item gives null rather than throwing.
				Assert.Null(text.TextItem[2]);
				Assert.Equal(new string[] { "ü1", "日2x" }, text.Value);
			}
		}

		[Fact]
		public void EncodingSwitchTranslatesTheText()
		{
			using (Frame frm = new Frame(FrameID.TITLE))
			{
				Field text = frm.Text;
				text.TextValue = "abc";
				// Switching the encoding converts the stored text, so it reads the same in both
				// directions.
				text.Encoding = TextEnc.UTF16;
				Assert.Equal("abc", text.TextValue);
				text.TextValue = "xyz";
				text.Encoding = TextEnc.ISO8859_1;
				Assert.Equal("xyz", text.TextValue);
			}
		}

		[Fact]
		public void Utf16FramesAreReadFromAndWrittenToFiles()
		{
			string artist = "日本語 Grüße";
			// An ID3v2.3 tag with one TPE1 frame: encoding 01, BOM FF FE, little-endian chars.
			byte[] text = new byte[] { 1, 0xFF, 0xFE }.Concat(Encoding.Unicode.GetBytes(artist)).ToArray();
			// The frame header is the ID, a four-byte size whose last byte holds the text length,
			// then two flag bytes; here the text is 3 + 2 × 9 = 21 bytes.
			byte[] frame = Encoding.ASCII.GetBytes("TPE1").Concat(new byte[] { 0, 0, 0, (byte) text.Length, 0, 0 }).Concat(text).ToArray();
			// The ten-byte header keeps the frame length in the last size byte, which holds while
			// the length stays under 128 because each size byte carries seven bits; here it is 10
			// + 21 = 31.
			byte[] header = Encoding.ASCII.GetBytes("ID3").Concat(new byte[] { 3, 0, 0, 0, 0, 0, (byte) frame.Length }).ToArray();
			string path = TestFiles.Write(header.Concat(frame).Concat(Enumerable.Repeat((byte) 0x55, 64)).ToArray());
			using (Tag tag = new Tag(path))
			{
				Assert.Equal(artist, tag.Artist);
				Assert.NotNull(tag.FindFrame(FrameID.LEADARTIST, FieldID.TEXT, artist, true));
				tag.Clear();
				Frame frm = new Frame(FrameID.LEADARTIST);
				frm.TextEnc.IntValue = (uint) TextEnc.UTF16;
				frm.Text.Encoding = TextEnc.UTF16;
				frm.Text.TextValue = "ü日";
				tag.AttachFrame(frm);
				// Writing only the ID3v2 tag and then opening the file again checks that UTF-16
				// text survives a write.
				Assert.Equal(Error.NoError, tag.Update(Tag.Type.ID3V2));
			}
			using (Tag tag = new Tag(path))
			{
				Assert.Equal("ü日", tag.Artist);
			}
		}

		[Fact]
		public void TextListValueReplacesTheItems()
		{
			using (Frame frm = new Frame(FrameID.TITLE))
			{
				Field text = frm.Text;
				text.TextValue = "x";
				// Each list assignment must replace the earlier items, whether they came from a
				// single string or from another list.
				text.Value = new string[] { "a", "b" };
				Assert.Equal(new string[] { "a", "b" }, text.Value);
				text.Value = new string[] { "c", "d" };
				Assert.Equal(new string[] { "c", "d" }, text.Value);
			}
		}
	}
}
