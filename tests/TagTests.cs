using System;
using System.IO;
using Xunit;
using ZalreDor.ID3;

namespace ZalreDor.ID3.Tests
{
	public class TagTests
	{
		[Fact]
		public void TitleIsWrittenAndReadBack()
		{
			string path = Path.GetTempFileName();
			File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4 });
			using (Tag tag = new Tag())
			{
				tag.Link(path);
				tag.Title = "hello";
				Assert.Equal(Error.NoError, tag.Update());
			}
			using (Tag tag = new Tag())
			{
				tag.Link(path);
				Assert.Equal("hello", tag.Title);
			}
		}
	}
}
