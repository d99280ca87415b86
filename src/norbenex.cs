/*
 * Writes timestamped log lines to a file beside the executable, named after it with a .log
 * extension. Log creates one shared ReopenedFileTraceListener on its first entry and prefixes each
 * message with the current time, in a short or long format. DebugEntry passes a message on only
 * while DebugMode is true. TaskInfo pairs an index with a raw pointer, and WorkingThreadTP holds
 * no state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Nativ
{
	public partial class ReopenedFileTraceListener : TraceListener
	{
		protected string fileName;

		public ReopenedFileTraceListener(string f, string listenerName) : base (listenerName)
		{
			fileName = f;
		}
		
		public ReopenedFileTraceListener(string f)
		{
			fileName = f;
		}

		public override void Write(string message)
		{
			// Each write opens, appends to and closes the file, creating it if absent, so no
			// handle stays open between entries.
			File.AppendAllText(fileName, message);
		}

		public override void WriteLine(string message)
		{
			Write(message + Environment.NewLine);
		}
	}
	
	public partial class Log
	{
		static ReopenedFileTraceListener traceListener = null;
		public static bool DebugMode = false;
		
		private static string dateTimeFormatShort = "(HH:mm:ss.fff) : ";
		private static string dateTimeFormatLong = "d MMM yyyy (HH:mm:ss.fff) : ";
				
		public static void Entry(string reportString)
		{
			Log.Entry(reportString, false);
		}

		public static void Entry(string reportString, bool longFormat)
		{
			// The listener is built on the first entry, and every later entry reuses it.
			if (traceListener == null)
			{
				traceListener = new ReopenedFileTraceListener(Path.ChangeExtension(Application.ExecutablePath, ".log"));
			}
			// With the short format, a message "start" becomes a line such as "(14:03:07.250) :
			// start".
			traceListener.WriteLine(DateTime.Now.ToString(longFormat ? dateTimeFormatLong : dateTimeFormatShort) + reportString);
		}

		public static void DebugEntry(string reportString)
		{
			if (DebugMode)
			{
				Entry(reportString);
			}
		}
	}
}

public class TaskInfo
{
	public int     TheIndex;
	public unsafe void* TheEvent;

	public unsafe TaskInfo(void* SomeEvent, int index)
	{
		TheEvent = SomeEvent;
		TheIndex = index;
	}
}

public class WorkingThreadTP
{

	public WorkingThreadTP()
	{
	}
}
