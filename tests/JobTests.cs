/*
 * Drives each job of the library through Driver against a StandIn server, one test per job.
 * Typical tests set properties, call the job, then check both what the driver reads back from the
 * reply and the request the StandIn received, through s.Request. Event tests collect handler calls
 * and poll with StandIn.Eventually, because events arrive on other threads. The marshalling test
 * sends them through Marshal, an ISynchronizeInvoke that runs queued work on one thread. The last
 * test compiles and runs separate programs with mcs and mono, through RunCaller and Run, to show a
 * caller's process exits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using Xunit;

namespace pelrorix.Tests
{
	// One test for each job of the library, through Driver against the driver server stand-in.
	public class JobTests
	{
		/// <summary>
		/// Track2 used for card-read jobs; the tests expect the card number to be the part before
		/// the '='.
		/// </summary>
		private const string c_visaTrack2 = "4761739001010010=2512201000000000";

		/// <summary>
		/// Binds to port 0 so the OS picks a free loopback port, reads it, and releases it; nothing
		/// listens there afterwards, so connecting to it fails.
		/// </summary>
		internal static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		[Fact]
		public void Job01_ConnectSendsPropertiesAndDisconnectCloses()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.ECRId = "POS-7";
				// Connect returns 0 and opens the connection, but the connectproperties-request
				// reaches the StandIn later, so the check polls until s.Request stops returning
				// null.
				Assert.Equal(0, d.Connect());
				Assert.Equal(DriverConstants.EFT_STATUS_OPEN, d.Status);
				Assert.True(StandIn.Eventually(() => s.Request("connectproperties-request") != null));
				Assert.Equal("POS-7", s.Request("connectproperties-request").GetAttribute("ecrid"));

				Assert.Equal(0, d.Disconnect());
				// Disconnect returns at once; the closed status only follows afterwards.
				Assert.True(StandIn.Eventually(() => d.Status == DriverConstants.EFT_STATUS_CLOSED));
			}

			Driver none = new Driver();
			none.DriverAddress = "127.0.0.1:" + FreePort();
			// With no listener the call fails with EFT_E_CLIENT_NO_CONNECT, and with no language
			// set the message is in English.
			Assert.Equal(DriverConstants.EFT_E_CLIENT_NO_CONNECT, none.Open());
			Assert.Equal("failed to connect to driver process", none.ExceptionMessage);
			none.Dispose();
		}

		[Fact]
		public void Job02_OpenReadsTerminalAndShiftReceipt()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.ECRId = "POS3";
				d.Cashier = 42;
				Assert.Equal(0, d.Open());
				Assert.Equal("21012345", d.TerminalId);
				Assert.Equal("3.10.007", d.MpdServerVersion);
				Assert.NotEqual("", d.Time);
				Assert.Equal("1", d.ActivationSequence);
				Assert.Contains("ECR POS3  Cashier 42", d.ReceiptText);
				// Each Open advances ActivationSequence by one: 1 after the first, 2 after the
				// second.
				Assert.Equal(0, d.Open());
				Assert.Equal("2", d.ActivationSequence);
			}
		}

		[Fact]
		public void Job03_CloseReturnsTheShiftReceipt()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.Open();
				d.Transaction("debit", 1000, 0);
				d.Commit(true);
				d.Transaction("credit", 250, 0);
				d.Commit(true);
				Assert.Equal(0, d.Close());
				Assert.Contains("Transactions 2", d.ReceiptText);
				// Amounts are in cents: a 1000 debit and a 250 credit give 10.00 − 2.50 = 7.50
				// over the two transactions.
				Assert.Contains("Total 7.50", d.ReceiptText);
			}
		}

		[Fact]
		public void Job04_TransactionReadsTheAuthorisation()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.Open();
				d.Track2 = c_visaTrack2;
				d.DccMode = DriverConstants.EFT_DCC_INIT_PHASE1;
				Assert.Equal(0, d.Transaction("debit", 2345, 0));
				Assert.Equal(2345, d.Amount);
				Assert.Equal("4761739001010010", d.CardNumber);
				Assert.Equal("5", d.ApplicationKey);
				Assert.Equal("Visa", d.ApplicationName);
				Assert.Equal(5, d.BrandId);
				Assert.Equal("1", d.TrxSeqNum);
				Assert.Equal("21012345-1", d.TrxRefNum);
				Assert.Matches("^[0-9]{6}$", d.AuthCode);
				Assert.Contains("Amount CHF 23.45", d.ReceiptText);
				Assert.Contains("************0010", d.ReceiptText);
				Assert.Contains("Merchant copy", d.ReceiptMerchantText);
				Assert.Equal("EUR", d.DccCurrency);
				Assert.Equal(2233, d.DccAmount);		// 2345 * 0.9523
				// The exponent 4 places the decimal point, so "9523" stands for 0.9523; 2345 ×
				// 0.9523 = 2233.19, which comes back as 2233.
				Assert.Equal("9523", d.DccExrate);
				Assert.Equal(4, d.DccExrateExp);
				// the track2 goes out encrypted
				Assert.NotEqual(c_visaTrack2, s.Request("transaction-start").GetAttribute("track2"));
			}
		}

		[Fact]
		public void Job04_TransactionErrorComesBackAsCodeTextAndEvent()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				int eventCode = 0;
				string eventText = null;
				d.OnErrorEvent += (code, text) => { eventCode = code; eventText = text; };
				d.Open();
				// The StandIn rejects refund, so the same error code shows up as the return value,
				// in ExceptionCode, and in OnErrorEvent, with the text matching
				// ExceptionCodes.ErrorText for it.
				Assert.Equal(DriverConstants.EFT_E_UNSUPPORTED_FUNCTION, d.Transaction("refund", 100, 0));
				Assert.Equal(DriverConstants.EFT_E_UNSUPPORTED_FUNCTION, d.ExceptionCode);
				Assert.Equal(ExceptionCodes.ErrorText(DriverConstants.EFT_E_UNSUPPORTED_FUNCTION, 1), d.ExceptionMessage);
				Assert.Equal(DriverConstants.EFT_E_UNSUPPORTED_FUNCTION, eventCode);
				Assert.Equal(d.ExceptionMessage, eventText);
				// A rejected transaction leaves the driver open rather than busy.
				Assert.Equal(DriverConstants.EFT_STATUS_OPEN, d.Status);
			}
		}

		[Fact]
		public void Job05_CommitEndsTheTransaction()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.Open();
				d.Transaction("debit", 1500, 0);
				Assert.Equal(0, d.Commit(true));
				Assert.True(d.Outcome);
				Assert.Equal(1500, d.CommitedAmount);
				Assert.Contains("COMMITTED 15.00", d.ReceiptText);
			}
		}

		[Fact]
		public void Job06_CommitAmountCommitsTheAmountAsked()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.Open();
				d.Transaction("reservation", 2000, 0);
				// CommitAmount commits 1200 of the 2000 reserved; CommitedAmount reports the
				// committed sum, not the amount asked at the start.
				Assert.Equal(0, d.CommitAmount(1200));
				Assert.Equal(1200, d.CommitedAmount);
				Assert.True(d.Outcome);
			}
		}

		[Fact]
		public void Job07_CommitPartialReadsTheAmount()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.Open();
				d.Transaction("debit", 3000, 0);
				// CommitPartial changes Amount to 1800 before the final Commit, and Commit then
				// books that reduced amount.
				Assert.Equal(0, d.CommitPartial(1800));
				Assert.Equal(1800, d.Amount);
				Assert.Equal(0, d.Commit(true));
				Assert.Equal(1800, d.CommitedAmount);
			}
		}

		[Fact]
		public void Job08_BalanceListsTheApplicationsUsed()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.Open();
				// The first two transactions use the Visa track2 and land on key 5; after Track2
				// is cleared, the third lands on key 12.
				d.Track2 = c_visaTrack2;
				d.Transaction("debit", 1000, 0);
				d.Commit(true);
				d.Transaction("credit", 300, 0);
				d.Commit(true);
				d.Track2 = "";
				d.Transaction("debit", 2500, 0);
				d.Commit(true);

				Assert.Equal(0, d.Balance());
				Applications apps = d.Applications;
				Assert.Equal(2, apps.Count);
				Application visa = apps.Item("5");
				Assert.Equal(1, visa.DebitCount);
				Assert.Equal(1000, visa.DebitAmount);
				Assert.Equal(300, visa.CreditAmount);
				Assert.Equal(2, visa.TotalCount);
				// Visa totals: two transactions, and 1000 − 300 = 700.
				Assert.Equal(700, visa.TotalAmount);
				Assert.Equal(2500, apps.Item("12").DebitAmount);
				Assert.Equal("Mastercard", apps.Item(1).Name);
				Assert.NotEqual("", d.BalanceTime);
				Assert.Contains("BALANCE", d.ReceiptText);

				// the totals start again
				Assert.Equal(0, d.Balance());
				// After the first Balance has reset the totals, a second one finds no
				// applications.
				Assert.Equal(0, d.Applications.Count);
			}
		}

		[Fact]
		public void Job09_DeviceControlReadsDevicesAndTerminalInfo()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.Open();
				d.Transaction("debit", 100, 0);
				d.Commit(true);

				Assert.Equal(0, d.DeviceControl(DriverConstants.EFT_DCC_DRIVER_SESSION, DriverConstants.EFT_DCA_DS_DEVICE_LIST));
				Assert.Equal(0, d.DeviceControlResult);
				// DeviceControlData holds the number of devices as text, which matches
				// Devices.Count.
				Assert.Equal("2", d.DeviceControlData);
				Assert.Equal(2, d.Devices.Count);
				Device printer = d.Devices.Item(1);
				Assert.Equal("PRN1", printer.DeviceID);
				Assert.Equal("Receipt Printer 80", printer.ProductName);
				Assert.Equal("1.0.9", printer.SoftwareVersion);

				Assert.Equal(0, d.DeviceControl(DriverConstants.EFT_DCC_DRIVER_SESSION, DriverConstants.EFT_DCA_DS_GET_TERMINAL_INFO));
				Assert.Equal(DriverConstants.EFT_DCA_DS_GET_TERMINAL_INFO, d.DeviceControlCommand);
				Assert.Equal(0, d.DvErrCode);
				Assert.Equal("PP7004711", d.DvPPSer);
				Assert.Equal(1, d.DvMcrRdCyc);
				Assert.Equal(1, d.DvPPKeyOKCnt);
				// The contactless serial has no property of its own and is read through
				// ReadProperty with its table and index.
				Assert.Equal("CL8802", d.ReadProperty(DriverConstants.EFT_PROP_TABLE_DEVICE_INFO, DriverConstants.EFT_PROP_INDEX_DEVICE_INFO_CTLESS_SERIAL));
			}
		}

		[Fact]
		public void Job10_IccControlReadsAtrAndApduResponse()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				Assert.Equal(0, d.IccControl(DriverConstants.EFT_ICC_POWER_UP));
				Assert.Equal("3B6800000073C84013009000", d.IccCardAtr);
				d.IccApduRequest = "00A4040007A0000000041010";
				Assert.Equal(0, d.IccControl(DriverConstants.EFT_ICC_APDU));
				Assert.Equal("9000", d.IccApduResponse);
				// A truncated APDU still returns 0 from IccControl; the card's answer is reported
				// only in IccApduResponse.
				d.IccApduRequest = "00A";
				Assert.Equal(0, d.IccControl(DriverConstants.EFT_ICC_APDU));
				Assert.Equal("6700", d.IccApduResponse);
			}
		}

		[Fact]
		public void Job11_DeviceAccessReadsResultAndData()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				Assert.Equal(0, d.DeviceAccess("PRN1"));
				Assert.Equal(0, d.DeviceAccessResult);
				Assert.Equal("Receipt Printer 80;1.0.9", d.DeviceAccessData);
				// An unknown device still returns 0; the failure appears only as
				// DeviceAccessResult 1.
				Assert.Equal(0, d.DeviceAccess("NONE"));
				Assert.Equal(1, d.DeviceAccessResult);
			}
		}

		[Fact]
		public void Job12_QueryStatusReadsTheTerminalState()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				int events = 0;
				d.OnDeviceEventEvent += (code, key) => events++;
				Assert.Equal(0, d.QueryStatus());
				// Before Open, QueryStatus reports the shift and device closed; after Open, both
				// read open. By the end, two device events have been raised.
				Assert.Equal(DriverConstants.EFT_SHIFT_CLOSED, d.ActivationState);
				Assert.Equal(DriverConstants.EFT_DEVICE_CLOSED, d.DeviceStatusCode);
				d.Open();
				Assert.Equal(0, d.QueryStatus());
				Assert.Equal(DriverConstants.EFT_SHIFT_OPEN, d.ActivationState);
				Assert.Equal(DriverConstants.EFT_DEVICE_OPEN, d.DeviceStatusCode);
				Assert.Equal(1, d.ConnectionState);
				Assert.Equal(DriverConstants.EFT_READER_LOADED, d.ReaderStatusCode);
				Assert.Equal(2, events);
			}
		}

		[Fact]
		public void Job13_ValidationReturnsAReceipt()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.Track2 = c_visaTrack2;
				Assert.Equal(0, d.Validation("debit", 500, 0));
				Assert.Contains("VALIDATION debit", d.ReceiptText);
				Assert.Contains("Visa  ************0010", d.ReceiptText);
				Assert.Contains("Amount CHF 5.00", d.ReceiptText);
			}
		}

		[Fact]
		public void Job14_PrintOnEftReadsThePrinterState()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				// A subsequent line sent before any first line leaves the printer in the invalid
				// state; after FIRST it reads ready, after STATE busy, and after FINAL ready
				// again.
				Assert.Equal(0, d.PrintOnEFT("line 2", DriverConstants.EFT_OPT_PRINT_SUBSEQUENT));
				Assert.Equal(DriverConstants.EFT_PRINTER_INVALID_STATE, d.PrinterState);
				d.PrintOnEFT("line 1", DriverConstants.EFT_OPT_PRINT_FIRST);
				Assert.Equal(DriverConstants.EFT_PRINTER_READY, d.PrinterState);
				d.PrintOnEFT("", DriverConstants.EFT_OPT_PRINT_STATE);
				Assert.Equal(DriverConstants.EFT_PRINTER_BUSY, d.PrinterState);
				d.PrintOnEFT("last line", DriverConstants.EFT_OPT_PRINT_FINAL);
				Assert.Equal(DriverConstants.EFT_PRINTER_READY, d.PrinterState);
			}
		}

		[Fact]
		public void Job15_AsyncCommandsCompleteWithAnEvent()
		{
			using (StandIn s = new StandIn("card-wait-ms=300"))
			{
				Driver d = s.Driver();
				List<string> completions = new List<string>();
				d.OnCommandCompleteEvent += code => { lock (completions) completions.Add(d.CompletedCommand + ":" + code); };
				d.Async = 1;
				// The async Open returns 0 straight away, and its result comes only as a
				// completion event.
				Assert.Equal(0, d.Open());
				Assert.True(StandIn.Eventually(() => { lock (completions) return completions.Count == 1; }));

				Assert.Equal(0, d.Transaction("debit", 700, 0));
				Assert.Equal(DriverConstants.EFT_STATUS_BUSY, d.Status);
				// Complete blocks until the 300 ms card wait ends and returns the result; the
				// completion list then holds OPEN and START in the order the commands were issued.
				Assert.Equal(0, d.Complete(5000));
				Assert.Equal(700, d.Amount);
				Assert.Equal(new List<string> { DriverConstants.EFT_COMPLETED_OPEN + ":0", DriverConstants.EFT_COMPLETED_START + ":0" }, completions);
			}
		}

		[Fact]
		public void Job16_AbortEndsAWaitingTransaction()
		{
			using (StandIn s = new StandIn("card-wait-ms=10000"))
			{
				Driver d = s.Driver();
				// Open runs synchronously first, so only the transaction waits on the card.
				d.Open();
				d.Async = 1;
				Assert.Equal(0, d.Transaction("debit", 900, 0));
				Assert.Equal(0, d.Abort());
				// After Abort, Complete returns EFT_E_ABORTED and the driver goes back to open
				// rather than staying busy.
				Assert.Equal(DriverConstants.EFT_E_ABORTED, d.Complete(5000));
				Assert.Equal(DriverConstants.EFT_STATUS_OPEN, d.Status);
			}
		}

		[Fact]
		public void Job17_EventsReachTheCaller()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				List<int> states = new List<int>();
				List<string> deviceEvents = new List<string>();
				string msg = null;
				int msgThread = 0;
				d.OnStatusChangeEvent += state => states.Add(state);
				d.OnDeviceEventEvent += (code, key) => deviceEvents.Add(code + " " + key);
				d.OnDeviceMsgEvent += (code, text) => { msg = code + " " + text; msgThread = Thread.CurrentThread.ManagedThreadId; };
				d.Open();
				d.Transaction("debit", 1250, 0);

				// Five status changes are recorded across Open and the transaction, in this order.
				Assert.Equal(new List<int> { DriverConstants.EFT_STATUS_OPEN, DriverConstants.EFT_STATUS_BUSY, DriverConstants.EFT_STATUS_OPEN,
					DriverConstants.EFT_STATUS_BUSY, DriverConstants.EFT_STATUS_OPEN }, states);
				Assert.Equal(new List<string> { DriverConstants.EFT_DEVICE_EVENT_CARD_READ + " B12;12" }, deviceEvents);
				// The device message is raised on a different thread from the test, so the check
				// polls before reading msg and msgThread.
				Assert.True(StandIn.Eventually(() => msg != null));
				Assert.Equal("1 12.50 CHF  PIN + OK", msg);
				Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, msgThread);

				// a retained card: the status event and the device message each count it
				Assert.Equal(0, d.DeviceControl(DriverConstants.EFT_DCC_CARD_READER, DriverConstants.EFT_DCA_CR_CARD_RETRACT));
				Assert.Equal(2, d.CardsRetained);
				// The retained-card status event carries an empty key, hence the trailing space.
				Assert.Equal(DriverConstants.EFT_DEVICE_EVENT_CARD_RETAINED + " ", deviceEvents[1]);
			}
		}

		// runs what it is handed on a thread of its own, as a caller's window would
		sealed class Marshal : ISynchronizeInvoke, IDisposable
		{
			/// <summary>
			/// Queue of work that the single worker thread drains in order until adding is
			/// completed.
			/// </summary>
			private readonly System.Collections.Concurrent.BlockingCollection<Action> m_work = new System.Collections.Concurrent.BlockingCollection<Action>();
			public readonly Thread Thread;

			public Marshal()
			{
				// GetConsumingEnumerable blocks while the queue is empty and ends once
				// CompleteAdding is called and the queue is drained, which lets the thread finish.
				Thread = new Thread(() => { foreach (Action a in m_work.GetConsumingEnumerable()) a(); });
				Thread.Start();
			}

			/// <summary>
			/// True on every thread except the worker.
			/// </summary>
			public bool InvokeRequired { get { return Thread.CurrentThread != Thread; } }
			/// <summary>
			/// Queues the delegate for the worker thread and returns at once, so the handler runs
			/// on Marshal's thread.
			/// </summary>
			public IAsyncResult BeginInvoke(Delegate method, object[] args) { m_work.Add(() => method.DynamicInvoke(args)); return null; }
			public object EndInvoke(IAsyncResult result) { return null; }
			public object Invoke(Delegate method, object[] args) { throw new NotSupportedException(); }
			/// <summary>
			/// Stops new work, then waits for the worker to finish what is already queued.
			/// </summary>
			public void Dispose() { m_work.CompleteAdding(); Thread.Join(); }
		}

		[Fact]
		public void Job17_EventsAreMarshalledThroughTheCallersInvoker()
		{
			using (Marshal marshal = new Marshal())
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				List<string> seen = new List<string>();
				// EFT_ME_ALL_EVENTS routes every event through the marshal, so each handler
				// records True when it runs on the marshal's thread.
				d.SetEventsMarshaled(marshal, DriverConstants.EFT_ME_ALL_EVENTS);
				d.OnDeviceMsgEvent += (code, text) => { lock (seen) seen.Add("msg " + text + " " + (Thread.CurrentThread == marshal.Thread)); };
				d.OnDeviceEventEvent += (code, key) => { lock (seen) seen.Add("event " + key + " " + (Thread.CurrentThread == marshal.Thread)); };
				d.Open();
				d.Transaction("debit", 300, 0);
				Assert.True(StandIn.Eventually(() => { lock (seen) return seen.Count == 2; }));
				// Both events went through the one queue, so they arrive in the order raised: the
				// card-read event before the device message.
				Assert.Equal(new List<string> { "event B12;12 True", "msg 3.00 CHF  PIN + OK True" }, seen);
			}
		}

		[Fact]
		public void Job18_PayAtTableValuesGoOutAndComeBack()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.ECRId = "T-ECR";
				d.PARRefNum = "T12-0815";
				d.PARActor = "waiter 3";
				d.PARAmount = 4550;
				Assert.Equal(0, d.DeviceControl(DriverConstants.EFT_DCC_PAY_AT_THE_TABLE, DriverConstants.EFT_DCA_PA_TOTAL_AMOUNT));
				// PAR values set on the driver go out as attributes of the request's ExtraXml.
				Assert.Equal("T12-0815", s.Request("device-control-request")["ExtraXml"].GetAttribute("PARRefNum"));
				Assert.Equal("T12-0815", d.PARRefNum);
				Assert.Equal(4550, d.PARAmount);
				Assert.Equal("waiter 3", d.PARActor);
				// Currency, terminal id and ECR id are not set here and come back from the reply.
				Assert.Equal("CHF", d.PARCurrC);
				Assert.Equal("21012345", d.PARTerminalID);
				Assert.Equal("T-ECR", d.PARECRId);
			}
		}

		[Fact]
		public void Job19_PetrolSaleItemsGoOutAndExtraValuesComeBack()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.Open();
				d.PetrolMode = 1;
				d.IFSFContextId = 5;
				d.PetrolSalesItemId = "1";
				d.PetrolProductCode = "95";
				d.PetrolQuantity = "20.0";
				d.PetrolUnitPrice = "1.80";
				d.PetrolSalesItemAmount = "3600";
				// SetSaleItem adds a second item in one call next to the item built from the
				// properties; both show up on the receipt.
				d.SetSaleItem("2", "98", "1200", "L", "2.00", "6.0", null, null);
				Assert.Equal(0, d.Transaction("debit", 4800, 0));
				Assert.Equal("5", s.Request("transaction-start")["ExtraXml"].GetAttribute("IFSFContextId"));
				Assert.Contains("Item 1 95  20.0 x 1.80 = 3600", d.ReceiptText);
				Assert.Contains("Item 2 98  6.0 x 2.00 = 1200", d.ReceiptText);
				Assert.Equal("4711", d.PetrolDriverNumber);
				Assert.Equal("123456", d.PetrolMileage);
				// the tax amount is a sale item value and has a code of its own: it reads back no extra value
				Assert.Equal("", d.ReadProperty(DriverConstants.EFT_PROP_TABLE_GENERIC_IFSF, DriverConstants.EFT_PE_PetrolTaxAmount));
				Assert.Equal("F-88", d.PetrolFleetID);
				Assert.Equal("ZH 123456", d.PetrolLicencePlate);
			}
		}

		[Fact]
		public void Job20_DialogCommandRequestsAreAnsweredInOrder()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.DialogResource = 12;
				d.DialogLanguage = "de";
				// Each order number begins a new dialog command, and the card fields after it
				// belong to that command, so 7 and 8 go out as two commands.
				d.DialogCCOrderNumber = 7;
				d.DialogCCCardReader = "ICC";
				d.DialogCCCardCommand = "00A4040007A0000000041010";
				d.DialogCCPositiveAnswer = "9000";
				d.DialogCCOrderNumber = 8;
				d.DialogCCCardCommand = "0B";
				Assert.Equal(0, d.DeviceControl(DriverConstants.EFT_DCC_DIALOG, DriverConstants.EFT_DCA_DI_CommandRequest));
				Assert.Equal("de", s.Request("device-control-request")["ExtraXml"].GetAttribute("DialogLanguage"));

				// GetFirstOrderNumber moves to the first answer and the other getters read from
				// it; GetNextOrderNumber moves on, and past the last answer it returns an empty
				// string.
				Assert.Equal("7", d.DialogCCGetFirstOrderNumber);
				Assert.Equal("1", d.DialogCCGetResponseType);
				Assert.Equal("9000", d.DialogCCGetCardResponse);
				Assert.Equal("3B6800000073C84013009000", d.DialogCCGetATR);
				Assert.Equal("04A2246A1E2380", d.DialogCCGetUID);
				Assert.Equal("8", d.DialogCCGetNextOrderNumber);
				Assert.Equal("0", d.DialogCCGetResponseType);
				Assert.Equal("6700", d.DialogCCGetCardResponse);
				Assert.Equal("", d.DialogCCGetNextOrderNumber);
			}
		}

		[Fact]
		public void Job21_OtherExtraDataRidesInTheRequest()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.Open();
				d.RPTAcctDept = 12;
				d.RPTDevType = "POS";
				d.SixTrxRefNum = "SIX-991";
				d.SaferpayAlias = "alias-1";
				d.SaferpayRecurring = 1;
				// ExtraXmlNode is placed as its own element directly under the request, not inside
				// ExtraXml, as the Loyalty check below shows.
				d.ExtraXmlNode = "<Loyalty Card=\"77\"/>";
				Assert.Equal(0, d.Transaction("debit", 400, 0));
				Assert.Equal("SIX-991", d.SixTrxRefNum);

				XmlElement q = s.Request("transaction-start");
				XmlElement extra = q["ExtraXml"];
				// .NET Framework writes the RPT elements as ep2sbb:RPT, Mono leaves the prefix out
				Func<XmlNode, string, XmlNode> rpt = (n, name) => n.SelectSingleNode("*[name()='" + name + "' or name()='ep2sbb:" + name + "']");
				Assert.Equal("12", rpt(rpt(extra, "RPT"), "AcctDept").InnerText);
				Assert.Equal("POS", rpt(rpt(extra, "RPT"), "DevType").InnerText);
				Assert.Equal("alias-1", extra.GetAttribute("SaferpayAlias"));
				Assert.Equal("1", extra.GetAttribute("SaferpayRecurring"));
				Assert.Equal("77", q["Loyalty"].GetAttribute("Card"));
			}
		}

		[Fact]
		public void Job22_ReceiptCarriesTheDecryptedTurc()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				d.Open();
				d.Transaction("debit", 990, 0);
				// Receipt exposes the raw reply values, so getValue("auth-code") matches the
				// AuthCode property.
				Assert.Equal(d.AuthCode, d.Receipt.getValue("auth-code"));
				Assert.Equal("12", d.Receipt.ApplicationKey);
				// The decrypted TURC appears in groups of four, and no TURC placeholder is left in
				// the text.
				Assert.Contains("Ref 2101 2345 0000 0001 ", d.ReceiptText);
				Assert.DoesNotContain("(TURC", d.ReceiptText);
			}
		}

		[Fact]
		public void Job23_ClientErrorTextFollowsTheLanguage()
		{
			Driver d = new Driver();
			d.DriverAddress = "127.0.0.1:" + FreePort();
			d.Language = "de";
			Assert.Equal(DriverConstants.EFT_E_CLIENT_NO_CONNECT, d.Open());
			// The language already applies to the client-side error, and ErrorText follows a later
			// change of language.
			Assert.Equal("Die Verbindung zum Treiber-Prozess ist fehlgeschlagen", d.ExceptionMessage);
			d.Language = "fr";
			Assert.Equal("Erreur de connexion au processus pilote", d.ErrorText(DriverConstants.EFT_E_CLIENT_NO_CONNECT));
			d.Dispose();
		}

		[Fact]
		public void Job25_DisposeLetsTheCallersProcessExit()
		{
			using (StandIn s = new StandIn())
			{
				string output;
				// Example.exe exits with 0 and prints the receipt and card number for 1250; for
				// amount 0 it exits non-zero with the zero-amount message.
				Assert.Equal(0, RunExample("127.0.0.1:" + s.Port + " 1250", out output));
				Assert.Contains("Amount CHF 12.50", output);
				Assert.Contains("card number: 5413330089010012", output);
				Assert.NotEqual(0, RunExample("127.0.0.1:" + s.Port + " 0", out output));
				Assert.Contains("amount is zero", output);

				// a caller that never calls Dispose exits all the same
				Assert.Equal(0, RunCaller("class Caller { static void Main(string[] a) { pelrorix.Driver d = new pelrorix.Driver(); " +
					"d.DriverAddress = a[0]; System.Console.WriteLine(d.Open()); } }", "127.0.0.1:" + s.Port, out output));
				Assert.Equal("0", output.Trim());
			}
		}

		private static int RunExample(string args, out string output)
		{
			// Runs Example.exe under mono from the test output folder, where it is expected to
			// sit.
			return Run(AppDomain.CurrentDomain.BaseDirectory, "mono", "Example.exe " + args, out output);
		}

		// compiles a caller program of the source against pelrorix.dll in a folder of its own and runs it there
		internal static int RunCaller(string source, string args, out string output)
		{
			// A fresh Guid makes a separate folder on every run, so the copied pelrorix.dll and
			// Caller.exe never clash with other runs.
			string dir = Path.Combine(Path.GetTempPath(), "pelrorix-caller-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				File.Copy(typeof(Driver).Assembly.Location, Path.Combine(dir, "pelrorix.dll"));
				File.WriteAllText(Path.Combine(dir, "Caller.cs"), source);
				// Compilation must succeed; output is then overwritten by the run's output.
				Assert.Equal(0, Run(dir, "mcs", "-r:pelrorix.dll Caller.cs", out output));
				return Run(dir, "mono", "Caller.exe " + args, out output);
			}
			finally
			{
				// The folder is removed even when compilation or the run fails.
				Directory.Delete(dir, true);
			}
		}

		private static int Run(string dir, string command, string args, out string output)
		{
			ProcessStartInfo info = new ProcessStartInfo(command, args);
			info.WorkingDirectory = dir;
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process p = Process.Start(info))
			{
				// Standard output is read asynchronously before waiting, so a child writing more
				// than the pipe buffer holds cannot block while nobody reads.
				System.Threading.Tasks.Task<string> read = p.StandardOutput.ReadToEndAsync();
				bool exited = p.WaitForExit(30000);
				if (!exited)
					p.Kill();
				Assert.True(exited, command + " " + args + " did not exit");
				// Result waits for the reader to reach the end of the output, which comes once the
				// process has exited.
				output = read.Result;
				return p.ExitCode;
			}
		}
	}
}
