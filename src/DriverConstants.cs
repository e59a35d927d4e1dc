/*
 * Defines the integer codes that a card-terminal driver and its callers share: driver and
 * operation states, command completion codes, option and activation bit masks, device, reader,
 * printer and receipt values, pending-action identifiers and row indices into several property
 * tables. Every member is a public const int, so the compiler copies each value into any code that
 * reads it, and a changed value only takes effect where that code is rebuilt. Groups come in two
 * kinds: plain enumerations compared with ==, and power-of-two flag sets combined with | and
 * tested with &. The block near the end gives second names that equal earlier constants, so both
 * spellings always compare equal.
 */
using System;

namespace pelrorix
{
    /// <summary>
    /// Inherits from ExceptionCodes, so code deriving from DriverConstants reaches these values and
    /// the inherited error codes by simple name, and both are reachable through the DriverConstants
    /// type name. EFT_OK below takes its value from the inherited EFT_E_SUCCESS. There is no
    /// instance state, as every member is a constant.
    /// </summary>
    public class DriverConstants : ExceptionCodes
    {
        /************ Driver State ************/
        public const int EFT_S_IDLE = 0;
        /// <summary>
        /// Driver states are single values, not bits. EFT_S_PREPARED is 5, the same number as
        /// EFT_S_EXCEPTION | EFT_S_CONNECTION_PENDING, so a state must be compared with == rather
        /// than masked.
        /// </summary>
        public const int EFT_S_CONNECTION_PENDING = 1;
        public const int EFT_S_CONNECTED = 2;
        public const int EFT_S_OPERATION_PENDING = 3;
        public const int EFT_S_EXCEPTION = 4;
        public const int EFT_S_PREPARED = 5;

        /************ Common Control Codes  ************/
        public const int EFT_CC_NO_RESPONSE = 0;
        /// <summary>
        /// Control codes run from 0 to 12 with no gaps, and a zero value reads as
        /// EFT_CC_NO_RESPONSE. The EFT_COMPLETED_ names further down mirror each one.
        /// </summary>
        public const int EFT_CC_OPEN = 1;
        public const int EFT_CC_CLOSE = 2;
        public const int EFT_CC_TRANSACTION = 3;
        public const int EFT_CC_COMMIT = 4;
        public const int EFT_CC_PARTIAL_COMMIT = 5;
        public const int EFT_CC_QUERY_STATUS = 6;
        public const int EFT_CC_BALANCE = 7;
        public const int EFT_CC_DEVICE_CONTROL = 8;
        public const int EFT_CC_ICC_CONTROL = 9;
        public const int EFT_CC_VALIDATION = 10;
        public const int EFT_CC_DEVICE_ACCESS = 11;
        public const int EFT_CC_PRINT = 12;

        /************ Extra Options ************/
        public const int EFT_XOPT_USE_TRACK2 = 1;
        /// <summary>
        /// Extra options are distinct powers of two from 1 to 64 and may be ORed together. For
        /// example, EFT_XOPT_TIPPABLE | EFT_XOPT_PARTIALCOMMITABLE is 4 + 8 = 12, and (options
        /// &amp; EFT_XOPT_TIPPABLE) != 0 tests one of them. All seven together give 127.
        /// </summary>
        public const int EFT_XOPT_USE_TRACK3 = 2;
        public const int EFT_XOPT_TIPPABLE = 4;
        public const int EFT_XOPT_PARTIALCOMMITABLE = 8;
        public const int EFT_XOPT_ENABLE_DCC = 16;
        public const int EFT_XOPT_DEV_PANKEYENTRY = 32;
        public const int EFT_XOPT_PARTIALAPPROVAL_POSSIBLE = 64;

        /************ Operation States ************/
        public const int EFT_OPST_IDLE = 0;
        /// <summary>
        /// Operation states 0 to 4 are separate from the driver states above. Value 3 here is
        /// EFT_OPST_COMMITTED, while 3 among the EFT_S_ values is EFT_S_OPERATION_PENDING, so the
        /// two kinds must not share one field.
        /// </summary>
        public const int EFT_OPST_PROCESSING = 1;
        public const int EFT_OPST_PREPARED = 2;
        public const int EFT_OPST_COMMITTED = 3;
        public const int EFT_OPST_ROLLEDBACK = 4;

        /************ DCC Action States ************/
        public const int EFT_DCC_NO_DCC = 0;
        /// <summary>
        /// These DCC action states 0 to 6 share the EFT_DCC_ prefix with the DCC action functions
        /// further down, and their values overlap. EFT_DCC_INIT_PHASE1 and EFT_DCC_CARD_READER are
        /// both 1, so only the context of use tells them apart.
        /// </summary>
        public const int EFT_DCC_INIT_PHASE1 = 1;
        public const int EFT_DCC_PHASE1_OK = 2;
        public const int EFT_DCC_CONTINUE_DCC = 3;
        public const int EFT_DCC_CONTINUE_LOCAL = 4;
        public const int EFT_DCC_AUTHORISATION_DCC = 5;
        public const int EFT_DCC_AUTHORISATION_LOCAL = 6;

        /************ Loyalty Action States ************/
        public const int EFT_LOYALTY_NO_LOYALTY = 0;
        /// <summary>
        /// Loyalty action states run from 0 to 5, with 0 meaning no loyalty step. They are plain
        /// values compared with ==.
        /// </summary>
        public const int EFT_LOYALTY_INIT = 1;
        public const int EFT_LOYALTY_INFO = 2;
        public const int EFT_LOYALTY_CONTINUE = 3;
        public const int EFT_LOYALTY_AUTHORISATION_INFO = 4;
        public const int EFT_LOYALTY_AUTHORISATION_NOINFO = 5;

