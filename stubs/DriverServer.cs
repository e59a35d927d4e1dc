// Stand-in for the driver server that runs the payment terminals. It is NOT the real server and
// drives no terminal: it lets every pelrorix.Driver command run end to end on this machine.
// It speaks the same wire (5-byte header + one ASCII XML document, both ways) on 127.0.0.1 and
// answers each request from its settings (driverserver.cfg, or key=value on its command line)
// and from what happened earlier in the session: shift, pending transaction, totals, card reads.
//
// Usage: mono DriverServer.exe [port] [key=value ...]      (port 0: any free port)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace pelrorix.Stubs
{
	public class DriverServer
	{
		private static readonly string[] c_functions = { "debit", "credit", "void", "reservation" };
		private const int c_msgPrompt = 1;				// device-msg code of a prompt on the terminal

		private class App { public string Key, Name, Aid, AcqId, BrandId, Prefix; }
		private class Card { public string Pan, Expiry, Track1, Track2; }
		private class Totals { public App App; public string Currency; public Dictionary<string, int[]> ByFunction = new Dictionary<string, int[]>(); }
		private class Pending { public string Function, Currency; public int Amount; public App App; public Card Card; public int Seq; public string AuthCode; }

		private readonly Dictionary<string, List<string>> m_settings;
		private readonly TextWriter m_log;
		private readonly List<App> m_apps = new List<App>();
		private readonly object m_lock = new object();
		private readonly ManualResetEvent m_abort = new ManualResetEvent(false);
		private TcpListener m_listener;
		private Socket m_client;

		// session state
		private string m_ecrid = "", m_cashier = "0";
		private bool m_shiftOpen, m_cardInReader, m_waitingForCard, m_printJob;
		private int m_actseq, m_ecrseq, m_trxSeq, m_cardReads, m_pinOk, m_shiftCount, m_shiftAmount;
		private Pending m_pending;
		private readonly List<Totals> m_totals = new List<Totals>();

		public static int Main(string[] args)
		{
			int port = 8137;
			List<string> overrides = new List<string>();
			foreach (string a in args)
			{
				int p;
				if (int.TryParse(a, out p))
					port = p;
				else
					overrides.Add(a);
			}
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "driverserver.cfg");
			DriverServer server = new DriverServer(ReadSettings(file, overrides), TextWriter.Synchronized(Console.Out));
			Console.WriteLine("driver server stand-in listening on 127.0.0.1:" + server.Start(port));
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		public static Dictionary<string, List<string>> ReadSettings(string file, IEnumerable<string> overrides)
		{
			Dictionary<string, List<string>> settings = new Dictionary<string, List<string>>();
			foreach (string line in File.ReadAllLines(file))
				AddSetting(settings, line, false);
			foreach (string line in overrides)
				AddSetting(settings, line, true);
			return settings;
		}

		private static void AddSetting(Dictionary<string, List<string>> settings, string line, bool replace)
		{
			int eq = line.IndexOf('=');
			if (line.TrimStart().StartsWith("#") || eq < 0)
				return;
			string key = line.Substring(0, eq).Trim();
			if (replace || !settings.ContainsKey(key))
				settings[key] = new List<string>();
			settings[key].Add(line.Substring(eq + 1).Trim());
		}

		public DriverServer(Dictionary<string, List<string>> settings, TextWriter log)
		{
			m_settings = settings;
			m_log = log;
			foreach (string a in List("application"))
			{
				string[] f = a.Split(';');
				m_apps.Add(new App { Key = f[0], Name = f[1], Aid = f[2], AcqId = f[3], BrandId = f[4], Prefix = f[5] });
			}
			m_cardInReader = Setting("card-track2") != "";
		}

		/// <summary>Listens on 127.0.0.1:port and serves one client at a time; returns the port.</summary>
		public int Start(int port)
		{
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_listener.Start();
			Thread t = new Thread(AcceptLoop);
			t.IsBackground = true;
			t.Start();
			return ((IPEndPoint)m_listener.LocalEndpoint).Port;
		}

		public void Stop()
		{
			m_listener.Stop();
			lock (m_lock)
			{
				if (m_client != null)
					m_client.Close();
			}
		}

		#region wire
		private void AcceptLoop()
		{
			while (true)
			{
				Socket s;
				try { s = m_listener.AcceptSocket(); }
				catch { return; }
				lock (m_lock) { m_client = s; }
				try
				{
					string request;
					while ((request = ReadFrame(s)) != null)
						Handle(request);
				}
				catch (Exception e)
				{
					Log("connection ended: " + e.Message);
				}
				lock (m_lock)
				{
					m_client = null;
					m_abort.Set();		// a transaction still waiting for the card ends with its client
				}
				try { s.Close(); } catch {}
			}
		}

		private static string ReadFrame(Socket s)
		{
			byte[] header = ReadBytes(s, 5);
			if (header == null)
				return null;
			byte[] data = ReadBytes(s, header[3] * 256 + header[4]);
			return data == null ? null : Encoding.ASCII.GetString(data);
		}

		private static byte[] ReadBytes(Socket s, int count)
		{
			byte[] buffer = new byte[count];
			for (int got = 0, n; got < count; got += n)
			{
				if ((n = s.Receive(buffer, got, count - got, SocketFlags.None)) <= 0)
					return null;
			}
			return buffer;
		}

		private void Send(XmlElement reply)
		{
			string xml = reply.OuterXml;
			byte[] data = Encoding.ASCII.GetBytes(xml);
			byte[] frame = new byte[5 + data.Length];
			frame[3] = (byte)(data.Length / 256);
			frame[4] = (byte)(data.Length % 256);
			Array.Copy(data, 0, frame, 5, data.Length);
			lock (m_lock)
			{
				Log("-> " + xml);
				if (m_client != null)
					m_client.Send(frame);
			}
		}

		private void Log(string line)
		{
			m_log.WriteLine(line);
			m_log.Flush();
		}
		#endregion

		private void Handle(string xml)
		{
			Log("<- " + xml);
			XmlDocument doc = new XmlDocument();
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			reader.Namespaces = false;		// the RPT extra data comes as ep2sbb:RPT with no declaration
			doc.Load(reader);
			XmlElement q = doc.DocumentElement;

			if (q.Name == "abort")
			{
				lock (m_lock)
				{
					if (m_waitingForCard)
						m_abort.Set();
				}
				return;
			}
			if (q.Name == "transaction-start")
			{
				StartTransaction(q);
				return;
			}

			lock (m_lock)
			{
				switch (q.Name)
				{
					case "connectproperties-request":
						m_ecrid = Attr(q, "ecrid");
						m_cashier = Attr(q, "cashier");
						break;
					case "open-request": Open(q); break;
					case "close-request": Close(q); break;
					case "transaction-finish": Finish(q); break;
					case "commit-amount-request": CommitAmount(q); break;
					case "transaction-pcommit-request": CommitPartial(q); break;
					case "balance-request": Balance(q); break;
					case "device-control-request": DeviceControl(q); break;
					case "icc-control-request": IccControl(q); break;
					case "device-access-request": DeviceAccess(q); break;
					case "query-status": QueryStatus(q); break;
					case "validation-request": Validation(q); break;
					case "print-request": Print(q); break;
					default: Fail(DriverConstants.EFT_E_INVALID_REQUEST); break;
				}
			}
		}

		#region shift
		private void Open(XmlElement q)
		{
			m_shiftOpen = true;
			m_ecrid = Attr(q, "ecrid");
			m_cashier = Attr(q, "cashier");
			XmlElement r = Reply("open-response", "terminal-id", Setting("terminal-id"), "mpd-server-version", Setting("server-version"),
				"time", Now(), "actseq", ++m_actseq, "ecrseq", ++m_ecrseq, "receipt-copy-count", 1);
			AddReceipt(r, "receipt", null, "SHIFT OPEN", "Terminal " + Setting("terminal-id"), "ECR " + m_ecrid + "  Cashier " + m_cashier, Now());
			Send(r);
		}

		private void Close(XmlElement q)
		{
			XmlElement r = Reply("close-response", "mpd-server-version", Setting("server-version"), "ecrseq", ++m_ecrseq, "receipt-copy-count", 1);
			AddReceipt(r, "receipt", null, "SHIFT CLOSE", "Terminal " + Setting("terminal-id"), "ECR " + m_ecrid + "  Cashier " + m_cashier,
				"Transactions " + m_shiftCount, "Total " + Money(m_shiftAmount), Now());
			m_shiftOpen = false;
			m_shiftCount = m_shiftAmount = 0;
			Send(r);
		}
		#endregion

		#region transaction
		private void StartTransaction(XmlElement q)
		{
			string function = Attr(q, "function");
			int amount = Int(q, "amount");
			int wait = int.Parse(Setting("card-wait-ms"));
			lock (m_lock)
			{
				if (!m_shiftOpen) { Fail(DriverConstants.EFT_E_SHIFT_CLOSED); return; }
				if (amount == 0) { Fail(DriverConstants.EFT_E_AMOUNT_ZERO); return; }
				if (Array.IndexOf(c_functions, function) < 0) { Fail(DriverConstants.EFT_E_UNSUPPORTED_FUNCTION); return; }
				m_abort.Reset();
				m_waitingForCard = true;
			}
			// wait for the card beside the reader thread, so that an abort can still come in
			Thread t = new Thread(() =>
			{
				bool aborted = m_abort.WaitOne(wait);
				lock (m_lock)
				{
					m_waitingForCard = false;
					if (aborted)
						Fail(DriverConstants.EFT_E_ABORTED);
					else
						Authorise(q, function, amount);
				}
			});
			t.IsBackground = true;
			t.Start();
		}

		private void Authorise(XmlElement q, string function, int amount)
		{
			Card card;
			App app;
			if (!Identify(q, out card, out app))
				return;
			m_cardReads++;
			CardRead(card, app);
			m_pinOk++;
			Send(Reply("device-msg", "device-msg-code", c_msgPrompt, "device-msg", Money(amount) + " " + Attr(q, "currency") + "  PIN + OK"));

			Pending p = new Pending { Function = function, Amount = amount, Currency = Attr(q, "currency"), App = app, Card = card, Seq = ++m_trxSeq };
			p.AuthCode = ((p.Seq * 7919 + amount) % 1000000).ToString("D6");
			XmlElement r = AuthReply(p);
			List<string> lines = new List<string>();
			string dccMode = Attr(q, "dcc-mode");
			if (dccMode != "" && dccMode != "0")
			{
				decimal rate = decimal.Parse(Setting("dcc-rate"), CultureInfo.InvariantCulture);
				string digits = Setting("dcc-rate").Replace(".", "");
				int exp = Setting("dcc-rate").Length - Setting("dcc-rate").IndexOf('.') - 1;
				int dccAmount = (int)Math.Round(amount * rate);
				Set(r, "dcc-mode", DriverConstants.EFT_DCC_AUTHORISATION_DCC, "dcc-currency", Setting("dcc-currency"), "dcc-amount", dccAmount,
					"dcc-amount-exp", 2, "dcc-exrate", digits.TrimStart('0'), "dcc-exrate-exp", exp);
				lines.Add("DCC " + Setting("dcc-currency") + " " + Money(dccAmount) + "  rate " + Setting("dcc-rate"));
			}
			XmlElement extra = q["ExtraXml"];
			if (extra != null && extra.HasAttribute("SixTrxRefNum"))
				Set(r, "six-trx-ref-num", extra.GetAttribute("SixTrxRefNum"));
			if (Int(q, "petrol-mode") != 0)
			{
				Set(r, "petrol-mode", Int(q, "petrol-mode"));
				foreach (XmlElement item in q.GetElementsByTagName("SaleItem"))
					lines.Add("Item " + item.GetAttribute("ItemID") + " " + Child(item, "ProductCode") + "  " + Child(item, "Quantity") + " x " + Child(item, "UnitPrice") + " = " + Child(item, "Amount"));
			}

			XmlElement receipt = AddReceipt(r, "receipt", Seal(p), TransactionLines(p, lines, true));
			AddReceipt(r, "receipt-merchant", null, TransactionLines(p, lines, false));
			if (Int(q, "petrol-mode") != 0)
			{
				receipt.AppendChild(SetPairs(receipt.OwnerDocument.CreateElement("extra-values"), Setting("keyed-in")));
			}
			if (Attr(q, "commit-required") == "0")
				Count(p, amount);
			else
				m_pending = p;
			Send(r);
		}

		private void CardRead(Card card, App app)
		{
			CipherDES des = new CipherDES();
			Send(Reply("status", "device-event-code", DriverConstants.EFT_DEVICE_EVENT_CARD_READ, "device-application-key", "B" + app.BrandId + ";" + app.Key,
				"device-status-code", DriverConstants.EFT_DEVICE_BUSY, "reader-status-code", DriverConstants.EFT_READER_LOADED_WITH_BRAND_INFO,
				"device-aid", app.Aid, "has-card-infos", 1, "application-name", app.Name, "card-number", des.DESEncrypt(card.Pan),
				"card-track1", des.DESEncrypt(card.Track1), "card-track2", des.DESEncrypt(card.Track2), "card-app-exp-date", card.Expiry));
		}

		private void Finish(XmlElement q)
		{
			if (m_pending == null) { Fail(DriverConstants.EFT_E_INVALID_STATE); return; }
			bool outcome = Int(q, "outcome") != 0;
			EndTransaction(outcome, outcome ? m_pending.Amount : 0);
		}

		private void CommitAmount(XmlElement q)
		{
			if (m_pending == null) { Fail(DriverConstants.EFT_E_INVALID_STATE); return; }
			int amount = Int(q, "commit-partial-amount");
			if (amount > m_pending.Amount) { Fail(DriverConstants.EFT_E_INVALID_ARGUMENTS); return; }
			EndTransaction(true, amount);
		}

		private void EndTransaction(bool outcome, int committed)
		{
			Pending p = m_pending;
			m_pending = null;
			if (outcome)
				Count(p, committed);
			XmlElement auth = AuthReply(p);
			Set(auth, "amount", committed);
			List<string> lines = new List<string> { outcome ? "COMMITTED " + Money(committed) : "CANCELLED" };
			AddReceipt(auth, "receipt", Seal(p), TransactionLines(p, lines, true));
			AddReceipt(auth, "receipt-merchant", null, TransactionLines(p, lines, false));
			Send(auth);
			Send(Reply("transaction-end", "outcome", outcome ? 1 : 0, "amount", p.Amount, "commited-amount", committed, "operation-phase", DriverConstants.EFT_OPST_IDLE));
		}

		private void CommitPartial(XmlElement q)
		{
			if (m_pending == null) { Fail(DriverConstants.EFT_E_INVALID_STATE); return; }
			int amount = Int(q, "commit-partial-amount");
			if (amount > m_pending.Amount) { Fail(DriverConstants.EFT_E_INVALID_ARGUMENTS); return; }
			m_pending.Amount = amount;
			Send(Reply("transaction-pcommit-response", "amount", amount));
		}

		private XmlElement AuthReply(Pending p)
		{
			return Reply("transaction-auth", "amount", p.Amount, "amount-other", 0, "trx-seq-num", p.Seq, "trx-ref-num", Setting("terminal-id") + "-" + p.Seq,
				"auth-code", p.AuthCode, "ecrseq", ++m_ecrseq, "time", Now(), "card-number", new CipherDES().DESEncrypt(p.Card.Pan),
				"card-expiration", p.Card.Expiry, "printable-card-number", Mask(p.Card.Pan), "terminal-id", Setting("terminal-id"),
				"application-name", p.App.Name, "application-key", p.App.Key, "brand-id", p.App.BrandId, "acq-id", p.App.AcqId, "aid", p.App.Aid,
				"receipt-copy-count", 1, "receipt-merchant-count", 1, "operation-phase", DriverConstants.EFT_OPST_PREPARED);
		}

		private string[] TransactionLines(Pending p, List<string> extra, bool customer)
		{
			List<string> lines = new List<string> { p.Function.ToUpperInvariant(), p.App.Name + "  " + Mask(p.Card.Pan),
				"Terminal " + Setting("terminal-id") + "  Trx " + p.Seq, "Amount " + p.Currency + " " + Money(p.Amount) };
			lines.AddRange(extra);
			lines.Add("Auth " + p.AuthCode);
			lines.Add(customer ? "Ref (TURC4)" : "Merchant copy");
			return lines.ToArray();
		}

		// the transaction's unique reference, sent encrypted in the receipt's TURC attribute
		private string Seal(Pending p)
		{
			return new CipherDES().DESEncrypt((Setting("terminal-id") + p.Seq.ToString("D8")).PadLeft(16, '0'));
		}

		private void Count(Pending p, int amount)
		{
			Totals t = m_totals.Find(x => x.App == p.App && x.Currency == p.Currency);
			if (t == null)
				m_totals.Add(t = new Totals { App = p.App, Currency = p.Currency });
			if (!t.ByFunction.ContainsKey(p.Function))
				t.ByFunction[p.Function] = new int[2];
			t.ByFunction[p.Function][0]++;
			t.ByFunction[p.Function][1] += amount;
			m_shiftCount++;
			m_shiftAmount += Signed(p.Function, amount);
		}

		// debits and reservations add to a total, credits and voids take from it
		private static int Signed(string function, int amount)
		{
			return function == "credit" || function == "void" ? -amount : amount;
		}
		#endregion

		#region other requests
		private void Balance(XmlElement q)
		{
			string time = Now();
			List<string> lines = new List<string> { "BALANCE", "Terminal " + Setting("terminal-id") };
			if (m_totals.Count == 0)
				Send(Reply("application-info", "first-app", 2, "balance-time", time));
			for (int i = 0; i < m_totals.Count; i++)
			{
				Totals t = m_totals[i];
				XmlElement info = Reply("application-info", "first-app", i == 0 ? 1 : 0, "application-key", t.App.Key, "application-name", t.App.Name,
					"aid", t.App.Aid, "acq-id", t.App.AcqId, "brand-id", t.App.BrandId, "terminal-id", Setting("terminal-id"), "currency", t.Currency, "balance-time", time);
				int count = 0, total = 0;
				foreach (string f in c_functions)
				{
					int[] v = t.ByFunction.ContainsKey(f) ? t.ByFunction[f] : new int[2];
					Set(info, f + "-count", v[0], f + "-amount", v[1]);
					count += v[0];
					total += Signed(f, v[1]);
				}
				Set(info, "total-count", count, "total-amount", total);
				lines.Add(t.App.Name + " " + t.Currency + "  " + count + "  " + Money(total));
				Send(info);
			}
			m_totals.Clear();
			lines.Add(time);
			XmlElement r = Reply("balance-response", "balance-time", time, "ecrseq", ++m_ecrseq, "receipt-copy-count", 1);
			AddReceipt(r, "receipt", null, lines.ToArray());
			Send(r);
		}

		private void DeviceControl(XmlElement q)
		{
			int cls = Int(q, "device-control-class"), cmd = Int(q, "device-control-command");
			XmlElement r = Reply("device-control-response", "device-control-class", cls, "device-control-command", cmd,
				"device-control-result", 0, "device-control-data", "", "receipt-copy-count", 0);
			XmlElement extra = q["ExtraXml"];
			if (cls == DriverConstants.EFT_DCC_DRIVER_SESSION && cmd == DriverConstants.EFT_DCA_DS_DEVICE_LIST)
			{
				XmlElement list = (XmlElement)r.AppendChild(r.OwnerDocument.CreateElement("device-list"));
				foreach (string d in List("device"))
				{
					string[] f = d.Split(';');
					XmlElement e = (XmlElement)list.AppendChild(r.OwnerDocument.CreateElement("device"));
					Set(e, "device-id", f[0], "port", f[1], "class", f[2], "product-name", f[3], "software-version", f[4]);
				}
				Set(r, "device-control-data", List("device").Count);
			}
			else if (cls == DriverConstants.EFT_DCC_DRIVER_SESSION && cmd == DriverConstants.EFT_DCA_DS_GET_TERMINAL_INFO)
			{
				XmlElement receipt = AddReceipt(r, "receipt", null, "TERMINAL INFO", "Terminal " + Setting("terminal-id"));
				XmlElement info = (XmlElement)receipt.AppendChild(r.OwnerDocument.CreateElement("DevCmdRes"));
				Set(SetPairs(info, Setting("terminal-info")), "ErrCode", 0, "DvMcrRdCyc", m_cardReads, "DvPPKeyOKCnt", m_pinOk);
			}
			else if (cls == DriverConstants.EFT_DCC_PAY_AT_THE_TABLE)
			{
				XmlElement receipt = AddReceipt(r, "receipt", null, "PAY AT TABLE", "Ref " + (extra == null ? "" : extra.GetAttribute("PARRefNum")));
				XmlElement par = (XmlElement)receipt.AppendChild(r.OwnerDocument.CreateElement("PARRequest"));
				Set(par, "TerminalID", Setting("terminal-id"), "ECRId", Attr(q, "ecrid"));
				if (extra != null)
				{
					foreach (XmlAttribute a in extra.Attributes)
						par.SetAttribute(a.Name, a.Value);
				}
			}
			else if (cls == DriverConstants.EFT_DCC_DIALOG)
			{
				XmlElement receipt = AddReceipt(r, "receipt", null, "DIALOG");
				XmlElement list = (XmlElement)receipt.AppendChild(r.OwnerDocument.CreateElement("CommandResponseList"));
				foreach (XmlElement c in q.GetElementsByTagName("CommandRequest"))
					list.AppendChild(CommandResponse(c, r.OwnerDocument));
			}
			else if (cls == DriverConstants.EFT_DCC_CARD_READER && cmd == DriverConstants.EFT_DCA_CR_CARD_RETRACT)
			{
				if (!m_cardInReader)
				{
					Set(r, "device-control-result", 1, "device-control-data", "no card in the reader");
				}
				else
				{
					m_cardInReader = false;
					Send(Reply("status", "device-event-code", DriverConstants.EFT_DEVICE_EVENT_CARD_RETAINED, "device-application-key", "",
						"device-status-code", DriverConstants.EFT_DEVICE_OPEN, "reader-status-code", DriverConstants.EFT_READER_CARD_RETENSION));
					Send(Reply("device-msg", "device-msg-code", DriverConstants.EFT_DEVICE_MSG_CARD_RETAINED, "device-msg", "Card retained"));
				}
			}
			Send(r);
		}

		// the card's answer to a dialog card command; positive when it is one of the request's positive answers
		private XmlElement CommandResponse(XmlElement c, XmlDocument doc)
		{
			XmlElement e = doc.CreateElement("CommandResponse");
			string answer = m_cardInReader ? Apdu(c.GetAttribute("CardCommand")) : "";
			bool positive = false;
			foreach (XmlElement a in c.GetElementsByTagName("PositiveAnswer"))
				positive |= a.InnerText == answer;
			Set(e, "OrderNumber", c.GetAttribute("OrderNumber"), "ResponseType", !m_cardInReader ? 2 : positive ? 1 : 0,
				"ATR", m_cardInReader ? Setting("card-atr") : "", "CardResponse", answer, "UID", m_cardInReader ? Setting("card-uid") : "");
			return e;
		}

		// status word of the card: 9000 for a well-formed command APDU, 6700 (wrong length) otherwise
		private static string Apdu(string command)
		{
			bool hex = command.Length >= 8 && command.Length % 2 == 0;
			foreach (char ch in command)
				hex &= Uri.IsHexDigit(ch);
			return hex ? "9000" : "6700";
		}

		private void IccControl(XmlElement q)
		{
			int code = Int(q, "icc-command-code");
			if (code != DriverConstants.EFT_ICC_POWER_DOWN && !m_cardInReader) { Fail(DriverConstants.EFT_E_ICC_CARD_IS_REMOVED); return; }
			XmlElement r = Reply("icc-control-response", "icc-command-code", code, "icc-apdu-request", Attr(q, "icc-apdu-request"));
			if (code == DriverConstants.EFT_ICC_POWER_UP || code == DriverConstants.EFT_ICC_RESET)
				Set(r, "icc-card-atr", Setting("card-atr"));
			else if (code == DriverConstants.EFT_ICC_APDU)
				Set(r, "icc-apdu-response", Apdu(Attr(q, "icc-apdu-request")));
			else if (code != DriverConstants.EFT_ICC_POWER_DOWN)
			{
				Fail(DriverConstants.EFT_E_INVALID_ARGUMENTS);
				return;
			}
			Send(r);
		}

		private void DeviceAccess(XmlElement q)
		{
			string id = Attr(q, "device-access-id");
			string[] device = List("device").ConvertAll(d => d.Split(';')).Find(f => f[0] == id);
			Send(Reply("device-access-response", "device-access-result", device == null ? 1 : 0,
				"device-access-data", device == null ? "" : device[3] + ";" + device[4]));
		}

		private void QueryStatus(XmlElement q)
		{
			Send(Reply("status", "device-event-code", 0, "device-status-code", m_shiftOpen ? DriverConstants.EFT_DEVICE_OPEN : DriverConstants.EFT_DEVICE_CLOSED,
				"activation-state", m_shiftOpen ? DriverConstants.EFT_SHIFT_OPEN : DriverConstants.EFT_SHIFT_CLOSED, "connection-state", 1,
				"reader-status-code", m_cardInReader ? DriverConstants.EFT_READER_LOADED : DriverConstants.EFT_READER_EMPTY));
		}

		private void Validation(XmlElement q)
		{
			Card card;
			App app;
			if (!Identify(q, out card, out app))
				return;
			XmlElement r = Reply("validation-response", "application-key", app.Key, "application-name", app.Name);
			AddReceipt(r, "receipt", null, "VALIDATION " + Attr(q, "function"), app.Name + "  " + Mask(card.Pan),
				"Amount " + Attr(q, "currency") + " " + Money(Int(q, "amount")), "Valid until " + card.Expiry);
			Send(r);
		}

		private void Print(XmlElement q)
		{
			int options = Int(q, "print-options");
			int state = DriverConstants.EFT_PRINTER_READY;
			foreach (char ch in Attr(q, "print-text"))
			{
				if (ch < ' ' && ch != '\n' && ch != '\r')
					state = DriverConstants.EFT_PRINTER_INVALID_CHARACTER;
			}
			if ((options == DriverConstants.EFT_OPT_PRINT_SUBSEQUENT || options == DriverConstants.EFT_OPT_PRINT_FINAL) && !m_printJob)
				state = DriverConstants.EFT_PRINTER_INVALID_STATE;
			else if (options == DriverConstants.EFT_OPT_PRINT_STATE && m_printJob)
				state = DriverConstants.EFT_PRINTER_BUSY;
			if (options == DriverConstants.EFT_OPT_PRINT_FIRST)
				m_printJob = state == DriverConstants.EFT_PRINTER_READY;
			else if (options == DriverConstants.EFT_OPT_PRINT_FINAL || options == DriverConstants.EFT_OPT_PRINT_ABORT)
				m_printJob = false;
			Send(Reply("print-response", "printer-state", state));
		}
		#endregion

		#region helpers
		// the card of the request's track2, else the one in the reader
		private Card ReadCard(XmlElement q)
		{
			string track2 = "";
			if (Attr(q, "track2") != "")
				track2 = new CipherDES().DESDecrypt(Attr(q, "track2"));
			string track1 = "";
			if (track2 == "" && m_cardInReader)
			{
				track2 = Setting("card-track2");
				track1 = Setting("card-track1");
			}
			if (track2 == "")
				return null;
			int sep = track2.IndexOf('=');
			return new Card { Pan = sep < 0 ? track2 : track2.Substring(0, sep), Expiry = sep < 0 ? "" : track2.Substring(sep + 1, Math.Min(4, track2.Length - sep - 1)),
				Track1 = track1, Track2 = track2 };
		}

		// the card and the application of its brand; fails the request when either is missing
		private bool Identify(XmlElement q, out Card card, out App app)
		{
			card = ReadCard(q);
			app = card == null ? null : FindApp(card.Pan);
			if (card == null)
				Fail(DriverConstants.EFT_E_AUTH_CARDHOLDER_TIMEOUT);
			else if (app == null)
				Fail(DriverConstants.EFT_E_NO_APPLICATION);
			return app != null;
		}

		private App FindApp(string pan)
		{
			App best = null;
			foreach (App a in m_apps)
			{
				if (pan.StartsWith(a.Prefix) && (best == null || a.Prefix.Length > best.Prefix.Length))
					best = a;
			}
			return best;
		}

		private void Fail(int code)
		{
			Send(Reply("exception", "exception-code", code, "exception-message", ExceptionCodes.ErrorText(code, 1)));
		}

		private static XmlElement Reply(string name, params object[] attributes)
		{
			XmlElement e = new XmlDocument().CreateElement(name);
			e.OwnerDocument.AppendChild(e);
			Set(e, attributes);
			return e;
		}

		private static void Set(XmlElement e, params object[] attributes)
		{
			for (int i = 0; i < attributes.Length; i += 2)
				e.SetAttribute((string)attributes[i], Convert.ToString(attributes[i + 1], CultureInfo.InvariantCulture));
		}

		// attributes from a setting written as name:value;name:value
		private static XmlElement SetPairs(XmlElement e, string pairs)
		{
			foreach (string pair in pairs.Split(';'))
				e.SetAttribute(pair.Substring(0, pair.IndexOf(':')), pair.Substring(pair.IndexOf(':') + 1));
			return e;
		}

		private static XmlElement AddReceipt(XmlElement reply, string name, string turc, params string[] lines)
		{
			XmlElement receipt = (XmlElement)reply.AppendChild(reply.OwnerDocument.CreateElement(name));
			receipt.InnerText = string.Join("\n", lines);
			if (turc != null)
				receipt.SetAttribute("TURC", turc);
			return receipt;
		}

		private static string Attr(XmlElement e, string name) { return e.GetAttribute(name); }

		private static int Int(XmlElement e, string name)
		{
			int v;
			return int.TryParse(e.GetAttribute(name), out v) ? v : 0;
		}

		private static string Child(XmlElement e, string name) { return e[name] == null ? "" : e[name].InnerText; }

		private string Setting(string key) { return m_settings.ContainsKey(key) ? m_settings[key][0] : ""; }

		private List<string> List(string key) { return m_settings.ContainsKey(key) ? m_settings[key] : new List<string>(); }

		private static string Money(int minor) { return (minor / 100m).ToString("0.00", CultureInfo.InvariantCulture); }

		private static string Mask(string pan) { return new string('*', Math.Max(0, pan.Length - 4)) + pan.Substring(Math.Max(0, pan.Length - 4)); }

		private static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }
		#endregion
	}
}
