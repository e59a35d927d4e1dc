/*
 * Client-side driver core that exchanges one XML element per message with a device server over a
 * socket. A request is built with PrepareOutgoingMessage, the SetMessageAttribute overloads,
 * property setters that fill an ExtraXml block, and AddExtraXml, then sent with
 * SendOutgoingMessage. Replies come in through OnReceiveData and OnSocketEvent, are parsed by
 * ReadInput, decoded by the overridable ProcessIncomingMessage, and then m_signal is set to wake
 * callers blocked in WaitComplete or SetupConnection. Status changes go through SetState, which
 * raises events directly or through a parent ISynchronizeInvoke.
 */
using System;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml;

using System.Net.Sockets;


namespace pelrorix
{
  /// <summary>
  /// Driver implementation
  /// </summary>
  public class DriverBase : DriverConstants, DriverEventsInterface, SocketHandlerClient
  {
		#region declarations
		// Events
		private OnStatusChangeDelegate m_onStatusChange;
		private OnErrorDelegate m_onError;
		private OnCommandCompleteDelegate m_onCommandComplete;
		private OnDeviceEventDelegate m_onDeviceEvent;
		private OnDeviceMsgDelegate m_onDeviceMsg;

		/// <summary>
		/// Each event keeps its handlers in a private delegate field, and add and remove are marked
		/// Synchronized, so concurrent subscriptions are serialized on the instance lock. The On...
		/// methods further down read these fields to raise the events.
		/// </summary>
		public event OnStatusChangeDelegate OnStatusChangeEvent { [MethodImpl(MethodImplOptions.Synchronized)] add {m_onStatusChange += value;} [MethodImpl(MethodImplOptions.Synchronized)] remove {m_onStatusChange -= value;} }
		public event OnErrorDelegate OnErrorEvent { [MethodImpl(MethodImplOptions.Synchronized)] add {m_onError += value;} [MethodImpl(MethodImplOptions.Synchronized)] remove {m_onError -= value;} }
		public event OnCommandCompleteDelegate OnCommandCompleteEvent { [MethodImpl(MethodImplOptions.Synchronized)] add {m_onCommandComplete += value;} [MethodImpl(MethodImplOptions.Synchronized)] remove {m_onCommandComplete -= value;} }
		public event OnDeviceEventDelegate OnDeviceEventEvent { [MethodImpl(MethodImplOptions.Synchronized)] add {m_onDeviceEvent += value;} [MethodImpl(MethodImplOptions.Synchronized)] remove {m_onDeviceEvent -= value;} }
		public event OnDeviceMsgDelegate OnDeviceMsgEvent { [MethodImpl(MethodImplOptions.Synchronized)] add {m_onDeviceMsg += value;} [MethodImpl(MethodImplOptions.Synchronized)] remove {m_onDeviceMsg -= value;} }

		// Private

		public int m_status;
		/// <summary>
		/// Nonzero selects asynchronous mode: SetState then raises OnCommandComplete when a
		/// transaction ends, and SetupConnection leaves m_timeout at 0.
		/// </summary>
		public int m_async;
		/// <summary>
		/// SetupConnection resets this to EFT_DEFAULT_SERVER_TIMEOUT and sets it to 0 when m_async
		/// is nonzero.
		/// </summary>
		public int m_timeout;
		public int m_exceptionCode;
		/// <summary>
		/// Starts at 0 in the constructor and goes up by one in SetDeviceEventFlag or
		/// SetDeviceMsgFlag for each card-retained code; no method here lowers it.
		/// </summary>
		public int m_cardsRetained;
		/// <summary>
		/// Name of the current request; SetState compares it through MatchOperation to choose which
		/// completion code to report.
		/// </summary>
		public string m_operation;
		public string m_receiptText;
		public string m_receiptMerchantText;
		public string m_exceptionMessage;
		public string m_id;
		/// <summary>
		/// Two-letter code that ErrorText maps to a column of ExceptionCodes text; any unlisted
		/// value, including null, selects column 1.
		/// </summary>
		public string m_language;
		/// <summary>
		/// Address passed to the SocketHandler when SetupConnection creates one.
		/// </summary>
		public string m_driverAddress;
		/// <summary>
		/// Completion flags: WaitComplete resets this one and the device event and device message
		/// flags to EFT_COMPLETED_NONE on entry; SetState fills this one, and SetDeviceEventFlag
		/// and SetDeviceMsgFlag set the other two to 1.
		/// </summary>
		public int m_completedCommand;
		public int m_completedDeviceEvent;
		public int m_deviceEventCode;
		public int m_connectionState;
		public int m_readerStatusCode;
		public int m_cardProcessingInfo;
		/// <summary>
		/// Key string from the last device event; SetDeviceEventFlag parses a brand number out of
		/// it and ReadProperty returns it for the generic device table at index 0.
		/// </summary>
		public string m_deviceApplicationKey;
		public int m_completedDeviceMsg;
		public int m_deviceMsgCode;
		public string m_deviceMsg;
		/// <summary>
		/// Raw XML text that AddExtraXml parses and appends after the ExtraXml element;
		/// WriteProperty and SetSaleItem clear it, and AddExtraXml treats an empty string as
		/// nothing to add.
		/// </summary>
		public string m_extraXmlNode;
		/// <summary>
		/// Copied into the PARCurrC attribute when PARAmount is written and no PARCurrC has been
		/// set yet.
		/// </summary>
		public string m_currency;
		public int m_brandId;
		public int m_operationPhase;

		/// <summary>
		/// Created by SetupConnection and disposed and nulled by CloseConnection, so null means no
		/// connection exists.
		/// </summary>
		private SocketHandler m_socketHandler;

		/// <summary>
		/// m_signal is set after every received message and socket event and is what
		/// WaitForStateChange blocks on. An AutoResetEvent releases one waiter and resets; a Set
		/// with no waiter stays pending for the next WaitOne.
		/// </summary>
		private AutoResetEvent m_signal;
		private AutoResetEvent m_signalConnect;
		/// <summary>
		/// Wakes OnDeviceMsgThreadProc after OnDeviceMsg queues a message.
		/// </summary>
		private AutoResetEvent m_signalDeviceMsg;
		/// <summary>
		/// 1 while a caller is inside WaitForStateChange; WaitForStateChangeConnect reads it to
		/// choose how to wait for a connect.
		/// </summary>
		private int m_WaitingForSignal;

		/// <summary>
		/// m_outputDoc holds the request being built; m_inputDoc and m_input hold the last parsed
		/// incoming message and are nulled when parsing or decoding fails.
		/// </summary>
		private XmlDocument m_outputDoc;
		private XmlDocument m_inputDoc;
		/// <summary>
		/// Separate document for the ExtraXml block that property setters fill before AddExtraXml
		/// imports it into the outgoing request.
		/// </summary>
		private XmlDocument m_extraXmlDoc;
		private XmlElement m_input;
		/// <summary>
		/// Deep copy of the last message kept by SaveReceipt; every ReadProperty table except the
		/// generic device table looks its data up here.
		/// </summary>
		private XmlElement m_receipt;
		private XmlElement m_output;
		/// <summary>
		/// Lists rebuilt from incoming messages by SaveApplication and SaveDeviceList; each lives
		/// in its own small XmlDocument.
		/// </summary>
		private XmlElement m_applications;
		private XmlElement m_devices;
		private XmlElement m_extraXml;
		private XmlElement m_extraXmlRPT;
		/// <summary>
		/// The open SaleItem that the per-item setters append to; AddExtraXml sets it back to null.
		/// </summary>
		private XmlElement m_SaleItem;
		/// <summary>
		/// The CommandRequest that the DialogCC setters modify; replaced each time an order number
		/// is written.
		/// </summary>
		private XmlElement m_CommandRequest;

		/// <summary>
		/// Wrapped by Queue.Synchronized in the constructor, because the receive path and the
		/// device-message thread use them alongside other threads.
		/// </summary>
		private Queue m_inputQueue;
		private Queue m_deviceMsgQueue;

		/// <summary>
		/// Target of BeginInvoke for each event whose bit is set in m_EFT_ME_Events.
		/// </summary>
		private ISynchronizeInvoke m_parent;
		private int m_EFT_ME_Events;
		/// <summary>
		/// True when the current SaleItemList was started by a product code rather than an item ID;
		/// in that mode each product code opens a new SaleItem.
		/// </summary>
		private bool m_saleItemFromProductCode;

		/// <summary>
		/// Cursor over CommandResponseList entries: the first-order-number read sets it and the
		/// next-order-number read moves it.
		/// </summary>
		private XmlNode m_selectedCommandResponse;
		private int m_commandResponseIndex;

		private const int EFT_EVENT_SINKS_MAX = 1;
		/// <summary>
		/// WaitOne and the WaitComplete deadline work in milliseconds, so this default is 720000
		/// ms, or 12 minutes.
		/// </summary>
		private const int EFT_DEFAULT_SERVER_TIMEOUT = 720000;

		/// <summary>
		/// Background thread that raises OnDeviceMsg events queued instead of marshaled;
		/// IsBackground lets the process end without joining it.
		/// </summary>
		private Thread m_OnDeviceMsgThread;

		#endregion
		#region classConstructorDestructor
    // Constructor and Destructor
    public DriverBase()
      {
				// Starting CLOSED means the first SetupConnection moves to CONNECTING and creates
				// a socket.
				m_status = EFT_STATUS_CLOSED;
				m_async = 0;
				m_cardsRetained = 0;
				m_timeout = EFT_DEFAULT_SERVER_TIMEOUT;
				m_parent = null;

				DebugPrinter.Init();

				// The thread is created here but started only at the end, after the events and
				// queues it uses exist, since its loop waits on m_signalDeviceMsg and drains
				// m_deviceMsgQueue.
				m_OnDeviceMsgThread = new Thread(new ThreadStart(OnDeviceMsgThreadProc));
				m_OnDeviceMsgThread.IsBackground = true;

				try
		  {
					m_signal = new AutoResetEvent(false);
					m_signalConnect = new AutoResetEvent(false);
					m_signalDeviceMsg = new AutoResetEvent(false);

					m_inputQueue = Queue.Synchronized(new Queue());
					m_deviceMsgQueue = Queue.Synchronized(new Queue());
		  }
				catch
		  {
		  }

				m_OnDeviceMsgThread.Start();
      }


    /// <summary>
    /// The finalizer runs the same cleanup as Dispose, for objects that were never disposed
    /// explicitly.
    /// </summary>
    ~DriverBase()
      {
				Dispose();
      }

    /// <summary>
    /// Stops the device-message thread first, then closes the socket, then disposes the debug
    /// printer when logging is on. The thread field is nulled, so a second call skips the abort.
    /// </summary>
    public void Dispose()
      {
				if (m_OnDeviceMsgThread != null)
				{
					m_OnDeviceMsgThread.Abort();
					m_OnDeviceMsgThread = null;
				}

				CloseConnection();
				if (DebugPrinter.enableClientLog)
				{
					DebugPrinter.Dispose();
				}
			}
		#endregion

		// Event Sink setup
		public void SetEventsMarshaled( ISynchronizeInvoke parent , int EFT_ME_Events )
		{
			// m_parent is used only for events whose bit is set in EFT_ME_Events; the rest run on
			// the raising thread, or on the device-message thread for OnDeviceMsg.
			m_parent = parent;
			m_EFT_ME_Events = EFT_ME_Events;
		}

