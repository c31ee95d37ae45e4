/*
 * Exercises how a Tag holds its Frames: adding, attaching, finding by ID or field value, and
 * removing them, plus the picture, popularimeter, comment and identifier helpers. FrameIDs walks
 * the tag's enumerator so the tests can check frame order and duplicates.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;
using ZalreDor.ID3;

namespace ZalreDor.ID3.Tests
{
	public class FrameTests
	{
		/// <summary>
		/// Collects IDs in enumeration order, so comparing the result with an array checks both
		/// membership and order.
		/// </summary>
		private static FrameID[] FrameIDs(Tag tag)
		{
			List<FrameID> ids = new List<FrameID>();
			foreach (Frame frm in tag)
			{
				ids.Add(frm.FrameID);
			}
			return ids.ToArray();
		}

		[Fact]
		public void FramesAreAddedFoundAndRemoved()
		{
			using (Tag tag = new Tag(TestFiles.Audio()))
			{
				// Updating first makes HasChanged false, so the later true reading can only come
				// from the frames added below.
				tag.Update();
				Assert.False(tag.HasChanged);
				Frame title = new Frame(FrameID.TITLE);
				title.Text.TextValue = "t";
				tag.AttachFrame(title);
				Frame album = new Frame();
				album.FrameID = FrameID.ALBUM;
				album.Text.TextValue = "a";
				tag.AddFrame(album);
				// The caller disposes album after AddFrame, and the tag must still report its text
				// afterwards.
				album.Dispose();
				Frame popm = new Frame(FrameID.POPULARIMETER);
				popm.Email.TextValue = "e";
				popm.Rating.IntValue = 7;
				tag.AttachFrame(popm);
				Assert.True(tag.HasChanged);
				Assert.Equal(new FrameID[] { FrameID.TITLE, FrameID.ALBUM, FrameID.POPULARIMETER }, FrameIDs(tag));
				Assert.Equal("a", tag.FindFrame(FrameID.ALBUM).Text.TextValue);
				Assert.Equal(FrameID.POPULARIMETER, tag.FindFrame(FrameID.POPULARIMETER, FieldID.RATING, 7u).FrameID);
				Assert.Null(tag.FindFrame(FrameID.POPULARIMETER, FieldID.RATING, 8u));
				Assert.NotNull(tag.FindFrame(FrameID.POPULARIMETER, FieldID.EMAIL, "e"));
				Assert.Null(tag.FindFrame(FrameID.POPULARIMETER, FieldID.EMAIL, "f"));
				// BAND is absent and ALBUM is found although TITLE comes first in the tag, so the
				// match follows the order of the arguments.
				Assert.Equal(FrameID.ALBUM, tag.FindFrame(FrameID.BAND, FrameID.ALBUM, FrameID.TITLE).FrameID);
				Assert.Null(tag.FindFrame(FrameID.BAND, FrameID.YEAR));
				tag.RemoveFrame(title).Dispose();
				Assert.Null(tag.Title);
				tag.RemoveFrames(FrameID.ALBUM, FrameID.POPULARIMETER);
				Assert.Equal(0, tag.NumFrames);
				tag.Title = "t";
				tag.Clear();
				Assert.Equal(0, tag.NumFrames);
			}
		}

		[Fact]
		public void PictureIsSetAndReadBack()
		{
			byte[] png;
			using (Bitmap bmp = new Bitmap(3, 2))
			using (MemoryStream ms = new MemoryStream())
			{
				bmp.Save(ms, ImageFormat.Png);
				png = ms.ToArray();
			}
			using (Tag tag = new Tag())
			{
				tag.SetPicture(new byte[] { 1 }, "image/x");
				tag.SetPicture(png, "image/png");
				// The second SetPicture call must replace the first rather than add to it, leaving
				// one PICTURE frame.
				Assert.Equal(1, FrameIDs(tag).Count(id => id == FrameID.PICTURE));
				Assert.Equal(png, tag.PictureData);
				Assert.Equal("image/png", tag.PictureMimeType);
				using (Bitmap bmp = tag.Picture)
				{
					Assert.Equal(new Size(3, 2), bmp.Size);
				}
			}
		}

		[Fact]
		public void PopularimetersAreKeptByEmail()
		{
			using (Tag tag = new Tag())
			{
				byte rating;
				uint count;
				// The first two emails differ only in case, so the second call updates the first
				// frame; adding b@x brings the count to two.
				tag.SetPopularimeter("A@x", 5, 10);
				tag.SetPopularimeter("a@X", 6, 11);
				tag.SetPopularimeter("b@x", 1, 2);
				Assert.Equal(2, tag.NumFrames);
				Assert.True(tag.GetPopularimeter("a@x", out rating, out count));
				Assert.Equal(6, rating);
				Assert.Equal(11u, count);
				Assert.False(tag.GetPopularimeter("c@x", out rating, out count));
				// A failed lookup sets both out values to zero.
				Assert.Equal(0, rating);
				Assert.Equal(0u, count);
				tag.RemovePopularimeter("A@X");
				Assert.False(tag.GetPopularimeter("a@x", out rating, out count));
				Assert.True(tag.GetPopularimeter("b@x", out rating, out count));
				// Passing null removes the remaining b@x frame, leaving the tag empty.
				tag.RemovePopularimeter(null);
				Assert.Equal(0, tag.NumFrames);
			}
		}

		[Fact]
		public void CommentsAndIdentifiersAreIndexed()
		{
			using (Tag tag = new Tag())
			{
				tag.Comments["d"] = "v";
				tag.Comments["e", "eng"] = "w";
				tag.Comments["d"] = "v2";
				Assert.Equal("v2", tag.Comments["d"]);
				// A comment set without a language gets XXX, while the two-key indexer stores the
				// language it is given.
				Assert.Equal("XXX", tag.FindFrame(FrameID.COMMENT, FieldID.DESCRIPTION, "d").Language.TextValue);
				Assert.Equal("eng", tag.FindFrame(FrameID.COMMENT, FieldID.DESCRIPTION, "e").Language.TextValue);
				// Empty text deletes the comment, so it reads back as null while comment e stays.
				tag.Comments["d"] = "";
				Assert.Null(tag.Comments["d"]);
				Assert.Equal("w", tag.Comments["e"]);
				tag.Identifiers["o"] = new byte[] { 1, 2 };
				tag.Identifiers["p"] = new byte[] { 3 };
				Assert.Equal(new byte[] { 1, 2 }, tag.Identifiers["o"]);
				tag.Identifiers["o"] = null;
				Assert.Null(tag.Identifiers["o"]);
				Assert.Equal(new byte[] { 3 }, tag.Identifiers["p"]);
				Assert.Equal(2, tag.NumFrames);
			}
		}
	}
}