        /************ Petrol Action States ************/
        public const int EFT_PETROL_NO_PETROL = 0;
        /// <summary>
        /// Petrol action states run from 0 to 4 in the same pattern as the loyalty states, with 0
        /// for no petrol step.
        /// </summary>
        public const int EFT_PETROL_INIT = 1;
        public const int EFT_PETROL_INFO = 2;
        public const int EFT_PETROL_CONTINUE = 3;
        public const int EFT_PETROL_AUTHORISATION = 4;

        /************ Device States ************/
        public const int EFT_DEVICE_CLOSED = 0;
        /// <summary>
        /// Device states 0 to 7 are single values. The reader states that follow reuse 0 to 4, so a
        /// number such as 1 is EFT_DEVICE_OPEN or EFT_READER_LOADED depending on which kind of
        /// value is held.
        /// </summary>
        public const int EFT_DEVICE_OPEN = 1;
        public const int EFT_DEVICE_BUSY = 2;
        public const int EFT_DEVICE_NO_ANSWER = 3;
        public const int EFT_DEVICE_NOT_INIT = 4;
        public const int EFT_DEVICE_PROBLEM_ON_START = 5;
        public const int EFT_DEVICE_CARD_LEFT = 6;
        public const int EFT_DEVICE_NO_ANSWER_SEVERE = 7;

        /************ Reader States (within EFT_DEVICE_xxx) ************/
        public const int EFT_READER_EMPTY = 0;
        /// <summary>
        /// Reader states run from 0 to 4. EFT_READER_CARD_RETENSION (3) and
        /// EFT_READER_LOADED_WITH_BRAND_INFO (4) are reused near the end as the device event and
        /// message codes.
        /// </summary>
        public const int EFT_READER_LOADED = 1;
        public const int EFT_READER_EJECTED = 2;
        public const int EFT_READER_CARD_RETENSION = 3;
        public const int EFT_READER_LOADED_WITH_BRAND_INFO = 4;

        /************ Shift States ************/
        public const int EFT_SHIFT_CLOSED = 0;
        /// <summary>
        /// Shift state takes two values: 0 for closed and 1 for open.
        /// </summary>
        public const int EFT_SHIFT_OPEN = 1;

        /************ Activation Modes ************/
        public const int EFT_AMODE_NULL = 0;
        /// <summary>
        /// Activation modes are bit flags from 1 up to 131072 (1 &lt;&lt; 17). EFT_AMODE_NULL is 0
        /// and sets no bit, so ORing it in changes nothing. For example, EFT_AMODE_AUTOMAT |
        /// EFT_AMODE_AUTOMAT_AcceptCardFirst is 512 + 1024 = 1536, and a mode is tested with (mode
        /// &amp; flag) != 0. All eighteen flags fit well inside a 32-bit int.
        /// </summary>
        public const int EFT_AMODE_DEFAULT = 1;
        public const int EFT_AMODE_TEST_CONNECTION = 2;
        public const int EFT_AMODE_TEST_CARD_IN_IDLE = 4;
        public const int EFT_AMODE_TEST_CARD_BEFORE_TRX = 8;
        public const int EFT_AMODE_FORCE_CARD_BEFORE_TRX = 16;
        public const int EFT_AMODE_VEZP_NO_COUNTER_PICKUP = 32;
        public const int EFT_AMODE_BALANCE_FROM_DRIVER = 64;
        public const int EFT_AMODE_ASSUME_DEVICE_PRESENT = 128;
        public const int EFT_AMODE_AUTO_ACTIVATE = 256;
        public const int EFT_AMODE_AUTOMAT = 512;
        public const int EFT_AMODE_AUTOMAT_AcceptCardFirst = 1024;
        public const int EFT_AMODE_AUTOMAT_ReadBrands = 2048;
        public const int EFT_AMODE_AUTOMAT_ReadBrandsInTrx = 4096;
        public const int EFT_AMODE_AUTOMAT_AllowStopOnTrm = 8192;
        public const int EFT_AMODE_AUTOMAT_WithContactLess = 16384;
        public const int EFT_AMODE_NO_AUTO_LOGIN = 32768;
        public const int EFT_AMODE_PETROL_InitNoTimeoutPreauth = 65536;
        public const int EFT_AMODE_AllowClosedCardInsert = 131072;


        /************ ICC Control Functions ************/
        public const int EFT_ICC_POWER_UP = 0;
        /// <summary>
        /// ICC control functions are consecutive codes 0 to 3, one per call, not flags.
        /// </summary>
        public const int EFT_ICC_POWER_DOWN = 1;
        public const int EFT_ICC_RESET = 2;
        public const int EFT_ICC_APDU = 3;


        /************ Receipt Print Options ************/
        public const int EFT_RCP_SUPPRESS_HEADER = 1 << 0;
        /// <summary>
        /// Receipt options are written as shifts from 1 &lt;&lt; 0 to 1 &lt;&lt; 13, giving 1 up to
        /// 8192, and they combine with |. For example, EFT_RCP_SUPPRESS_HEADER |
        /// EFT_RCP_SMALL_FORMAT is 1 + 8 = 9, and all fourteen together give 16383. The next free
        /// shift is 1 &lt;&lt; 14.
        /// </summary>
        public const int EFT_RCP_PRINT_DOP = 1 << 1;
        public const int EFT_RCP_SUPPRESS_SIGNATURE = 1 << 2;
        public const int EFT_RCP_SMALL_FORMAT = 1 << 3;
        public const int EFT_RCP_SUPERSMALL_FORMAT = 1 << 4;
        public const int EFT_RCP_WITH_CONTROL_CHARS = 1 << 5;
        public const int EFT_RCP_WITH_MERCHAND_RECEIPT = 1 << 6;
        public const int EFT_RCP_SUPPRESS_ECR_INFORMATION = 1 << 7;
        public const int EFT_RCP_SUPPRESS_EFT_INFORMATION = 1 << 8;
        public const int EFT_RCP_COMPACT_FORMAT = 1 << 9;
        public const int EFT_RCP_SUPER_COMPACT_FORMAT = 1 << 10;
        public const int EFT_RCP_ULTRA_COMPACT_FORMAT = 1 << 11;
        public const int EFT_RCP_SUPPRESS_EFT_DCCDISCLAIMERTEXT = 1 << 12;
        public const int EFT_RCP_SUPPRESS_EFT_FEEDISCLAIMERTEXT = 1 << 13;

