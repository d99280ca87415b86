/*
 * Exercises a trace listener and a logger by writing messages and reading back the files they
 * produce, returning the failure count as the exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Nativ;

class Tests
{
	static int count, failed;

	static void Check(string name, bool ok)
	{
		count++;
		if (!ok)
		{
			failed++;
			Console.WriteLine("FAILED: " + name);
		}
	}

	static int Main()
	{
		string file = Path.GetTempPath() + "nativ.txt";
		File.Delete(file);
		Trace.Listeners.Add(new ReopenedFileTraceListener(file));
		Trace.Write("a");
		Check("Write", File.ReadAllText(file) == "a");
		// Deleting the file between writes checks that the listener recreates it, so the file
		// holds only "b\n".
		File.Delete(file);
		Trace.WriteLine("b");
		Check("WriteLine anew", File.ReadAllText(file) == "b\n");
		string log = Path.ChangeExtension(typeof(Tests).Assembly.Location, ".log");
		File.Delete(log);
		Log.Entry("short");
		Log.Entry("long", true);
		// Before DebugMode is set this entry must not be written, which makes "shown" the third
		// line.
		Log.DebugEntry("dropped");
		Log.DebugMode = true;
		Log.DebugEntry("shown");
		string[] lines = File.ReadAllLines(log);
		string time = @"\(\d\d:\d\d:\d\d\.\d{3}\) : ";
		Check("Entry", Regex.IsMatch(lines[0], "^" + time + "short$"));
		Check("Entry long", Regex.IsMatch(lines[1], @"^\d+ \S+ \d{4} " + time + "long$"));
		Check("DebugEntry", lines[2].EndsWith(") : shown"));
		Console.WriteLine(count - failed + " passed, " + failed + " failed");
		return failed;
	}
}
