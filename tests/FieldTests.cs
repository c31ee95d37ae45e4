/*
 * Checks that a Field's Value reads and writes according to its FieldType, that text survives
 * assignment under each encoding, that binary data goes to and from files, and that the static
 * timestamp helpers convert between UTC, local time and timestamp text. Each test builds
 * standalone Frames and works on the Fields they expose.
 */
using System;
using System.IO;
using Xunit;
using ZalreDor.ID3;

namespace ZalreDor.ID3.Tests
{
	public class FieldTests
	{
		[Fact]
		public void ValueFollowsTheFieldType()
		{
			using (Frame comment = new Frame(FrameID.COMMENT))
			using (Frame ufid = new Frame(FrameID.UNIQUEFILEID))
			using (Frame popm = new Frame(FrameID.POPULARIMETER))
			{
				Field text = comment.Text;
				text.Value = new string[] { "a", "b" };
				// Adding through TextItem after assigning an array extends the same list, so the
				// count becomes 3 and Value returns all three items.
				text.TextItem.Add("c");
				Assert.Equal(FieldType.TEXTSTRING, text.Type);
				Assert.Equal(3u, text.NumTextItems);
				Assert.Equal("b", text.TextItem[1]);
				Assert.Equal(new string[] { "a", "b", "c" }, text.Value);
				// Assigning a plain string makes Value read back as that string rather than as a
				// list.
				text.Value = "abc";
				Assert.Equal("abc", text.Value);
				Field data = ufid.Data;
				data.Value = new byte[] { 1, 2, 3 };
				Assert.Equal(FieldType.BINARY, data.Type);
				Assert.Equal(new byte[] { 1, 2, 3 }, data.Value);
				Field rating = popm.Rating;
				rating.Value = 200;
				Assert.Equal(FieldType.INTEGER, rating.Type);
				Assert.Equal(200u, rating.Value);
				// An integer field holds an unsigned value, so a negative assignment is expected
				// to throw OverflowException instead of wrapping.
				Assert.Throws<OverflowException>(() => rating.Value = -1);
			}
		}

		[Fact]
		public void TextValueReadsEachEncoding()
		{
			using (Frame frm = new Frame(FrameID.TITLE))
			{
				Field text = frm.Text;
				// Lengths from one to fourteen characters cover short and odd-length strings under
				// the default encoding.
				foreach (string value in new string[] { "z", "ab", "abcd", "hello", "a longer title" })
				{
					text.TextValue = value;
					Assert.Equal(value, text.TextValue);
				}
				text.Encoding = TextEnc.UTF16;
				text.TextValue = "日本 ü";
				Assert.True(text.DoubleByteEncoding);
				Assert.Equal("日本 ü", text.TextValue);
			}
		}

		[Fact]
		public void BinaryValueGoesToAndFromFiles()
		{
			string source = TestFiles.Write(new byte[] { 9, 8, 7 });
			string target = Path.GetTempFileName();
			using (Frame frm = new Frame(FrameID.UNIQUEFILEID))
			{
				Field data = frm.Data;
				data.FromFile(source);
				Assert.Equal(new byte[] { 9, 8, 7 }, data.BinaryValue);
				data.BinaryValue = new byte[] { 1, 255 };
				data.ToFile(target);
			}
			Assert.Equal(new byte[] { 1, 255 }, File.ReadAllBytes(target));
			Assert.Equal("{0x01, 0xFF}", Field.BinaryToString(new byte[] { 1, 255 }));
		}

		[Fact]
		public void TimeStampsConvertBothWays()
		{
			// The local value is derived from the same instant, so both helpers must give
			// identical text, and that text carries no zone suffix.
			DateTime utc = new DateTime(2001, 2, 3, 4, 5, 6, DateTimeKind.Utc);
			DateTime local = utc.ToLocalTime();
			Assert.Equal("2001-02-03T04:05:06", Field.UTCToTimeStamp(utc));
			Assert.Equal("2001-02-03T04:05:06", Field.LocalToTimeStamp(local));
			Assert.Equal(utc, Field.TimeStampToUTC("2001-02-03T04:05:06"));
			Assert.Equal(local, Field.TimeStampToLocal("2001-02-03T04:05:06"));
		}
	}
}