        /************ DCC Action Functions ************/
        public const int EFT_DCC_CARD_READER = 1;
        /// <summary>
        /// Action function codes 1 to 10 are consecutive, and then 32 and 128 stand alone as higher
        /// single bits. The EFT_DCA_ constants below are numbered within the groups these codes
        /// name.
        /// </summary>
        public const int EFT_DCC_TERMINAL_CONFIGURATION = 2;
        public const int EFT_DCC_FINANCIAL_FLOW = 3;
        public const int EFT_DCC_TERMINAL_UI = 4;
        public const int EFT_DCC_DCC = 5;
        public const int EFT_DCC_VOUCHER = 6;
        public const int EFT_DCC_PAY_AT_THE_TABLE = 7;
        public const int EFT_DCC_IFSF = 8;
        public const int EFT_DCC_EXTRA = 9;
        public const int EFT_DCC_DIALOG = 10;
        public const int EFT_DCC_DRIVER_SESSION = 32;
        public const int EFT_DCC_PCD = 128;

        /// <summary>
        /// Action numbers restart at 1 in each group, so EFT_DCA_CR_CARD_RETRACT,
        /// EFT_DCA_TC_CONFIGURE, EFT_DCA_FF_SUBMISSION and EFT_DCA_DS_DEVICE_LIST all equal 1. An
        /// action number means something only together with its EFT_DCC_ function code.
        /// </summary>
        public const int EFT_DCA_CR_CARD_RETRACT = 1;           /* CardReader */
        public const int EFT_DCA_CR_CARD_REPOSITION = 2;
        public const int EFT_DCA_CR_SHUTTER_OPEN = 3;
        public const int EFT_DCA_CR_SHUTTER_CLOSE = 4;
        public const int EFT_DCA_CR_CARD_EJECT = 5;

        /// <summary>
        /// Configuration actions run from 1 to 4 and then jump to 9 for EFT_DCA_TC_REBOOT, so 5 to
        /// 8 are unassigned in this group.
        /// </summary>
        public const int EFT_DCA_TC_CONFIGURE = 1;              /* TerminalConfig. */
        public const int EFT_DCA_TC_INITIALIZE = 2;
        public const int EFT_DCA_TC_CONFIGINIT = 3;
        public const int EFT_DCA_TC_DOWNLOAD = 4;
        public const int EFT_DCA_TC_REBOOT = 9;

        /// <summary>
        /// The submission, exchange-rate and services groups each hold a single action numbered 1,
        /// while the terminal UI group holds two, 1 and 2.
        /// </summary>
        public const int EFT_DCA_FF_SUBMISSION = 1;             /* FinancialFlow */
        public const int EFT_DCA_TU_SERVICE_MENU = 1;           /* TerminalUi */
        public const int EFT_DCA_TU_ACTIVATE_UI = 2;
        public const int EFT_DCA_DC_EXCHANGE_RATE = 1;          /* Dcc */
        public const int EFT_DCA_DC_VS_SERVICES = 1;            /* Pat */

        /// <summary>
        /// Driver session actions run from 1 to 8 without gaps. The two forced device requests, 7
        /// and 8, come after the plain request EFT_DCA_DS_GET_DEVICE (4) and its release (5).
        /// </summary>
        public const int EFT_DCA_DS_DEVICE_LIST = 1;            /* DriverSession */
        public const int EFT_DCA_DS_SHUTDOWN = 2;
        public const int EFT_DCA_DS_INIT_RECEIPT = 3;
        public const int EFT_DCA_DS_GET_DEVICE = 4;
        public const int EFT_DCA_DS_RELEASE_DEVICE = 5;
        public const int EFT_DCA_DS_GET_TERMINAL_INFO = 6;
        public const int EFT_DCA_DS_GET_DEVICE_FORCED = 7;
        public const int EFT_DCA_DS_GET_DEVICE_FORCED_AND_GIVE_BACK = 8;

        /* PAT - PendingAction IDs */
        public const int EFT_DCA_PA_GENERAL_OK = 0;
        /// <summary>
        /// Pending-action IDs fall into two separate ranges: 0 to 2, and 144 to 147 for the error
        /// IDs. A value between 3 and 143 matches none of them.
        /// </summary>
        public const int EFT_DCA_PA_TOTAL_AMOUNT = 1;
        public const int EFT_DCA_PA_ACTOR_INFO = 2;
        public const int EFT_DCA_PA_GENERIC_ERROR = 144;
        public const int EFT_DCA_PA_ERROR_REFNUM = 145;
        public const int EFT_DCA_PA_ERROR_AMOUNT = 146;
        public const int EFT_DCA_PA_ERROR_ACTOR = 147;

        /* IFSF - IdDisplay */
        public const int EFT_DCA_IFSF_DISPLAY_TEXT = 1;
        public const int EFT_DCA_IFSF_DISPLAY_RESOURCE = 2;
        public const int EFT_DCA_IFSF_KEY_INPUT = 3;
        public const int EFT_DCA_IFSF_PIN_CHECK = 4;

        /* Extra - ExchangeActionId */
        public const int EFT_DCA_EX_Login = 1;
        public const int EFT_DCA_EX_Logout = 2;
        public const int EFT_DCA_EX_Hold = 3;
        public const int EFT_DCA_EX_RequestAlias = 4;