		/// <summary>
		/// Records a new status, raises OnStatusChange only when it differs, and in async mode
		/// reports command completion. A transaction counts as complete when the old status was
		/// BUSY or DONE and the new one is CLOSED, OPEN, ERROR or DONE; BUSY to BUSY or to
		/// CONNECTING does not complete.
		/// </summary>
		public void SetState( int newStatus )
		{
			bool transactionComplete = false;
			switch (m_status)
			{
				case EFT_STATUS_BUSY:
				case EFT_STATUS_DONE:
					switch (newStatus)
					{
						case EFT_STATUS_CLOSED:
						case EFT_STATUS_OPEN:
						case EFT_STATUS_ERROR:
						case EFT_STATUS_DONE:
							transactionComplete = true;
							break;
					}
					break;
			}

			// m_status is updated before any event is raised, so handlers that read it see the new
			// value.
			bool statusChanged = (m_status != newStatus);
			m_status = newStatus;

			if (statusChanged)
			{
				OnStatusChange(m_status);
			}

			// Example: status BUSY, m_async 1, m_operation "print-request",
			// SetState(EFT_STATUS_OPEN) raises OnStatusChange(OPEN), sets m_completedCommand to
			// EFT_COMPLETED_PRINT and raises OnCommandComplete with the current m_exceptionCode.
			// With m_async 0 no completion event is raised.
			if (transactionComplete && (m_async != 0))
			{
				// commit-amount-request shares EFT_COMPLETED_RELEASE with transaction-finish, and
				// any operation name not listed gives EFT_COMPLETED_UNKNOWN.
				if (MatchOperation("transaction-start"))
				{
					m_completedCommand = EFT_COMPLETED_START;
				}
				else if (MatchOperation("transaction-finish"))
				{
					m_completedCommand = EFT_COMPLETED_RELEASE;
				}
				else if (MatchOperation("commit-amount-request"))
				{
					m_completedCommand = EFT_COMPLETED_RELEASE;
				}
				else if (MatchOperation("transaction-pcommit-request"))
				{
					m_completedCommand = EFT_COMPLETED_RELEASEP;
				}
				else if (MatchOperation("open-request"))
				{
					m_completedCommand = EFT_COMPLETED_OPEN;
				}
				else if (MatchOperation("close-request"))
				{
					m_completedCommand = EFT_COMPLETED_CLOSE;
				}
				else if (MatchOperation("print-request"))
				{
					m_completedCommand = EFT_COMPLETED_PRINT;
				}
				else if (MatchOperation("query-status"))
				{
					m_completedCommand = EFT_COMPLETED_STATUS;
				}
				else if (MatchOperation("balance-request"))
				{
					m_completedCommand = EFT_COMPLETED_BALANCE;
				}
				else if (MatchOperation("device-control-request"))
				{
					m_completedCommand = EFT_COMPLETED_DEVICECTRL;
				}
				else if (MatchOperation("device-access-request"))
				{
					m_completedCommand = EFT_COMPLETED_DEVICEACCESS;
				}
				else if (MatchOperation("icc-control-request"))
				{
					m_completedCommand = EFT_COMPLETED_ICCCTRL;
				}
				else if (MatchOperation("validation-request"))
				{
					m_completedCommand = EFT_COMPLETED_VALIDATION;
				}
				else
				{
					m_completedCommand = EFT_COMPLETED_UNKNOWN;
				}

				if (DebugPrinter.enableClientLog)
				{
					DebugPrinter.Print(DebugPrinter.EVENT, "Event OnCommandComplete: {0}  error {1}", m_operation, m_exceptionCode);
				}
				OnCommandComplete(m_exceptionCode);
			}

		}

		/// <summary>
		/// Blocks until m_signal is set or timeout milliseconds pass, with m_WaitingForSignal
		/// raised meanwhile. Exceptions from the wait are swallowed, so callers recheck m_status
		/// instead of assuming a change happened.
		/// </summary>
		private void WaitForStateChange(int timeout)
		{
			try
			{
				m_WaitingForSignal = 1;
				m_signal.WaitOne(timeout, false);
			}
			catch {}

			m_WaitingForSignal = 0;

			if (DebugPrinter.enableClientLog)
			{
				DebugPrinter.Print(DebugPrinter.DEBUG, "WaitForStateChange finished");
			}
		}

		/// <summary>
		/// If no other caller is in WaitForStateChange, it polls in 500 ms slices until the status
		/// leaves CONNECTING. Otherwise it waits at most 1000 ms on m_signalConnect and returns
		/// with whatever status holds then.
		/// </summary>
		private void WaitForStateChangeConnect()
		{
			if (m_WaitingForSignal == 0)
			{
				while (m_status == EFT_STATUS_CONNECTING)
				{
					WaitForStateChange(500);
				}

				return;
			}

			try
			{
				m_signalConnect.WaitOne(1000, false);
			}
			catch {}
		}


		/// <summary>
		/// Hook that SetupConnection runs once the socket reports OPEN; the base version does
		/// nothing.
		/// </summary>
		protected virtual void DoConnect()
		{
			return;
		}

		/// <summary>
		/// Opens the socket if needed and waits for the connect. Only CLOSED or CONNECTING lead to
		/// a connect attempt; OPEN, BUSY, DONE or ERROR return EFT_OK at once without touching the
		/// socket.
		/// </summary>
		public int SetupConnection()
		{
			m_timeout = EFT_DEFAULT_SERVER_TIMEOUT;

			if (m_status == EFT_STATUS_CLOSED)
			{
				m_status = EFT_STATUS_CONNECTING;
			}
				
			if (m_status != EFT_STATUS_CONNECTING)
			{
				return EFT_OK;
			}

			// create the socket if it's invalid
			
			if (m_socketHandler == null)
			{
				// The handler gets this object as its SocketHandlerClient; its OnSocketEvent
				// callback with FD_OPEN or FD_CLOSE moves m_status out of CONNECTING and sets
				// m_signal.
				m_socketHandler = new SocketHandler(this, m_driverAddress);
			}

			// wait for the connection to complete
			if (m_status == EFT_STATUS_CONNECTING)
			{
				WaitForStateChangeConnect();
			}

			// restore connect timeout to the default value

			if (m_async != 0)
			{
				m_timeout = 0;
			}
			else
			{
				m_timeout = EFT_DEFAULT_SERVER_TIMEOUT;
			}

			// fail out if the connect failed

			if (m_status == EFT_STATUS_CLOSED)
			{
				// A connect that ended CLOSED tears down the handler and records
				// EFT_E_CLIENT_NO_CONNECT, which is also returned.
				CloseConnection();
				return SetException( EFT_E_CLIENT_NO_CONNECT);
			}

			// complete the connection
			if (m_status == EFT_STATUS_OPEN)
			{
			  // DoConnect runs only on OPEN; a status still CONNECTING after the wait falls
			  // through to EFT_OK without it.
			  DoConnect();
			}

			return EFT_OK;
		}

		/// <summary>
		/// Disconnects, disposes and nulls the handler, so the next SetupConnection builds a new
		/// one; with no handler it only flushes the logs.
		/// </summary>
		protected void CloseConnection()
		{
			if (m_socketHandler != null)
			{
				m_socketHandler.Disconnect();
				m_socketHandler.Dispose();
				m_socketHandler = null;
			}
			if (DebugPrinter.enableClientLog)
			{
				DebugPrinter.FlushLogs();
			}
		}
	
		/// <summary>
		/// Stores the code and its localized text and returns the code, so callers can write return
		/// SetException(code).
		/// </summary>
		public int SetException(int code)
		{
			m_exceptionCode = code;
			m_exceptionMessage = ErrorText(code);
			return code;
		}

		/// <summary>
		/// Replaces numeric character references with exactly three decimal digits by the character
		/// they name and copies everything else. Each match consumes six characters: for
		/// "&amp;#233;x" it appends char 233, sets ni to 5, and the loop increment lands on 'x', so
		/// the sixth character is skipped whatever it is.
		/// </summary>
		private string ConvText(string name)
		{
			string returnString = "";
			int ni;

			for (ni = 0; ni < name.Length; ni++)
			{
				if ((name[ni] == '&' && name[ni+1] == '#'))
				{
					returnString += Convert.ToChar(Convert.ToInt32(name.Substring(ni + 2, 3)));
					ni += 5;
				}
				else
				{
					returnString += name[ni];
				}
			}

			return returnString;
		}

		/// <summary>
		/// Picks a language column for ExceptionCodes.ErrorText and decodes character references in
		/// the result through ConvText. For example "de" selects column 2, while "en", an empty
		/// string or null fall back to column 1.
		/// </summary>
		public string ErrorText(int exceptionCode)
		{
			int languageIndex;
			if (m_language == "fr")
				languageIndex = 3;
			else if (m_language == "it")
				languageIndex = 4;
			else if (m_language == "de")
				languageIndex = 2;
			else if (m_language == "pl")
				languageIndex = 5;
			else if (m_language == "hu")
				languageIndex = 6;
			else if (m_language == "sl")
				languageIndex = 7;
			else if (m_language == "hr")
				languageIndex = 8;
			else if (m_language == "cs")
				languageIndex = 9;
			else if (m_language == "sk")
				languageIndex = 10;
			else if (m_language == "ro")
				languageIndex = 11;
			else if (m_language == "bg")
				languageIndex = 12;
			else if (m_language == "sp")
				languageIndex = 13;
			else
				languageIndex = 1;
			
			return ConvText(ExceptionCodes.ErrorText(exceptionCode, languageIndex));
		}

		/// <summary>
		/// Starts a fresh request whose root element is named after the operation and clears
		/// m_exceptionCode to EFT_OK. It must come before the SetMessageAttribute calls and
		/// AddExtraXml, which all write into m_output.
		/// </summary>
		public void PrepareOutgoingMessage(string operation)
		{
			m_outputDoc = new XmlDocument();
			
			m_output = m_outputDoc.CreateElement(operation);
			m_outputDoc.AppendChild(m_output);

			m_exceptionCode = EFT_OK;
			
		}

		/// <summary>
		/// Jednotlive setmessageAttribute
		/// </summary>
		public void SetMessageAttribute(string name, string val)
		{
			// Attributes go on the root created by PrepareOutgoingMessage; setting a name twice
			// keeps the last value.
			m_output.SetAttribute(name, val);
		}

		public void SetMessageAttributeEncrypt(string name, string val)
		{
			// The value goes through CipherDES().DESEncrypt; GetMessageAttributeEncrypt is the
			// matching reader for incoming messages.
			m_output.SetAttribute(name, new CipherDES().DESEncrypt(val));
		}

		public void SetMessageAttribute(string name, int val)
		{
			// XmlConvert formats without culture settings, so 1500 is written as "1500" with no
			// group separators.
			m_output.SetAttribute(name, XmlConvert.ToString(val));
		}

		public void SetMessageAttribute(string name, bool val)
		{
			// Booleans go out as "1" or "0", the same form GetMessageAttributeBoolean reads as
			// nonzero or zero.
			m_output.SetAttribute(name, val ? "1" : "0");
		}


		/// <summary>
		/// Sends the serialized XML of the request. Any exception, including a null handler after
		/// CloseConnection, is logged and reported as EFT_E_CLIENT_SOCKET_CLOSED without changing
		/// m_status or m_exceptionCode.
		/// </summary>
		public int SendOutgoingMessage()
		{
			try
			{
				m_socketHandler.SendData(m_outputDoc.InnerXml);
			}
			catch (Exception ce)
			{
				if (DebugPrinter.enableClientLog)
				{
					DebugPrinter.Print(DebugPrinter.ERROR, "SendOutgoingMessage error:" + ce.Message);
				}
				return EFT_E_CLIENT_SOCKET_CLOSED;
			}
	
			return EFT_OK;
		}
	
