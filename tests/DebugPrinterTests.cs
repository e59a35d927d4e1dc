using System;
using System.IO;
using Xunit;

namespace pelrorix.Tests
{
	// DebugPrinter is static and keeps its first log file for the day: these tests share one trace
	// folder, and no test runs beside them (xunit.runner.json), as every Driver starts and ends the printer.
	public class DebugPrinterTests
	{
		private static readonly string s_traceDir = Path.Combine(Path.GetTempPath(), "pelrorix-trace-" + Guid.NewGuid().ToString("N"));

		// Under Mono the library's backslash paths stay literal: "<dll folder>\eftclient.cfg", "<TraceDir>\pelrorix_YYYYMMDD.log".
		private static readonly string s_config = Path.GetDirectoryName(typeof(Driver).Assembly.GetModules()[0].FullyQualifiedName) + "\\eftclient.cfg";
		private static readonly string s_log = s_traceDir + "\\pelrorix_" + DateTime.Now.ToString("yyyyMMdd") + ".log";

		// runs the work with the trace config in place and returns the log once its last line is in
		private static string RunWithTrace(string options, Action<Driver> work)
		{
			int errorsBefore = Errors();
			File.WriteAllText(s_config, options);
			try
			{
				using (StandIn s = new StandIn())
					work(s.Driver());
			}
			finally
			{
				File.Delete(s_config);
			}
			StandIn.Eventually(() => Errors() > errorsBefore);
			string log = File.ReadAllText(s_log);
			File.Delete(s_log);
			DebugPrinter.enableClientLog = false;		// the tests after these log nothing
			return log;
		}

		private static int Errors()
		{
			return File.Exists(s_log) ? File.ReadAllText(s_log).Split(new[] { "ReadInput error" }, StringSplitOptions.None).Length - 1 : 0;
		}

		[Fact]
		public void Job24_TraceConfigWritesTheDailyLog()
		{
			string log = RunWithTrace("/TraceDir " + s_traceDir + " /Level 5", d =>
			{
				d.Open();
				d.Transaction("debit", 1234, 0);
				d.OnReceiveData("<unclosed");		// an error line, the last of the run
			});
			Assert.Contains("* Start pelrorix Driver", log);
			Assert.Contains("Open method called", log);
			Assert.Contains("method parameter : amount = 1234", log);
			Assert.Contains("socket connected", log);
		}

		[Fact]
		public void AConfigThatCannotBeReadLetsTheDriverStart()
		{
			// a process of its own, where no Init has made the print queue yet; the caller holds the config open
			string output;
			Assert.Equal(0, JobTests.RunCaller("using System.IO; class Caller { static void Main() { " +
				"string cfg = Path.GetDirectoryName(typeof(pelrorix.Driver).Assembly.Location) + \"\\\\eftclient.cfg\"; " +
				"File.WriteAllText(cfg, \"/Level 5\"); " +
				"try { using (new FileStream(cfg, FileMode.Open, FileAccess.Read, FileShare.None)) new pelrorix.Driver().Dispose(); " +
				"System.Console.WriteLine(\"started\"); } finally { File.Delete(cfg); } } }", "", out output));
			Assert.Equal("started", output.Trim());
		}

		[Fact]
		public void LevelLeavesOutWhatIsAboveIt()
		{
			string log = RunWithTrace("/TraceDir " + s_traceDir + " /Level 1", d =>
			{
				d.Open();
				d.Transaction("debit", 4321, 0);
				d.OnReceiveData("<unclosed");		// an error line, the last of the run
			});
			Assert.Contains("ReadInput error", log);
			Assert.DoesNotContain("amount = 4321", log);
		}
	}
}