        /* Dialog - CommandType */
        public const int EFT_DCA_DI_OpenDialog = 1;
        public const int EFT_DCA_DI_CloseDialog = 2;
        public const int EFT_DCA_DI_ShowDialog = 3;
        public const int EFT_DCA_DI_CommandRequest = 4;

        /******** Printer Options ********************/
        public const int EFT_OPT_PRINT_STATE = 0;
        /// <summary>
        /// Print options are sequence codes, not flags. EFT_OPT_PRINT_STATE is 0, the ordered steps
        /// are 1 to 3, and EFT_OPT_PRINT_ABORT stands apart at 9.
        /// </summary>
        public const int EFT_OPT_PRINT_FIRST = 1;
        public const int EFT_OPT_PRINT_SUBSEQUENT = 2;
        public const int EFT_OPT_PRINT_FINAL = 3;
        public const int EFT_OPT_PRINT_ABORT = 9;

        /******** Receipt Print States ************/
        public const int EFT_PRINTER_READY = 0;
        /// <summary>
        /// Print states are codes compared with ==, not masks. EFT_PRINTER_OUT_OF_PAPER is 10,
        /// which shares the 2 bit with EFT_PRINTER_INVALID_CHARACTER, so (state &amp; 2) would also
        /// match out of paper. EFT_PRINTER_NO_PRINTER takes 99, outside the other values.
        /// </summary>
        public const int EFT_PRINTER_INVALID_STATE = 1;
        public const int EFT_PRINTER_INVALID_CHARACTER = 2;
        public const int EFT_PRINTER_BUSY = 4;
        public const int EFT_PRINTER_OUT_OF_PAPER = 10;
        public const int EFT_PRINTER_TIMEOUT_ECR = 21;
        public const int EFT_PRINTER_MAX_SIZE_EXCEEDED = 22;
        public const int EFT_PRINTER_NO_PRINTER = 99;

        /******** Signature Flags ************/
        public const int EFT_SGF_NO_SIGNATURE = 0;
        /// <summary>
        /// Signature values 1 and 2 are separate bits, and 0 means neither. Both together would be
        /// 1 | 2 = 3.
        /// </summary>
        public const int EFT_SGF_CUSTOMER_SIG = 1;
        public const int EFT_SGF_MERCHANT_SIG = 2;

        /******** Miscellaenous Events *******/
        public const int EFT_ME_OnStatusChange = 1;
        /// <summary>
        /// Event flags are powers of two from 1 to 16, so a mask can name any subset. For example,
        /// EFT_ME_OnError | EFT_ME_OnDeviceEvent is 2 + 8 = 10.
        /// </summary>
        public const int EFT_ME_OnError = 2;
        public const int EFT_ME_OnCommandComplete = 4;
        public const int EFT_ME_OnDeviceEvent = 8;
        public const int EFT_ME_OnDeviceMsg = 16;
        /// <summary>
        /// Adding distinct single bits gives the same result as ORing them, so EFT_ME_ALL_EVENTS is
        /// 1 + 2 + 4 + 8 + 16 = 31. A new event flag has to be added to this sum as well, or
        /// EFT_ME_ALL_EVENTS will not include it.
        /// </summary>
        public const int EFT_ME_ALL_EVENTS = (EFT_ME_OnStatusChange +
                                       EFT_ME_OnError +
                                       EFT_ME_OnCommandComplete +
                                       EFT_ME_OnDeviceEvent +
                                       EFT_ME_OnDeviceMsg);

        /// <summary>
        /// The first three device command codes run from 0 to 2, and the PAR commands continue from
        /// 30 to 38, leaving 3 to 29 unassigned.
        /// </summary>
        public const int EFT_DC_Display = 0;
        public const int EFT_DC_ClearDisplay = 1;
        public const int EFT_DC_KeyPressed = 2;
        public const int EFT_DC_PARGetTotalAmount = 30;
        public const int EFT_DC_PARTransactionRequest = 31;
        public const int EFT_DC_PARCashTransaction = 32;
        public const int EFT_DC_PARAbortFlow = 33;
        public const int EFT_DC_PARGetReceipt = 34;
        public const int EFT_DC_PARGetReceiptPaid = 35;
        public const int EFT_DC_PARActorVerification = 36;
        public const int EFT_DC_PARActorPwdECRVerification = 37;
        public const int EFT_DC_PARActorPwdEFTVerification = 38;

        /// <summary>
        /// Property table IDs select which table a row index refers to, and they are grouped by
        /// tens: 10 and 11, 20 and 21, then 30 upward. EFT_PT_Petrol is given 31, the same number
        /// as EFT_PT_IFSF, so the two names compare equal.
        /// </summary>
        public const int EFT_PT_TRMInfo = 10;
        public const int EFT_PT_BrandInfo = 11;
        public const int EFT_PT_ep2sbbRPT = 20;
        public const int EFT_PT_postPCD = 21;
        public const int EFT_PT_PayAtTable = 30;
        public const int EFT_PT_IFSF = 31;
        public const int EFT_PT_Petrol = 31;
        public const int EFT_PT_Dialog = 32;
        public const int EFT_PT_Saferpay = 33;

        /// <summary>
        /// Device info indices run from 0 to 18 without gaps. The EFT_PROP_INDEX_DEVICE_INFO_
        /// aliases further down cover only 9 to 18.
        /// </summary>
        public const int EFT_PE_TRMIErrCode = 0;
        public const int EFT_PE_TRMIDvPPSer = 1;
        public const int EFT_PE_TRMIDvPPProd = 2;
        public const int EFT_PE_TRMIDvRfsVers = 3;
        public const int EFT_PE_TRMIDvMcrSer = 4;
        public const int EFT_PE_TRMIDvMcrProd = 5;
        public const int EFT_PE_TRMIDvMcrSW = 6;
        public const int EFT_PE_TRMIDvMcrRdCyc = 7;
        public const int EFT_PE_TRMIDvPPKeyOKCnt = 8;
        public const int EFT_PE_TRMIDvPPVers = 9;
        public const int EFT_PE_TRMIDvPPSec = 10;
        public const int EFT_PE_TRMIDvMcrProdVer = 11;
        public const int EFT_PE_TRMIDvMcrSec = 12;
        public const int EFT_PE_TRMIDvMcrKrypto = 13;
        public const int EFT_PE_TRMIReaderReadICC = 14;
        public const int EFT_PE_TRMIReaderInsertCards = 15;
        public const int EFT_PE_TRMICtlessSer = 16;
        public const int EFT_PE_TRMICtlessProdDate = 17;
        public const int EFT_PE_TRMICtlessHwVers = 18;