		/// <summary>
		/// Receives each message text; it is queued, then parsed and signaled in the same call
		/// through NotifyStateChange.
		/// </summary>
		public void OnReceiveData(string input)
		{
			m_inputQueue.Enqueue(input);
			if (DebugPrinter.enableClientLog)
			{
				DebugPrinter.Print(DebugPrinter.DEBUG, "OnReceiveData message enqueued:" + input);
			}
			NotifyStateChange();
		}

		private void NotifyStateChange()
		{
			// running in the receive thread

			// process the input queue first - starting a new sale
			// can clear the queue and complete our operation
			// accidentally
			ProcessInputQueue();

			// should be the last thing we do in this function
			// the API will setup the next requests
			m_signal.Set();
		}

		/// <summary>
		/// Drains every queued message in arrival order; a message that fails is dropped by
		/// ReadInput and the loop goes on.
		/// </summary>
		private void ProcessInputQueue()
		{
			// only the receive thread can call this

			while (m_inputQueue.Count > 0)
			{
				// read the next incoming message
				ReadInput((string)m_inputQueue.Dequeue());
			}
		}

		/// <summary>
		/// Parses one message into m_inputDoc and m_input and lets ProcessIncomingMessage decode
		/// it. Any parse or decode exception nulls both fields, so MatchMessage returns false and
		/// SaveApplication, SaveDeviceList and SaveReceipt return without changes until the next
		/// message.
		/// </summary>
		private void ReadInput( string input )
		{
			try 
			{
				m_inputDoc = new XmlDocument();
				m_inputDoc.LoadXml(input);
				m_input = m_inputDoc.DocumentElement;

				if (DebugPrinter.enableClientLog)
				{
					DebugPrinter.Print(DebugPrinter.DEBUG, "ReadInput: ProcessIncomingMessage calling, status: {0}", m_status);
				}

				// the API will decode the message
				ProcessIncomingMessage();

				if (DebugPrinter.enableClientLog)
				{
					DebugPrinter.Print(DebugPrinter.DEBUG, "ReadInput: ProcessIncomingMessage successfull, status: {0}", m_status);
				}
			}
			catch (Exception ce) 
			{
				m_input = null;
				m_inputDoc = null;

				if (DebugPrinter.enableClientLog)
				{
					DebugPrinter.Print(DebugPrinter.ERROR, "ReadInput error:" + ce.Message);
				}
			}
		}

		/// <summary>
		/// Must be overridden in subclass
		/// </summary>
		public virtual void ProcessIncomingMessage()
		{
		}
		
		/// <summary>
		/// Compares the root element name of the last parsed message; it is false after a failed
		/// parse because m_inputDoc is then null.
		/// </summary>
		public bool MatchMessage(string name)
		{
			if (m_inputDoc != null)
			{
				if (m_input.Name == name)
				{
					return true;
				}
			}
			return false;
		}

		public bool MatchOperation(string operation)
		{
			// Exact, case-sensitive comparison with m_operation.
			if (m_operation == operation)
				return true;
			return false;
		}

		/// <summary>
		/// A missing attribute makes Attributes[name] null, the access throws, and the catch
		/// returns the default, here an empty string.
		/// </summary>
		public string GetMessageAttributeString(string name) 
		{
			try 
			{
				return m_input.Attributes[name].Value;
			} catch 
			{
				return "";
			}
		}

		/// <summary>
		/// Decrypts with CipherDES; a missing attribute or any exception from the decrypt gives an
		/// empty string.
		/// </summary>
		public string GetMessageAttributeEncrypt(string name) 
		{
			try 
			{
				return new CipherDES().DESDecrypt(m_input.Attributes[name].Value);
			} catch 
			{
				return "";
			}
		}

		/// <summary>
		/// Missing or non-numeric attributes give 0; "-5" parses to -5.
		/// </summary>
		public int GetMessageAttributeInteger(string name)
		{
			try
			{
				return int.Parse(m_input.Attributes[name].Value); 
			}
			catch 
			{
				return 0;
			}
		}

		/// <summary>
		/// Parses as an integer, so "2" is true and "0" false, while "true" or an absent attribute
		/// land in the catch and give false.
		/// </summary>
		public bool GetMessageAttributeBoolean(string name)
		{
			try 
			{
				return int.Parse(m_input.Attributes[name].Value) != 0;
			} 
			catch 
			{
				return false;
			}
		}

		/// <summary>
		/// Marks a device event for the current wait, counts retained cards, and on a card-read
		/// event derives m_brandId from the application key.
		/// </summary>
		public void SetDeviceEventFlag()
		{
			m_completedDeviceEvent = 1;
			if (m_deviceEventCode == EFT_DEVICE_EVENT_CARD_RETAINED)
			{
				m_cardsRetained++;
			}

			if (m_deviceEventCode == EFT_DEVICE_EVENT_CARD_READ)
			{
				m_brandId = 0;

				// Only keys longer than two characters starting with 'B' are parsed: "B12;xyz"
				// drops the 'B', splits on ';' and parses "12", giving 12. Any other shape leaves
				// m_brandId at 0.
				if( m_deviceApplicationKey.Length > 2 && m_deviceApplicationKey[0] == 'B' )
				{
					try
					{
						m_brandId = int.Parse( m_deviceApplicationKey.Substring(1).Split(new Char[] {';'})[0] );
					}
					catch
					{
						m_brandId = 0;
						// skip this exception ( when deviceApplicationKey is in different format )
						// see e.g. JCB card read event, which includes merchant number in deviceApplicationKey
					}
				}
			}
		}

		/// <summary>
		/// Counterpart for device messages; both flag setters add to the same m_cardsRetained
		/// total.
		/// </summary>
		public void SetDeviceMsgFlag()
		{
			m_completedDeviceMsg = 1;
			if (m_deviceMsgCode == EFT_DEVICE_MSG_CARD_RETAINED)
			{
				m_cardsRetained++;
			}
		}

		#region properties
		/// <summary>
		/// Getters read the PARRequest element of the last saved receipt, while setters write
		/// attributes onto the outgoing ExtraXml root, so a getter returns what the server sent,
		/// not what was just set.
		/// </summary>
		public String PARTerminalID
		{
			get { return ReadProperty(EFT_PROP_TABLE_PARAMETER,EFT_PE_PARTerminalID); }
			set { WriteProperty(EFT_PROP_TABLE_PARAMETER,EFT_PE_PARTerminalID,value); }
		}

		public String PARECRId
		{
			get { return ReadProperty(EFT_PROP_TABLE_PARAMETER,EFT_PE_PARECRId); }
			set { WriteProperty(EFT_PROP_TABLE_PARAMETER,EFT_PE_PARECRId,value); }
		}

		public String PARRefNum
		{
			get { return ReadProperty(EFT_PROP_TABLE_PARAMETER,EFT_PE_PARRefNum); }
			set { WriteProperty(EFT_PROP_TABLE_PARAMETER,EFT_PE_PARRefNum,value); }
		}

		/// <summary>
		/// Read through ReadPropertyInteger, so 0 when absent, and written as decimal text; writing
		/// it also fills in TerminalID, PARRefNum, PARActor and PARCurrC, as WriteProperty shows.
		/// </summary>
		public int PARAmount
		{
			get { return ReadPropertyInteger(EFT_PROP_TABLE_PARAMETER,EFT_PE_PARAmount); }
			set { WriteProperty(EFT_PROP_TABLE_PARAMETER,EFT_PE_PARAmount,value.ToString()); }
		}

		public String PARCurrC
		{
			get { return ReadProperty(EFT_PROP_TABLE_PARAMETER,EFT_PE_PARCurrC); }
			set { WriteProperty(EFT_PROP_TABLE_PARAMETER,EFT_PE_PARCurrC,value); }
		}

		public int PARCurrE
		{
			get { return ReadPropertyInteger(EFT_PROP_TABLE_PARAMETER,EFT_PE_PARCurrE); }
			set { WriteProperty(EFT_PROP_TABLE_PARAMETER,EFT_PE_PARCurrE,value.ToString()); }
  }

  public String PARActor
  {
    get { return ReadProperty(EFT_PROP_TABLE_PARAMETER, EFT_PE_PARActor); }
    set { WriteProperty(EFT_PROP_TABLE_PARAMETER, EFT_PE_PARActor, value); }
  }

  public String PARActorPwd
  {
    get { return ReadProperty(EFT_PROP_TABLE_PARAMETER, EFT_PE_PARActorPwd); }
    set { WriteProperty(EFT_PROP_TABLE_PARAMETER, EFT_PE_PARActorPwd, value); }
  }

  /// <summary>
  /// Write-only properties like this one only add to the ExtraXml block of the next request.
  /// </summary>
  public int PARCPMethod
		{
			set { WriteProperty(EFT_PROP_TABLE_PARAMETER,EFT_PE_PARCPMethod,value.ToString()); }
		}

