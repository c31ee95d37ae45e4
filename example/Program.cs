using System;
using ZalreDor.ID3;

namespace Example
{
	// Usage: Example.exe FILE [TITLE [ARTIST]]
	// Sets the title and the artist of FILE when they are given, then prints its tag.
	public class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: Example.exe FILE [TITLE [ARTIST]]");
				return 1;
			}
			using (Tag tag = new Tag(args[0]))
			{
				if (args.Length > 1)
				{
					tag.Title = args[1];
					if (args.Length > 2)
					{
						tag.Artist = args[2];
					}
					tag.Update();
				}
				Console.Write(tag.ToString());
			}
			return 0;
		}
	}
}
