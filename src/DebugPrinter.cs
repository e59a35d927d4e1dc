/*
 * Writes timestamped log lines on a background thread. Print filters by level, formats the line
 * and puts it on a synchronized queue; a thread woken by an AutoResetEvent takes lines off the
 * queue and appends them to a daily file. Init must run first, because it creates the queue and
 * the event. Logging turns on only when eftclient.cfg exists next to the assembly, and that file
 * can also set /TraceDir and /Level. Dispose aborts the thread, and its abort handlers write
 * whatever is still queued.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Collections;
using System.Runtime.CompilerServices;

namespace pelrorix
{
	public static class DebugPrinter
	{
		// Levels that Print compares with /Level
		public const int ERROR   = (int)LogLevel.error;
		public const int WARNING = (int)LogLevel.warning;
		public const int INFO    = (int)LogLevel.app;
		/// <summary>
		/// EVENT has the same value as INFO, so both pass or fail the same /Level threshold.
		/// </summary>
		public const int EVENT   = (int)LogLevel.app;
		public const int DEBUG   = (int)LogLevel.flow;

	    public static bool enableClientLog = false;
		private static string sLogDir = "C:\\Temp";
		private static int iLogLevel = INFO;
		/// <summary>
		/// Starts above any real hour (0 to 23), so the first write chooses a file. After that it
		/// holds the hour of the last open, and a smaller current hour means the day has changed.
		/// </summary>
		private static int iLogHour  = 25;
		
		private static FileInfo     fi = null;
		private static StreamWriter sw = null;

		private const int TRACE_WIDTH = 16;

		static string hextab = "0123456789ABCDEF";
		/// <summary>
		/// Leaves 4 spaces, 3 characters for each hex byte, 1 gap, then one ASCII column per byte:
		/// 4+48+1+16 = 69 characters.
		/// </summary>
		static string blankTraceLine = new String(' ', 4+3*TRACE_WIDTH+1+TRACE_WIDTH);

		private static Queue      printQueue  = null;
		private static Thread     printThread = null;
		private static AutoResetEvent printSignal = null;

		public static void Init()
		{
			string fullName;
			fullName = Path.GetDirectoryName( Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName );
			fullName += "\\eftclient.cfg";
			// Created before the config is read so that the Print in the catch below has a queue
			// to fill.
			printQueue  = Queue.Synchronized(new Queue());
			printSignal = new AutoResetEvent(false);
			if (File.Exists(fullName))
			{
				enableClientLog = true;

				// Read the config file
				try
				{
					using (StreamReader sr = new StreamReader(fullName))
					{
						String line = sr.ReadLine();
						while (line != null)
						{
							// Each token that follows /TraceDir or /Level is taken as its value,
							// so "/Level 3" sets the level to 3. The state resets on every line,
							// so a switch at the end of a line gets no value.
							String[] list = line.Split(' ');
							int state = 0;
							foreach( String opt in list )
							{
								switch(state)
								{
									case 0:
										if (opt == "/TraceDir")
											state = 1;
										else if (opt == "/Level")
											state = 2;
										break;
									case 1:
										sLogDir = opt;
										state   = 0;
										break;
									case 2:
										try 
										{
											// A non-numeric value is ignored, and the previous
											// level is kept.
											iLogLevel = Convert.ToInt32(opt);
										}catch {}
										state = 0;
										break;
									default:
										break;
								}
							}
							line = sr.ReadLine();
						}
					}
				}
				catch (Exception e)
				{
					// Let the user know what went wrong.
					Print(ERROR, "The config file could not be read: " + e.Message);
				}
			}

			if (enableClientLog)
			{
				String version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

				printThread = new Thread(new ThreadStart(PrintThreadProc));
			    printThread.Priority = ThreadPriority.BelowNormal;
				// As a background thread it does not keep the process alive at exit.
				printThread.IsBackground = true;
				printThread.Start();

				Print(0, "*************************************");
				Print(0, "* Start pelrorix Driver {0} *",version);
				Print(0, "*************************************");
			}
		}

		public static void Dispose()
		{
			if (printThread != null)
			{	
				// Abort raises ThreadAbortException in PrintThreadProc, whose handlers write the
				// remaining queued lines and close the file.
				printThread.Abort();
				printThread = null;
			}
		}

		private static string LogLevelText(LogLevel l)
		{
			switch(l)
			{
				case LogLevel.warning:
					return "  WARNING  ";
				case LogLevel.error:
					return "  ERROR    ";
				case LogLevel.app:
					return "  applic   ";
				case LogLevel.socket:
					return "  socket   ";
				case LogLevel.flow:
					return "  flow     ";
				default:
					return "           ";
			}
		}

		private static void PrintS(String s)
		{
			if (enableClientLog)
			{
				// The AutoResetEvent merges repeated Sets, so the thread empties the whole queue
				// each time it wakes.
				printQueue.Enqueue(s);
				printSignal.Set();
			}
		}

		//
		// NOTE: This method should ONLY be called on the PrinterThread!!!
		// 
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void PrintToFile(String s)
		{
			try 
			{
				if (sw == null)
				{
					DateTime now = DateTime.Now;
					// True on the first call (hour 25) and after midnight. The file name is built
					// from year, month and day as 4+2+2 digits, and a new file gets a Date header
					// first.
					if (now.Hour < iLogHour)
					{
						string filename;
						filename = sLogDir + "\\pelrorix_" + now.Year.ToString("D4") +
							now.Month.ToString("D2") + now.Day.ToString("D2") + ".log";
						fi = new FileInfo(filename);
						if (!fi.Exists)
						{
							sw = fi.AppendText();
							sw.WriteLine("Date: " + now.Year.ToString("D4") +
								"-" + now.Month.ToString("D2") +
								"-" + now.Day.ToString("D2"));
							sw.Close();
						}
					}
					iLogHour = now.Hour;
					sw = fi.AppendText();
				}
				sw.WriteLine(s);
				// The writer is closed after every line, so each line is on disk and the next call
				// opens the file again.
				FlushLogs();

			} 
			catch {}
		}

		public static void Print(int level, String s)
		{
			// A message is written only when its level number is at most iLogLevel.
			if (level > iLogLevel) return;

			DateTime now = DateTime.Now;
			// A writer still open across midnight is closed here, so the next write chooses the
			// new day's file.
			if (now.Hour < iLogHour)
			{
				if (sw != null)
				{
					FlushLogs();									
				}
			}

			string msg;
			// Produces, for example, "09:05:07.042" followed by the padded level text and the
			// message. Unknown levels get 11 blanks.
			msg = now.Hour.ToString("D2") + ":" + now.Minute.ToString("D2") + ":" + 
				now.Second.ToString("D2") + "." + now.Millisecond.ToString("D3") +  
				LogLevelText((LogLevel)level) + s;

			PrintS(msg);
		}

		public static void Print(LogLevel level, String s)
		{
			Print((int)level, s);
		}

		public static void Print(LogLevel level, String format, object arg0)
		{
			Print((int)level, format, arg0);
		}

		public static void Print(int level, String format, object[] args)
		{
			Print(level, String.Format(format, args));
		}

		public static void Print(int level, String format, object arg0)
		{
			Print(level, String.Format(format, arg0));
		}

		public static void Print(int level, String format, object arg0, object arg1)
		{
			Print(level, String.Format(format, arg0, arg1));
		}

		public static void Print(int level, String format, object arg0, object arg1, object arg2)
		{
			Print(level, String.Format(format, arg0, arg1, arg2));
		}

		public static void Print(int level, String format, object arg0, object arg1, object arg2, object arg3)
		{
			Print(level, String.Format(format, arg0, arg1, arg2, arg3));
		}

		/// <summary>
		/// Dumps up to 16 bytes per row. A byte at row index i puts its two hex digits at column
		/// 4+3i and its character at column 53+i. Bytes outside 32 to 127 show as '.', and a blank
		/// line follows the dump.
		/// </summary>
		public static void Print(int level, byte[] data, int size)
		{
			if (size == 0)
				return;

			byte[] line;
			int bytePos;
			const int overheadLeft = 4;

			for (int pos = 0; pos < size; pos += TRACE_WIDTH)
			{
				// A fresh blank copy for each row keeps a short last row padded with spaces.
				line = System.Text.Encoding.ASCII.GetBytes(blankTraceLine);
				bytePos = overheadLeft;

				int len = size - pos;
				if (len > TRACE_WIDTH)
					len = TRACE_WIDTH;

				for (int i = 0; i < len; i++)
				{
					byte b = data[pos + i];

					line[bytePos + 3*i] = (byte) hextab[b >> 4];
					line[bytePos + 3*i + 1] = (byte) hextab[b & 0xF];
					// True only for i = 7, so a dash separates the two groups of eight hex bytes.
					if (i%8 == 7 && i%16 != 15)
						line[bytePos + 3*i + 2] = (byte)'-';

					line[bytePos + 3*TRACE_WIDTH + 1 + i] = (32 <= b && b < 128) ? b : (byte)'.';
				}
				PrintS(System.Text.Encoding.ASCII.GetString(line));
			}

			PrintS("");
		}

		/// <summary>
		/// Synchronized on the type, because both callers of Print and the printer thread close the
		/// writer.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void FlushLogs()
		{
			if (sw != null)
			{
				sw.Flush();
				sw.Close();
				sw = null;
			}	
		}

        /// <summary>
        /// Waits for the signal and then writes queued lines until the queue is empty. When
        /// aborted, the handlers write what is left, flush, and end the thread.
        /// </summary>
        public static void PrintThreadProc()
		{
			try
			{
				try
				{
					while (true)
					{
						printSignal.WaitOne();
						while (printQueue.Count > 0)
							PrintToFile((string)printQueue.Dequeue());
					}
				}
				catch (ThreadAbortException)
				{
					// stop after this loop
					while (printQueue.Count > 0)
						PrintToFile((string)printQueue.Dequeue());
					FlushLogs();
					return;
				}
				catch (Exception)
				{
					Thread.ResetAbort();
					return;
				}
			}
			catch (ThreadAbortException)
			{				
				// flush and close for the last time
				while (printQueue.Count > 0)
					PrintToFile((string)printQueue.Dequeue());
				FlushLogs();
				Thread.ResetAbort();
			}
			catch (Exception)
			{
				// could not write
			}
		}
	}
}