        /// <summary>
        /// Each table numbers its rows from its own base, so 0 here is EFT_PE_PARTerminalID, while
        /// 0 in the device info, IFSF and dialog tables names other rows. An index is only
        /// meaningful together with its table ID. Parameter rows run from 0 to 8.
        /// </summary>
        public const int EFT_PE_PARTerminalID = 0;
        public const int EFT_PE_PARECRId = 1;
        public const int EFT_PE_PARRefNum = 2;
        public const int EFT_PE_PARAmount = 3;
        public const int EFT_PE_PARCurrC = 4;
        public const int EFT_PE_PARCurrE = 5;
        public const int EFT_PE_PARActor = 6;
        public const int EFT_PE_PARActorPwd = 7;
        public const int EFT_PE_PARCPMethod = 8;

        /// <summary>
        /// IFSF indices come in separate runs with gaps between them: 0 to 8, 11 to 18, 21 to 24,
        /// and 40 on its own.
        /// </summary>
        public const int EFT_PE_IFSFText = 0;
        public const int EFT_PE_IFSFResource = 1;
        public const int EFT_PE_IFSFTimeout = 2;
        public const int EFT_PE_IFSFInputCharsMin = 3;
        public const int EFT_PE_IFSFInputCharsMax = 4;
        public const int EFT_PE_IFSFContextId = 5;
        public const int EFT_PE_IFSFLastTry = 6;
        public const int EFT_PE_IFSFSuccessIndicator = 7;
        public const int EFT_PE_IFSFProductCodeScheme = 8;
        public const int EFT_PE_IFSFSalesItemId = 11;
        public const int EFT_PE_IFSFProductCode = 12;
        public const int EFT_PE_IFSFSalesItemAmount = 13;
        public const int EFT_PE_IFSFUnitMeasure = 14;
        public const int EFT_PE_IFSFUnitPrice = 15;
        public const int EFT_PE_IFSFQuantity = 16;
        public const int EFT_PE_IFSFTaxCode = 17;
        public const int EFT_PE_IFSFAdditionalProductCode = 18;
        public const int EFT_PE_IFSFDriverNumber = 21;
        public const int EFT_PE_IFSFMileage = 22;
        public const int EFT_PE_IFSFFleetID = 23;
        public const int EFT_PE_IFSFRestrictionCodes = 24;
        public const int EFT_PE_IFSFSecurePINBlock = 40;

        /// <summary>
        /// Petrol indices 11 to 16, 18 and 21 to 24 match the IFSF indices of the same names, so
        /// EFT_PE_PetrolSalesItemId equals EFT_PE_IFSFSalesItemId (11). The tax entry differs:
        /// EFT_PE_PetrolTaxAmount is 32, against EFT_PE_IFSFTaxCode at 17. The values 19, 20 and 25
        /// to 31 add fields that the IFSF list lacks.
        /// </summary>
        public const int EFT_PE_PetrolSalesItemId = 11;
        public const int EFT_PE_PetrolProductCode = 12;
        public const int EFT_PE_PetrolSalesItemAmount = 13;
        public const int EFT_PE_PetrolUnitMeasure = 14;
        public const int EFT_PE_PetrolUnitPrice = 15;
        public const int EFT_PE_PetrolQuantity = 16;
        public const int EFT_PE_PetrolTaxAmount = 32;
        public const int EFT_PE_PetrolAdditionalProductCode = 18;
        public const int EFT_PE_PetrolDiscountAmount = 19;
        public const int EFT_PE_PetrolDiscountId = 20;
        public const int EFT_PE_PetrolLoyaltyId = 25;
        public const int EFT_PE_PetrolDriverNumber = 21;
        public const int EFT_PE_PetrolMileage = 22;
        public const int EFT_PE_PetrolFleetID = 23;
        public const int EFT_PE_PetrolRestrictionCodes = 24;
        public const int EFT_PE_PetrolCarNumber = 26;
        public const int EFT_PE_PetrolAdditionalInformation = 27;
        public const int EFT_PE_PetrolEmployeeNo = 28;
        public const int EFT_PE_PetrolCostCenter = 29;
        public const int EFT_PE_PetrolProjectNo = 30;
        public const int EFT_PE_PetrolLicencePlate = 31;

