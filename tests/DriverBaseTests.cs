/*
 * Checks DriverBase rules one at a time: waiting and timeouts, completion events in async mode,
 * error text per language, and how replies fill receipts, applications, devices, sale items and
 * device events. Most tests make a bare Driver and push XML straight into OnReceiveData. The rest
 * use a StandIn server, whose Driver() hands back a Driver connected to it. Async tests record
 * events under a lock and poll with StandIn.Eventually, because those events arrive on another
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Xunit;

namespace pelrorix.Tests
{
	// The rules of DriverBase that the jobs rest on. Replies are fed in through OnReceiveData,
	// the entry that SocketHandler calls, where no server is needed.
	public class DriverBaseTests
	{
		// an async transaction that waits for the card
		private static Driver WaitingTransaction(StandIn s)
		{
			// Open runs while the driver is still synchronous, so only the transaction below is
			// asynchronous and returns before the card step ends.
			Driver d = s.Driver();
			d.Open();
			d.Async = 1;
			d.Transaction("debit", 100, 0);
			return d;
		}

		[Fact]
		public void WaitCompleteTimesOutWhenNoReplyComes()
		{
			using (StandIn s = new StandIn("card-wait-ms=10000"))
			{
				Driver d = WaitingTransaction(s);
				// The long card-wait-ms keeps the reply from arriving within the 300 ms, so
				// Complete returns EFT_E_TIMEOUT and the driver stays busy.
				Assert.Equal(DriverConstants.EFT_E_TIMEOUT, d.Complete(300));
				Assert.Equal(DriverConstants.EFT_STATUS_BUSY, d.Status);
				// Abort ends the pending transaction before the using block disposes the StandIn.
				d.Abort();
			}
		}

		[Fact]
		public void WaitCompleteEndsWhenTheConnectionCloses()
		{
			using (StandIn s = new StandIn("card-wait-ms=10000"))
			{
				Driver d = WaitingTransaction(s);
				// Stopping the server closes the socket while the transaction waits, so Complete
				// returns the socket-closed code and the status becomes closed.
				s.Stop();
				Assert.Equal(DriverConstants.EFT_E_CLIENT_SOCKET_CLOSED, d.Complete(5000));
				Assert.Equal(DriverConstants.EFT_STATUS_CLOSED, d.Status);
			}
		}

		[Fact]
		public void SetStateNamesTheCompletedCommandInAsyncMode()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				List<string> completed = new List<string>();
				// CompletedCommand is read inside the handler so each entry pairs the finished
				// command with its code; the lock is needed because the handler runs on another
				// thread.
				d.OnCommandCompleteEvent += code => { lock (completed) completed.Add(d.CompletedCommand + ":" + code); };
				// Notes the count before issuing a command, requires the call itself to return 0,
				// waits for a new entry, and returns exactly that entry, so each command is
				// matched to its own completion.
				Func<Func<int>, string> run = command =>
				{
					int before;
					lock (completed) before = completed.Count;
					Assert.Equal(0, command());
					Assert.True(StandIn.Eventually(() => { lock (completed) return completed.Count > before; }));
					lock (completed) return completed[before];
				};

				Assert.Equal(0, d.Open());		// synchronous: no event
				Assert.Empty(completed);
				d.Async = 1;
				Assert.Equal(DriverConstants.EFT_COMPLETED_START + ":0", run(() => d.Transaction("debit", 500, 0)));
				Assert.Equal(DriverConstants.EFT_COMPLETED_RELEASEP + ":0", run(() => d.CommitPartial(400)));
				Assert.Equal(DriverConstants.EFT_COMPLETED_RELEASE + ":0", run(() => d.Commit(true)));
				Assert.Equal(DriverConstants.EFT_COMPLETED_STATUS + ":0", run(d.QueryStatus));
				Assert.Equal(DriverConstants.EFT_COMPLETED_BALANCE + ":0", run(d.Balance));
				Assert.Equal(DriverConstants.EFT_COMPLETED_DEVICECTRL + ":0", run(() => d.DeviceControl(DriverConstants.EFT_DCC_TERMINAL_UI, 1)));
				Assert.Equal(DriverConstants.EFT_COMPLETED_ICCCTRL + ":0", run(() => d.IccControl(DriverConstants.EFT_ICC_POWER_UP)));
				Assert.Equal(DriverConstants.EFT_COMPLETED_DEVICEACCESS + ":0", run(() => d.DeviceAccess("TRM1")));
				Assert.Equal(DriverConstants.EFT_COMPLETED_VALIDATION + ":0", run(() => d.Validation("debit", 100, 0)));
				Assert.Equal(DriverConstants.EFT_COMPLETED_PRINT + ":0", run(() => d.PrintOnEFT("x", DriverConstants.EFT_OPT_PRINT_STATE)));
				Assert.Equal(DriverConstants.EFT_COMPLETED_CLOSE + ":0", run(d.Close));
				Assert.Equal(DriverConstants.EFT_COMPLETED_OPEN + ":0", run(d.Open));
				// A zero amount still returns 0 from the async call; the error EFT_E_AMOUNT_ZERO
				// arrives only as the code of the START completion.
				Assert.Equal(DriverConstants.EFT_COMPLETED_START + ":" + DriverConstants.EFT_E_AMOUNT_ZERO, run(() => d.Transaction("debit", 0, 0)));
			}
		}

		[Fact]
		public void ErrorTextChoosesTheLanguageAndDecodesCharacters()
		{
			// No server is involved, because ErrorText works from the language setting alone.
			Driver d = new Driver();
			d.Language = "fr";
			Assert.Equal("Time-out de la liaison de donn\u00e9es", d.ErrorText(DriverConstants.EFT_E_DATA_LINK_TIMEOUT));
			d.Language = "de";
			Assert.Equal("Zeit\u00fcberlauf der Datenverbindung", d.ErrorText(DriverConstants.EFT_E_DATA_LINK_TIMEOUT));
			d.Language = "it";
			Assert.Equal("Errore di connessione utente al processo Driver", d.ErrorText(DriverConstants.EFT_E_CLIENT_NO_CONNECT));
			d.Language = "sp";
			Assert.Equal("conexi\u00f3n al proceso driver fallida", d.ErrorText(DriverConstants.EFT_E_CLIENT_NO_CONNECT));
			// A language with no table of its own falls back to the English text.
			d.Language = "nl";
			Assert.Equal("failed to connect to driver process", d.ErrorText(DriverConstants.EFT_E_CLIENT_NO_CONNECT));
			Assert.Equal("unknown error", d.ErrorText(12345));
			d.Dispose();
		}

		[Fact]
		public void SaveReceiptGroupsTheTurcAndKeepsTheReceiptOfAPlainDeviceMsg()
		{
			Driver d = new Driver();
			// The TURC goes out encrypted with CipherDES, so the receipt handling must decrypt it
			// before filling the placeholders.
			string turc = new CipherDES().DESEncrypt("12345678");
			d.OnReceiveData("<device-msg device-msg-code='1'><receipt TURC='" + turc + "'>a (TURC2) b (TURC4) c (TURC) d</receipt><receipt-merchant>m</receipt-merchant></device-msg>");
			// Worked example with the decrypted value 12345678: (TURC2) becomes pairs "12 34 56
			// 78", (TURC4) becomes "1234 5678", and (TURC) stays whole.
			Assert.Equal("a 12 34 56 78  b 1234 5678  c 12345678 d", d.ReceiptText);
			Assert.Equal("m", d.ReceiptMerchantText);
			// A device-msg carrying only a prompt and no receipt element leaves the saved receipt
			// as it was.
			d.OnReceiveData("<device-msg device-msg-code='1' device-msg='PIN'/>");
			Assert.Equal("a 12 34 56 78  b 1234 5678  c 12345678 d", d.ReceiptText);
			d.Dispose();
		}

		private static string AppInfo(int first, string key, string currency, int total)
		{
			return "<application-info first-app='" + first + "' application-key='" + key + "' currency='" + currency + "' total-amount='" + total + "'/>";
		}

		[Fact]
		public void SaveApplicationFollowsTheFirstAppFlag()
		{
			Driver d = new Driver();
			// first-app 1 starts a new list, so key 5 is entry 0.
			d.OnReceiveData(AppInfo(1, "5", "CHF", 100));
			// first-app 0 appends; key 12 in CHF and in EUR are separate entries because both key
			// and currency must match for a replacement.
			d.OnReceiveData(AppInfo(0, "12", "CHF", 200));
			d.OnReceiveData(AppInfo(0, "12", "EUR", 300));
			d.OnReceiveData(AppInfo(0, "12", "CHF", 250));		// same key and currency: replaced in place
			Assert.Equal(3, d.Applications.Count);
			// Item(int) counts from zero: 0 is key 5, 1 is key 12 CHF (now 250), and 2 is key 12
			// EUR.
			Assert.Equal(250, d.Applications.Item(1).TotalAmount);
			Assert.Equal("EUR", d.Applications.Item(2).Currency);

			d.OnReceiveData(AppInfo(1, "2", "CHF", 50));			// 1: the list starts again
			Assert.Equal(1, d.Applications.Count);
			// Item(string) looks up by application key and returns null once the key is gone.
			Assert.Null(d.Applications.Item("5"));
			d.OnReceiveData("<application-info first-app='2'/>");	// 2: cleared, nothing added
			Assert.Equal(0, d.Applications.Count);
			d.Dispose();
		}

		[Fact]
		public void SaveDeviceListKeepsTheListWhenAReplyHasNone()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				// This call loads the two-device list; the service-menu reply that follows carries
				// no list, and the assertions show the old list is kept.
				d.DeviceControl(DriverConstants.EFT_DCC_DRIVER_SESSION, DriverConstants.EFT_DCA_DS_DEVICE_LIST);
				Assert.Equal(0, d.DeviceControl(DriverConstants.EFT_DCC_TERMINAL_UI, DriverConstants.EFT_DCA_TU_SERVICE_MENU));
				Assert.Equal(2, d.Devices.Count);
				Assert.Equal("TRM1", d.Devices.Item(0).DeviceID);
				// An index past the end returns null instead of throwing.
				Assert.Null(d.Devices.Item(2));
			}
		}

		[Fact]
		public void WritePropertyStartsSaleItemsFromItemIdsOrFromProductCodes()
		{
			using (StandIn s = new StandIn())
			{
				Driver d = s.Driver();
				// Setting an item id opens a new sale item and the following product code fills
				// it, so two items go out.
				d.PetrolSalesItemId = "1";
				d.PetrolProductCode = "95";
				d.PetrolSalesItemId = "2";
				d.PetrolProductCode = "98";
				d.DeviceControl(DriverConstants.EFT_DCC_IFSF, DriverConstants.EFT_DCA_IFSF_DISPLAY_TEXT);
				XmlNodeList items = s.Request("device-control-request").GetElementsByTagName("SaleItem");
				Assert.Equal(2, items.Count);
				Assert.Equal("2", ((XmlElement)items[1]).GetAttribute("ItemID"));
				Assert.Equal("98", items[1]["ProductCode"].InnerText);

				// The amount set here finds no item, which shows the list was emptied when the
				// previous request was sent.
				d.PetrolSalesItemAmount = "50";		// no item yet: dropped
				// With no item id set, each product code opens a new item without an ItemID
				// attribute, which reads back as an empty string.
				d.PetrolProductCode = "95";
				d.PetrolSalesItemAmount = "100";
				d.PetrolProductCode = "98";
				d.PetrolSalesItemAmount = "200";
				d.DeviceControl(DriverConstants.EFT_DCC_IFSF, DriverConstants.EFT_DCA_IFSF_DISPLAY_TEXT);
				items = s.Request("device-control-request").GetElementsByTagName("SaleItem");
				Assert.Equal(2, items.Count);
				Assert.Equal("", ((XmlElement)items[0]).GetAttribute("ItemID"));
				Assert.Equal("100", items[0]["Amount"].InnerText);
				Assert.Equal("98", items[1]["ProductCode"].InnerText);
				Assert.Equal("200", items[1]["Amount"].InnerText);
			}
		}

		[Fact]
		public void ReadPropertyOfAMissingAttributeOrElementIsEmpty()
		{
			Driver d = new Driver();
			// Before any receipt arrives, string properties read empty and integer properties read
			// 0.
			Assert.Equal("", d.PARRefNum);		// no receipt yet
			Assert.Equal(0, d.PARAmount);		// an integer property reads 0
			d.OnReceiveData("<device-msg device-msg-code='1'><receipt>r<PARRequest PARRefNum='R-1'/></receipt></device-msg>");
			Assert.Equal("R-1", d.PARRefNum);
			Assert.Equal("", d.PARActor);
			Assert.Equal(0, d.PARCurrE);
			Assert.Equal("", d.PetrolMileage);
			Assert.Equal("", d.DialogCCGetFirstOrderNumber);
			Assert.Equal("", d.DvPPSer);
			d.OnReceiveData("<device-msg device-msg-code='1'><receipt>r<DevCmdRes DvPPSer='P-1'/></receipt></device-msg>");
			Assert.Equal("P-1", d.DvPPSer);
			Assert.Equal("", d.DvPPProd);
			Assert.Equal(0, d.DvErrCode);
			// An unknown table number also reads as an empty string.
			Assert.Equal("", d.ReadProperty(99, 0));
			d.Dispose();
		}

		[Fact]
		public void DeviceEventsReadTheBrandAndCountRetainedCards()
		{
			Driver d = new Driver();
			// The brand comes from the digits after a leading B and before the semicolon:
			// "B12;..." gives 12.
			d.OnReceiveData("<status device-event-code='4' device-application-key='B12;A0000000041010'/>");
			Assert.Equal(12, d.BrandId);
			// A key without a leading B gives brand 0, and so does a B followed by non-digits.
			d.OnReceiveData("<status device-event-code='4' device-application-key='JCB;3528000'/>");
			Assert.Equal(0, d.BrandId);
			d.OnReceiveData("<status device-event-code='4' device-application-key='Bxy;1'/>");
			Assert.Equal(0, d.BrandId);

			// Both the status event with code 3 and a device-msg with code 3 count a retained
			// card, while code 1 adds nothing.
			d.OnReceiveData("<status device-event-code='3'/>");
			Assert.Equal(1, d.CardsRetained);
			d.OnReceiveData("<device-msg device-msg-code='3' device-msg='Card retained'/>");
			Assert.Equal(2, d.CardsRetained);
			d.OnReceiveData("<device-msg device-msg-code='1' device-msg='PIN'/>");	// a prompt after the retained-card event
			Assert.Equal(2, d.CardsRetained);
			d.Dispose();
		}
	}
}
