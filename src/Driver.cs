/*
 * Runs a request/reply session with a payment terminal. Each public command calls SetupConnection,
 * copies its arguments into fields, builds one outgoing message from those fields, marks the
 * status running and sends it. ProcessIncomingMessage is the other half: it picks a handler by
 * message name, checks the status and the operation recorded when the request went out, copies
 * reply attributes back into the same fields and sets the status to ready again. With Async at 0,
 * a command blocks in WaitComplete until that happens; otherwise the caller calls Complete later.
 * Properties expose the fields, so values set before a call go out in the request and reply values
 * replace them afterwards.
 */
using System;
using System.Threading;

namespace pelrorix
{
	/// <summary>
	/// Holds one session's request inputs and reply outputs as flat fields, and also reads and
	/// writes DriverBase members directly (m_status, m_async, m_timeout, m_currency, m_operation
	/// and others). Only one request is meant to be outstanding at a time. Every command refuses
	/// unless the status is ready, with these exceptions: Transaction also accepts running, Abort
	/// sends whatever the status is, and Connect skips the send without an error.
	/// </summary>
	public class Driver : DriverBase
	{
		/// <summary>
		/// Zero. The Async setter stores it in m_timeout when asynchronous mode is switched on. In
		/// that mode the command methods never call WaitComplete themselves, and Complete takes its
		/// own timeout argument, so this value only matters where m_timeout is read elsewhere.
		/// </summary>
		private const int c_infinite = 0;
		/// <summary>
		/// 3,600,000 ms is 60 minutes, taking the unit from Complete, whose timeout goes to the
		/// same WaitComplete. The constructor installs this, so a synchronous driver whose Async
		/// property was never assigned waits up to an hour for each command.
		/// </summary>
		private const int c_defaultTimeout = 3600000;
		/// <summary>
		/// 720,000 ms is 12 minutes. Assigning Async = 0 replaces the one-hour constructor default
		/// with this value, so merely setting Async changes the blocking limit. A Timeout assigned
		/// before Async is overwritten; assign Timeout after Async to keep a custom value.
		/// </summary>
		private const int c_defaultNonAsyncTimeout = 720000;

		// Driver states
		private const int c_statusReady = EFT_STATUS_OPEN;
		/// <summary>
		/// Set just before every send that expects a reply. Nearly all reply handlers drop a
		/// message unless the status equals this value, which is how late or stray replies are
		/// ignored after a request has finished.
		/// </summary>
		private const int c_statusRunning = EFT_STATUS_BUSY;
		/// <summary>
		/// Entered only from the exception handler in ProcessIncomingMessage, and only from running
		/// or prepared. While failed, Commit, CommitAmount and CommitPartial refuse with
		/// EFT_E_NOT_PREPARED, and the other status-checked commands refuse with
		/// EFT_E_CLIENT_SESSION_BUSY.
		/// </summary>
		private const int c_statusFailed = EFT_STATUS_ERROR;
		/// <summary>
		/// No code in this class sets this state. It appears only in the exception switch, where it
		/// is handled like running and turned into failed.
		/// </summary>
		private const int c_statusPrepared = EFT_STATUS_DONE;