        /// <summary>
        /// Dialog indices come in three runs: 0 to 10, 21 to 28 and 31 to 36. The EFT_IFSF_DIALOG_,
        /// EFT_IFSF_CC_ and EFT_IFSF_RESPONSE_ aliases further down map onto these runs.
        /// </summary>
        public const int EFT_PE_DialogResource = 0;
        public const int EFT_PE_DialogTimeout = 1;
        public const int EFT_PE_DialogLanguage = 2;
        public const int EFT_PE_DialogItem = 3;
        public const int EFT_PE_DialogParameterCodeCheckKeyId = 4;
        public const int EFT_PE_DialogParameterCodeCheckType = 5;
        public const int EFT_PE_DialogParameterPetrolCardData1 = 6;
        public const int EFT_PE_DialogParameterPetrolCardData2 = 7;
        public const int EFT_PE_DialogParameterPetrolCardData3 = 8;
        public const int EFT_PE_DialogParameterRegularData = 9;
        public const int EFT_PE_DialogParameterRegularDataQueryType = 10;
        public const int EFT_PE_DialogCCOrderNumber = 21;
        public const int EFT_PE_DialogCCCardReader = 22;
        public const int EFT_PE_DialogCCCardCommand = 23;
        public const int EFT_PE_DialogCCExecutionResource = 24;
        public const int EFT_PE_DialogCCNegativeResource = 25;
        public const int EFT_PE_DialogCCPositiveResource = 26;
        public const int EFT_PE_DialogCCPreResource = 27;
        public const int EFT_PE_DialogCCPositiveAnswer = 28;
        public const int EFT_PE_DialogCCGetFirstOrderNumber = 31;
        public const int EFT_PE_DialogCCGetNextOrderNumber = 32;
        public const int EFT_PE_DialogCCGetResponseType = 33;
        public const int EFT_PE_DialogCCGetATR = 34;
        public const int EFT_PE_DialogCCGetCardResponse = 35;
        public const int EFT_PE_DialogCCGetUID = 36;

        /// <summary>
        /// These three indices, 1 to 3, are the rows of table 33, and three of the EFT_IFSF_
        /// aliases near the end reuse them.
        /// </summary>
        public const int EFT_PE_SixTrxRefNum = 1;
        public const int EFT_PE_SaferpayAlias = 2;
        public const int EFT_PE_SaferpayRecurring = 3;

        /******** Info Codes for CCResponseHasCardInfo ********/
        /* can be msk together  */
        public const int EFT_HAS_CARD_INFO = (1 << 0);
        /// <summary>
        /// Card info values are bits from 1 &lt;&lt; 0 to 1 &lt;&lt; 4, giving 1 to 16. A swiped
        /// card with its PAN read would be EFT_HAS_CARD_INFO | EFT_HAS_CARD_PAN_DATA |
        /// EFT_CARD_SWIPED = 1 + 2 + 16 = 19, and each bit is tested on its own with &amp;.
        /// </summary>
        public const int EFT_HAS_CARD_PAN_DATA = (1 << 1);
        public const int EFT_CHIP_DATA_READING = (1 << 2);
        public const int EFT_HAS_CHIP_PAN_DATA = (1 << 3);
        public const int EFT_CARD_SWIPED = (1 << 4);


        /******** Info codes for CCResponseGetPrintReason ********/
        public const int EFT_REASON_OK = 0;
        /// <summary>
        /// Print reasons are plain values from 0 to 5, with EFT_REASON_OK as 0.
        /// </summary>
        public const int EFT_REASON_CORR = 1;
        public const int EFT_REASON_STOP = 2;
        public const int EFT_REASON_CARD_READER = 3;
        public const int EFT_REASON_AUTO_CONFIRM = 4;
        public const int EFT_REASON_TIMEOUT = 5;

        /******** Second names used by DriverBase and Driver ********/
        public const int EFT_OK = EFT_E_SUCCESS;

        /// <summary>
        /// The status names equal the driver states one to one; for example, EFT_STATUS_DONE is
        /// EFT_S_PREPARED, which is 5. Because each alias is defined by name, renumbering a driver
        /// state renumbers its alias too.
        /// </summary>
        public const int EFT_STATUS_CLOSED = EFT_S_IDLE;
        public const int EFT_STATUS_CONNECTING = EFT_S_CONNECTION_PENDING;
        public const int EFT_STATUS_OPEN = EFT_S_CONNECTED;
        public const int EFT_STATUS_BUSY = EFT_S_OPERATION_PENDING;
        public const int EFT_STATUS_ERROR = EFT_S_EXCEPTION;
        public const int EFT_STATUS_DONE = EFT_S_PREPARED;

        /// <summary>
        /// Completion names mirror the control codes 0 to 12 one to one; for example,
        /// EFT_COMPLETED_RELEASE is EFT_CC_COMMIT, which is 4.
        /// </summary>
        public const int EFT_COMPLETED_NONE = EFT_CC_NO_RESPONSE;
        public const int EFT_COMPLETED_OPEN = EFT_CC_OPEN;
        public const int EFT_COMPLETED_CLOSE = EFT_CC_CLOSE;
        public const int EFT_COMPLETED_START = EFT_CC_TRANSACTION;
        public const int EFT_COMPLETED_RELEASE = EFT_CC_COMMIT;
        public const int EFT_COMPLETED_RELEASEP = EFT_CC_PARTIAL_COMMIT;
        public const int EFT_COMPLETED_STATUS = EFT_CC_QUERY_STATUS;
        public const int EFT_COMPLETED_BALANCE = EFT_CC_BALANCE;
        public const int EFT_COMPLETED_DEVICECTRL = EFT_CC_DEVICE_CONTROL;
        public const int EFT_COMPLETED_ICCCTRL = EFT_CC_ICC_CONTROL;
        public const int EFT_COMPLETED_VALIDATION = EFT_CC_VALIDATION;
        public const int EFT_COMPLETED_DEVICEACCESS = EFT_CC_DEVICE_ACCESS;
        public const int EFT_COMPLETED_PRINT = EFT_CC_PRINT;
        /// <summary>
        /// EFT_COMPLETED_UNKNOWN is -1, below every control code, so it never equals any EFT_CC_
        /// value.
        /// </summary>
        public const int EFT_COMPLETED_UNKNOWN = -1;

        /// <summary>
        /// These event aliases carry the same single bits as the EFT_ME_On names, so the two
        /// spellings can be mixed freely in one mask.
        /// </summary>
        public const int EFT_ME_STATUS_CHANGE = EFT_ME_OnStatusChange;
        public const int EFT_ME_ON_ERROR = EFT_ME_OnError;
        public const int EFT_ME_COMMAND_COMPLETE = EFT_ME_OnCommandComplete;
        public const int EFT_ME_DEVICE_EVENT = EFT_ME_OnDeviceEvent;
        public const int EFT_ME_DEVICE_MSG = EFT_ME_OnDeviceMsg;

