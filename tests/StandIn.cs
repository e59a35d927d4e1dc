using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using pelrorix;
using pelrorix.Stubs;

namespace pelrorix.Tests
{
	// Starts the driver server stand-in of stubs/ on a free loopback port and hands out Drivers
	// pointed at it; every Driver and the server end with Dispose.
	sealed class StandIn : IDisposable
	{
		private readonly StringWriter m_text = new StringWriter();
		private readonly TextWriter m_log;
		private readonly DriverServer m_server;
		private readonly List<Driver> m_drivers = new List<Driver>();
		public readonly int Port;

		public StandIn(params string[] settings)
		{
			string cfg = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "driverserver.cfg");
			m_log = TextWriter.Synchronized(m_text);
			m_server = new DriverServer(DriverServer.ReadSettings(cfg, settings), m_log);
			Port = m_server.Start(0);
		}

		public Driver Driver()
		{
			Driver d = new Driver();
			d.DriverAddress = "127.0.0.1:" + Port;
			m_drivers.Add(d);
			return d;
		}

		// the last request of that name that the server got
		public XmlElement Request(string name)
		{
			string found = null;
			lock (m_log)
			{
				foreach (string line in m_text.ToString().Split('\n'))
				{
					if (line.StartsWith("<- <" + name + " ") || line.StartsWith("<- <" + name + ">"))
						found = line.Substring(3);
				}
			}
			if (found == null)
				return null;
			XmlDocument doc = new XmlDocument();
			XmlTextReader reader = new XmlTextReader(new StringReader(found));
			reader.Namespaces = false;
			doc.Load(reader);
			return doc.DocumentElement;
		}

		// polls until the condition holds (a request that gets no reply reaches the server a little later)
		public static bool Eventually(Func<bool> condition)
		{
			for (int i = 0; i < 100 && !condition(); i++)
				System.Threading.Thread.Sleep(50);
			return condition();
		}

		public void Stop()
		{
			m_server.Stop();
		}

		public void Dispose()
		{
			foreach (Driver d in m_drivers)
				d.Dispose();
			m_server.Stop();
		}
	}
}