		// Internal variables
		private int m_trxTimeout;							// Timeout (in seconds)
		/// <summary>
		/// Defaults to 1. Sent as auto-mode by Open, Close, QueryStatus and Connect. It is
		/// write-only through AutoMode and no reply changes it.
		/// </summary>
		private int m_autoMode;								// true for automatic mode
		private int m_cashier;								// Cashier number
		/// <summary>
		/// Defaults to "1". Sent as ecrid by the ready branch of Transaction and by Open, Close,
		/// Balance, DeviceControl, QueryStatus, Abort and Connect. The running branch of
		/// Transaction, Validation, the three commit requests, IccControl, DeviceAccess and
		/// PrintOnEFT leave it out.
		/// </summary>
		private string m_ecrid;								// ECR identification
		/// <summary>
		/// Outgoing use mode, sent by Open, Abort and Connect. The terminal's answer is kept apart
		/// in m_useModeReply, and only a device-control response fills that field.
		/// </summary>
		private int m_useMode;								// Use mode
		/// <summary>
		/// Filled only by the expected device-control-response. Until one arrives it stays at the
		/// constructor's 0.
		/// </summary>
		private int m_useModeReply;							// Use mode (response)
		/// <summary>
		/// Never sent. The ecrseq attribute of transaction-auth (all three operations), open, close
		/// and balance replies overwrites it, and ECRSequence reads it. m_ecrSeqCounter carries a
		/// value in the opposite direction, from the caller to transaction-start.
		/// </summary>
		private int m_ecrseq;								// Next ECR sequency number
		/// <summary>
		/// Defaults to "M". Sent as entry-mode by both Transaction branches and by Validation, and
		/// never changed by a reply.
		/// </summary>
		private string m_entryMode;							// Input mode
		/// <summary>
		/// Sent through SetMessageAttributeEncrypt by Transaction and Validation, whereas m_track3
		/// goes out through plain SetMessageAttribute. No reply clears it, so a value set for one
		/// sale is sent again with the next one unless it is reassigned.
		/// </summary>
		private string m_track2;							// Track 2 (format iii)
		private string m_track3;							// Track 3 (format iii)
		/// <summary>
		/// Both input and output. The amount argument of Transaction or Validation lands here.
		/// Transaction-auth, transaction-end and pcommit replies then overwrite it with the
		/// terminal's figure, so Amount read after a synchronous call gives the reply value, not
		/// the requested one.
		/// </summary>
		private int m_amount;								// Transaction amount
		/// <summary>
		/// Sent as amount-orig by transaction and validation requests. No reply handler writes it,
		/// so it keeps whatever AmountOrig last set.
		/// </summary>
		private int m_amountOrig;							// Original amount
		/// <summary>
		/// Sent as amount-other. Only the transaction-start variant of transaction-auth refreshes
		/// it from the reply.
		/// </summary>
		private int m_amountOther;							// Other amount
		/// <summary>
		/// Read-only to callers. Only the reply to transaction-start fills it; transaction-finish
		/// and commit-amount replies leave the earlier value in place.
		/// </summary>
		private int m_feeAmount;							// Fee amount
		/// <summary>
		/// Defaults to 24. Sent by the ready branch of Transaction, by Open and by Connect.
		/// </summary>
		private int m_printerWidth;							// Printer width
		/// <summary>
		/// Defaults to "interactive". Sent as operation-mode by Open, Balance and Connect.
		/// </summary>
		private string m_operationMode;						// Operation mode
		private string m_time;								// Time
		private string m_aid;								// AID of the implicitly selected application
		/// <summary>
		/// Sent by both Transaction branches. It is write-only and no reply touches it.
		/// </summary>
		private int m_cardRemoveIndicator;					// Card remove indicator flag
		private int m_suppressReceiptOnTrm;					// Suppress receipt on TRM flag   
		private int m_displayText1;							// Text for terminal display (first line)   
		private int m_displayText2;							// Text for terminal display (second line)   
		/// <summary>
		/// Defaults to 1. Sent as commit-required by both Transaction branches and by Connect.
		/// Commit itself does not read it.
		/// </summary>
		private int m_commitRequired;						// Flag to indicate if a commit is required
		/// <summary>
		/// Both input and output. Transaction adds dcc-mode only when this differs from
		/// DCC_MODE_NONE. Transaction-auth replies write their own dcc-mode back here, so the
		/// reply's value is what the next Transaction sends unless DccMode is set again.
		/// </summary>
		private int m_dccMode;								// Dynamic Currency Conversion Mode
		/// <summary>
		/// Starts as "CHF" and changes only when a transaction-auth reply supplies dcc-currency.
		/// </summary>
		private string m_dccCurrency;
		private int m_dccAmount;
		private int m_dccAmountExp;
		private string m_dccExrate;
		private int m_dccExrateExp;
		/// <summary>
		/// Sent on every transaction-start, empty by default. Nothing in the reply handlers changes
		/// it.
		/// </summary>
		private string m_dccOriginalDate;
		private string m_topupIssuerName;
		private string m_topupRefillCode;
		private string m_topupSerialNumber;
		/// <summary>
		/// Together with m_nativeStatus, filled only by exception messages. A later successful
		/// request leaves both holding the last exception's values.
		/// </summary>
		private string m_nativeMessage;
		private string m_nativeStatus;
		/// <summary>
		/// Both sent and received. Transaction, Validation and Connect send it; every
		/// transaction-auth variant overwrites it, so the reference from one reply is sent with the
		/// next request unless RefNumber is set again.
		/// </summary>
		private string m_refNumber;
		private string m_trxSeqNum;
		/// <summary>
		/// Sent as trx-ref-num by Transaction and Validation and refreshed by every
		/// transaction-auth reply. The same carry-over applies to m_authCode.
		/// </summary>
		private string m_trxRefNum;
		private string m_authCode;
		private string m_contractNumber;
		private string m_cardNumber;
		private string m_cardExpiration;
		private string m_printableCardNumber;
		private string m_posEntryMode;
		private string m_authText;
		private string m_bookingPeriod;
		private string m_applicationName;
		private string m_applicationLabel;
		private string m_applicationKey;
		private string m_customerLanguage;
		private string m_cardLanguage;
		private int m_tipAmount;
		private string m_encryptedPan;
		private int m_staticKeyPanIndex;
		private string m_acqId;
		private string m_subBrand;
		/// <summary>
		/// Filled only by the reply to transaction-start. Nothing here uses it to time Commit;
		/// m_timeout governs that wait.
		/// </summary>
		private int m_commitTimeout;
		private string m_referralPhoneNumber;
		/// <summary>
		/// Filled only by the transaction-start reply, read through GetMessageAttributeBoolean.
		/// </summary>
		private bool m_saldoFlag;
		private int m_saldo;
		private string m_couponValueUnit;
		private int m_couponValue;
		private int m_couponType;
		private int m_couponPromNumber;
		/// <summary>
		/// Sent only by the running branch of Transaction. The transaction-start reply also
		/// overwrites it, so a resend without a new CouponReferenceNumber repeats the terminal's
		/// value.
		/// </summary>
		private string m_couponReferenceNumber;
		/// <summary>
		/// Commit stores its argument here and sends it. The transaction-end reply then replaces it
		/// with the terminal's outcome, so after a synchronous Commit, Outcome reports the reply
		/// and not the argument.
		/// </summary>
		private bool m_outcome;								// Outcome (commit/rollback)
		/// <summary>
		/// Stored from the options argument of Transaction or Validation even when the call is then
		/// refused.
		/// </summary>
		private int m_options;								// Transaction options
		private string m_function;							// Function (sale/refund)
		private string m_terminalId;						// Terminal ID
		/// <summary>
		/// Filled from the open-response and close-response messages; empty until one of them
		/// arrives.
		/// </summary>
		private string m_mpdServerVersion;					// Version of MPD Server
		/// <summary>
		/// Set only by the constructor and readable through MpdClientVersion, which has no setter.
		/// Open, Close and QueryStatus send it.
		/// </summary>
		private string m_mpdClientVersion;					// Version of MPD Client
		/// <summary>
		/// Refreshed from transaction-auth and open-response messages. ActivationSequence can also
		/// set it, but no request here sends it.
		/// </summary>
		private string m_actseq;
		/// <summary>
		/// Changes only when a status message arrives; it starts at AS_NONE.
		/// </summary>
		private int m_activationState;
		private string m_ecrManufacturer;
		private string m_ecrName;
		private string m_ecrVersion;
		private string m_eftModuleManufacturer;
		private string m_eftModuleName;
		private string m_eftModuleVersion;
		/// <summary>
		/// Written only from status messages, like the other device-state fields.
		/// </summary>
		private int m_deviceStatusCode;
		private string m_deviceAid;
		private string m_deviceId;
		/// <summary>
		/// Both input and output. DeviceControl stores its argument here; a device-control-response
		/// then writes the class returned by the terminal over it. This happens whether or not the
		/// reply was expected.
		/// </summary>
		private int m_deviceControlClass;
		private int m_deviceControlCommand;
		/// <summary>
		/// Received only. No request here sends device-control-data.
		/// </summary>
		private string m_deviceControlData;
		private int m_deviceControlResult;
		private string m_balanceTime;
		/// <summary>
		/// Receipt copy counts are refreshed by most reply types, including exceptions, so they
		/// describe the last receipt-bearing message, whatever operation produced it.
		/// </summary>
		private int m_receiptCopyCount;
		private int m_receiptMerchantCount;
		private int m_receiptSignatureFlag;
		private int m_receiptOptions;
		private int m_receiptPrintFlag;
		private string m_cvc;
		/// <summary>
		/// Defaults to 60, matching the unit comment on m_trxTimeout. Only CommitPartial sends it.
		/// </summary>
		private int m_commitPartialTimeout;
		/// <summary>
		/// Shared by CommitAmount and CommitPartial. Each call stores its argument here before the
		/// status check, and the CommitPartialAmount setter writes it too.
		/// </summary>
		private int m_commitPartialAmount;
		/// <summary>
		/// Filled only by transaction-end replies to transaction-finish or commit-amount-request.
		/// </summary>
		private int m_commitedAmount;
		private int m_iccCommandCode;
		private string m_iccDeviceId;
		/// <summary>
		/// Sent by IccControl. The icc-control reply writes back its own icc-apdu-request
		/// attribute, so a second IccControl sends the value from that reply unless IccApduRequest
		/// is reassigned.
		/// </summary>
		private string m_iccApduRequest;
		private string m_iccCardAtr;
		private string m_iccApduResponse;
		private string m_deviceAccessId;
		/// <summary>
		/// Sent by DeviceAccess, then replaced by the device-access-data of the expected reply. Set
		/// it again before each call when the request data matters.
		/// </summary>
		private string m_deviceAccessData;
		private int m_deviceAccessResult;
		private string m_printText;
		private int m_printOptions;
		/// <summary>
		/// Sent with every print-request and never changed by a reply.
		/// </summary>
		private int m_printCharSet;							// Printer char set: iso-8859-1 (latin-1)
		/// <summary>
		/// Filled only by an expected print-response.
		/// </summary>
		private int m_printerState;
		/// <summary>
		/// Sent as trx-add-mode by both Transaction branches. The terminal's side of the
		/// negotiation comes back in m_trxAddReply from the transaction-start reply.
		/// </summary>
		private int m_trxAddMode;							// Determins if trx-add messages should be sent
		private int m_trxAddReply;							// Determins if trx-add messages are acceptable
		private int m_nbrInstalments;
		/// <summary>
		/// Copied from every status message. A positive value is the gate that decides whether that
		/// message also replaces the card fields.
		/// </summary>
		private int m_hasCardInfos;
		private int m_contextId;
		private string m_cardTrack1;
		private string m_cardTrack2;
		private string m_cardTrack3;
		private string m_cardIcc;
		private string m_cardAppExpDate;
		private string m_cardPanHash;
		private string m_chipPanHash;
		/// <summary>
		/// Written by both the transaction-start reply and status messages, so it reflects
		/// whichever came last.
		/// </summary>
		private int m_processingTarget;
		private string m_dccDisclaimerText;
		private string m_feeDisclaimerText;
		/// <summary>
		/// Sent as account-index by both Transaction branches, starting at AC_DEFAULT.
		/// </summary>
		private int m_accountIndex;							// Account Index (Operations are executed on default account)
		/// <summary>
		/// Sent as ecr-seq-counter on every transaction-start. No code here increments it; the
		/// caller sets it through EcrSeqCounter.
		/// </summary>
		private int m_ecrSeqCounter;						// Counter for ECR sequence number
		/// <summary>
		/// Transaction adds proceed-needed only when this is non-zero, so the default 0 leaves the
		/// attribute out entirely.
		/// </summary>
		private int m_proceedNeeded;						// Only used when sending a "transaction-start" message.
		/// <summary>
		/// Both input and output. A non-zero value makes Transaction send loyalty-mode and
		/// loyalty-info together. The transaction-start reply overwrites it, so the next
		/// Transaction uses the reply's mode.
		/// </summary>
		private int m_loyaltyMode;							// Loyalty Mode
		private string m_loyaltyData;						// Loyalty Data
		private string m_loyaltyInfo;						// Loyalty Info
		private int m_petrolMode;							// Petrol mode (Support for Petrol stations)
		/// <summary>
		/// Sent when it differs from "". A null assigned through AddMerchantData is not equal to ""
		/// and therefore also reaches SetMessageAttribute.
		/// </summary>
		private string m_addMerchantData;					// Additional merchant data (Support for Petrol stations)
		/// <summary>
		/// Filled only from transaction-auth replies. The SixTrxRefNum setter does not write this
		/// field.
		/// </summary>
		private string m_sixTrxRefNum;						// SIX transaction reference number
		/// <summary>
		/// Filled only by the transaction-start reply.
		/// </summary>
		private int m_loyaltyCouponCount;					// number of loyalty coupins 
		
		
		/// <summary>
		/// Constructor
		/// </summary>
		public Driver()
		{
			// Reset all public members
			m_async = 0;
			// One-hour default. Assigning Async later replaces it with the 12-minute value or with
			// zero.
			m_timeout = c_defaultTimeout;
			// The status starts closed, not at c_statusReady. The ready checks in the command
			// methods pass only once the status has moved to ready.
			m_status = EFT_STATUS_CLOSED;
			// Because the default is 1, requests carry auto-mode 1 unless AutoMode is set.
			m_autoMode = 1;
			m_cashier = 0;
			// This and the following defaults are what the first request sends when the caller
			// sets no properties.
			m_ecrid = "1";
			m_useMode = 0;
			m_useModeReply = 0;
			m_ecrseq = 0;
			m_entryMode = "M";
			m_track2 = "";
			m_track3 = "";
			m_amount = 0;
			m_amountOrig = 0;
			m_amountOther = 0;
			m_feeAmount = 0;
			// Shared with DriverBase. Transaction and Validation send it as currency, and replies
			// never change it.
			m_currency = "CHF";
			m_printerWidth = 24;
			m_operationMode = "interactive";
			m_time = "";
			m_aid = "";
			m_trxTimeout = 60;
			m_cardRemoveIndicator = 0;
			m_suppressReceiptOnTrm = 0;
			m_displayText1 = 0;
			m_displayText2 = 0;
			m_commitRequired = 1;
			// With no DCC mode, a default transaction omits the dcc-mode attribute.
			m_dccMode = (int)DccModes.DCC_MODE_NONE;
			m_dccCurrency = "CHF";
			m_dccAmount = 0;
			m_dccAmountExp = 0;
			m_dccExrate = "0";
			m_dccExrateExp = 0;
			m_dccOriginalDate = "";
			m_topupIssuerName = "";
			m_topupRefillCode = "";
			m_topupSerialNumber = "";
			m_exceptionMessage = "";
			// Only an exception message replaces this OK code in ProcessIncomingMessage.
			m_exceptionCode = EFT_OK;
			m_nativeMessage = "";
			m_nativeStatus = "";
			m_refNumber = "";
			m_trxSeqNum = "";
			m_trxRefNum = "";
			m_authCode = "";
			m_receiptText = "";
			m_receiptMerchantText = "";
			m_contractNumber = "";
			m_cardNumber = "";
			m_cardExpiration = "";
			m_printableCardNumber = "";
			m_posEntryMode = "";
			m_authText = "";
			m_bookingPeriod = "";
			// Starts idle. Only transaction-auth and transaction-end replies set the phase
			// afterwards.
			m_operationPhase = EFT_OPERATION_IDLE;
			m_applicationName = "";
			m_applicationLabel = "";
			m_applicationKey = "";
			m_customerLanguage = "";
			m_cardLanguage = "";
			m_brandId = 0;
			m_tipAmount = 0;
			m_encryptedPan = "";
			m_staticKeyPanIndex = 0;
			m_acqId = "";
			m_subBrand = "";
			m_commitTimeout = 0;
			m_referralPhoneNumber = "";
			m_saldoFlag = false;
			m_saldo = 0;
			m_couponValueUnit = "CHF";
			m_couponValue = 0;
			m_couponType = 0;
			m_couponPromNumber = 0;
			m_couponReferenceNumber = "";
			m_outcome = false;
			m_options = 0;
			m_function = "";
			m_language = "";
			m_id = "";
			m_terminalId = "";
			m_mpdServerVersion = "";
			// Fixed client version reported in open, close and query-status requests; there is no
			// setter.
			m_mpdClientVersion = "2.00.035";
			m_actseq = "";
			// These device and connection values change only when a status message arrives.
			m_activationState = (int)ActivationStates.AS_NONE;
			m_connectionState = (int)ConnectionStates.CS_LOCAL_SETUP;
			m_ecrManufacturer = "";
			m_ecrName = "";
			m_ecrVersion = "";
			m_eftModuleManufacturer = "";
			m_eftModuleName = "";
			m_eftModuleVersion = "";
			m_deviceStatusCode = (int)DeviceStatusCodes.DS_NOT_CONNECTED;
			m_deviceEventCode = (int)DeviceEventCodes.DE_NONE;
			m_readerStatusCode = (int)ReaderStatusCodes.RS_NO_ERROR;
			m_cardProcessingInfo = (int)CardProcessingInfos.CPI_NONE;
			m_deviceApplicationKey = "";
			m_deviceAid = "";
			m_deviceId = "";
			m_deviceMsgCode = 0;
			m_deviceMsg = "";
			m_deviceControlClass = 0;
			m_deviceControlCommand = 0;
			m_deviceControlData = "";
			m_deviceControlResult = 0;
			m_balanceTime = "";
			m_receiptCopyCount = 0;
			m_receiptMerchantCount = 0;
			m_receiptSignatureFlag = 0;
			m_receiptOptions = 0;
			m_receiptPrintFlag = 0;
			m_cvc = "";
			// Default driver address, changeable through DriverAddress.
			m_driverAddress = "127.0.0.1";
			m_commitPartialTimeout = 60;
			m_commitPartialAmount = 0;
			m_commitedAmount = 0;
			m_iccCommandCode = 0;
			m_iccDeviceId = "";
			m_iccApduRequest = "";
			m_iccCardAtr = "";
			m_iccApduResponse = "";
			m_deviceAccessId = "";
			m_deviceAccessData = "";
			m_deviceAccessResult = 0;
			// Both completion values start at EFT_COMPLETED_NONE. Their getters reset them to 0 on
			// every read.
			m_completedCommand = EFT_COMPLETED_NONE;
			m_completedDeviceEvent = EFT_COMPLETED_NONE;
			m_cardsRetained = 0;
			m_extraXmlNode = "";
			m_printText = "";
			m_printOptions = 0;
			m_printCharSet = 1;					// Printer char set: iso-8859-1 (latin-1)
			m_printerState = 0;
			m_trxAddMode = 0;					// Determins if trx-add messages should be sent
			m_trxAddReply = 0;					// Determins if trx-add messages are acceptable
			m_nbrInstalments = 0;
			m_hasCardInfos = 0;
			m_contextId = 0;
			m_cardTrack1 = "";
			m_cardTrack2 = "";
			m_cardTrack3 = "";
			m_cardIcc = "";
			m_cardAppExpDate = "";
			m_cardPanHash = "";
			m_chipPanHash = "";
			m_processingTarget = 0;
			m_dccDisclaimerText = "";
			m_feeDisclaimerText = "";
			// Operations run on the default account until AccountIndex is set.
			m_accountIndex = (int)AccountTypes.AC_DEFAULT;		// Account Index (Operations are executed on default account)
			m_ecrSeqCounter = 0;				// Counter for ECR sequence number
			m_proceedNeeded = 0;				// Only used when sending a "transaction-start" message.
			m_loyaltyMode = 0;					// Loyalty Mode
			m_loyaltyData = "";					// Loyalty Data
			m_loyaltyInfo = "";					// Loyalty Info
			m_petrolMode = 0;					// Petrol mode (Support for Petrol stations)
			m_addMerchantData = "";				// Additional merchant data (Support for Petrol stations)
			m_sixTrxRefNum = "";				// SIX transaction reference number
			m_loyaltyCouponCount = 0;			// number of loyalty coupins 
			
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~Driver()
		{
		}

		/// <summary>
		/// Transaction
		/// </summary>
		/// <param name="function">Transaction function</param>
		/// <param name="amount">Transaction amount</param>
		/// <param name="options">Transaction options</param>
		/// <returns></returns>
		public int Transaction(string function, int amount, int options)
		{
			// Starts a transaction, or, when one is already running, sends transaction-start again
			// with updated data. The transaction-auth reply to transaction-start copies the result
			// into the fields and sets the status to ready, and a synchronous caller blocks until
			// then. It returns the SetupConnection or send error unchanged,
			// EFT_E_CLIENT_SESSION_BUSY for any status other than ready or running, and otherwise
			// EFT_OK or WaitComplete's result.
			const string methodName = "Transaction";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			// Save function parameters
			LogParameter("function", function);
			LogParameter("amount", amount);
			LogParameter("options", options);
			// The arguments are stored before the status switch, so a refused call still replaces
			// what Function, Amount and Options report.
			m_function = function;
			m_amount = amount;
			m_options = options;

			// If we are connected, send order message to EFT
			switch (m_status)
			{
				// Normal start: all session, card and mode attributes are sent.
				case c_statusReady:
				{
					// MatchOperation in ProcessIncomingMessage compares against this value to pair
					// the transaction-auth reply with the request. The running branch below leaves
					// it untouched.
					m_operation = "transaction-start";
					PrepareOutgoingMessage("transaction-start");
					SetMessageAttribute("id", m_id);
					AddExtraXml();
					// Transaction marks the operation pending at this point, whereas Open and
					// Close call SetOperationIdle.
					SetOperationPending();
					SetMessageAttribute("ecrid", m_ecrid);
					SetMessageAttribute("cashier", m_cashier);
					SetMessageAttribute("printer-width", m_printerWidth);
					SetMessageAttribute("amount", m_amount);
					SetMessageAttribute("amount-orig", m_amountOrig);
					SetMessageAttribute("amount-other", m_amountOther);
					SetMessageAttribute("function", m_function);
					SetMessageAttribute("options", m_options);
					SetMessageAttribute("language", m_language);
					SetMessageAttribute("currency", m_currency);
					SetMessageAttribute("ref-number", m_refNumber);
					SetMessageAttribute("trx-ref-num", m_trxRefNum);
					SetMessageAttribute("auth-code", m_authCode);
					SetMessageAttribute("entry-mode", m_entryMode);
					// Track 2 is the only card field sent through the encrypting variant; track3
					// and cvc go out as plain attributes.
					SetMessageAttributeEncrypt("track2", m_track2);
					SetMessageAttribute("track3", m_track3);
					// The CVC is sent only in this branch; a resend from the running state leaves
					// it out.
					SetMessageAttribute("cvc", m_cvc);
					SetMessageAttribute("device-id", m_deviceId);
					SetMessageAttribute("trx-timeout", m_trxTimeout);
					SetMessageAttribute("card-remove-indicator", m_cardRemoveIndicator);
					SetMessageAttribute("suppress-receipt-on-trm", m_suppressReceiptOnTrm);

					// DCC mode is optional: the attribute is present only when a mode other than
					// none is set.
					if (m_dccMode != (int)DccModes.DCC_MODE_NONE)
						SetMessageAttribute("dcc-mode", m_dccMode);

					SetMessageAttribute("dcc-original-date", m_dccOriginalDate);
					SetMessageAttribute("topup-issuer-name", m_topupIssuerName);
					SetMessageAttribute("display-text1", m_displayText1);
					SetMessageAttribute("display-text2", m_displayText2);
					SetMessageAttribute("trx-add-mode", m_trxAddMode);
					SetMessageAttribute("commit-required", m_commitRequired);
					SetMessageAttribute("nbr-instalments", m_nbrInstalments);
					SetMessageAttribute("account-index", m_accountIndex);
					SetMessageAttribute("ecr-seq-counter", m_ecrSeqCounter);

					// The attribute is omitted when the value is 0, so the terminal never receives
					// an explicit proceed-needed of 0.
					if (m_proceedNeeded != 0)
						SetMessageAttribute("proceed-needed", m_proceedNeeded);

					if (m_petrolMode != 0)
						SetMessageAttribute("petrol-mode", m_petrolMode);

					// loyalty-info is sent only together with a non-zero loyalty-mode. Set
					// LoyaltyMode as well as LoyaltyInfo, or the info is dropped.
					if (m_loyaltyMode != 0)
					{
						SetMessageAttribute("loyalty-mode", m_loyaltyMode);
						SetMessageAttribute("loyalty-info", m_loyaltyInfo);
					}

					// Additional merchant data is added only when the field is not the empty
					// string.
					if (m_addMerchantData != "")
						SetMessageAttribute("add-merchant-data", m_addMerchantData);

					// The status moves to running before the send, so a reply handled at any point
					// after the send already passes the running check. On a failed send the status
					// is put back to ready so the next command is not refused.
					SetState(c_statusRunning);

					if ((returnValue = SendOutgoingMessage()) != EFT_OK)
					{
						SetState(c_statusReady);
						return LogReturn(methodName, returnValue);
					}
					break;
				}

				// If a transaction has been started, update saved data before
				// sending order message to EFT
				case c_statusRunning:
				{
					// Resend path. It rebuilds transaction-start from the current fields but
					// leaves out ecrid, cashier, printer-width and cvc, and adds
					// coupon-reference-number, which the ready branch never sends. m_operation
					// keeps whatever operation was already pending, and the reply is matched
					// against that.
					PrepareOutgoingMessage("transaction-start");
					SetMessageAttribute("id", m_id);
					AddExtraXml();
					SetOperationPending();
					SetMessageAttribute("amount", m_amount);
					SetMessageAttribute("amount-orig", m_amountOrig);
					SetMessageAttribute("amount-other", m_amountOther);
					SetMessageAttribute("function", m_function);
					SetMessageAttribute("options", m_options);
					SetMessageAttribute("language", m_language);
					SetMessageAttribute("currency", m_currency);
					SetMessageAttribute("ref-number", m_refNumber);
					SetMessageAttribute("trx-ref-num", m_trxRefNum);
					SetMessageAttribute("auth-code", m_authCode);
					SetMessageAttribute("entry-mode", m_entryMode);
					SetMessageAttributeEncrypt("track2", m_track2);
					SetMessageAttribute("track3", m_track3);
					SetMessageAttribute("device-id", m_deviceId);
					SetMessageAttribute("trx-timeout", m_trxTimeout);
					SetMessageAttribute("card-remove-indicator", m_cardRemoveIndicator);
					SetMessageAttribute("suppress-receipt-on-trm", m_suppressReceiptOnTrm);

					if (m_dccMode != (int)DccModes.DCC_MODE_NONE)
						SetMessageAttribute("dcc-mode", m_dccMode);

					SetMessageAttribute("dcc-original-date", m_dccOriginalDate);
					SetMessageAttribute("topup-issuer-name", m_topupIssuerName);
					SetMessageAttribute("coupon-reference-number", m_couponReferenceNumber);
					SetMessageAttribute("display-text1", m_displayText1);
					SetMessageAttribute("display-text2", m_displayText2);
					SetMessageAttribute("trx-add-mode", m_trxAddMode);
					SetMessageAttribute("commit-required", m_commitRequired);
					SetMessageAttribute("nbr-instalments", m_nbrInstalments);
					SetMessageAttribute("account-index", m_accountIndex);
					SetMessageAttribute("ecr-seq-counter", m_ecrSeqCounter);

					if (m_proceedNeeded != 0)
						SetMessageAttribute("proceed-needed", m_proceedNeeded);

					if (m_petrolMode != 0)
						SetMessageAttribute("petrol-mode", m_petrolMode);

					if (m_loyaltyMode != 0)
					{
						SetMessageAttribute("loyalty-mode", m_loyaltyMode);
						SetMessageAttribute("loyalty-info", m_loyaltyInfo);
					}

					if (m_addMerchantData != "")
						SetMessageAttribute("add-merchant-data", m_addMerchantData);

					// The status is already running here, so this call leaves it as it was.
					SetState(c_statusRunning);

					if ((returnValue = SendOutgoingMessage()) != EFT_OK)
					{
						// A failed resend sets the status to ready, not back to the running state
						// it had before the call.
						SetState(c_statusReady);
						return LogReturn(methodName, returnValue);
					}
					break;
				}

				// Closed, failed or prepared: refused without sending anything.
				default:
					return LogReturn(methodName, SetException(EFT_E_CLIENT_SESSION_BUSY));
			}

			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName,WaitComplete(m_timeout));

			// Reached only in asynchronous mode. The reply is still handled by
			// ProcessIncomingMessage, and the caller uses Complete to wait for it.
			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Perform commit or rollback operation
		/// </summary>
		/// <param name="outcome">Commit or rollback</param>
		/// <returns></returns>
		public int Commit(bool outcome)
		{
			// Finishes a transaction by sending transaction-finish with the outcome. The status
			// must be ready, which after Transaction holds once the transaction-start reply has
			// been handled; the status test is the only gate, and no separate record of a started
			// transaction exists. The transaction-auth reply to transaction-finish stores receipt
			// data but keeps the status running. Only transaction-end sets it back to ready, so a
			// synchronous call returns after that second message.
			const string methodName = "Commit";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			LogParameter("outcome", outcome);
			// Stored before the status check, so even a refused Commit changes what Outcome
			// reports until a reply arrives.
			m_outcome = outcome;

			// We can only do a commit if a transaction has been started
			if (m_status == c_statusReady)
			{
				// Both the transaction-auth and transaction-end handlers key on this operation
				// name.
				m_operation = "transaction-finish";
				PrepareOutgoingMessage("transaction-finish");
				SetMessageAttribute("id", m_id);
				SetMessageAttribute("outcome", m_outcome);
				SetState(c_statusRunning);
				if ((returnValue = SendOutgoingMessage()) != EFT_OK)
				{
					SetState(c_statusReady);
					return LogReturn(methodName, returnValue);
				}
			}
			else
				return LogReturn(methodName, SetException(EFT_E_NOT_PREPARED));

			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName, WaitComplete(m_timeout));
			
			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Perform commit amount operation
		/// </summary>
		/// <param name="commitPartialAmount">Commit amount in minor currency unit</param>
		/// <returns></returns>
		public int CommitAmount(int commitPartialAmount)
		{
			// Same flow as Commit, but it sends commit-amount-request with the amount. Both
			// transaction-auth and transaction-end have a branch for this operation, and only the
			// transaction-end branch returns the status to ready. Unlike CommitPartial, it sends
			// no timeout.
			const string methodName = "CommitAmount";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			LogParameter("commitPartialAmount", commitPartialAmount);
			// Stored before the status check, so even a refused call replaces the amount that
			// CommitPartial would send next.
			m_commitPartialAmount  = commitPartialAmount; 

			// We can only do a commit amount if a transaction has been started
			if (m_status == c_statusReady)
			{
				m_operation = "commit-amount-request";
				PrepareOutgoingMessage("commit-amount-request");
				SetMessageAttribute("id", m_id);
				SetMessageAttribute("commit-partial-amount", m_commitPartialAmount);
				SetState(c_statusRunning);
				if ((returnValue = SendOutgoingMessage()) != EFT_OK)
				{
					SetState(c_statusReady);
					return LogReturn(methodName, returnValue);
				}
			}
			else
				return LogReturn(methodName, SetException(EFT_E_NOT_PREPARED));

			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName, WaitComplete(m_timeout));

			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Perform commit partial operation
		/// </summary>
		/// <param name="commitPartialAmount">Commit amount</param>
		/// <returns></returns>
		public int CommitPartial(int commitPartialAmount)
		{
			// Sends transaction-pcommit-request with the amount and m_commitPartialTimeout (60
			// unless CommitPartialTimeout changed it). The reply is transaction-pcommit-response,
			// whose handler refreshes only Amount before setting the status to ready; no receipt
			// is saved.
			const string methodName = "CommitPartial";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			LogParameter("commitPartialAmount", commitPartialAmount);
			m_commitPartialAmount = commitPartialAmount;

			// We can only do a commit amount if a transaction has been started
			if (m_status == c_statusReady)
			{
				m_operation = "transaction-pcommit-request";
				PrepareOutgoingMessage("transaction-pcommit-request");
				SetMessageAttribute("id", m_id);
				SetMessageAttribute("commit-partial-amount", m_commitPartialAmount);
				// The partial-commit timeout is sent only by this request.
				SetMessageAttribute("commit-partial-timeout", m_commitPartialTimeout);
				SetState(c_statusRunning);
				if ((returnValue = SendOutgoingMessage()) != EFT_OK)
				{
					SetState(c_statusReady);
					return LogReturn(methodName, returnValue);
				}
			}
			else
				return LogReturn(methodName, SetException(EFT_E_NOT_PREPARED));

			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName, WaitComplete(m_timeout));
			
			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Perform open operation
		/// </summary>
		/// <returns></returns>
		public int Open()
		{
			// Sends open-request carrying the session settings, the ECR and EFT-module identity
			// strings set through the write-only properties, and the fixed client version. The
			// open-response handler saves the receipt, ECR sequence, terminal id, server version,
			// time, activation sequence and copy counts, then returns the status to ready.
			const string methodName = "Open";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			if (m_status == c_statusReady)
			{
				m_operation = "open-request";
				PrepareOutgoingMessage("open-request");
				SetMessageAttribute("id", m_id);
				AddExtraXml();
				// Open marks the operation idle where the transaction paths mark it pending.
				SetOperationIdle();
				SetMessageAttribute("operation-mode", m_operationMode);
				SetMessageAttribute("ecrid", m_ecrid);
				SetMessageAttribute("cashier", m_cashier);
				SetMessageAttribute("use-mode", m_useMode);
				SetMessageAttribute("printer-width", m_printerWidth);
				SetMessageAttribute("language", m_language);
				SetMessageAttribute("device-id", m_deviceId);
				SetMessageAttribute("receipt-options", m_receiptOptions);
				SetMessageAttribute("auto-mode", m_autoMode);
				SetMessageAttribute("mpd-client-version", m_mpdClientVersion);
				SetMessageAttribute("display-text1", m_displayText1);
				SetMessageAttribute("display-text2", m_displayText2);
				// The identity strings are empty unless the Ecr* and EftModule* properties were
				// set before Open.
				SetMessageAttribute("ecr-manufacturer", m_ecrManufacturer);
				SetMessageAttribute("ecr-name", m_ecrName);
				SetMessageAttribute("ecr-version", m_ecrVersion);
				SetMessageAttribute("eft-module-manufacturer", m_eftModuleManufacturer);
				SetMessageAttribute("eft-module-name", m_eftModuleName);
				SetMessageAttribute("eft-module-version", m_eftModuleVersion);
				SetState(c_statusRunning);
				if ((returnValue = SendOutgoingMessage()) != EFT_OK)
				{
					SetState(c_statusReady);
					return LogReturn(methodName, returnValue);
				}
			}
			else
				return LogReturn(methodName, SetException(EFT_E_CLIENT_SESSION_BUSY));

			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName, WaitComplete(m_timeout));
			
			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Perform close operation
		/// </summary>
		/// <returns></returns>
		public int Close()
		{
			// Sends close-request. The close-response handler saves the receipt, ECR sequence,
			// server version and copy counts before returning the status to ready.
			const string methodName = "Close";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			if (m_status == c_statusReady)
			{
				m_operation = "close-request";
				PrepareOutgoingMessage("close-request");
				SetMessageAttribute("id", m_id);
				AddExtraXml();
				SetOperationIdle();
				SetMessageAttribute("ecrid", m_ecrid);
				SetMessageAttribute("cashier", m_cashier);
				SetMessageAttribute("device-id", m_deviceId);
				SetMessageAttribute("auto-mode", m_autoMode);
				SetMessageAttribute("mpd-client-version", m_mpdClientVersion);
				SetState(c_statusRunning);
				if ((returnValue = SendOutgoingMessage()) != EFT_OK)
				{
					SetState(c_statusReady);
					return LogReturn(methodName, returnValue);
				}
			}
			else
				return LogReturn(methodName, SetException(EFT_E_CLIENT_SESSION_BUSY));

			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName, WaitComplete(m_timeout));
			
			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Perform balance operation
		/// </summary>
		/// <returns></returns>
		public int Balance()
		{
			// Sends balance-request while idle. The balance-response handler stores the receipt,
			// ECR sequence, copy counts and balance time, then sets the status to ready.
			const string methodName = "Balance";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			// Do not allow balance if a transaction is in progress
			if (m_status == c_statusReady)
			{
				m_operation = "balance-request";
				PrepareOutgoingMessage("balance-request");
				SetMessageAttribute("id", m_id);
				SetMessageAttribute("operation-mode", m_operationMode);
				SetMessageAttribute("ecrid", m_ecrid);
				SetMessageAttribute("device-id", m_deviceId);
				SetState(c_statusRunning);
				if ((returnValue = SendOutgoingMessage()) != EFT_OK)
				{
					SetState(c_statusReady);
					return LogReturn(methodName, returnValue);
				}
			}
			else
				return LogReturn(methodName, SetException(EFT_E_CLIENT_SESSION_BUSY));

			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName, WaitComplete(m_timeout));
			
			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Perform device control operation
		/// </summary>
		/// <param name="deviceControlClass">Device Control Class</param>
		/// <param name="deviceControlCommand">Device Control Command</param>
		/// <returns></returns>
		public int DeviceControl(int deviceControlClass, int deviceControlCommand)
		{
			// Sends a device control class and command. The reply's own class, command, result and
			// data overwrite the stored arguments, and SaveDeviceList runs before the status
			// returns to ready.
			const string methodName = "DeviceControl";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			LogParameter("deviceControlClass", deviceControlClass);
			LogParameter("deviceControlCommand", deviceControlCommand);
			// Stored before the status check, so a refused call still changes DeviceControlClass
			// and DeviceControlCommand until a reply replaces them.
			m_deviceControlClass = deviceControlClass;
			m_deviceControlCommand = deviceControlCommand;

			if (m_status == c_statusReady)
			{
				m_operation = "device-control-request";
				PrepareOutgoingMessage("device-control-request");
				SetMessageAttribute("id", m_id);
				AddExtraXml();
				SetMessageAttribute("device-id", m_deviceId);
				SetMessageAttribute("ecrid", m_ecrid);
				SetMessageAttribute("device-control-class", m_deviceControlClass);
				SetMessageAttribute("device-control-command", m_deviceControlCommand);
				SetMessageAttribute("language", m_language);
				SetState(c_statusRunning);
				if ((returnValue = SendOutgoingMessage()) != EFT_OK)
				{
					SetState(c_statusReady);
					return LogReturn(methodName, returnValue);
				}
			}
			else
				return LogReturn(methodName, SetException(EFT_E_CLIENT_SESSION_BUSY));

			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName, WaitComplete(m_timeout));
			
			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Perform ICC device control operation
		/// </summary>
		/// <param name="iccCommandCode">Device Control Class</param>
		public int IccControl(int iccCommandCode)
		{
			// Only the command code comes in as an argument. m_iccDeviceId and m_iccApduRequest
			// must already be set through IccDeviceId and IccApduRequest. The expected reply fills
			// IccCardAtr and IccApduResponse and overwrites IccApduRequest.
			const string methodName = "IccControl";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			LogParameter("iccCommandCode", iccCommandCode);
			m_iccCommandCode = iccCommandCode;

			if (m_status == c_statusReady)
			{
				m_operation = "icc-control-request";
				PrepareOutgoingMessage("icc-control-request");
				SetMessageAttribute("id", m_id);
				SetMessageAttribute("device-id", m_deviceId);
				SetMessageAttribute("icc-command-code", m_iccCommandCode);
				SetMessageAttribute("icc-device-id", m_iccDeviceId);
				SetMessageAttribute("icc-apdu-request", m_iccApduRequest);
				SetState(c_statusRunning);
				if ((returnValue = SendOutgoingMessage()) != EFT_OK)
				{
					SetState(c_statusReady);
					return LogReturn(methodName, returnValue);
				}
			}
			else
				return LogReturn(methodName, SetException(EFT_E_CLIENT_SESSION_BUSY));

			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName, WaitComplete(m_timeout));

			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Perform device access request operation
		/// </summary>
		/// <param name="deviceAccessId">Identifier for the supported device.</param>
		public int DeviceAccess(string deviceAccessId)
		{
			// DeviceAccessData must be set before the call when the request needs data; the
			// expected reply replaces it with the terminal's data and sets DeviceAccessResult.
			const string methodName = "DeviceAccess";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			LogParameter("deviceAccessId", deviceAccessId);
			m_deviceAccessId = deviceAccessId;

			if (m_status == c_statusReady)
			{
				m_operation = "device-access-request";
				PrepareOutgoingMessage("device-access-request");
				SetMessageAttribute("id", m_id);
				SetMessageAttribute("device-id", m_deviceId);
				SetMessageAttribute("device-access-id", m_deviceAccessId);
				SetMessageAttribute("device-access-data", m_deviceAccessData);
				SetState(c_statusRunning);
				if ((returnValue = SendOutgoingMessage()) != EFT_OK)
				{
					SetState(c_statusReady);
					return LogReturn(methodName, returnValue);
				}
			}
			else
				return LogReturn(methodName, SetException(EFT_E_CLIENT_SESSION_BUSY));

			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName, WaitComplete(m_timeout));
			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Perform query status operation
		/// </summary>
		/// <returns></returns>
		public int QueryStatus()
		{
			// The reply is a status message, not a dedicated response. The status handler always
			// updates the device fields and raises OnDeviceEvent, and it sets the status to ready
			// only when query-status is the pending operation and the status is running. A status
			// message arriving during another operation therefore does not end that operation.
			const string methodName = "QueryStatus";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			if (m_status == c_statusReady)
			{
				m_operation = "query-status";
				PrepareOutgoingMessage("query-status");
				SetMessageAttribute("id", m_id);
				SetMessageAttribute("ecrid", m_ecrid);
				SetMessageAttribute("device-id", m_deviceId);
				SetMessageAttribute("auto-mode", m_autoMode);
				SetMessageAttribute("mpd-client-version", m_mpdClientVersion);
				SetState(c_statusRunning);
				if ((returnValue = SendOutgoingMessage()) != EFT_OK)
				{
					SetState(c_statusReady);
					return LogReturn(methodName, returnValue);
				}
			}
			else
				return LogReturn(methodName, SetException(EFT_E_CLIENT_SESSION_BUSY));

			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName, WaitComplete(m_timeout));
			
			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Perform validation operation
		/// </summary>
		/// <param name="function">Transaction function</param>
		/// <param name="amount">Transaction amount</param>
		/// <param name="options">Transaction options</param>
		/// <returns></returns>
		public int Validation(string function, int amount, int options)
		{
			// Sends the same amount and card fields as transaction-start but none of the session
			// or mode attributes. validation-response only saves the receipt and returns the
			// status to ready; no other field is refreshed.
			const string methodName = "Validation";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			// Save function parameters
			LogParameter("function", function);
			LogParameter("amount", amount);
			LogParameter("options", options);
			// Stored before the status check, as in Transaction.
			m_function = function;
			m_amount = amount;
			m_options = options;

			// Do not allow validation if a transaction is in progress
			if (m_status == c_statusReady)
			{
				m_operation = "validation-request";
				PrepareOutgoingMessage("validation-request");
				SetMessageAttribute("id", m_id);
				SetMessageAttribute("amount", m_amount);
				SetMessageAttribute("amount-orig", m_amountOrig);
				SetMessageAttribute("amount-other", m_amountOther);
				SetMessageAttribute("function", m_function);
				SetMessageAttribute("options", m_options);
				SetMessageAttribute("language", m_language);
				SetMessageAttribute("currency", m_currency);
				SetMessageAttribute("ref-number", m_refNumber);
				SetMessageAttribute("trx-ref-num", m_trxRefNum);
				SetMessageAttribute("auth-code", m_authCode);
				SetMessageAttribute("entry-mode", m_entryMode);
				SetMessageAttributeEncrypt("track2", m_track2);
				SetMessageAttribute("track3", m_track3);
				SetMessageAttribute("device-id", m_deviceId);
				SetState(c_statusRunning);
				if ((returnValue = SendOutgoingMessage()) != EFT_OK)
				{
					SetState(c_statusReady);
					return LogReturn(methodName, returnValue);
				}
			}
			else
				return LogReturn(methodName, SetException(EFT_E_CLIENT_SESSION_BUSY));

			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName,WaitComplete(m_timeout));
			
			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Perform print request
		/// </summary>
		/// <param name="printText">Text to print</param>
		/// <param name="printOptions">Print options</param>
		/// <returns></returns>
		public int PrintOnEFT(string printText, int printOptions)
		{
			// Sends text to the terminal's printer with the options and character set.
			// print-response stores the printer state and ends the wait.
			const string methodName = "PrintOnEFT";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			// Save function parameters
			LogParameter("printText", printText);
			LogParameter("printOptions", printOptions);
			// Stored before the status check, so even a refused call replaces the pending print
			// text.
			m_printText = printText;
			m_printOptions = printOptions;

			// Do not allow print request if a transaction is in progress
			if (m_status == c_statusReady)
			{
				m_operation = "print-request";
				PrepareOutgoingMessage("print-request");
				SetMessageAttribute("id", m_id);
				SetMessageAttribute("print-text", m_printText);
				SetMessageAttribute("print-options", m_printOptions);
				// The character set defaults to 1 and can be changed through PrintCharSet.
				SetMessageAttribute("print-char-set", m_printCharSet);
				SetState(c_statusRunning);
				if ((returnValue = SendOutgoingMessage()) != EFT_OK)
				{
					SetState(c_statusReady);
					return LogReturn(methodName, returnValue);
				}
			}
			else
				return LogReturn(methodName, SetException(EFT_E_CLIENT_SESSION_BUSY));

			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName,WaitComplete(m_timeout));
			
			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Wait for completion of operation
		/// </summary>
		/// <param name="timeout">Timeout (in miliseconds)</param>
		/// <returns></returns>
		public int Complete(int timeout)
		{
			// Waits with the caller's timeout instead of m_timeout. It is meant for asynchronous
			// mode, where the command methods return right after sending. It makes no connection
			// or status check of its own.
			const string methodName = "Complete";
			LogMethodEntry(methodName);
			LogParameter("timeout", timeout);
			return LogReturn(methodName, WaitComplete(timeout));
		}

		/// <summary>
		/// Abort operation by sending "abort" to EFT
		/// </summary>
		/// <returns></returns>
		public int Abort()
		{
			// Sends abort whatever the status, without recording an operation and without moving
			// the status to running, so the pending operation stays as it was. It never waits,
			// even in synchronous mode. Only a failed send changes the status, forcing it to
			// ready.
			const string methodName = "Abort";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			PrepareOutgoingMessage("abort");
			SetMessageAttribute("id", m_id);
			SetMessageAttribute("ecrid", m_ecrid);
			SetMessageAttribute("use-mode", m_useMode);
			if ((returnValue = SendOutgoingMessage()) != EFT_OK)
			{
				SetState(c_statusReady);
				return LogReturn(methodName, returnValue);
			}

			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Connect to driver
		/// </summary>
		/// <returns></returns>
		public int Connect()
		{
			// Sends connectproperties-request with the session settings. It neither records an
			// operation nor sets running, and no handler in ProcessIncomingMessage matches a reply
			// to it by operation. If the status is not ready the send is skipped without an error,
			// yet a synchronous caller still enters WaitComplete.
			const string methodName = "Connect";
			int returnValue;
			LogMethodEntry(methodName);

			// Connect if necessary
			if ((returnValue = SetupConnection()) != EFT_OK)
				return LogReturn(methodName, returnValue);

			if (m_status == c_statusReady)
			{
				PrepareOutgoingMessage("connectproperties-request");
				SetMessageAttribute("id", m_id);
				SetMessageAttribute("operation-mode", m_operationMode);
				SetMessageAttribute("ecrid", m_ecrid);
				SetMessageAttribute("cashier", m_cashier);
				SetMessageAttribute("use-mode", m_useMode);
				SetMessageAttribute("printer-width", m_printerWidth);
				SetMessageAttribute("language", m_language);
				SetMessageAttribute("device-id", m_deviceId);
				SetMessageAttribute("receipt-options", m_receiptOptions);
				SetMessageAttribute("auto-mode", m_autoMode);
				SetMessageAttribute("ref-number", m_refNumber);
				SetMessageAttribute("display-text1", m_displayText1);
				SetMessageAttribute("display-text2", m_displayText2);
				// Connect sends commit-required and ref-number along with the open-style settings,
				// but not the identity strings or the client version.
				SetMessageAttribute("commit-required", m_commitRequired);
				if ((returnValue = SendOutgoingMessage()) != EFT_OK)
				{
					// On a failed send the status is set to ready, the same state it had to be in
					// to reach this branch.
					SetState(c_statusReady);
					return LogReturn(methodName, returnValue);
				}
			}
			
			// Wait for completion if not asynchronous operation
			if (m_async == 0)
				return LogReturn(methodName,WaitComplete(m_timeout));
			
			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Disconnect from driver
		/// </summary>
		/// <returns></returns>
		public int Disconnect()
		{
			// Always reports EFT_OK, whatever CloseConnection does. No message is sent to the
			// terminal.
			const string methodName = "Disconnect";
			LogMethodEntry(methodName);
			CloseConnection();
			return LogReturn(methodName, EFT_OK);
		}

		/// <summary>
		/// Perform connectproperties-request operation
		/// </summary>
		protected override void DoConnect()
		{
			// Override of the DriverBase hook; it runs the public Connect with the same waiting
			// rules, so in synchronous mode this call can block in WaitComplete.
			Connect();
		}

		/// <summary>
		/// Process incoming messages
		/// </summary>
		public override void ProcessIncomingMessage()
		{
			// Dispatches on the incoming message name. Reply handlers first drop the message
			// unless the status is running, then require the pending operation to match before
			// copying attributes; a reply whose operation does not match is dropped without
			// changing the status. The notification messages (status, device-msg,
			// application-info, exception) are handled in any status. Wherever the status returns
			// to ready, it does so after the reply's fields are copied.
			if (MatchMessage("transaction-auth"))
			{
				// Ignore if not expected
				if (m_status != c_statusRunning)
					return;

				// Check which auth transaction response we have to handle
				if (MatchOperation("transaction-start"))
				{
					// Save data to class members
					SaveReceipt();
					// Reply values overwrite the request inputs: amount, DCC mode, petrol and
					// loyalty mode and the references all carry into the next Transaction.
					m_amount = GetMessageAttributeInteger("amount");
					m_amountOther = GetMessageAttributeInteger("amount-other");
					m_feeAmount = GetMessageAttributeInteger("fee-amount");
					m_refNumber = GetMessageAttributeString("ref-number");
					m_trxSeqNum = GetMessageAttributeString("trx-seq-num");
					m_trxRefNum = GetMessageAttributeString("trx-ref-num");
					m_sixTrxRefNum = GetMessageAttributeString("six-trx-ref-num");
					m_authCode = GetMessageAttributeString("auth-code");
					m_ecrseq = GetMessageAttributeInteger("ecrseq");
					m_time = GetMessageAttributeString("time");
					// The card number goes through the decrypting reader; the other card fields
					// are read as plain strings.
					m_cardNumber = GetMessageAttributeEncrypt("card-number");
					m_cardExpiration = GetMessageAttributeString("card-expiration");
					m_printableCardNumber = GetMessageAttributeString("printable-card-number");
					m_posEntryMode = GetMessageAttributeString("pos-entry-mode");
					m_contractNumber = GetMessageAttributeString("contract-number");
					m_terminalId = GetMessageAttributeString("terminal-id");
					m_applicationName = GetMessageAttributeString("application-name");
					m_applicationLabel = GetMessageAttributeString("application-label");
					m_applicationKey = GetMessageAttributeString("application-key");
					m_customerLanguage = GetMessageAttributeString("customer-language");
					m_tipAmount = GetMessageAttributeInteger("tip-amount");
					m_brandId = GetMessageAttributeInteger("brand-id");
					m_authText = GetMessageAttributeString("auth-text");
					m_bookingPeriod = GetMessageAttributeString("booking-period");
					m_encryptedPan = GetMessageAttributeString("encrypted-pan");
					m_staticKeyPanIndex = GetMessageAttributeInteger("static-key-pan-index");
					m_acqId = GetMessageAttributeString("acq-id");
					m_subBrand = GetMessageAttributeString("sub-brand");
					m_commitTimeout = GetMessageAttributeInteger("commit-timeout");
					m_referralPhoneNumber = GetMessageAttributeString("referral-phone-number");
					m_aid = GetMessageAttributeString("aid");
					m_actseq = GetMessageAttributeString("actseq");
					m_receiptCopyCount = GetMessageAttributeInteger("receipt-copy-count");
					m_receiptMerchantCount = GetMessageAttributeInteger("receipt-merchant-count");
					m_receiptSignatureFlag = GetMessageAttributeInteger("receipt-signature-flag");
					// The terminal reports the phase reached, which the caller reads through
					// OperationPhase.
					m_operationPhase = GetMessageAttributeInteger("operation-phase");
					m_processingTarget = GetMessageAttributeInteger("processing-target");
					m_dccMode = GetMessageAttributeInteger("dcc-mode");
					m_dccCurrency = GetMessageAttributeString("dcc-currency");
					m_dccAmount = GetMessageAttributeInteger("dcc-amount");
					m_dccAmountExp = GetMessageAttributeInteger("dcc-amount-exp");
					m_dccExrate = GetMessageAttributeString("dcc-exrate");
					m_dccExrateExp = GetMessageAttributeInteger("dcc-exrate-exp");
					m_topupRefillCode = GetMessageAttributeString("topup-refill-code");
					m_topupSerialNumber = GetMessageAttributeString("topup-serial-number");
					m_saldoFlag = GetMessageAttributeBoolean("saldo-flag");
					m_saldo = GetMessageAttributeInteger("saldo");
					m_couponValueUnit = GetMessageAttributeString("coupon-value-unit");
					m_couponValue = GetMessageAttributeInteger("coupon-value");
					m_couponType = GetMessageAttributeInteger("coupon-type");
					m_couponPromNumber = GetMessageAttributeInteger("coupon-prom-number");
					m_couponReferenceNumber = GetMessageAttributeString("coupon-reference-number");
					m_trxAddReply = GetMessageAttributeInteger("trx-add-reply");
					m_nbrInstalments = GetMessageAttributeInteger("nbr-instalments");
					m_dccDisclaimerText = GetMessageAttributeString("dcc-disclaimer-text");
					m_feeDisclaimerText = GetMessageAttributeString("fee-disclaimer-text");
					m_petrolMode = GetMessageAttributeInteger("petrol-mode");
					m_loyaltyMode = GetMessageAttributeInteger("loyalty-mode");
					m_loyaltyData = GetMessageAttributeString("loyalty-data");
					m_loyaltyCouponCount = GetMessageAttributeInteger("loyalty-coupon-count");

					// Only the transaction-start variant of transaction-auth ends the wait. The
					// transaction-finish and commit-amount-request variants below store their data
					// but leave the status running until transaction-end arrives.
					SetState(c_statusReady);
				}
				else if (MatchOperation("transaction-finish"))
				{
					// Save data to class members
					SaveReceipt();
					// Refreshes the identifiers, receipt counts and DCC figures, but not the fee,
					// tip, coupon, loyalty or topup fields, which keep their transaction-start
					// values.
					m_amount = GetMessageAttributeInteger("amount");
					m_refNumber = GetMessageAttributeString("ref-number");				// Reference number
					m_trxSeqNum = GetMessageAttributeString("trx-seq-num");				// Transaction Sequence Number
					m_trxRefNum = GetMessageAttributeString("trx-ref-num");				// Transaction Reference Number
					m_sixTrxRefNum = GetMessageAttributeString("six-trx-ref-num");		// Six Transaction Reference Number
					m_authCode = GetMessageAttributeString("auth-code");				// Authorization code
					m_ecrseq = GetMessageAttributeInteger("ecrseq");					// ECR Sequence number
					m_time = GetMessageAttributeString("time");							// Time
					m_cardNumber = GetMessageAttributeEncrypt("card-number");			// Card / Account number
					m_cardExpiration = GetMessageAttributeString("card-expiration");	// Card Expiration Date
					m_printableCardNumber = GetMessageAttributeString("printable-card-number"); // Printable Card / Account number
					m_posEntryMode = GetMessageAttributeString("pos-entry-mode");		// POS Entry Mode
					m_contractNumber = GetMessageAttributeString("contract-number");	// Contract number (Loyalty Card)
					m_terminalId = GetMessageAttributeString("terminal-id");			// Terminal Id
					m_applicationName = GetMessageAttributeString("application-name");  // Name of the application used to perform this transaction
					m_applicationLabel = GetMessageAttributeString("application-label");// Label of the application used to perform this transaction
					m_applicationKey = GetMessageAttributeString("application-key");	// Application Key
					m_authText = GetMessageAttributeString("auth-text");				// Authorization Text
					m_bookingPeriod = GetMessageAttributeString("booking-period");		// bookingPeriod
					m_encryptedPan = GetMessageAttributeString("encrypted-pan");		// encryptedPan
					m_staticKeyPanIndex = GetMessageAttributeInteger("static-key-pan-index");		// static key pan index
					m_acqId = GetMessageAttributeString("acq-id");		// acq id
					m_subBrand = GetMessageAttributeString("sub-brand");		// sub brand
					m_referralPhoneNumber = GetMessageAttributeString("referral-phone-number");
					m_aid = GetMessageAttributeString("aid");							// Application ID
					m_actseq = GetMessageAttributeString("actseq");						// Activation Sequence
					m_receiptCopyCount = GetMessageAttributeInteger("receipt-copy-count");					// Number of receipt copies
					m_receiptMerchantCount = GetMessageAttributeInteger("receipt-merchant-count");			// Number of merchant receipt copies
					m_receiptSignatureFlag = GetMessageAttributeInteger("receipt-signature-flag");			// Flag to request signature on merchant copy
					m_operationPhase = GetMessageAttributeInteger("operation-phase");		// Operation Phase
					m_dccMode = GetMessageAttributeInteger("dcc-mode");		// Dynamic Currency Conversion Mode
					m_dccCurrency = GetMessageAttributeString("dcc-currency");		// Dynamic Currency Conversion Currency
					m_dccAmount = GetMessageAttributeInteger("dcc-amount");		// Dynamic Currency Conversion Amount
					m_dccAmountExp = GetMessageAttributeInteger("dcc-amount-exp");		// Dynamic Currency Conversion Amount Exponent
					m_dccExrate = GetMessageAttributeString("dcc-exrate");		// Dynamic Currency Conversion Exchange Rate
					m_dccExrateExp = GetMessageAttributeInteger("dcc-exrate-exp");		// Dynamic Currency Conversion Exchange Rate Exponent
				}
				else if (MatchOperation("commit-amount-request"))
				{
					// Save data to class members
					SaveReceipt();
					// Copies the same set of fields as the transaction-finish branch above.
					m_amount = GetMessageAttributeInteger("amount");
					m_refNumber = GetMessageAttributeString("ref-number");				// Reference number
					m_trxSeqNum = GetMessageAttributeString("trx-seq-num");				// Transaction Sequence Number
					m_trxRefNum = GetMessageAttributeString("trx-ref-num");				// Transaction Reference Number
					m_sixTrxRefNum = GetMessageAttributeString("six-trx-ref-num");		// Six Transaction Reference Number
					m_authCode = GetMessageAttributeString("auth-code");				// Authorization code
					m_ecrseq = GetMessageAttributeInteger("ecrseq");					// ECR Sequence number
					m_time = GetMessageAttributeString("time");							// Time
					m_cardNumber = GetMessageAttributeEncrypt("card-number");			// Card / Account number
					m_cardExpiration = GetMessageAttributeString("card-expiration");	// Card Expiration Date
					m_printableCardNumber = GetMessageAttributeString("printable-card-number"); // Printable Card / Account number
					m_posEntryMode = GetMessageAttributeString("pos-entry-mode");		// POS Entry Mode
					m_contractNumber = GetMessageAttributeString("contract-number");	// Contract number (Loyalty Card)
					m_terminalId = GetMessageAttributeString("terminal-id");			// Terminal Id
					m_applicationName = GetMessageAttributeString("application-name");  // Name of the application used to perform this transaction
					m_applicationLabel = GetMessageAttributeString("application-label");// Label of the application used to perform this transaction
					m_applicationKey = GetMessageAttributeString("application-key");	// Application Key
					m_authText = GetMessageAttributeString("auth-text");				// Authorization Text
					m_bookingPeriod = GetMessageAttributeString("booking-period");		// bookingPeriod
					m_encryptedPan = GetMessageAttributeString("encrypted-pan");		// encryptedPan
					m_staticKeyPanIndex = GetMessageAttributeInteger("static-key-pan-index");		// static key pan index
					m_acqId = GetMessageAttributeString("acq-id");		// acq id
					m_subBrand = GetMessageAttributeString("sub-brand");		// sub brand
					m_referralPhoneNumber = GetMessageAttributeString("referral-phone-number");
					m_aid = GetMessageAttributeString("aid");							// Application ID
					m_actseq = GetMessageAttributeString("actseq");						// Activation Sequence
					m_receiptCopyCount = GetMessageAttributeInteger("receipt-copy-count");					// Number of receipt copies
					m_receiptMerchantCount = GetMessageAttributeInteger("receipt-merchant-count");			// Number of merchant receipt copies
					m_receiptSignatureFlag = GetMessageAttributeInteger("receipt-signature-flag");			// Flag to request signature on merchant copy
					m_operationPhase = GetMessageAttributeInteger("operation-phase");		// Operation Phase
					m_dccMode = GetMessageAttributeInteger("dcc-mode");		// Dynamic Currency Conversion Mode
					m_dccCurrency = GetMessageAttributeString("dcc-currency");		// Dynamic Currency Conversion Currency
					m_dccAmount = GetMessageAttributeInteger("dcc-amount");		// Dynamic Currency Conversion Amount
					m_dccAmountExp = GetMessageAttributeInteger("dcc-amount-exp");		// Dynamic Currency Conversion Amount Exponent
					m_dccExrate = GetMessageAttributeString("dcc-exrate");		// Dynamic Currency Conversion Exchange Rate
					m_dccExrateExp = GetMessageAttributeInteger("dcc-exrate-exp");		// Dynamic Currency Conversion Exchange Rate Exponent
				}
			}
			else
			{
				// Final message of a commit or commit-amount exchange; it carries the outcome and
				// committed amount and releases the synchronous wait.
				if (MatchMessage("transaction-end"))
				{
					// Ignore if not expected
					if (m_status != c_statusRunning)
						return;

					// Check which transaction response we have to handle
					if (MatchOperation("transaction-finish"))
					{
						// Save data to class members
						m_outcome = GetMessageAttributeBoolean("outcome");
						m_amount = GetMessageAttributeInteger("amount");
						// Filled only here, for both operations this handler accepts.
						m_commitedAmount = GetMessageAttributeInteger("commited-amount");
						m_operationPhase = GetMessageAttributeInteger("operation-phase");
						SetState(c_statusReady);
					}
					else if (MatchOperation("commit-amount-request"))
					{
						// Save data to class members
						m_outcome = GetMessageAttributeBoolean("outcome");
						m_amount = GetMessageAttributeInteger("amount");
						m_commitedAmount = GetMessageAttributeInteger("commited-amount");
						m_operationPhase = GetMessageAttributeInteger("operation-phase");
						SetState(c_statusReady);
					}
				}
				else if (MatchMessage("transaction-pcommit-response"))
				{
					// Ignore if not expected
					if (m_status != c_statusRunning)
						return;

					// Check which transaction response we have to handle
					if (MatchOperation("transaction-pcommit-request"))
					{
						// Save data to class members
						m_amount = GetMessageAttributeInteger("amount");
						SetState(c_statusReady);
					}
				}
				else if (MatchMessage("open-response"))
				{
					// Ignore if not expected
					if (m_status != c_statusRunning)
						return;

					// Check which transaction response we have to handle
					if (MatchOperation("open-request"))
					{
						// Save data to class members
						SaveReceipt();
						// The terminal id and activation sequence from the open reply overwrite
						// any value set through TerminalId or ActivationSequence.
						m_ecrseq = GetMessageAttributeInteger("ecrseq");					// ECR Sequence number
						m_terminalId = GetMessageAttributeString("terminal-id");			// Terminal Id
						m_mpdServerVersion = GetMessageAttributeString("mpd-server-version"); // MPD Version of MPD Server
						m_time = GetMessageAttributeString("time");							// Time
						m_actseq = GetMessageAttributeString("actseq");						// Activation Sequence
						m_receiptCopyCount = GetMessageAttributeInteger("receipt-copy-count");					// Number of receipt copies
						m_receiptMerchantCount = GetMessageAttributeInteger("receipt-merchant-count");			// Number of merchant receipt copies
						SetState(c_statusReady);
					}
				}
				else if (MatchMessage("close-response"))
				{
					// Ignore if not expected
					if (m_status != c_statusRunning)
						return;

					// Check which transaction response we have to handle
					if (MatchOperation("close-request"))
					{
						// Save data to class members
						SaveReceipt();
						// Close refreshes a narrower set than open: no terminal id, time or
						// activation sequence.
						m_ecrseq = GetMessageAttributeInteger("ecrseq");					// ECR Sequence number
						m_mpdServerVersion = GetMessageAttributeString("mpd-server-version"); // MPD Version of MPD Server
						m_receiptCopyCount = GetMessageAttributeInteger("receipt-copy-count");					// Number of receipt copies
						m_receiptMerchantCount = GetMessageAttributeInteger("receipt-merchant-count");			// Number of merchant receipt copies
						SetState(c_statusReady);
					}
				}
				else if (MatchMessage("balance-response"))
				{
					// Ignore if not expected
					if (m_status != c_statusRunning)
						return;

					// Check which transaction response we have to handle
					if (MatchOperation("balance-request"))
					{
						// Save data to class members
						SaveReceipt();
						// The balance time also comes from application-info messages, so either
						// source can be the last to set it.
						m_ecrseq = GetMessageAttributeInteger("ecrseq");					// ECR Sequence number
						m_receiptCopyCount = GetMessageAttributeInteger("receipt-copy-count");					// Number of receipt copies
						m_receiptMerchantCount = GetMessageAttributeInteger("receipt-merchant-count");			// Number of merchant receipt copies
						m_balanceTime = GetMessageAttributeString("balance-time");
						SetState(c_statusReady);
					}
				}
				else if (MatchMessage("device-control-response"))
				{
					// Copied before the status check, so even a late or unsolicited
					// device-control-response updates these four properties. The expected case
					// below copies them again along with the receipt, use-mode reply and copy
					// counts.
					m_deviceControlClass = GetMessageAttributeInteger("device-control-class");
					m_deviceControlCommand = GetMessageAttributeInteger("device-control-command");
					m_deviceControlResult = GetMessageAttributeInteger("device-control-result");
					m_deviceControlData = GetMessageAttributeString("device-control-data");

					// Ignore if not expected
					if (m_status != c_statusRunning)
						return;

					// Check which transaction response we have to handle
					if (MatchOperation("device-control-request"))
					{
						// Save data to class members
						SaveReceipt();
						m_deviceControlClass = GetMessageAttributeInteger("device-control-class");
						m_deviceControlCommand = GetMessageAttributeInteger("device-control-command");
						m_deviceControlResult = GetMessageAttributeInteger("device-control-result");
						m_deviceControlData = GetMessageAttributeString("device-control-data");
						m_useModeReply = GetMessageAttributeInteger("use-mode-reply");
						m_receiptCopyCount = GetMessageAttributeInteger("receipt-copy-count");					// Number of receipt copies
						m_receiptMerchantCount = GetMessageAttributeInteger("receipt-merchant-count");			// Number of merchant receipt copies
						// Runs before SetState, so the device list is stored by the time the
						// status reads ready.
						SaveDeviceList();
						SetState(c_statusReady);
					}
				}
				else if (MatchMessage("icc-control-response"))
				{
					// Ignore if not expected
					if (m_status != c_statusRunning)
						return;

					// Check which transaction response we have to handle
					if (MatchOperation("icc-control-request"))
					{
						// Save data to class members
						m_iccCardAtr = GetMessageAttributeString("icc-card-atr");
						// The response overwrites the request APDU too, so IccApduRequest reports
						// the reply's value afterwards.
						m_iccApduResponse = GetMessageAttributeString("icc-apdu-response");
						m_iccApduRequest = GetMessageAttributeString("icc-apdu-request");
						SetState(c_statusReady);
					}
				}
				else if (MatchMessage("device-access-response"))
				{
					// Ignore if not expected
					if (m_status != c_statusRunning)
						return;

					// Check which transaction response we have to handle
					if (MatchOperation("device-access-request"))
					{
						// Save data to class members
						m_deviceAccessResult = GetMessageAttributeInteger("device-access-result");
						// The terminal's data replaces what DeviceAccess sent.
						m_deviceAccessData = GetMessageAttributeString("device-access-data");
						SetState(c_statusReady);
					}
				}
				else if (MatchMessage("status"))
				{
					// Status messages are processed in any status: device, reader, activation and
					// connection state are always refreshed, and the exception message is
					// overwritten too.
					m_deviceEventCode = GetMessageAttributeInteger("device-event-code");
					m_deviceApplicationKey = GetMessageAttributeString("device-application-key");
					m_deviceStatusCode = GetMessageAttributeInteger("device-status-code");
					m_deviceAid = GetMessageAttributeString("device-aid");
					m_activationState = GetMessageAttributeInteger("activation-state");
					m_connectionState = GetMessageAttributeInteger("connection-state");
					m_readerStatusCode = GetMessageAttributeInteger("reader-status-code");
					m_cardProcessingInfo = GetMessageAttributeInteger("card-processing-info");
					m_exceptionMessage = GetMessageAttributeString("exception-message");
					m_hasCardInfos = GetMessageAttributeInteger("has-card-infos");
					m_processingTarget = GetMessageAttributeInteger("processing-target");
					m_contextId = GetMessageAttributeInteger("context-id");
					// Card fields are replaced only when has-card-infos is positive; otherwise
					// they keep the values from an earlier status message or transaction reply.
					if (m_hasCardInfos > 0)
					{
						m_applicationName = GetMessageAttributeString("application-name");
						m_applicationLabel = GetMessageAttributeString("application-label");
						m_cardNumber = GetMessageAttributeEncrypt("card-number");
						m_cardAppExpDate = GetMessageAttributeString("card-app-exp-date");
						m_cardTrack1 = GetMessageAttributeEncrypt("card-track1");
						m_cardTrack2 = GetMessageAttributeEncrypt("card-track2");
						m_cardTrack3 = GetMessageAttributeString("card-track3");
						m_cardIcc = GetMessageAttributeString("card-icc");
						m_cardPanHash = GetMessageAttributeString("card-pan-hash");
						m_chipPanHash = GetMessageAttributeString("chip-pan-hash");
						m_cardLanguage = GetMessageAttributeString("card-language");
					}
					// The event flag is set before OnDeviceEvent runs, and both happen before any
					// status change, so the callback sees the driver still in its pre-reply state.
					SetDeviceEventFlag();
					OnDeviceEvent(m_deviceEventCode, m_deviceApplicationKey); // Evaluate received information

					// Ignore further processing if not expected
					if (m_status != c_statusRunning)
						return;

					// A status message ends only a pending query-status; for any other operation
					// the status stays running.
					if (MatchOperation("query-status"))
						SetState(c_statusReady);
				}
				else if (MatchMessage("device-msg"))
				{
					// Device messages are handled in any status and never change it; they may
					// still carry receipt text for SaveReceipt.
					SaveReceipt();
					m_deviceMsgCode = GetMessageAttributeInteger("device-msg-code");
					m_deviceMsg = GetMessageAttributeString("device-msg");
					SetDeviceMsgFlag();
					OnDeviceMsg(m_deviceMsgCode, m_deviceMsg); // Evaluate received information
				}
				else if (MatchMessage("validation-response"))
				{
					// Ignore if not expected
					if (m_status != c_statusRunning)
						return;

					// Check which validation response we have to handle
					if (MatchOperation("validation-request"))
					{
						// Nothing but the receipt is kept from a validation reply.
						SaveReceipt();
						SetState(c_statusReady);
					}
				}
				else if (MatchMessage("print-response"))
				{
					// Ignore if not expected
					if (m_status != c_statusRunning)
						return;

					// Check which print response we have to handle
					if (MatchOperation("print-request"))
					{
						// Only the printer state is stored from a print-response.
						m_printerState = GetMessageAttributeInteger("printer-state");
						SetState(c_statusReady);
					}
				}
				else if (MatchMessage("application-info"))
				{
					// Handled in any status. It stores the balance time and hands the message to
					// SaveApplication.
					m_balanceTime = GetMessageAttributeString("balance-time");
					SaveApplication();
				}
				else if (MatchMessage("exception"))
				{
					// Handled in any status and for any pending operation. The code, message,
					// native details, receipt, copy counts, referral number, card number,
					// application name and contract number are all overwritten from this message.
					m_exceptionCode = GetMessageAttributeInteger("exception-code");
					m_exceptionMessage = GetMessageAttributeString("exception-message");

					// Save data to class members
					m_nativeStatus = GetMessageAttributeString("native-status");
					m_nativeMessage = GetMessageAttributeString("native-message");
					SaveReceipt();
					m_receiptCopyCount = GetMessageAttributeInteger("receipt-copy-count");					// Number of receipt copies
					m_receiptMerchantCount = GetMessageAttributeInteger("receipt-merchant-count");			// Number of merchant receipt copies
					m_referralPhoneNumber = GetMessageAttributeString("referral-phone-number");
					m_cardNumber = GetMessageAttributeEncrypt("card-number");			// Card / Account number
					m_applicationName = GetMessageAttributeString("application-name");  // Name of the application used to perform this transaction
					m_contractNumber = GetMessageAttributeString("contract-number");	// Contract number (Loyalty Card)
				
					// The operation is set to idle before the status changes and before OnError
					// runs.
					SetOperationIdle();
				
					// Set state of driver to failed
					switch (m_status)
					{
						// Only running and prepared become failed. A ready or closed driver keeps
						// its status, so an exception outside a request does not block the next
						// command.
						case c_statusRunning:
							SetState(c_statusFailed);
						break;
				
						case c_statusPrepared:
							SetState(c_statusFailed);
						break;
					}
				
					// Evaluate received information
					OnError(m_exceptionCode, m_exceptionMessage);
				}
			}
		}

		/// <summary>
		/// Class properties
		/// </summary>
		public int Async
		{
			// Any non-zero value counts as asynchronous mode.
			get { return m_async; }
			set
			{
				m_async = value;
				// Each assignment also resets m_timeout: to 720,000 ms for 0, or to zero
				// otherwise. Assign Timeout after Async to keep a custom limit.
				if (m_async == 0)
				{
					m_timeout = c_defaultNonAsyncTimeout;
				} else
				{
					m_timeout = c_infinite;
				}
			}
		}

		/// <summary>
		/// The limit passed to WaitComplete by every synchronous command. Any later assignment to
		/// Async replaces it.
		/// </summary>
		public int Timeout
		{
			get { return m_timeout; }
			set { m_timeout = value; }
		}

		/// <summary>
		/// Read-only; the status is changed only by the command methods and the reply handlers.
		/// </summary>
		public int Status
		{
			get { return m_status; }
		}

		/// <summary>
		/// Write-only inputs like this one go straight into the next request and cannot be read
		/// back.
		/// </summary>
		public int AutoMode
		{
			set { m_autoMode = value; }
		}

		public int Cashier
		{
			get { return m_cashier; }
			set { m_cashier = value; }
		}

		public string ECRId
		{
			get { return m_ecrid; }
			set { m_ecrid = value; }
		}

		public int UseMode
		{
			set { m_useMode = value; }
		}

		/// <summary>
		/// Filled only by an expected device-control-response.
		/// </summary>
		public int UseModeReply
		{
			get { return m_useModeReply; }
		}

		/// <summary>
		/// The ECR sequence from the last transaction, open, close or balance reply.
		/// </summary>
		public int ECRSequence
		{
			get { return m_ecrseq; }
		}

		public string EntryMode
		{
			set { m_entryMode = value; }
		}

		public string Track2
		{
			set { m_track2 = value; }
		}

		public string Track3
		{
			set { m_track3 = value; }
		}

		/// <summary>
		/// After a synchronous call this holds the terminal's amount from the reply, not
		/// necessarily the value passed in.
		/// </summary>
		public int Amount
		{
			get { return m_amount; }
			set { m_amount = value; }
		}

		public int AmountOrig
		{
			get { return m_amountOrig; }
			set { m_amountOrig = value; }
		}

		public int AmountOther
		{
			get { return m_amountOther; }
			set { m_amountOther = value; }
		}

		/// <summary>
		/// Fee reported by the transaction-start reply; 0 until one arrives.
		/// </summary>
		public int FeeAmount
		{
			get { return m_feeAmount; }
		}

		public string Currency
		{
			get { return m_currency; }
			set { m_currency = value; }
		}

		public int PrinterWidth
		{
			set { m_printerWidth = value; }
		}

		public string OperationMode
		{
			get { return m_operationMode; }
			set { m_operationMode = value; }
		}

		public string Time
		{
			get { return m_time; }
		}

		public string AID
		{
			get { return m_aid; }
		}

		public int TrxTimeout
		{
			set { m_trxTimeout = value; }
		}

		public int CardRemoveIndicator
		{
			set { m_cardRemoveIndicator = value; }
		}

		public int SuppressReceiptOnTrm
		{
			set { m_suppressReceiptOnTrm = value; }
		}

		public int DisplayText1
		{
			set { m_displayText1 = value; }
		}

		public int DisplayText2
		{
			set { m_displayText2 = value; }
		}

		public int CommitRequired
		{
			set { m_commitRequired = value; }
		}

		/// <summary>
		/// The value read after a transaction is the reply's mode, and it is also what the next
		/// Transaction sends.
		/// </summary>
		public int DccMode
		{
			get { return m_dccMode; }
			set	{ m_dccMode = value; }
		}
		
		public string DccCurrency
		{
			get { return m_dccCurrency; }
		}
		
		public int DccAmount
		{
			get { return m_dccAmount; }
		}
		
		public int DccAmountExp
		{
			get { return m_dccAmountExp; }
		}
		
		public string DccExrate
		{
			get { return m_dccExrate; }
		}
		
		public int DccExrateExp
		{
			get { return m_dccExrateExp; }
		}
		
		public string DccOriginalDate
		{
			set { m_dccOriginalDate = value; }
		}

		public string TopupIssuerName
		{
			set { m_topupIssuerName = value; }
		}

		public string TopupRefillCode
		{
			get { return m_topupRefillCode; }
		}

		public string TopupSerialNumber
		{
			get { return m_topupSerialNumber; }
		}

		/// <summary>
		/// Exception messages and status messages both write this field, so it may describe a newer
		/// status message rather than the exception in ExceptionCode.
		/// </summary>
		public string ExceptionMessage
		{
			get { return m_exceptionMessage; }
		}

		/// <summary>
		/// Filled from exception messages; ProcessIncomingMessage sets no other value into it.
		/// </summary>
		public int ExceptionCode
		{
			get { return m_exceptionCode; }
		}

		public string NativeMessage
		{
			get { return m_nativeMessage; }
		}

		public string NativeStatus
		{
			get { return m_nativeStatus; }
		}

		/// <summary>
		/// Settable for the next request and overwritten by every transaction-auth reply.
		/// </summary>
		public string RefNumber
		{
			get { return m_refNumber; }
			set { m_refNumber = value; }
		}

		public string TrxSeqNum
		{
			get { return m_trxSeqNum; }
			set { m_trxSeqNum = value; }
		}

		public string TrxRefNum
		{
			get { return m_trxRefNum; }
			set { m_trxRefNum = value; }
		}

		public string AuthCode
		{
			get { return m_authCode; }
			set	{ m_authCode = value; }
		}

		/// <summary>
		/// Holds whatever SaveReceipt last stored, which may come from a transaction, open, close,
		/// balance, device-control, device-msg, validation or exception message.
		/// </summary>
		public string ReceiptText
		{
			get { return m_receiptText; }
		}

		public string ReceiptMerchantText
		{
			get { return m_receiptMerchantText; }
		}

		public string ContractNumber
		{
			get { return m_contractNumber; }
		}

		/// <summary>
		/// Written through the decrypting reader by transaction-auth, status (with card infos) and
		/// exception messages, so it shows the most recent of them.
		/// </summary>
		public string CardNumber
		{
			get { return m_cardNumber; }
		}

		public string CardExpiration
		{
			get { return m_cardExpiration; }
		}

		public string PrintableCardNumber
		{
			get { return m_printableCardNumber; }
		}

		public string PosEntryMode
		{
			get { return m_posEntryMode; }
		}

		public string AuthText
		{
			get { return m_authText; }
		}

		public string BookingPeriod
		{
			get { return m_bookingPeriod; }
		}

		/// <summary>
		/// Updated by transaction-auth and transaction-end replies only.
		/// </summary>
		public int OperationPhase
		{
			get { return m_operationPhase; }
		}

		public string ApplicationName
		{
			get { return m_applicationName; }
		}

		public string ApplicationLabel
		{
			get { return m_applicationLabel; }
		}

		public string ApplicationKey
		{
			get { return m_applicationKey; }
		}
		
		public string CustomerLanguage
		{
			get { return m_customerLanguage; }
		}
		
		public string CardLanguage
		{
			get { return m_cardLanguage; }
		}
		
		public int BrandId
		{
			get { return m_brandId; }
		}
		
		public int TipAmount
		{
			get { return m_tipAmount; }
		}

		public string EncryptedPan
		{
			get { return m_encryptedPan; }
		}

		public int StaticKeyPanIndex
		{
			get { return m_staticKeyPanIndex; }
		}

		public string AcqId
		{
			get { return m_acqId; }
		}

		public string SubBrand
		{
			get { return m_subBrand; }
		}

		public int CommitTimeout
		{
			get { return m_commitTimeout; }
		}

		public string ReferralPhoneNumber
		{
			get { return m_referralPhoneNumber; }
		}

		public bool SaldoFlag
		{
			get { return m_saldoFlag; }
		}
		
		public int Saldo
		{
			get { return m_saldo; }
		}
		
		public string CouponValueUnit
		{
			get { return m_couponValueUnit; }
		}
		
		public int CouponValue
		{
			get { return m_couponValue; }
		}
		
		public int CouponType
		{
			get { return m_couponType; }
		}
		
		public int CouponPromNumber
		{
			get { return m_couponPromNumber; }
		}

		public string CouponReferenceNumber
		{
			get { return m_couponReferenceNumber; }
			set { m_couponReferenceNumber = value; }
		}

		/// <summary>
		/// After a synchronous Commit this is the terminal's outcome from transaction-end.
		/// </summary>
		public bool Outcome
		{
			get { return m_outcome; }
		}

		/// <summary>
		/// Reports the options argument of the last Transaction or Validation call; no reply
		/// changes it.
		/// </summary>
		public int Options
		{
			get { return m_options; }
		}

		public string Function
		{
			get { return m_function; }
		}

		public string Language
		{
			get { return m_language; }
			set { m_language = value; }
		}

		public string Id
		{
			get { return m_id; }
			set { m_id = value; }
		}

		/// <summary>
		/// Settable, but no request here sends a terminal id, and open and transaction replies
		/// overwrite the value.
		/// </summary>
		public string TerminalId
		{
			get { return m_terminalId; }
			set { m_terminalId = value; }
		}

		/// <summary>
		/// Empty until an open or close response arrives.
		/// </summary>
		public string MpdServerVersion
		{
			get { return m_mpdServerVersion; }
		}

		public string MpdClientVersion
		{
			get { return m_mpdClientVersion; }
		}

		/// <summary>
		/// Settable, but no request here sends it, and transaction-auth and open replies overwrite
		/// it.
		/// </summary>
		public string ActivationSequence
		{
			get { return m_actseq; }
			set { m_actseq = value; }
		}

		public int ActivationState
		{
			get { return m_activationState; }
		}

		/// <summary>
		/// Reflects only the last status message; it starts at CS_LOCAL_SETUP.
		/// </summary>
		public int ConnectionState
		{
			get { return m_connectionState; }
		}

		/// <summary>
		/// The Ecr* and EftModule* identity values are sent only by Open.
		/// </summary>
		public string EcrManufacturer
		{
			set { m_ecrManufacturer = value; }
		}

		public string EcrName
		{
			set { m_ecrName = value; }
		}

		public string EcrVersion
		{
			set { m_ecrVersion = value; }
		}

		public string EftModuleManufacturer
		{
			set { m_eftModuleManufacturer = value; }
		}

		public string EftModuleName
		{
			set { m_eftModuleName = value; }
		}

		public string EftModuleVersion
		{
			set { m_eftModuleVersion = value; }
		}

		public int DeviceStatusCode
		{
			get { return m_deviceStatusCode; }
		}

		public int DeviceEventCode
		{
			get { return m_deviceEventCode; }
		}

		public int ReaderStatusCode
		{
			get { return m_readerStatusCode; }
		}

		public int CardProcessingInfo
		{
			get { return m_cardProcessingInfo; }
		}

		public string DeviceApplicationKey
		{
			get { return m_deviceApplicationKey; }
		}
		
		public string DeviceAid
		{
			get { return m_deviceAid; }
		}
		
		/// <summary>
		/// Sent as device-id by almost every request; Abort, Validation's partner PrintOnEFT and
		/// the commit requests leave it out.
		/// </summary>
		public string DeviceId
		{
			get { return m_deviceId; }
			set { m_deviceId = value; }
		}
		
		public int DeviceMsgCode
		{
			get { return m_deviceMsgCode; }
		}
		
		public string DeviceMsg
		{
			get { return m_deviceMsg; }
		}
		
		public int DeviceControlClass
		{
			get { return m_deviceControlClass; }
		}
		
		public int DeviceControlCommand
		{
			get { return m_deviceControlCommand; }
		}
		
		public string DeviceControlData
		{
			get { return m_deviceControlData; }
		}
		
		public int DeviceControlResult
		{
			get { return m_deviceControlResult; }
		}
		
		public string BalanceTime
		{
			get { return m_balanceTime; }
		}
		
		public int ReceiptCopyCount
		{
			get { return m_receiptCopyCount; }
		}

		public int ReceiptMerchantCount
		{
			get { return m_receiptMerchantCount; }
		}

		public int ReceiptSignatureFlag
		{
			get { return m_receiptSignatureFlag; }
		}

		/// <summary>
		/// Sent as receipt-options by Open and Connect.
		/// </summary>
		public int ReceiptOptions
		{
			get { return m_receiptOptions; }
			set { m_receiptOptions = value; }
		}

		public int ReceiptPrintFlag
		{
			get { return m_receiptPrintFlag; }
			set { m_receiptPrintFlag = value; }
		}

		/// <summary>
		/// Sent only by the ready branch of Transaction and never cleared by a reply.
		/// </summary>
		public string Cvc
		{
			get { return m_cvc; }
			set { m_cvc = value; }
		}

		/// <summary>
		/// Stored here; the class itself does not read it.
		/// </summary>
		public string DriverAddress
		{
			get { return m_driverAddress; }
			set { m_driverAddress = value; }
		}
		
		/// <summary>
		/// Sent only by CommitPartial.
		/// </summary>
		public int CommitPartialTimeout
		{
			set { m_commitPartialTimeout = value; }
		}
		/// <summary>
		/// CommitAmount and CommitPartial overwrite this with their argument before sending, so
		/// setting it in advance has no effect on those calls.
		/// </summary>
		public int CommitPartialAmount
		{
			set { m_commitPartialAmount = value; }
		}
		/// <summary>
		/// Filled only by transaction-end.
		/// </summary>
		public int CommitedAmount
		{
			get { return m_commitedAmount; }
		}

		/// <summary>
		/// IccControl overwrites this with its argument, so the setter only matters for reading
		/// back.
		/// </summary>
		public int IccCommandCode
		{
			get { return m_iccCommandCode; }
			set { m_iccCommandCode = value; }
		}

		public string IccDeviceId
		{
			get { return m_iccDeviceId; }
			set { m_iccDeviceId = value; }
		}

		public string IccApduRequest
		{
			get { return m_iccApduRequest; }
			set	{ m_iccApduRequest = value; }
		}

		public string IccCardAtr
		{
			get { return m_iccCardAtr; }
		}
				
		public string IccApduResponse
		{
			get { return m_iccApduResponse; }
		}
				
		public string DeviceAccessId
		{
			get { return m_deviceAccessId; }
			set { m_deviceAccessId = value; }
		}

		public string DeviceAccessData
		{
			get { return m_deviceAccessData; }
			set { m_deviceAccessData = value; }
		}

		public int DeviceAccessResult
		{
			get { return m_deviceAccessResult; }
		}

		/// <summary>
		/// Read-and-clear: if the field holds 3, the first read returns 3 and sets it to 0, and a
		/// second read returns 0. Read it once per poll.
		/// </summary>
		public int CompletedCommand
		{
			get { int retval = m_completedCommand; m_completedCommand = 0; return retval; }
		}

		/// <summary>
		/// Read-and-clear in the same way as CompletedCommand.
		/// </summary>
		public int CompletedDeviceEvent
		{
			get { int retval = m_completedDeviceEvent; m_completedDeviceEvent = 0; return retval; }
		}

		public int CardsRetained
		{
			get { return m_cardsRetained; }
			set { m_cardsRetained = value; }
		}

		/// <summary>
		/// Used by AddExtraXml in transaction, open, close and device-control requests.
		/// </summary>
		public string ExtraXmlNode
		{
			set { m_extraXmlNode = value; }
		}

		public int PrintCharSet
		{
			set { m_printCharSet = value; }
		}

		public int PrinterState
		{
			get { return m_printerState; }
		}

		public int TrxAddMode
		{
			set { m_trxAddMode = value; }
		}

		/// <summary>
		/// The terminal's answer to TrxAddMode, from the transaction-start reply only.
		/// </summary>
		public int TrxAddReply
		{
			get { return m_trxAddReply; }
		}

		public int NbrInstalments
		{
			get { return m_nbrInstalments; }
			set { m_nbrInstalments = value; }
		}

		/// <summary>
		/// The card track, ICC and hash properties below change only when a status message has this
		/// value positive.
		/// </summary>
		public int HasCardInfos
		{
			get { return m_hasCardInfos; }
		}

		public int ContextId
		{
			get { return m_contextId; }
		}

		public string CardTrack1
		{
			get { return m_cardTrack1; }
		}

		public string CardTrack2
		{
			get { return m_cardTrack2; }
		}

		public string CardTrack3
		{
			get { return m_cardTrack3; }
		}

		public string CardIcc
		{
			get { return m_cardIcc; }
		}

		public string CardAppExpDate
		{
			get { return m_cardAppExpDate; }
		}

		public string CardPanHash
		{
			get { return m_cardPanHash; }
		}

		public string ChipPanHash
		{
			get { return m_chipPanHash; }
		}

		public int ProcessingTarget
		{
			get { return m_processingTarget; }
		}

		public string DccDisclaimerText
		{
			get { return m_dccDisclaimerText; }
		}

		public string FeeDisclaimerText
		{
			get { return m_feeDisclaimerText; }
		}

		public int AccountIndex
		{
			set { m_accountIndex = value; }
		}

		/// <summary>
		/// Sent on every transaction-start. The driver never increments it, so the caller must
		/// advance it.
		/// </summary>
		public int EcrSeqCounter
		{
			set { m_ecrSeqCounter = value; }
		}

		/// <summary>
		/// Zero leaves proceed-needed out of the next transaction-start.
		/// </summary>
		public int ProceedNeeded
		{
			set { m_proceedNeeded = value; }
		}

		public int LoyaltyMode
		{
			get { return m_loyaltyMode; }
			set { m_loyaltyMode = value; }
		}

		public string LoyaltyData
		{
			get { return m_loyaltyData; }
		}

		public string LoyaltyInfo
		{
			set { m_loyaltyInfo = value; }
		}

		public int PetrolMode
		{
			get { return m_petrolMode; }
			set { m_petrolMode = value; }
		}

		public string AddMerchantData
		{
			set { m_addMerchantData = value; }
		}
		
		/// <summary>
		/// The getter returns m_sixTrxRefNum from the last transaction-auth reply, but the setter
		/// sends the value through WriteProperty and leaves that field unchanged, so setting then
		/// reading does not give back the value just set.
		/// </summary>
		public string SixTrxRefNum
		{
			get { return m_sixTrxRefNum; }
			set { WriteProperty((int)AccountInfoTypes.ACCNT_SIX_TRX_REF_NUM, (int)AccountInfoSubTypes.ACCNT_SUB_SIX_TRX_REF_NUM_SIX, value); }
		}
		
		public string SaferpayAlias
		{
			// Written through WriteProperty with the same info type as SixTrxRefNum and a
			// different subtype; write-only.
			set  { WriteProperty((int)AccountInfoTypes.ACCNT_SIX_TRX_REF_NUM, (int)AccountInfoSubTypes.ACCNT_SUB_SIX_TRX_REF_NUM_SAFERPAY_ALIAS, value); }
		}

		public int SaferpayRecurring
		{
			set
			{
				// Only positive values act: 5 sends "1" through WriteProperty, while 0 or a
				// negative value writes nothing and so cannot take back an earlier "1".
				if (value > 0)
					WriteProperty((int)AccountInfoTypes.ACCNT_SIX_TRX_REF_NUM, (int)AccountInfoSubTypes.ACCNT_SUB_SIX_TRX_REF_NUM_SAFERPAY_RECURRING, "1");
			}
		}

		public int LoyaltyCouponCount
		{
			// Filled only by the transaction-start reply.
			get { return m_loyaltyCouponCount; }
		}
		

	}
}
