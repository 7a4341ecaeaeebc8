using System;

// Plays Unity and the player: reads one action per line from standard input and prints what happens.
public static class Program
{
	public static void Main(string[] args)
	{
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			try
			{
				Run(words);
			}
			catch (Exception exception)
			{
				Console.WriteLine("error: " + exception.Message);
			}
		}
	}

	private static void Run(string[] words)
	{
		switch (words[0])
		{
			case "formats": Formats.Run(words[1]); break;
			default: Console.WriteLine("unknown action: " + words[0]); break;
		}
	}
}
