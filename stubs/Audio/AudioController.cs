// Stand-in for the audio toolkit's AudioController: keeps the set of playing sounds (a sound plays until
// stopped) and prints "sound: <name>" when one starts.
using System;
using System.Collections.Generic;

public static class AudioController
{
	static readonly HashSet<string> playing = new HashSet<string>();

	public static void Play(string audioID)
	{
		playing.Add(audioID ?? "");
		Console.WriteLine("sound: " + audioID);
	}
	public static void Play(string audioID, float volume, float delay = 0f, float startTime = 0f) { Play(audioID); }
	public static void Stop(string audioID) { playing.Remove(audioID ?? ""); }
	public static bool IsPlaying(string audioID) { return playing.Contains(audioID ?? ""); }

	internal static void Reset() { playing.Clear(); }
}
