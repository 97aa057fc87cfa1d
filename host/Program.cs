// The start: reads the player's commands from standard input, one a line, and plays them.
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Game game = new Game(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt", Console.WriteLine);
			Console.WriteLine("Type: click X Y | drag X1 Y1 X2 Y2 | key NAME | wait SECONDS | show | gizmos | quit");
			string line;
			while (!game.Quit && (line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "quit") break;
				try
				{
					game.Command(line);
				}
				catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
				{
					Console.WriteLine("? " + e.Message);
				}
			}
			game.End();
			return 0;
		}
	}
}