        /// <summary>
        /// EFT_OPERATION_PENDING is EFT_OPST_PROCESSING, which is 1, an operation state. It is not
        /// EFT_S_OPERATION_PENDING, which is the driver state 3.
        /// </summary>
        public const int EFT_OPERATION_IDLE = EFT_OPST_IDLE;
        public const int EFT_OPERATION_PENDING = EFT_OPST_PROCESSING;

        /// <summary>
        /// Each table alias equals one EFT_PT_ ID; for example, EFT_PROP_TABLE_PARAMETER is 30.
        /// EFT_PT_postPCD (21) and EFT_PT_Petrol have no alias here.
        /// </summary>
        public const int EFT_PROP_TABLE_DEVICE_INFO = EFT_PT_TRMInfo;
        public const int EFT_PROP_TABLE_GENERIC_DEVICE = EFT_PT_BrandInfo;
        public const int EFT_PROP_TABLE_EXTRA_VALUES_RPT = EFT_PT_ep2sbbRPT;
        public const int EFT_PROP_TABLE_PARAMETER = EFT_PT_PayAtTable;
        public const int EFT_PROP_TABLE_GENERIC_IFSF = EFT_PT_IFSF;
        public const int EFT_PROP_TABLE_GENERIC_DIALOG = EFT_PT_Dialog;
        public const int EFT_PROP_TABLE_GENERIC_SIXPAY = EFT_PT_Saferpay;

        /// <summary>
        /// These aliases cover device info indices 9 to 18 only, and indices 0 to 8 are reached
        /// through their EFT_PE_TRMI names.
        /// </summary>
        public const int EFT_PROP_INDEX_DEVICE_INFO_CTLESS_PPVER = EFT_PE_TRMIDvPPVers;
        public const int EFT_PROP_INDEX_DEVICE_INFO_CTLESS_PPSEC = EFT_PE_TRMIDvPPSec;
        public const int EFT_PROP_INDEX_DEVICE_INFO_CTLESS_MCRPRODVER = EFT_PE_TRMIDvMcrProdVer;
        public const int EFT_PROP_INDEX_DEVICE_INFO_CTLESS_MCRSEC = EFT_PE_TRMIDvMcrSec;
        public const int EFT_PROP_INDEX_DEVICE_INFO_CTLESS_MCRKRYPTO = EFT_PE_TRMIDvMcrKrypto;
        public const int EFT_PROP_INDEX_DEVICE_INFO_CTLESS_READER_READICC = EFT_PE_TRMIReaderReadICC;
        public const int EFT_PROP_INDEX_DEVICE_INFO_CTLESS_READER_INSERTCARDS = EFT_PE_TRMIReaderInsertCards;
        public const int EFT_PROP_INDEX_DEVICE_INFO_CTLESS_SERIAL = EFT_PE_TRMICtlessSer;
        public const int EFT_PROP_INDEX_DEVICE_INFO_CTLESS_PRODDATE = EFT_PE_TRMICtlessProdDate;
        public const int EFT_PROP_INDEX_DEVICE_INFO_CTLESS_HWVERS = EFT_PE_TRMICtlessHwVers;

        /// <summary>
        /// These aliases draw on both the IFSF and the petrol index lists. The sales item fields 11
        /// to 16 and 18 come from petrol names that have the same values as the IFSF ones.
        /// EFT_IFSF_SALESITEM_TAXCODE is 17 from the IFSF list, while EFT_IFSF_SALESITEM_TAXAMOUNT
        /// is 32 from the petrol list.
        /// </summary>
        public const int EFT_IFSF_PLU = EFT_PE_IFSFProductCodeScheme;
        public const int EFT_IFSF_SALESITEM_ID = EFT_PE_PetrolSalesItemId;
        public const int EFT_IFSF_PRODUCTCODE = EFT_PE_PetrolProductCode;
        public const int EFT_IFSF_SALESITEM_AMOUNT = EFT_PE_PetrolSalesItemAmount;
        public const int EFT_IFSF_SALESITEM_UNITMEASURE = EFT_PE_PetrolUnitMeasure;
        public const int EFT_IFSF_SALESITEM_UNITPRICE = EFT_PE_PetrolUnitPrice;
        public const int EFT_IFSF_SALESITEM_QUANTITY = EFT_PE_PetrolQuantity;
        public const int EFT_IFSF_SALESITEM_TAXCODE = EFT_PE_IFSFTaxCode;
        public const int EFT_IFSF_ADDITIONAL_PRODUCT_CODE = EFT_PE_PetrolAdditionalProductCode;
        public const int EFT_IFSF_SALESITEM_DISCOUNT_AMOUNT = EFT_PE_PetrolDiscountAmount;
        public const int EFT_IFSF_SALESITEM_DISCOUNT_ID = EFT_PE_PetrolDiscountId;
        public const int EFT_IFSF_SALESITEM_TAXAMOUNT = EFT_PE_PetrolTaxAmount;
        public const int EFT_IFSF_SALESITEM_LOYALTY_ID = EFT_PE_PetrolLoyaltyId;
        public const int EFT_IFSF_SECURE_PIN_BLOCK = EFT_PE_IFSFSecurePINBlock;

