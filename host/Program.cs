// The start: a console program that does the engine's part (scenes, prefab placeholders, the frame
// loop, input) and reads commands, one a line, from standard input or from a file named on the
// command line.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		GameHost.Start();
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			if (!GameHost.Command(line))
				break;
		}
		GameHost.Stop();
		return 0;
	}
}