		public String IFSFText
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF,EFT_PE_IFSFText,value); }
		}

		public int IFSFResource
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF,EFT_PE_IFSFResource,value.ToString()); }
		}

		public int IFSFTimeout
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF,EFT_PE_IFSFTimeout,value.ToString()); }
		}

		public int IFSFInputCharsMin
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF,EFT_PE_IFSFInputCharsMin,value.ToString()); }
		}

		public int IFSFInputCharsMax
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF,EFT_PE_IFSFInputCharsMax,value.ToString()); }
		}

		public int IFSFContextId
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF,EFT_PE_IFSFContextId,value.ToString()); }
		}

		public String IFSFSecurePINBlock
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF,EFT_IFSF_SECURE_PIN_BLOCK,value); }
		}

		public int IFSFSuccessIndicator
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF,EFT_PE_IFSFSuccessIndicator,value.ToString()); }
		}

		public int IFSFLastTry
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF,EFT_PE_IFSFLastTry,value.ToString()); }
		}

		/// <summary>
		/// Device-info getters read attributes of DevCmdRes inside the saved receipt; each gives an
		/// empty string, or 0 for the integer ones, when the receipt, DevCmdRes or the attribute is
		/// absent.
		/// </summary>
		public int DvErrCode
		{
			get { return ReadPropertyInteger(EFT_PROP_TABLE_DEVICE_INFO,EFT_PE_TRMIErrCode); }
		}

		public String DvPPSer
		{
			get { return ReadProperty(EFT_PROP_TABLE_DEVICE_INFO, EFT_PE_TRMIDvPPSer); }
		}

		public String DvPPProd
		{
			get { return ReadProperty(EFT_PROP_TABLE_DEVICE_INFO, EFT_PE_TRMIDvPPProd); }
		}

		public String DvRfsVers
		{
			get { return ReadProperty(EFT_PROP_TABLE_DEVICE_INFO, EFT_PE_TRMIDvRfsVers); }
		}

		public String DvMcrSer
		{
			get { return ReadProperty(EFT_PROP_TABLE_DEVICE_INFO, EFT_PE_TRMIDvMcrSer); }
		}

		public String DvMcrProd
		{
			get { return ReadProperty(EFT_PROP_TABLE_DEVICE_INFO, EFT_PE_TRMIDvMcrProd); }
		}

		public String DvMcrSW
		{
			get { return ReadProperty(EFT_PROP_TABLE_DEVICE_INFO, EFT_PE_TRMIDvMcrSW); }
		}

		public int DvMcrRdCyc
		{
			get { return ReadPropertyInteger(EFT_PROP_TABLE_DEVICE_INFO, EFT_PE_TRMIDvMcrRdCyc); }
		}

		public int DvPPKeyOKCnt
		{
			get { return ReadPropertyInteger(EFT_PROP_TABLE_DEVICE_INFO, EFT_PE_TRMIDvPPKeyOKCnt); }
		}

		/// <summary>
		/// The RPT setters pass fixed indexes 0 to 5, which WriteProperty maps to children of one
		/// RPT element; each set appends a new child, so setting the same property twice leaves two
		/// elements.
		/// </summary>
		public int RPTAcctDept
		{
			set { WriteProperty(EFT_PROP_TABLE_EXTRA_VALUES_RPT, 0, value.ToString()); }
		}

		public int RPTAcctPrd
		{
			set { WriteProperty(EFT_PROP_TABLE_EXTRA_VALUES_RPT, 1, value.ToString()); }
		}

		public String RPTDevType
		{
			set { WriteProperty(EFT_PROP_TABLE_EXTRA_VALUES_RPT, 2, value); }
		}

		public int RPTKTUCde
		{
			set { WriteProperty(EFT_PROP_TABLE_EXTRA_VALUES_RPT, 3, value.ToString()); }
		}

		public int RPTStatCde
		{
			set { WriteProperty(EFT_PROP_TABLE_EXTRA_VALUES_RPT, 4, value.ToString()); }
		}

		public int RPTWSNo
		{
			set { WriteProperty(EFT_PROP_TABLE_EXTRA_VALUES_RPT, 5, value.ToString()); }
		}

		#region "Petrol"
		/// <summary>
		/// Sale-item setters depend on order: PetrolSalesItemId or PetrolProductCode opens a
		/// SaleItem, and the amount, measure, price, quantity, tax, discount and loyalty setters
		/// attach to the open one or are dropped when none is open.
		/// </summary>
		public String PetrolSalesItemId
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_SALESITEM_ID, value); }
		}

		public String PetrolProductCode
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_PRODUCTCODE, value);  }
		}

		public String PetrolSalesItemAmount
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_SALESITEM_AMOUNT, value); }
		}

		public String PetrolUnitMeasure
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_SALESITEM_UNITMEASURE, value); }
		}

		public String PetrolUnitPrice
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_SALESITEM_UNITPRICE, value); }
		}

		public String PetrolQuantity
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_SALESITEM_QUANTITY, value); }
		}

		public String PetrolTaxAmount
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_SALESITEM_TAXAMOUNT, value); }
		}

		public String PetrolAdditionalProductCode
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_ADDITIONAL_PRODUCT_CODE, value); }
		}

		public String PetrolDiscountAmount
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_SALESITEM_DISCOUNT_AMOUNT, value); }
		}

		public String PetrolDiscountId
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_SALESITEM_DISCOUNT_ID, value); }
		}

		public String PetrolLoyaltyId
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_SALESITEM_LOYALTY_ID, value); }
		}

		/// <summary>
		/// These getters read attributes of extra-values in the saved receipt and give an empty
		/// string when any part is missing.
		/// </summary>
		public String PetrolDriverNumber
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_EXTRA_DRIVER_NUMBER); }
		}

		public String PetrolMileage
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_EXTRA_MILEAGE); }
		}

		public String PetrolFleetID
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_EXTRA_FLEET_ID); }
		}

		public String PetrolCarNumber
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_EXTRA_CARNUMBER); }
		}

		public String PetrolAdditionalInformation
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_EXTRA_ADD_INFO); }
		}

		public String PetrolEmployeeNo
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_EXTRA_EMPLOYEE_NO); }
		}

		public String PetrolCostCenter
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_EXTRA_COST_CENTER); }
		}

		public String PetrolProjectNo
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_EXTRA_PROJECT_NO); }
		}

		public String PetrolLicencePlate
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_EXTRA_LICENCE_PLATE); }
		}

		public String PetrolRestrictionCodes
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_IFSF, EFT_IFSF_EXTRA_RESTRICTION_CODES); }
		}
		#endregion

		#region "Dialog"
		/// <summary>
		/// Dialog setters write attributes or children of the ExtraXml root; the DialogCC setters
		/// build CommandRequest entries and must follow DialogCCOrderNumber, which opens the entry
		/// they modify.
		/// </summary>
		public int DialogResource
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_RESOURCE, value.ToString()); }
		}

		public int DialogTimeout
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_TIMEOUT, value.ToString()); }
		}

		public String DialogLanguage
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_LANGUAGE, value); }
		}

		public String DialogItem
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_ITEM, value); }
		}

		public String DialogParameterCodeCheckKeyId
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_PARAMETER_PAN_CHECK_KEY_ID, value); }
		}

		public String DialogParameterCodeCheckType
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_PARAMETER_PAN_CHECK_TYPE, value); }
		}

		public String DialogParameterPetrolCardData1
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_PARAMETER_PETROLCARD_DATA1, value); }
		}

		public String DialogParameterPetrolCardData2
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_PARAMETER_PETROLCARD_DATA2, value); }
		}

		public String DialogParameterPetrolCardData3
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_PARAMETER_PETROLCARD_DATA3, value); }
		}

		public String DialogParameterRegularData
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_PARAMETER_REGULAR_DATA, value); }
		}

		public String DialogParameterRegularDataQueryType
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_PARAMETER_REGULAR_DATA_QUERY_TYPE, value); }
		}

		public int DialogCCOrderNumber
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_PARAMETER_CC, value.ToString()); }
		}

		public String DialogCCCardReader
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_OPCODE0, value); }
		}

		public String DialogCCCardCommand
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_OPCODE1, value); }
		}

		public int DialogCCExecutionResource
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_OPCODE2, value.ToString()); }
		}

		public int DialogCCNegativeResource
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_OPCODE3, value.ToString()); }
		}

		public int DialogCCPositiveResource
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_OPCODE4, value.ToString()); }
		}

		public int DialogCCPreResource
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_OPCODE5, value.ToString()); }
		}

		public String DialogCCPositiveAnswer
		{
			set { WriteProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_DIALOG_OPCODE6, value); }
		}

		public String DialogCCGetFirstOrderNumber
		{
			// Must be read first: it resets the cursor that the next-order-number getter advances
			// and the response getters below read from.
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_CC_FIRST_ORDER_NUMBER); }
		}

		public String DialogCCGetNextOrderNumber
		{
			// Each read advances the cursor, so reading it twice skips an entry.
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_CC_NEXT_ORDER_NUMBER); }
		}

		public String DialogCCGetResponseType
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_RESPONSE_TYPE); }
		}

		public String DialogCCGetATR
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_RESPONSE_ATR); }
		}

		public String DialogCCGetCardResponse
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_RESPONSE_CARD); }
		}

		public String DialogCCGetUID
		{
			get { return ReadProperty(EFT_PROP_TABLE_GENERIC_DIALOG, EFT_IFSF_RESPONSE_UID); }
		}
		#endregion

		#endregion

		/// <summary>
		/// Waits for the current operation and maps the final status to a result code. timeoutin -1
		/// blocks for one state change up to the default timeout; other negative values use the
		/// default in the deadline loop; 1 returns at once when the status is DONE, OPEN or CLOSED;
		/// other values are a budget in milliseconds.
		/// </summary>
		public int WaitComplete(int timeoutin)
		{
			long deadline, now;
			int waitTimeout;

			// reset completion flags
			m_completedCommand = EFT_COMPLETED_NONE;
			m_completedDeviceEvent = EFT_COMPLETED_NONE;
			m_completedDeviceMsg =  EFT_COMPLETED_NONE;

			// decide timeout
			if (timeoutin < 0)
			waitTimeout = EFT_DEFAULT_SERVER_TIMEOUT;
		    else
			 waitTimeout = timeoutin;

			if (DebugPrinter.enableClientLog)
			{
			  DebugPrinter.Print(DebugPrinter.DEBUG, "WaitComplete entered:  status: {0} , timeout: {1}", m_status, waitTimeout);
			}
    
			// DONE and CLOSED with a timeout other than -1 or 1 fall through to the deadline loop,
			// as does BUSY with any timeout but -1; OPEN returns EFT_OK for every timeout except
			// -1.
			switch (m_status)
			{
				case EFT_STATUS_DONE:  // break if previous call was completed
				case EFT_STATUS_OPEN:
				case EFT_STATUS_CLOSED:
					if (timeoutin == -1) // block until complete (non-timed)
					{
						// One wait only: it ends on the first signal of any kind, so a message
						// that leaves the status unchanged still ends it. ERROR is returned once
						// and reset to OPEN so the next call does not see it again.
						WaitForStateChange(waitTimeout);
						if (m_status == EFT_STATUS_ERROR)
						{
							SetState(EFT_STATUS_OPEN);
							return m_exceptionCode;
						}
						if (m_status == EFT_STATUS_CLOSED)
						{
							return EFT_E_CLIENT_SOCKET_CLOSED;
						}
						return EFT_OK;
					}
					else if (timeoutin == 1) // return immediately
					{
						return EFT_OK;
					}
					else if (m_status == EFT_STATUS_OPEN)// OPEN is not 0 !!
					{
						return EFT_OK;
					}
					break;

				case EFT_STATUS_BUSY: // block until complete (async)

					if (timeoutin == -1) 
					{
						WaitForStateChange(waitTimeout);
						if (m_status == EFT_STATUS_ERROR)
						{
							SetState(EFT_STATUS_OPEN);
							return m_exceptionCode;
						}
						if (m_status == EFT_STATUS_CLOSED)
						{
							return EFT_E_CLIENT_SOCKET_CLOSED;
						}
						return EFT_OK;
					}
					break;
			}

			// Ticks count 100 ns units, so Ticks/10000 is milliseconds. With waitTimeout 5000 and
			// a signal after 1200 ms that leaves the status BUSY, the loop waits again for the
			// remaining 3800 ms; it stops early on CLOSED, returned as EFT_E_CLIENT_SOCKET_CLOSED,
			// or on any other non-BUSY status.
			if (waitTimeout > 0)
			{
				now = DateTime.Now.Ticks/10000;
				deadline = now + waitTimeout;
				while (now < deadline)
				{
					if (m_status == EFT_STATUS_CLOSED)   // return when connection has closed
						return SetException( EFT_E_CLIENT_SOCKET_CLOSED);
					if (m_status != EFT_STATUS_BUSY)
						break;
					WaitForStateChange((int) (deadline - now)); // block until complete
					now = DateTime.Now.Ticks/10000;
				}
			}
			
			// Still BUSY or CONNECTING after the budget means a timeout; ERROR returns the stored
			// code and resets to OPEN; CLOSED returns whatever m_exceptionCode holds. Example:
			// timeoutin 0 with status DONE skips the loop and returns EFT_OK.
			switch (m_status)
			{
				case EFT_STATUS_BUSY:
				case EFT_STATUS_CONNECTING:
					return EFT_E_TIMEOUT;

				case EFT_STATUS_ERROR:
					SetState(EFT_STATUS_OPEN);
					return m_exceptionCode;
				case EFT_STATUS_CLOSED:
					return m_exceptionCode;
				case EFT_STATUS_OPEN:
				case EFT_STATUS_DONE:
					return EFT_OK;
				default: 
					return EFT_E_STATE_UNEXPECTED;
			}
		}

		// Event Notification
		public void OnStatusChange( int statusCode )
		{
			// Raised only when a handler is attached; with the EFT_ME_STATUS_CHANGE bit set the
			// call is queued to m_parent and this returns at once, otherwise the handler runs on
			// the thread that called SetState.
			if (m_onStatusChange != null)
			{
				if ((m_EFT_ME_Events & EFT_ME_STATUS_CHANGE) != 0)
				{
					// OBJECT.BeginInvoke will marshal the call to parent thread
					m_parent.BeginInvoke(m_onStatusChange, new object[] {statusCode});
				}
				else
				{
					// raise event directly. Does not support cross-thread event signaling
					m_onStatusChange( statusCode );
				}
			}
		}

		public void OnError( int exceptionCode, string exceptionMessage)
		{
			// Same dispatch rule as OnStatusChange, keyed on the EFT_ME_ON_ERROR bit.
			if (m_onError != null)
			{
				if ((m_EFT_ME_Events & EFT_ME_ON_ERROR) != 0)
				{
					m_parent.BeginInvoke(m_onError, new object[] {exceptionCode, exceptionMessage});
				}
				else
				{
					m_onError( exceptionCode, exceptionMessage );
				}
			}
		}

		public void OnCommandComplete( int exceptionCode )
		{
			// Same rule keyed on EFT_ME_COMMAND_COMPLETE; SetState calls it after setting
			// m_completedCommand, so handlers can read that field.
			if (m_onCommandComplete != null)
			{
				if ((m_EFT_ME_Events & EFT_ME_COMMAND_COMPLETE) != 0)
				{
					m_parent.BeginInvoke(m_onCommandComplete, new object[] {exceptionCode});
				}
				else
				{
					m_onCommandComplete( exceptionCode );
				}
			}

		}

		public void OnDeviceEvent( int deviceEventCode, string deviceApplicationKey )
		{
			// Logs before dispatch, and only when a handler exists.
			if (m_onDeviceEvent != null)
			{
				if (DebugPrinter.enableClientLog)
				{
					DebugPrinter.Print(DebugPrinter.EVENT, "Event OnDeviceEvent: deviceEventCode {0}", deviceEventCode);
			}

				if ((m_EFT_ME_Events & EFT_ME_DEVICE_EVENT) != 0)
				{
					m_parent.BeginInvoke(m_onDeviceEvent, new object[] {deviceEventCode, deviceApplicationKey });
				}
				else
				{
					m_onDeviceEvent( deviceEventCode, deviceApplicationKey );
				}
			}
		}

		public void OnDeviceMsg( int deviceMsgCode, string deviceMsg )
		{
			if (m_onDeviceMsg != null)
			{
				// Unlike the other events, the direct path does not call the handler here: the
				// code and text are queued and OnDeviceMsgThreadProc raises the event on its own
				// thread, so this returns before the handler runs.
				if ((m_EFT_ME_Events & EFT_ME_DEVICE_MSG) != 0)
				{
					m_parent.BeginInvoke(m_onDeviceMsg, new object[] {deviceMsgCode, deviceMsg});
				}
				else
				{
					m_deviceMsgQueue.Enqueue(new object[] {deviceMsgCode, deviceMsg});
					m_signalDeviceMsg.Set();
				}
			}
		}
		
		/// <summary>
		/// Each wake drains the whole queue, since several Set calls before one WaitOne release it
		/// only once. The handler field is read per message, so removing the last handler stops
		/// delivery of queued items; handler exceptions are swallowed without ending the loop, and
		/// the ThreadAbortException from Dispose is reset and ends the thread.
		/// </summary>
		public void OnDeviceMsgThreadProc()
		{
			try
			{
				while (true)
				{
					try
					{
						m_signalDeviceMsg.WaitOne();
						
						while (m_deviceMsgQueue.Count > 0)
						{
							object[] msg = (object[])m_deviceMsgQueue.Dequeue();
							if (m_onDeviceMsg != null)
							{
								m_onDeviceMsg((int)msg[0], (string)msg[1]);
							}
						}
					}
					catch (ThreadAbortException)
					{
						Thread.ResetAbort();
						break;
					}
					catch (Exception)
					{
					}
				}
			}
			catch (ThreadAbortException)
			{
				Thread.ResetAbort();
			}
			catch (Exception)
			{
			}
		}
	
		/// <summary>
		/// Merges the current message into the application list. The first-app attribute steers it:
		/// "0" keeps existing entries, any other value clears them, and "2" clears and stores
		/// nothing. An entry with the same application-key and currency is replaced in place;
		/// otherwise the message is appended.
		/// </summary>
		public void SaveApplication()
		{
			if (m_inputDoc == null)
			{
				return;
			}
			else 
			{
				if (m_applications == null) 
				{
					// The list has its own owner document, so incoming nodes are imported before
					// being inserted.
					m_applications = new XmlDocument().CreateElement("application-list");
				}

				// clear if flag is set
				if (m_input.Attributes["first-app"].Value != "0") 
				{
					XmlNodeList oldApps = m_applications.ChildNodes;
					while (oldApps.Count > 0) 
					{
						XmlElement app = (XmlElement)oldApps[0];
						m_applications.RemoveChild(app);
					}

					// last app if true
					if (m_input.Attributes["first-app"].Value == "2")
						return;
				}

				// replace if found
				XmlNodeList apps = m_applications.ChildNodes;
				for (int i = 0; i < apps.Count; i ++)
				{
					XmlElement app = (XmlElement)apps[i];
					
					if (app != null && 
						app.Attributes["application-key"].Value == m_input.Attributes["application-key"].Value &&
						app.Attributes["currency"].Value == m_input.Attributes["currency"].Value) 
					{
						m_applications.ReplaceChild(m_applications.OwnerDocument.ImportNode(m_input, true), app);
						return;
					}
				}

				// InsertBefore with a null reference node appends at the end, keeping arrival
				// order.
				m_applications.InsertBefore(m_applications.OwnerDocument.ImportNode(m_input, true), null);
			}
		}

		/// <summary>
		/// Returns a new Applications object on every read, built over null before the first
		/// SaveApplication.
		/// </summary>
		public Applications Applications
		{
			get
			{
				return new Applications(m_applications);
			}
		}

		/// <summary>
		/// Replaces the device list with copies of the children of the message's first child; a
		/// message with no children leaves the previous list untouched.
		/// </summary>
		public void SaveDeviceList()
		{
			if (m_inputDoc == null)
			{
				return;
			}
			else 
			{
				if (m_devices == null) 
				{
					m_devices = new XmlDocument().CreateElement("device-list");
				}
				
				if (m_input.HasChildNodes) 
				{
					while (m_devices.HasChildNodes) 
					{
						m_devices.RemoveChild(m_devices.FirstChild);
					}
				
					for (int i = 0; i < m_input.FirstChild.ChildNodes.Count; i ++)
					{
						m_devices.InsertBefore(m_devices.OwnerDocument.ImportNode(m_input.FirstChild.ChildNodes[i], true), null);
					}
				}
			}
		}

		public Devices Devices
		{
			get
			{
				return new Devices(m_devices);
			}
		}

		/// <summary>
		/// Keeps a deep copy of the current message for ReadProperty and the Receipt property and
		/// extracts the customer and merchant receipt texts. A device-msg without a receipt element
		/// returns before anything is reset, so it keeps the previous receipt.
		/// </summary>
		public void SaveReceipt()
		{
			if (m_inputDoc == null)
				return;

			// return if there is no response
			if (m_input == null)
				return;

			// return if a device-msg carries no receipt
			XmlNodeList nl = m_input.GetElementsByTagName("receipt");
			if (m_input.Name == "device-msg" && nl.Count == 0)
				return;

			m_receiptText = "";
			m_receiptMerchantText = "";

			// A deep clone, so later messages replacing m_input do not change what ReadProperty
			// sees.
			m_receipt = (XmlElement)m_input.CloneNode(true);

			nl = m_input.GetElementsByTagName("receipt");
			if (nl.Count > 0) 
			{
				XmlNode receiptNode = nl[0];
				if (receiptNode == null) 
				{
					m_receiptText = "";
				}
				else 
				{
					m_receiptText = receiptNode.InnerText;

					XmlAttribute receiptTURC = receiptNode.Attributes["TURC"];
					if (receiptTURC != null) 
					{
						// The TURC attribute is decrypted with CipherDES and put into every
						// (TURC...) marker of the receipt text. The digit after TURC picks the
						// layout: 2 groups characters in pairs, 4 in fours, anything else inserts
						// the plain value; each group, the last included, is followed by a space.
						string decryptedTURC = new CipherDES().DESDecrypt(receiptTURC.Value);

						string turcInPairs = "";
						string turcInFours = "";

						for (int i = 0; i < decryptedTURC.Length; i++)
						{
							turcInPairs = turcInPairs + decryptedTURC[i];
							turcInFours = turcInFours + decryptedTURC[i];

							if ( ((i+1) % 2) == 0 )
								turcInPairs = turcInPairs + ' ';
							if ( ((i+1) % 4) == 0 )
								turcInFours = turcInFours + ' ';
						}

						string remainingText = m_receiptText;

						m_receiptText = "";
						int startIndex;

						// Example: decrypted "12345678" and text "Code (TURC2) end". The marker is
						// at index 5, so "Code " is kept, the rest becomes "2) end", '2' appends
						// "12 34 56 78 ", and everything through ')' is dropped, giving "Code 12
						// 34 56 78  end".
						while ((startIndex = remainingText.IndexOf("(TURC")) >= 0)
						{
							m_receiptText = m_receiptText + remainingText.Substring(0, startIndex);
							remainingText = remainingText.Substring(startIndex+5);

							if (remainingText[0] == '2') 
								m_receiptText = m_receiptText + turcInPairs;
							else if (remainingText[0] == '4')
								m_receiptText = m_receiptText + turcInFours;
							else
								m_receiptText = m_receiptText + decryptedTURC;

							remainingText = remainingText.Substring(remainingText.IndexOf(")")+1);
						}
						m_receiptText = m_receiptText + remainingText;
					}
				}
			}

			// Read from the copy; stays empty when the message has no receipt-merchant element.
			nl = m_receipt.GetElementsByTagName("receipt-merchant");
			if (nl.Count > 0) 
			{
				XmlNode merchantNode = nl[0];
				if (merchantNode == null) 
				{
					m_receiptMerchantText = "";
				}
				else 
				{
					m_receiptMerchantText = merchantNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Returns a new Receipt over the saved copy, or over null before any receipt is saved.
		/// </summary>
		public Receipt Receipt
		{
			get
			{
				return new Receipt(m_receipt);
			}
		}

		// an integer property: 0 where the receipt holds no value
		private int ReadPropertyInteger(int table, int index)
		{
			int value;
			// TryParse leaves 0 on failure, so "" and "12a" both read as 0, the same as a real 0.
			int.TryParse(ReadProperty(table, index), out value);
			return value;
		}

		/// <summary>
		/// All tables except the generic device table read from the first receipt element of the
		/// saved copy and then one child: DevCmdRes, PARRequest, extra-values or
		/// CommandResponseList. A missing receipt, child or attribute, or an unknown table or
		/// index, gives an empty string instead of an exception.
		/// </summary>
		public string ReadProperty(int table, int index)
		{
			switch (table)
			{
				case EFT_PROP_TABLE_DEVICE_INFO:
				{
					if (m_receipt == null)
					{
						return "";
					}

					XmlElement xmlIn;
					XmlNodeList nl = m_receipt.GetElementsByTagName("receipt");
					if (nl.Count > 0)
					{
						xmlIn = (XmlElement)nl[0];
					}
					else
					{
						return "";
					}

					XmlNode devCmdRes = xmlIn.SelectSingleNode("DevCmdRes");
					if (devCmdRes == null)
					{
						return "";
					}

					try
					{
						switch (index)
						{
							case EFT_PE_TRMIErrCode:
								return devCmdRes.Attributes["ErrCode"].Value;
							case EFT_PE_TRMIDvPPSer:
								return devCmdRes.Attributes["DvPPSer"].Value;
							case EFT_PE_TRMIDvPPProd:
								return devCmdRes.Attributes["DvPPProd"].Value;
							case EFT_PE_TRMIDvRfsVers:
								return devCmdRes.Attributes["DvRfsVers"].Value;
							case EFT_PE_TRMIDvMcrSer:
								return devCmdRes.Attributes["DvMcrSer"].Value;
							case EFT_PE_TRMIDvMcrProd:
								return devCmdRes.Attributes["DvMcrProd"].Value;
							case EFT_PE_TRMIDvMcrSW:
								return devCmdRes.Attributes["DvMcrSW"].Value;
							case EFT_PE_TRMIDvMcrRdCyc:
								return devCmdRes.Attributes["DvMcrRdCyc"].Value;
							case EFT_PE_TRMIDvPPKeyOKCnt:
								return devCmdRes.Attributes["DvPPKeyOKCnt"].Value;
							case EFT_PROP_INDEX_DEVICE_INFO_CTLESS_PPVER:
								return devCmdRes.Attributes["DvPPVers"].Value;
							case EFT_PROP_INDEX_DEVICE_INFO_CTLESS_PPSEC:
								return devCmdRes.Attributes["DvPPSec"].Value;
							case EFT_PROP_INDEX_DEVICE_INFO_CTLESS_MCRPRODVER:
								return devCmdRes.Attributes["DvMcrProdVer"].Value;
							case EFT_PROP_INDEX_DEVICE_INFO_CTLESS_MCRSEC:
								return devCmdRes.Attributes["DvMcrSec"].Value;
							case EFT_PROP_INDEX_DEVICE_INFO_CTLESS_MCRKRYPTO:
								return devCmdRes.Attributes["DvMcrKrypto"].Value;
							case EFT_PROP_INDEX_DEVICE_INFO_CTLESS_READER_READICC:
								return devCmdRes.Attributes["ReaderReadICC"].Value;
							case EFT_PROP_INDEX_DEVICE_INFO_CTLESS_READER_INSERTCARDS:
								return devCmdRes.Attributes["ReaderInsertCards"].Value;
							case EFT_PROP_INDEX_DEVICE_INFO_CTLESS_SERIAL:
								return devCmdRes.Attributes["CtlessSer"].Value;
							case EFT_PROP_INDEX_DEVICE_INFO_CTLESS_PRODDATE:
								return devCmdRes.Attributes["CtlessProdDate"].Value;
							case EFT_PROP_INDEX_DEVICE_INFO_CTLESS_HWVERS:
								return devCmdRes.Attributes["CtlessHwVers"].Value;
							default:
								return "";
						}
					}
					catch
					{
						return "";
					}
				}

				case EFT_PROP_TABLE_PARAMETER:
				{
					if (m_receipt == null)
					{
						return "";
					}

					XmlElement xmlIn;
					XmlNodeList nl = m_receipt.GetElementsByTagName("receipt");
					if (nl.Count > 0)
					{
						xmlIn = (XmlElement)nl[0];
					}
					else
					{
						return "";
					}

					XmlNode PARRequest = xmlIn.SelectSingleNode("PARRequest");
					if (PARRequest == null)
					{
						return "";
					}

					string returnValue;

					try
					{
						switch (index)
						{
							case EFT_PE_PARTerminalID:
								returnValue = PARRequest.Attributes["TerminalID"].Value;
								break;
							case EFT_PE_PARECRId:
								returnValue = PARRequest.Attributes["ECRId"].Value;
								break;
							case EFT_PE_PARRefNum:
								returnValue = PARRequest.Attributes["PARRefNum"].Value;
								break;
							case EFT_PE_PARActor:
								returnValue = PARRequest.Attributes["PARActor"].Value;
								break;
							case EFT_PE_PARActorPwd:
								returnValue = PARRequest.Attributes["PARActorPwd"].Value;
								break;
							case EFT_PE_PARAmount:
								returnValue = PARRequest.Attributes["PARAmount"].Value;
								break;
							case EFT_PE_PARCurrC:
								returnValue = PARRequest.Attributes["PARCurrC"].Value;
								break;
							case EFT_PE_PARCurrE:
								returnValue = PARRequest.Attributes["PARCurrE"].Value;
								break;
							default:
								returnValue = "";
								break;
						}
					}
					catch
					{
						returnValue = "";
					}

					return returnValue;
				}

				case EFT_PROP_TABLE_GENERIC_IFSF: 
				{
					if (m_receipt == null)
					{
						return "";
					}

					XmlElement xmlIn;
					XmlNodeList nl = m_receipt.GetElementsByTagName("receipt");
					if (nl.Count > 0)
					{
						xmlIn = (XmlElement)nl[0];
					}
					else
					{
						return "";
					}

					XmlNode extraValues = xmlIn.SelectSingleNode("extra-values");
					if (extraValues == null)
					{
						return "";
					}

					string returnValue;

					try
					{
						switch (index)
						{
							case EFT_IFSF_EXTRA_DRIVER_NUMBER:
								returnValue = extraValues.Attributes["DriverNumber"].Value;
								break;
							case EFT_IFSF_EXTRA_MILEAGE:
								returnValue = extraValues.Attributes["Mileage"].Value;
								break;
							case EFT_IFSF_EXTRA_FLEET_ID:
								returnValue = extraValues.Attributes["FleetID"].Value;
								break;
							case EFT_IFSF_EXTRA_CARNUMBER:
								returnValue = extraValues.Attributes["CarNumber"].Value;
								break;
							case EFT_IFSF_EXTRA_RESTRICTION_CODES:
								returnValue = extraValues.Attributes["RestrictionCodes"].Value;
								break;
							case EFT_IFSF_EXTRA_ADD_INFO:
								returnValue = extraValues.Attributes["AdditionalInformation"].Value;
								break;
							case EFT_IFSF_EXTRA_COST_CENTER:
								returnValue = extraValues.Attributes["CostCenter"].Value;
								break;
							case EFT_IFSF_EXTRA_EMPLOYEE_NO:
								returnValue = extraValues.Attributes["EmployeeNo"].Value;
								break;
							case EFT_IFSF_EXTRA_PROJECT_NO:
								returnValue = extraValues.Attributes["ProjectNo"].Value;
								break;
							case EFT_IFSF_EXTRA_LICENCE_PLATE:
								returnValue = extraValues.Attributes["LicencePlate"].Value;
								break;
							default:
								returnValue = "";
								break;
						}
					}
					catch
					{
						returnValue = "";
					}
					return returnValue;
				}

				case EFT_PROP_TABLE_GENERIC_DIALOG:
				{
					if (m_receipt == null)
					{
						return "";
					}

					XmlElement xmlIn;
					XmlNodeList nl = m_receipt.GetElementsByTagName("receipt");
					if (nl.Count > 0)
					{
						xmlIn = (XmlElement)nl[0];
					}
					else
					{
						return "";
					}

					XmlNode commandResponseList = xmlIn.SelectSingleNode("CommandResponseList");
					if (commandResponseList == null)
					{
						return "";
					}

					string returnValue;

					try
					{
						switch (index)
						{
							case EFT_IFSF_CC_FIRST_ORDER_NUMBER:
								// Resets the cursor to the first CommandResponse and index 0.
								m_selectedCommandResponse = commandResponseList.FirstChild;
								m_commandResponseIndex = 0;
								if (m_selectedCommandResponse != null)
								{
									returnValue = m_selectedCommandResponse.Attributes["OrderNumber"].Value;
								}
								else
								{
									returnValue = "";
								}
								break;
							case EFT_IFSF_CC_NEXT_ORDER_NUMBER:
								// Pre-increments: with three responses, first then next, next
								// reach indexes 1 and 2; a further next finds 3 not below the
								// count, clears the selection and returns empty, and the response
								// getters then return empty until first is read again.
								++m_commandResponseIndex;
								if (commandResponseList.ChildNodes.Count > m_commandResponseIndex)
								{
									m_selectedCommandResponse = commandResponseList.ChildNodes[m_commandResponseIndex];
									returnValue = m_selectedCommandResponse.Attributes["OrderNumber"].Value;
								}
								else
								{
									m_selectedCommandResponse = null;
									returnValue = "";
								}
								break;
							case EFT_IFSF_RESPONSE_TYPE:
								if (m_selectedCommandResponse != null)
								{
									returnValue = m_selectedCommandResponse.Attributes["ResponseType"].Value;
								}
								else
								{
									returnValue = "";
								}
								break;
							case EFT_IFSF_RESPONSE_ATR:
								if (m_selectedCommandResponse != null)
								{
									returnValue = m_selectedCommandResponse.Attributes["ATR"].Value;
								}
								else
								{
									returnValue = "";
								}
								break;
							case EFT_IFSF_RESPONSE_CARD:
								if (m_selectedCommandResponse != null)
								{
									returnValue = m_selectedCommandResponse.Attributes["CardResponse"].Value;
								}
								else
								{
									returnValue = "";
								}
								break;
							case EFT_IFSF_RESPONSE_UID:
								if (m_selectedCommandResponse != null)
								{
									returnValue = m_selectedCommandResponse.Attributes["UID"].Value;
								}
								else
								{
									returnValue = "";
								}
								break;
							default:
								returnValue = "";
								break;
						}
					}
					catch
					{
						returnValue = "";
					}
					return returnValue;
				}

				// Served from the field set by the last device event, not from the receipt.
				case EFT_PROP_TABLE_GENERIC_DEVICE:
				{
					switch (index)
					{
						case 0:
							return m_deviceApplicationKey;
						default:
							return "";
					}
				}

				default: return "";
			}


		}

		/// <summary>
		/// Adds one value to the pending ExtraXml block that AddExtraXml later imports into the
		/// request. Depending on table and index it sets an attribute on the ExtraXml root,
		/// replacing an earlier value of that name, or appends a child element, which repeats on
		/// every call. Unknown indexes are ignored.
		/// </summary>
		public void WriteProperty(int table, int index, string value)
		{
			// Tables numbered at or above EFT_PROP_TABLE_EXTRA_VALUES_RPT share the lazily created
			// ExtraXml root, and writing any of them discards pending text in m_extraXmlNode. A
			// new root also drops the RPT element, which belonged to the previous document.
			if (table >= EFT_PROP_TABLE_EXTRA_VALUES_RPT)
			{
				m_extraXmlNode = "";

				if (m_extraXml == null)
				{
					m_extraXmlDoc = new XmlDocument();
					m_extraXml = m_extraXmlDoc.CreateElement("ExtraXml");
					m_extraXmlDoc.AppendChild(m_extraXml);
					m_extraXmlRPT = null;
				}
			}

			switch (table)
			{
				case EFT_PROP_TABLE_EXTRA_VALUES_RPT:
				{
					if(m_extraXmlRPT==null)
					{
						m_extraXmlRPT = m_extraXmlDoc.CreateElement("ep2sbb:RPT");
						m_extraXml.AppendChild(m_extraXmlRPT);
					}
					switch (index)
					{
						case 0:
						{
							XmlElement el = m_extraXmlDoc.CreateElement("ep2sbb:AcctDept");
							el.InnerText = value;
							m_extraXmlRPT.AppendChild(el);
							break;
						}
						case 1:
						{
							XmlElement el = m_extraXmlDoc.CreateElement("ep2sbb:AcctPrd");
							el.InnerText = value;
							m_extraXmlRPT.AppendChild(el);
							break;
						}
						case 2:
						{
							XmlElement el = m_extraXmlDoc.CreateElement("ep2sbb:DevType");
							el.InnerText = value;
							m_extraXmlRPT.AppendChild(el);
							break;
						}
						case 3:
						{
							XmlElement el = m_extraXmlDoc.CreateElement("ep2sbb:KTUCde");
							el.InnerText = value;
							m_extraXmlRPT.AppendChild(el);
							break;
						}
						case 4:
						{
							XmlElement el = m_extraXmlDoc.CreateElement("ep2sbb:StatCde");
							el.InnerText = value;
							m_extraXmlRPT.AppendChild(el);
							break;
						}
						case 5:
						{
							XmlElement el = m_extraXmlDoc.CreateElement("ep2sbb:WSNo");
							el.InnerText = value;
							m_extraXmlRPT.AppendChild(el);
							break;
						}
						default:
							break;
					}
					break;
				}
				case EFT_PROP_TABLE_PARAMETER:
				{
					switch (index)
					{

						// Writing the amount back-fills TerminalID, PARRefNum and PARActor from
						// the last receipt's PARRequest when not yet set and non-empty, and
						// PARCurrC from m_currency. Setting one of those later overwrites the
						// copied value, since SetAttribute replaces.
						case EFT_PE_PARAmount:
							{
								m_extraXml.SetAttribute("PARAmount", value);
								if (!m_extraXml.HasAttribute("TerminalID"))
								{
									string xmlData = ReadProperty(EFT_PROP_TABLE_PARAMETER, EFT_PE_PARTerminalID);
									if (xmlData != "")
									{
										m_extraXml.SetAttribute("TerminalID", xmlData);
									}
								}
								if (!m_extraXml.HasAttribute("PARRefNum"))
								{
									string xmlData = ReadProperty(EFT_PROP_TABLE_PARAMETER, EFT_PE_PARRefNum);
									if (xmlData != "")
									{
										m_extraXml.SetAttribute("PARRefNum", xmlData);
									}
								}
								if (!m_extraXml.HasAttribute("PARActor"))
								{
									string xmlData = ReadProperty(EFT_PROP_TABLE_PARAMETER, EFT_PE_PARActor);
									if (xmlData != "")
									{
										m_extraXml.SetAttribute("PARActor", xmlData);
									}
								}
								if (!m_extraXml.HasAttribute("PARCurrC"))
								{
									m_extraXml.SetAttribute("PARCurrC", m_currency);
								}
								break;
							}

						case EFT_PE_PARTerminalID:
							m_extraXml.SetAttribute("TerminalID", value); break;
						case EFT_PE_PARRefNum:
							m_extraXml.SetAttribute("PARRefNum", value); break;

						case EFT_PE_PARActor:
							m_extraXml.SetAttribute("PARActor", value); break;

						case EFT_PE_PARActorPwd:
							m_extraXml.SetAttribute("PARActorPwd", value); break;

						case EFT_PE_PARCurrC:
							m_extraXml.SetAttribute("PARCurrC", value); break;
						case EFT_PE_PARCurrE:
							m_extraXml.SetAttribute("PARCurrE", value); break;
						case EFT_PE_PARCPMethod:
							m_extraXml.SetAttribute("PARCPMethod", value); break;
					}
					break;
				}
				case EFT_PROP_TABLE_GENERIC_IFSF:
				{
					switch (index)
					{
						case EFT_PE_IFSFText:
							m_extraXml.SetAttribute("IFSFText", value); break;
						case EFT_PE_IFSFResource:
							m_extraXml.SetAttribute("IFSFResource", value); break;
						case EFT_PE_IFSFTimeout:
							m_extraXml.SetAttribute("IFSFTimeout", value); break;
						case EFT_PE_IFSFInputCharsMin:
							m_extraXml.SetAttribute("IFSFInputCharsMin", value); break;
						case EFT_PE_IFSFInputCharsMax:
							m_extraXml.SetAttribute("IFSFInputCharsMax", value); break;
						case EFT_PE_IFSFContextId:
							m_extraXml.SetAttribute("IFSFContextId", value); break;
						case EFT_IFSF_SECURE_PIN_BLOCK:
							m_extraXml.SetAttribute("IFSFSecurePINBlock", value); break;
						case EFT_PE_IFSFLastTry:
							m_extraXml.SetAttribute("IFSFLastTry", value); break;
						case EFT_PE_IFSFSuccessIndicator:
							m_extraXml.SetAttribute("IFSFSuccessIndicator", value); break;
						case EFT_IFSF_PLU:
							m_extraXml.SetAttribute("IFSFProductCodeScheme", value); break;
						// Each item ID opens a new SaleItem in the shared SaleItemList; when this
						// call creates the list, the list is marked as item-ID driven.
						case EFT_IFSF_SALESITEM_ID:
						{
							XmlNode saleItemList = m_extraXml.SelectSingleNode("SaleItemList");
							if (saleItemList == null)
							{
								m_saleItemFromProductCode = false;
								saleItemList = m_extraXmlDoc.CreateElement("SaleItemList");
								m_extraXml.AppendChild(saleItemList);
							}
							m_SaleItem = m_extraXmlDoc.CreateElement("SaleItem");
							m_SaleItem.SetAttribute("ItemID", value);
							saleItemList.AppendChild(m_SaleItem);
							break;
						}
						case EFT_IFSF_PRODUCTCODE:
						{
							// With no open item, a product code creates one, plus the list marked
							// product-code driven if created here, and returns. With an open item,
							// a product-code driven list gets a new SaleItem per code, while an
							// item-ID driven list adds the code to the current item. Example:
							// ProductCode A, Amount 10, ProductCode B gives two SaleItems, holding
							// A and 10, then B.
							if (m_SaleItem == null)
							{
								XmlNode saleItemList = m_extraXml.SelectSingleNode("SaleItemList");
								if (saleItemList == null)
								{
									m_saleItemFromProductCode = true;
									saleItemList = m_extraXmlDoc.CreateElement("SaleItemList");
									m_extraXml.AppendChild(saleItemList);
								}
								m_SaleItem = m_extraXmlDoc.CreateElement("SaleItem");
								saleItemList.AppendChild(m_SaleItem);

								XmlElement el = m_extraXmlDoc.CreateElement("ProductCode");
								el.InnerText = value;
								m_SaleItem.AppendChild(el);
								return;
							}
							else
							{
								if (m_saleItemFromProductCode)
								{
									XmlNode saleItemList = m_extraXml.SelectSingleNode("SaleItemList");
									m_SaleItem = m_extraXmlDoc.CreateElement("SaleItem");
									saleItemList.AppendChild(m_SaleItem);
								}
								XmlElement el = m_extraXmlDoc.CreateElement("ProductCode");
								el.InnerText = value;
								m_SaleItem.AppendChild(el);
							}
							break;
						}
						case EFT_IFSF_SALESITEM_AMOUNT:
						{
							// This and the following item fields are dropped when no SaleItem is
							// open.
							if (m_SaleItem != null)
							{
								XmlElement el = m_extraXmlDoc.CreateElement("Amount");
								el.InnerText = value;
								m_SaleItem.AppendChild(el);
							}
							break;
						}
						case EFT_IFSF_SALESITEM_UNITMEASURE:
						{
							if (m_SaleItem != null)
							{
								XmlElement el = m_extraXmlDoc.CreateElement("UnitMeasure");
								el.InnerText = value;
								m_SaleItem.AppendChild(el);
							}
							break;
						}
						case EFT_IFSF_SALESITEM_UNITPRICE:
						{
							if (m_SaleItem != null)
							{
								XmlElement el = m_extraXmlDoc.CreateElement("UnitPrice");
								el.InnerText = value;
								m_SaleItem.AppendChild(el);
							}
							break;
						}
						case EFT_IFSF_SALESITEM_QUANTITY:
						{
							if (m_SaleItem != null)
							{
								XmlElement el = m_extraXmlDoc.CreateElement("Quantity");
								el.InnerText = value;
								m_SaleItem.AppendChild(el);
							}
							break;
						}
						case EFT_IFSF_SALESITEM_TAXCODE:
						{
							if (m_SaleItem != null)
							{
								XmlElement el = m_extraXmlDoc.CreateElement("TaxCode");
								el.InnerText = value;
								m_SaleItem.AppendChild(el);
							}
							break;
						}
						case EFT_IFSF_ADDITIONAL_PRODUCT_CODE:
						{
							if (m_SaleItem != null)
							{
								XmlElement el = m_extraXmlDoc.CreateElement("AdditionalProductCode");
								el.InnerText = value;
								m_SaleItem.AppendChild(el);
							}
							break;
						}
						case EFT_IFSF_SALESITEM_DISCOUNT_AMOUNT:
						{
							if (m_SaleItem != null)
							{
								XmlElement el = m_extraXmlDoc.CreateElement("DiscountAmount");
								el.InnerText = value;
								m_SaleItem.AppendChild(el);
							}
							break;
						}
						case EFT_IFSF_SALESITEM_DISCOUNT_ID:
						{
							if (m_SaleItem != null)
							{
								XmlElement el = m_extraXmlDoc.CreateElement("DiscountId");
								el.InnerText = value;
								m_SaleItem.AppendChild(el);
							}
							break;
						}
						case EFT_IFSF_SALESITEM_LOYALTY_ID:
						{
							if (m_SaleItem != null)
							{
								XmlElement el = m_extraXmlDoc.CreateElement("LoyaltyId");
								el.InnerText = value;
								m_SaleItem.AppendChild(el);
							}
							break;
						}
						case EFT_IFSF_SALESITEM_TAXAMOUNT:
						{
							if (m_SaleItem != null)
							{
								XmlElement el = m_extraXmlDoc.CreateElement("TaxAmount");
								el.InnerText = value;
								m_SaleItem.AppendChild(el);
							}
							break;
						}
					}
					break;
				}

				case EFT_PROP_TABLE_GENERIC_DIALOG:
				{
					switch (index)
					{
						case EFT_IFSF_DIALOG_RESOURCE:
							m_extraXml.SetAttribute("DialogResource", value); break;
						case EFT_IFSF_DIALOG_TIMEOUT:
							m_extraXml.SetAttribute("DialogTimeout", value); break;
						case EFT_IFSF_DIALOG_LANGUAGE:
							m_extraXml.SetAttribute("DialogLanguage", value); break;
						// Each dialog item appends another Item child, so repeated sets accumulate
						// in order.
						case EFT_IFSF_DIALOG_ITEM:
						{
							XmlElement item = m_extraXmlDoc.CreateElement("Item");
							item.InnerText = value;
							m_extraXml.AppendChild(item);
							break;
						}
						// An order number opens a new CommandRequest in a shared
						// CommandRequestList; the opcode setters below modify only this latest
						// request and are ignored before the first one.
						case EFT_IFSF_DIALOG_PARAMETER_CC:
						{
							XmlNode commandRequestList = m_extraXml.SelectSingleNode("CommandRequestList");
							if (commandRequestList == null)
							{
								commandRequestList = m_extraXmlDoc.CreateElement("CommandRequestList");
								m_extraXml.AppendChild(commandRequestList);
							}
							m_CommandRequest = m_extraXmlDoc.CreateElement("CommandRequest");
							m_CommandRequest.SetAttribute("OrderNumber", value);
							commandRequestList.AppendChild(m_CommandRequest);
							break;
						}
						case EFT_IFSF_DIALOG_OPCODE0:
						{
							if (m_CommandRequest != null)
							{
								m_CommandRequest.SetAttribute("CardReader", value);
							}
							break;
						}
						case EFT_IFSF_DIALOG_OPCODE1:
						{
							if (m_CommandRequest != null)
							{
								m_CommandRequest.SetAttribute("CardCommand", value);
							}
							break;
						}
						case EFT_IFSF_DIALOG_OPCODE2:
						{
							if (m_CommandRequest != null)
							{
								m_CommandRequest.SetAttribute("ExecutionResource", value);
							}
							break;
						}
						case EFT_IFSF_DIALOG_OPCODE3:
						{
							if (m_CommandRequest != null)
							{
								m_CommandRequest.SetAttribute("NegativeResource", value);
							}
							break;
						}
						case EFT_IFSF_DIALOG_OPCODE4:
						{
							if (m_CommandRequest != null)
							{
								m_CommandRequest.SetAttribute("PositiveResource", value);
							}
							break;
						}
						case EFT_IFSF_DIALOG_OPCODE5:
						{
							if (m_CommandRequest != null)
							{
								m_CommandRequest.SetAttribute("PreResource", value);
							}
							break;
						}
						case EFT_IFSF_DIALOG_OPCODE6:
						{
							if (m_CommandRequest != null)
							{
								XmlNode positiveAnswerList = m_CommandRequest.SelectSingleNode("PositiveAnswerList");
								if (positiveAnswerList == null)
								{
									positiveAnswerList = m_extraXmlDoc.CreateElement("PositiveAnswerList");
									m_CommandRequest.AppendChild(positiveAnswerList);
								}
								XmlElement positiveAnswer = m_extraXmlDoc.CreateElement("PositiveAnswer");
								// InnerXml parses the value as markup instead of escaping it, so
								// the text must be a well-formed XML fragment; a plain value such
								// as "OK" becomes a text node.
								positiveAnswer.InnerXml = value;
								positiveAnswerList.AppendChild(positiveAnswer);
							}
							break;
						}
						case EFT_IFSF_DIALOG_PARAMETER_PAN_CHECK_KEY_ID:
							m_extraXml.SetAttribute("DialogParameterCodeCheckKeyId", value); break;
						case EFT_IFSF_DIALOG_PARAMETER_PAN_CHECK_TYPE:
							m_extraXml.SetAttribute("DialogParameterCodeCheckType", value); break;
						case EFT_IFSF_DIALOG_PARAMETER_PETROLCARD_DATA1:
							m_extraXml.SetAttribute("DialogParameterPetrolCardData1", value); break;
						case EFT_IFSF_DIALOG_PARAMETER_PETROLCARD_DATA2:
							m_extraXml.SetAttribute("DialogParameterPetrolCardData2", value); break;
						case EFT_IFSF_DIALOG_PARAMETER_PETROLCARD_DATA3:
							m_extraXml.SetAttribute("DialogParameterPetrolCardData3", value); break;
						case EFT_IFSF_DIALOG_PARAMETER_REGULAR_DATA:
							m_extraXml.SetAttribute("DialogParameterRegularData", value); break;
						case EFT_IFSF_DIALOG_PARAMETER_REGULAR_DATA_QUERY_TYPE:
							m_extraXml.SetAttribute("DialogParameterRegularDataQueryType", value); break;
					}
					break;
				}

				case EFT_PROP_TABLE_GENERIC_SIXPAY:
				{
					switch(index)
					{
						case EFT_IFSF_SIXPAY_REFNO:
							m_extraXml.SetAttribute("SixTrxRefNum",value); break;
						case EFT_IFSF_SAFERPAY_ALIAS:
							m_extraXml.SetAttribute("SaferpayAlias",value); break;
						case EFT_IFSF_SAFERPAY_RECURRING:
							m_extraXml.SetAttribute("SaferpayRecurring",value); break;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Appends a complete SaleItem in one call, apart from the m_SaleItem cursor used by the
		/// property setters. ProductCode, Amount, UnitPrice and Quantity elements are always
		/// written, while UnitMeasure, TaxCode and AdditionalProductCode are left out when null.
		/// </summary>
		public void SetSaleItem(string ItemID, string ProductCode, string Amount, string UnitMeasure, string UnitPrice,
			string Quantity, string TaxCode, string AdditionalProductCode)
		{
			m_extraXmlNode = "";

			if (m_extraXml == null)
			{
				m_extraXmlDoc = new XmlDocument();
				m_extraXml = m_extraXmlDoc.CreateElement("ExtraXml");
				m_extraXmlDoc.AppendChild(m_extraXml);
			}

			XmlNode saleItemList = m_extraXml.SelectSingleNode("SaleItemList");
			if (saleItemList == null)
			{
				saleItemList = m_extraXmlDoc.CreateElement("SaleItemList");
				m_extraXml.AppendChild(saleItemList);
			}

			XmlElement saleItem = m_extraXmlDoc.CreateElement("SaleItem");
			saleItem.SetAttribute("ItemID", ItemID);

			XmlElement el = m_extraXmlDoc.CreateElement("ProductCode");
			el.InnerText = ProductCode;
			saleItem.AppendChild(el);

			el = m_extraXmlDoc.CreateElement("Amount");
			el.InnerText = Amount;
			saleItem.AppendChild(el);

			if (UnitMeasure != null)
			{
				el = m_extraXmlDoc.CreateElement("UnitMeasure");
				el.InnerText = UnitMeasure;
				saleItem.AppendChild(el);
			}

			el = m_extraXmlDoc.CreateElement("UnitPrice");
			el.InnerText = UnitPrice;
			saleItem.AppendChild(el);

			el = m_extraXmlDoc.CreateElement("Quantity");
			el.InnerText = Quantity;
			saleItem.AppendChild(el);

			if (TaxCode != null)
			{
				el = m_extraXmlDoc.CreateElement("TaxCode");
				el.InnerText = TaxCode;
				saleItem.AppendChild(el);
			}

			if (AdditionalProductCode != null)
			{
				el = m_extraXmlDoc.CreateElement("AdditionalProductCode");
				el.InnerText = AdditionalProductCode;
				saleItem.AppendChild(el);
			}
			saleItemList.AppendChild(saleItem);
		}

		/// <summary>
		/// Called after PrepareOutgoingMessage and before SendOutgoingMessage. The pending ExtraXml
		/// element is imported into the request and cleared together with the open SaleItem, so the
		/// next request starts a new block; then any raw text in m_extraXmlNode is parsed and
		/// appended as another child. If importing ExtraXml fails the method returns before
		/// touching the raw text.
		/// </summary>
		public void AddExtraXml()
		{
			if (m_extraXml != null)
			{
				try
				{
					m_output.AppendChild(m_outputDoc.ImportNode(m_extraXml, true));

					m_extraXml = null;

					m_SaleItem = null;
				}
				catch (Exception ce)
				{
					if (DebugPrinter.enableClientLog)
					{
						DebugPrinter.Print(DebugPrinter.ERROR, "AddExtraXml error:" + ce.Message);
					}
					return;
				}
			}

			if (m_extraXmlNode != "")
			{
				try
				{
					XmlDocument xmldoc = new XmlDocument();
					xmldoc.LoadXml(m_extraXmlNode);

					m_output.AppendChild(m_outputDoc.ImportNode(xmldoc.DocumentElement, true));
					m_extraXmlNode = "";
					m_extraXml = null;
				}
				catch (Exception ce)
				{
					if (DebugPrinter.enableClientLog)
					{
						DebugPrinter.Print(DebugPrinter.ERROR, "AddExtraXml error:" + ce.Message);
					}
				}
			}
		
		}

		public void SetOperationIdle()
		{
			// These two only record the phase in m_operationPhase; they do not change m_status.
			m_operationPhase = EFT_OPERATION_IDLE;
		}		
		
		public void SetOperationPending()
		{
			m_operationPhase = EFT_OPERATION_PENDING;
		}

		/// <summary>
		/// The logging helpers do nothing unless DebugPrinter.enableClientLog is set; all write at
		/// EVENT level.
		/// </summary>
		protected void DebugPrint( string text )
		{
			if (DebugPrinter.enableClientLog)
			{
				DebugPrinter.Print(DebugPrinter.EVENT, text);
			}
		}

		protected void LogMethodEntry( string method )
		{
			if (DebugPrinter.enableClientLog)
			{
				DebugPrint(method + " method called, async = " + m_async);
			}
		}

		protected void LogParameter( string name, string value )
		{
			if (DebugPrinter.enableClientLog)
			{
				DebugPrint("  method parameter : " + name + " = " + value );
			}
		}

		protected void LogParameter( string name, long value)
		{
			if (DebugPrinter.enableClientLog)
			{
				DebugPrint("  method parameter : " + name + " = " + value );
			}
		}

		protected void LogParameter( string name, bool value)
		{
			if (DebugPrinter.enableClientLog)
			{
				DebugPrint("  method parameter : " + name + " = " + value );
			}
		}


		/// <summary>
		/// Returns r unchanged so a caller can log and return in one expression; the text always
		/// uses language column 1, whatever m_language holds.
		/// </summary>
		protected int LogReturn (string name, int r)
		{
			if (DebugPrinter.enableClientLog)
			{
				DebugPrint(name + " method returns with " + r + ": " + ExceptionCodes.ErrorText(r,1));
			}
			return r;
		}

		#region SocketHandlerClient Members

		/// <summary>
		/// On open, the status becomes OPEN before m_signal is set, so the wait in SetupConnection
		/// sees it. On close, the status becomes CLOSED first, then the handler is disposed and
		/// nulled, then waiters are woken; SetState may raise OnCommandComplete here when an async
		/// operation was BUSY.
		/// </summary>
		public void OnSocketEvent(int ev, int error)
		{
			switch (ev)
			{
				case SocketHandler.FD_OPEN:
				{
					if (DebugPrinter.enableClientLog)
					{
						DebugPrinter.Print(DebugPrinter.INFO, "DriverBase: socket connected");
					}
					SetState(EFT_STATUS_OPEN);
					NotifyStateChange();
					break;
				}

				case SocketHandler.FD_CLOSE:
				{
					SetState(EFT_STATUS_CLOSED);
					if (DebugPrinter.enableClientLog)
					{
						DebugPrinter.Print(DebugPrinter.INFO, "DriverBase: socket disconnected");
					}
					CloseConnection();
					NotifyStateChange();

					break;
				}

				default:
				{
					if (DebugPrinter.enableClientLog)
					{
						DebugPrinter.Print(DebugPrinter.WARNING, "DriverBase: unknown socket event");
					}
					break;
				}
			}
		}

		#endregion
	}
}