        /// <summary>
        /// The extra field aliases take the petrol indices 21 to 24 and 26 to 31, in the same
        /// order.
        /// </summary>
        public const int EFT_IFSF_EXTRA_DRIVER_NUMBER = EFT_PE_PetrolDriverNumber;
        public const int EFT_IFSF_EXTRA_MILEAGE = EFT_PE_PetrolMileage;
        public const int EFT_IFSF_EXTRA_FLEET_ID = EFT_PE_PetrolFleetID;
        public const int EFT_IFSF_EXTRA_RESTRICTION_CODES = EFT_PE_PetrolRestrictionCodes;
        public const int EFT_IFSF_EXTRA_CARNUMBER = EFT_PE_PetrolCarNumber;
        public const int EFT_IFSF_EXTRA_ADD_INFO = EFT_PE_PetrolAdditionalInformation;
        public const int EFT_IFSF_EXTRA_EMPLOYEE_NO = EFT_PE_PetrolEmployeeNo;
        public const int EFT_IFSF_EXTRA_COST_CENTER = EFT_PE_PetrolCostCenter;
        public const int EFT_IFSF_EXTRA_PROJECT_NO = EFT_PE_PetrolProjectNo;
        public const int EFT_IFSF_EXTRA_LICENCE_PLATE = EFT_PE_PetrolLicencePlate;

        /// <summary>
        /// The dialog parameter aliases keep the dialog indices 0 to 10 unchanged.
        /// </summary>
        public const int EFT_IFSF_DIALOG_RESOURCE = EFT_PE_DialogResource;
        public const int EFT_IFSF_DIALOG_TIMEOUT = EFT_PE_DialogTimeout;
        public const int EFT_IFSF_DIALOG_LANGUAGE = EFT_PE_DialogLanguage;
        public const int EFT_IFSF_DIALOG_ITEM = EFT_PE_DialogItem;
        public const int EFT_IFSF_DIALOG_PARAMETER_PAN_CHECK_KEY_ID = EFT_PE_DialogParameterCodeCheckKeyId;
        public const int EFT_IFSF_DIALOG_PARAMETER_PAN_CHECK_TYPE = EFT_PE_DialogParameterCodeCheckType;
        public const int EFT_IFSF_DIALOG_PARAMETER_PETROLCARD_DATA1 = EFT_PE_DialogParameterPetrolCardData1;
        public const int EFT_IFSF_DIALOG_PARAMETER_PETROLCARD_DATA2 = EFT_PE_DialogParameterPetrolCardData2;
        public const int EFT_IFSF_DIALOG_PARAMETER_PETROLCARD_DATA3 = EFT_PE_DialogParameterPetrolCardData3;
        public const int EFT_IFSF_DIALOG_PARAMETER_REGULAR_DATA = EFT_PE_DialogParameterRegularData;
        public const int EFT_IFSF_DIALOG_PARAMETER_REGULAR_DATA_QUERY_TYPE = EFT_PE_DialogParameterRegularDataQueryType;
        /// <summary>
        /// EFT_IFSF_DIALOG_PARAMETER_CC is 21, and OPCODE0 to OPCODE6 follow it as 22 to 28, so
        /// opcode n sits at index 22 + n. For example, OPCODE3 is 25, which is
        /// EFT_PE_DialogCCNegativeResource.
        /// </summary>
        public const int EFT_IFSF_DIALOG_PARAMETER_CC = EFT_PE_DialogCCOrderNumber;
        public const int EFT_IFSF_DIALOG_OPCODE0 = EFT_PE_DialogCCCardReader;
        public const int EFT_IFSF_DIALOG_OPCODE1 = EFT_PE_DialogCCCardCommand;
        public const int EFT_IFSF_DIALOG_OPCODE2 = EFT_PE_DialogCCExecutionResource;
        public const int EFT_IFSF_DIALOG_OPCODE3 = EFT_PE_DialogCCNegativeResource;
        public const int EFT_IFSF_DIALOG_OPCODE4 = EFT_PE_DialogCCPositiveResource;
        public const int EFT_IFSF_DIALOG_OPCODE5 = EFT_PE_DialogCCPreResource;
        public const int EFT_IFSF_DIALOG_OPCODE6 = EFT_PE_DialogCCPositiveAnswer;

        /// <summary>
        /// The response aliases map onto dialog indices 31 to 36 in order.
        /// </summary>
        public const int EFT_IFSF_CC_FIRST_ORDER_NUMBER = EFT_PE_DialogCCGetFirstOrderNumber;
        public const int EFT_IFSF_CC_NEXT_ORDER_NUMBER = EFT_PE_DialogCCGetNextOrderNumber;
        public const int EFT_IFSF_RESPONSE_TYPE = EFT_PE_DialogCCGetResponseType;
        public const int EFT_IFSF_RESPONSE_ATR = EFT_PE_DialogCCGetATR;
        public const int EFT_IFSF_RESPONSE_CARD = EFT_PE_DialogCCGetCardResponse;
        public const int EFT_IFSF_RESPONSE_UID = EFT_PE_DialogCCGetUID;

        /// <summary>
        /// These three aliases reuse the indices 1 to 3 of table 33.
        /// </summary>
        public const int EFT_IFSF_SIXPAY_REFNO = EFT_PE_SixTrxRefNum;
        public const int EFT_IFSF_SAFERPAY_ALIAS = EFT_PE_SaferpayAlias;
        public const int EFT_IFSF_SAFERPAY_RECURRING = EFT_PE_SaferpayRecurring;

        /// <summary>
        /// Device event and message codes reuse reader states: a card read is 4 and a retained card
        /// is 3. As a result, EFT_DEVICE_EVENT_CARD_RETAINED and EFT_DEVICE_MSG_CARD_RETAINED
        /// compare equal.
        /// </summary>
        public const int EFT_DEVICE_EVENT_CARD_READ = EFT_READER_LOADED_WITH_BRAND_INFO;
        public const int EFT_DEVICE_EVENT_CARD_RETAINED = EFT_READER_CARD_RETENSION;
        public const int EFT_DEVICE_MSG_CARD_RETAINED = EFT_READER_CARD_RETENSION;

        /******** Upper Limit ********/
        public const int EFT_TheLastElement = 0;
    }
}
