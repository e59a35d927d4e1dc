/*
 * Defines the integer result codes, grouped by hundreds, and turns any of them into a message in
 * one of several language slots. Callers keep the integer and pass it with a language number to
 * ErrorText. ErrorText walks one long if/else-if chain on the code, then an inner chain on the
 * language, and returns a string literal. No state is kept between calls and no call order is
 * required. Zero maps to an empty string, an integer that matches no constant maps to "unknown
 * error", and a language number outside 2 to 13 falls back to English text.
 */
using System;

namespace pelrorix
{
	/// <summary>
	/// Holds only compile-time constants and one static method, so callers never need an instance.
	/// Each value is a C# const, which the compiler copies into every calling assembly; changing a
	/// number here requires rebuilding those callers, or they keep comparing against the old value.
	/// All 86 values are distinct. ErrorText relies on this, because each code is matched by
	/// exactly one branch and a duplicate value would leave the later branch unreachable.
	/// </summary>
	public class ExceptionCodes
	{

		/// <summary>
		/// Zero is the only code that ErrorText maps to an empty string, for every lang value, so
		/// an empty result means the code was zero. Every failure code is positive and lies between
		/// 101 and 818.
		/// </summary>
		public const int EFT_E_SUCCESS							= 0 ;

		// Layer 1								
		public const int EFT_E_DATA_LINK_TIMEOUT				= 101 ;
		/// <summary>
		/// The English text for 102 says the data link "was reset" rather than "rejected". Code 101
		/// in the same layer is reported as a data link timeout.
		/// </summary>
		public const int EFT_E_DATA_LINK_REJECT					= 102 ;
		/// <summary>
		/// This is the last code below 200. An input such as 104 or 150 matches no constant, and
		/// ErrorText answers it with "unknown error" whatever the language.
		/// </summary>
		public const int	EFT_E_SOCKET_LINK_ERROR				= 103 ;

		// Layer 3								
		public const int EFT_E_NO_DRIVER_AVAILABLE				= 201 ;
		/// <summary>
		/// Layer 3 has only 201 and 202. The texts ErrorText returns for them speak of a device,
		/// not a driver: 201 says no device is currently available, and 202 says the device is used
		/// by another ECR.
		/// </summary>
		public const int EFT_E_DRIVER_USED						= 202 ;

		// Layer 4							
		public const int EFT_E_SESSION_BUSY						= 301 ;
		/// <summary>
		/// Layer 4 codes run without gaps from 301 to 308, so every value in that range has its own
		/// branch in ErrorText. 302 reports a session with no device attached, while 301 reports a
		/// session that is busy.
		/// </summary>
		public const int EFT_E_SESSION_NOT_CONNECTED			= 302 ;
		/// <summary>
		/// The texts for 303 describe a session that cannot process a request. The lang 4 and lang
		/// 13 branches return noticeably shorter literals than the other languages.
		/// </summary>
		public const int EFT_E_INVALID_REQUEST					= 303 ;
		/// <summary>
		/// A missing amount (304) and an amount of zero (507) are separate codes with separate
		/// texts. A caller that tests for one value does not catch the other.
		/// </summary>
		public const int EFT_E_MISSING_AMOUNT					= 304 ;
		/// <summary>
		/// The English default for 305 starts with a capital letter, unlike most default texts in
		/// ErrorText, which start in lower case. Callers that build sentences around the text see
		/// this difference.
		/// </summary>
		public const int EFT_E_INVALID_ARGUMENTS				= 305 ;
		public const int EFT_E_MESSAGE_IGNORED					= 306 ;
		/// <summary>
		/// 307 reports an invalid session status, whereas 807 reports a request that the current
		/// state does not support. Both concern state, but they have different numbers and texts.
		/// </summary>
		public const int EFT_E_INVALID_STATE					= 307 ;
		/// <summary>
		/// 308 means a device-control command is not supported at all. By contrast, 517 reports a
		/// control command that was tried and failed.
		/// </summary>
		public const int EFT_E_UNSUPPORTED_DEVICE_COMMAND		= 308 ;

		/// <summary>
		/// The 400 block starts at 400 itself, whose English text is "general driver error". The
		/// codes then run without gaps up to 411.
		/// </summary>
		public const int EFT_E_GENERIC_DRIVER_ERROR				= 400 ;
		/// <summary>
		/// This is one of several timeout codes, and their English texts tell them apart by where
		/// time ran out: 101 the data link, 401 the application level, 411 the ECR system, 518 an
		/// ICC control command, 605 the cardholder and 803 the client session.
		/// </summary>
		public const int EFT_E_APPLICATION_TIMEOUT				= 401 ;
		/// <summary>
		/// 402 and 403 both concern records: 402 reports an invalid record size and 403 an invalid
		/// record. Their lang 9 literals share a common start but are not equal.
		/// </summary>
		public const int EFT_E_RECORD_SIZE						= 402 ;
		public const int EFT_E_INVALID_RECORD					= 403 ;
		/// <summary>
		/// 404 and 405 report opposite outcomes: 404 that an operation was not aborted, 405 that it
		/// was aborted. Each has its own text in all languages.
		/// </summary>
		public const int EFT_E_NOT_ABORTED						= 404 ;
		public const int EFT_E_ABORTED							= 405 ;
		/// <summary>
		/// 406 is one of three format codes. 520 concerns the format of a reply and 702 is reported
		/// as a plain format error, each with its own text.
		/// </summary>
		public const int EFT_E_INVALID_FORMAT					= 406 ;
		/// <summary>
		/// 407's English text is "currency entered is not supported". No currency value is passed
		/// in or put into the text.
		/// </summary>
		public const int EFT_E_UNSUPPORTED_CURRENCY				= 407 ;
		/// <summary>
		/// 408's English text, "busy with another operation", names no subject. By contrast, the
		/// texts for 301 (session), 801 (client session) and 521 (terminal) each name what is busy.
		/// </summary>
		public const int EFT_E_DRIVER_BUSY						= 408 ;
		public const int EFT_E_JOURNAL_ACCESS					= 409 ;
		/// <summary>
		/// 410's text is an instruction to close the shift. 504 and 607 instead report that the
		/// shift is already closed.
		/// </summary>
		public const int EFT_E_CLOSE_SHIFT						= 410 ;
		/// <summary>
		/// 411 has the longest English text of all codes, saying the ECR system did not reply to a
		/// message in the given time.
		/// </summary>
		public const int EFT_E_ECR_TIMEOUT						= 411 ;
		/// <summary>
		/// 420 has its own branch whose English default is "unknown error", the same string the
		/// final fallback returns for undefined codes. The unused values 412 to 419 reach that
		/// fallback too.
		/// </summary>
		public const int EFT_E_UNKNOWN_ERROR					= 420 ;

		/// <summary>
		/// The 500 block has a gap at 502. ErrorText treats 502 as undefined and returns "unknown
		/// error" for it in every language.
		/// </summary>
		public const int EFT_E_CLIENT_NOT_READY					= 501 ;
		/// <summary>
		/// Three codes concern the card's position: 503 reports a removed card, 505 asks for a card
		/// to be removed, and 519 reports that no card is present for an ICC command.
		/// </summary>
		public const int EFT_E_CARD_REMOVED						= 503 ;
		/// <summary>
		/// 504 and 607 return identical literals for every lang value except 8, so in most
		/// languages the text alone cannot show which of the two was raised.
		/// </summary>
		public const int EFT_E_SHIFT_CLOSED						= 504 ;
		/// <summary>
		/// For 505, the lang 12 text differs from the English default: lang 12 mentions the
		/// preceding card, while the default only asks to remove the card.
		/// </summary>
		public const int EFT_E_CARD_NOT_REMOVED					= 505 ;
		/// <summary>
		/// 506 only yields a message asking to try later. Nothing in this class schedules or counts
		/// a retry.
		/// </summary>
		public const int EFT_E_TRY_LATER						= 506 ;
		/// <summary>
		/// 507's English text is "amount is zero". Compare 304, which reports a missing amount
		/// parameter rather than a zero value.
		/// </summary>
		public const int EFT_E_AMOUNT_ZERO						= 507 ;
		/// <summary>
		/// 508 is a general refusal whose English text is "not allowed". It carries no detail about
		/// what was refused.
		/// </summary>
		public const int EFT_E_NOT_ALLOWED						= 508 ;
		/// <summary>
		/// 509 to 512 each report one wrong input value, in order: cashier number, ECR ID, print
		/// mode and terminal.
		/// </summary>
		public const int EFT_E_WRONG_CASHIER					= 509 ;
		public const int EFT_E_WRONG_ECRID						= 510 ;
		public const int EFT_E_WRONG_PRINTMODE					= 511 ;
		public const int EFT_E_WRONG_TERMINAL					= 512 ;
		/// <summary>
		/// 513's text is an instruction to carry out the daily closing, not a description of a
		/// failure.
		/// </summary>
		public const int EFT_E_NEED_BALANCE						= 513 ;
		/// <summary>
		/// 514 and 517 return the same lang 4 literal, so an Italian message alone does not tell
		/// these two codes apart.
		/// </summary>
		public const int EFT_E_REQUEST_FAILED					= 514 ;
		/// <summary>
		/// 515 reports an unsupported function, while 818 reports a feature that is not
		/// implemented. The two codes have different texts in every language.
		/// </summary>
		public const int EFT_E_UNSUPPORTED_FUNCTION				= 515 ;
		/// <summary>
		/// 516 returns the same literals as 614 for every lang value except 8. The numeric code is
		/// therefore the only reliable way to tell them apart.
		/// </summary>
		public const int EFT_E_AUTH_FILL_IN_VOUCHER_			= 516 ;
		public const int EFT_E_DEVICE_COMMAND_FAILED			= 517 ;
		/// <summary>
		/// 518 and 519 are the two ICC codes. Their texts keep the ICC abbreviation, written as
		/// "icc" or "Icc" in the lang 8 branches.
		/// </summary>
		public const int EFT_E_ICC_TIMEOUT						= 518 ;
		public const int EFT_E_ICC_CARD_IS_REMOVED				= 519 ;
		public const int EFT_E_INVALID_FORMAT_TRM_REPLY			= 520 ;
		/// <summary>
		/// 521's English text is "terminal is busy". Compare 408 and 301, which describe a busy
		/// operation or session rather than the terminal.
		/// </summary>
		public const int EFT_E_TRM_BUSY							= 521 ;
		/// <summary>
		/// The 600 block runs from 600 to 607 and then from 610 to 621. Values 608 and 609 are
		/// undefined and reach the "unknown error" fallback.
		/// </summary>
		public const int EFT_E_AUTH_FAILED						= 600 ;
		/// <summary>
		/// 600, 601 and 620 share literals in several languages, so the numeric code is needed to
		/// tell them apart. In English, 600 reads "authorization rejected", while 601 and 620 both
		/// read "authorization denied".
		/// </summary>
		public const int EFT_E_AUTH_DENIED						= 601 ;
		/// <summary>
		/// 602 is a general limit code. 613 is the cash withdrawal limit and has its own text.
		/// </summary>
		public const int EFT_E_AUTH_LIMIT_EXCEEDED				= 602 ;
		/// <summary>
		/// 603's English text calls it a duplicate operation.
		/// </summary>
		public const int EFT_E_AUTH_DOUBLE_OPERATION			= 603 ;
		/// <summary>
		/// 604 and 605 both concern the cardholder: 604 an abort and 605 a timeout. Their texts
		/// differ in every language.
		/// </summary>
		public const int EFT_E_AUTH_CARDHOLDER_ABORT			= 604 ;
		public const int EFT_E_AUTH_CARDHOLDER_TIMEOUT			= 605 ;
		/// <summary>
		/// 606's English text combines two facts: the reference number is invalid and the
		/// annulation is invalid.
		/// </summary>
		public const int EFT_E_AUTH_REVERSAL_INVALID			= 606 ;
		public const int EFT_E_AUTH_SHIFT_CLOSED				= 607 ;
		/// <summary>
		/// 610 follows the gap after 607. Its English text is "unknown transaction".
		/// </summary>
		public const int EFT_E_AUTH_UNKNOWN_TRANSACTION			= 610 ;
		/// <summary>
		/// 611 asks the customer to pay with cash or another card. 612 and 613 concern cash
		/// withdrawal being refused or going over its limit.
		/// </summary>
		public const int EFT_E_AUTH_CASH_OR_OTHER_CARD			= 611 ;
		public const int EFT_E_AUTH_CASH_PICKUP_REFUSED			= 612 ;
		public const int EFT_E_AUTH_CASH_LIMIT_EXCEEDED			= 613 ;
		/// <summary>
		/// 614's literals match those of 516 in all languages except lang 8.
		/// </summary>
		public const int EFT_E_AUTH_FILL_IN_VOUCHER				= 614 ;
		/// <summary>
		/// 615's English text is "confiscate card". Its lang 3 literal is the same as 505's lang 3
		/// literal, so French messages do not separate these two codes.
		/// </summary>
		public const int EFT_E_AUTH_CARD_PICKUP					= 615 ;
		/// <summary>
		/// 616 and 617 give instructions to the user: to wait, and to call the bank.
		/// </summary>
		public const int EFT_E_AUTH_WAIT						= 616 ;
		public const int EFT_E_AUTH_CONTACT_BANK				= 617 ;
		/// <summary>
		/// For 618, lang 6 to 12 all return the same English words as the default. Translated texts
		/// exist only for lang 2, 3, 4, 5 and 13.
		/// </summary>
		public const int EFT_E_INVALID_TRACK_DATA				= 618 ;
		/// <summary>
		/// 619 is the incorrect PIN code. Its lang 3 literal is the same string as the English lang
		/// 12 literal.
		/// </summary>
		public const int EFT_E_PIN_INCORRECT					= 619 ;
		/// <summary>
		/// 620's English text equals 601's, and so do most of its other literals. See 600 for the
		/// full group.
		/// </summary>
		public const int EFT_E_AUTH_DENIED_MSC					= 620 ;
		/// <summary>
		/// 621 is the last authorization code. Only its lang 2 branch holds a translated text.
		/// </summary>
		public const int EFT_E_AUTH_CARD_EXPIRED				= 621 ;
		/// <summary>
		/// 701 and 702 are the only codes in the 700 range. 701's English text is "invalid field
		/// width", not a buffer message.
		/// </summary>
		public const int EFT_E_FIELD_OUT_OF_BUFFER				= 701 ;
		public const int EFT_E_FORMAT_ERROR						= 702 ;
		/// <summary>
		/// The 800 block runs from 801 to 807 and from 809 to 818, so 808 is undefined. 801's
		/// English text names the client session as busy.
		/// </summary>
		public const int EFT_E_CLIENT_SESSION_BUSY				= 801 ;
		/// <summary>
		/// 802's English text speaks of an application error. No exception object or message is
		/// passed into ErrorText, so the text never includes exception details.
		/// </summary>
		public const int EFT_E_EXCEPTION						= 802 ;
		/// <summary>
		/// 803's English text is "client session timeout". Its lang 7 literal is the same words
		/// with a capital letter.
		/// </summary>
		public const int EFT_E_TIMEOUT							= 803 ;
		/// <summary>
		/// 804's English text says that no transaction is currently prepared to be committed.
		/// </summary>
		public const int EFT_E_NOT_PREPARED						= 804 ;
		/// <summary>
		/// 805 and 815 both concern the driver process: 805 is a connection problem and 815 is a
		/// failed connect. Each has its own text.
		/// </summary>
		public const int EFT_E_SOCKET_ERROR						= 805 ;
		/// <summary>
		/// 806's English text says that no operation is currently pending.
		/// </summary>
		public const int EFT_E_NO_OPERATION_PENDING				= 806 ;
		/// <summary>
		/// Compare 307: 807 reports a request that the current state does not support, rather than
		/// an invalid session status.
		/// </summary>
		public const int EFT_E_STATE_UNEXPECTED					= 807 ;
		/// <summary>
		/// 809 and 810 concern event sinks: 809 reports that none are left, and 810 reports an
		/// invalid sink reference.
		/// </summary>
		public const int EFT_E_OUT_OF_SINKS						= 809 ;
		public const int EFT_E_INVALID_SINK						= 810 ;
		/// <summary>
		/// 811's English text says that no receipt data is available.
		/// </summary>
		public const int EFT_E_RECEIPT_UNAVAILABLE				= 811 ;
		/// <summary>
		/// 812's English text is "invalid attribute reference". The text names no attribute.
		/// </summary>
		public const int EFT_E_INVALID_ATTRIBUTE_REF			= 812 ;
		/// <summary>
		/// 813 and 816 report that application information and device information, respectively,
		/// are not available.
		/// </summary>
		public const int EFT_E_NO_APPLICATION					= 813 ;
		/// <summary>
		/// 814's English text is "client session closed".
		/// </summary>
		public const int EFT_E_CLIENT_SOCKET_CLOSED				= 814 ;
		public const int EFT_E_CLIENT_NO_CONNECT				= 815 ;
		public const int EFT_E_NO_DEVICE						= 816 ;
		/// <summary>
		/// For 817, lang 12, lang 13 and the default all return "buffer overflow", and lang 4
		/// returns the same words capitalised.
		/// </summary>
		public const int EFT_E_BUFFER_OVERFLOW					= 817 ;
		/// <summary>
		/// 818 is the highest defined code. Any larger value, and any negative one, reaches the
		/// "unknown error" fallback.
		/// </summary>
		public const int EFT_E_NOT_IMPLEMENTED					= 818 ;

		/// <summary>
		/// Returns the message text for a result code in the chosen language. The method compares
		/// exceptionCode against each constant in turn, and the first match enters a nested chain
		/// on lang. Because the constants are distinct, at most one branch can match, and branch
		/// order only affects how many comparisons run (86 to reach 818). For example,
		/// ErrorText(305, 3) returns the French literal, ErrorText(305, 1) and ErrorText(305, 99)
		/// return the English default, and ErrorText(808, 2) returns "unknown error".
		/// </summary>
		public static string ErrorText( int exceptionCode, int lang )
		{
			// Every path assigns strErr exactly once before the return, so it needs no initial
			// value and the method never returns null.
			String strErr ;
			// LANGUAGES: 1-eng|2-ger|3-fre|4-ita|5-pol|6-hun
			
			if ( exceptionCode == EFT_E_SUCCESS						)	
			{
				// Zero returns an empty string regardless of lang. It is the only branch that
				// ignores the language number entirely.
				strErr = ""	;
			}	

				// Layer 1								
			else if ( exceptionCode == EFT_E_DATA_LINK_TIMEOUT				)	
			{
				// Every language chain follows this pattern: lang 2 to 13 each get their own
				// literal, and any other number, including 1, 0 and negatives, gets the English
				// default. Sequences such as &#252; are stored as part of the literal and returned
				// exactly as written, without any decoding.
				if		( lang == 2 )	strErr = "Zeit&#252;berlauf der Datenverbindung" 		;   // GER
				else if ( lang == 3 )	strErr = "Time-out de la liaison de donn&#233;es";   // FRE
				else if ( lang == 4 )	strErr = "Timeout di connessione" ;
				else if ( lang == 5 )	strErr = "Przekroczenie czasu po&#179;&#177;czenia" ;
				else if ( lang == 6 )	strErr = "Id&#245;t&#250;ll&#233;p&#233;s az adatkapcsolatban" ;
				else if ( lang == 7 )	strErr = "Postopek prekinjen" ;   // SLO
				else if ( lang == 8 )	strErr = "Vremenski prekid veze podataka" ;   // CRO
				else if ( lang == 9 )	strErr = "P&#248;ekro&#232;en&#237; &#232;asu datov&#233;ho okruhu" ;   //CZE
				else if ( lang == 10 )	strErr = "Uplynutie &#232;asu d&#225;tov&#233;ho spojenia" ;   //SLK
				else if ( lang == 11 )	strErr = "&#206;ntrerupere conexiune date" ;   //ROM
				else if ( lang == 12 )	strErr = "data link timeout" ;   //ENG
				else if ( lang == 13 )	strErr = "Timeout de conexi&#243;n de datos" ;   // SPA
				else					strErr = "data link timeout"				;	// ENG
			}

			else if ( exceptionCode == EFT_E_DATA_LINK_REJECT				)	
			{
				// For 102, lang 12 and the default both read "the data link was reset", so
				// ErrorText(102, 12) equals ErrorText(102, 1).
				if		( lang == 2 )	strErr = "Die Datenverbindung wurde zur&#252;ckgesetzt" ;
				else if ( lang == 3 )	strErr = "La liaison de donn&#233;es a &#233;t&#233; refus&#233;e" ;   // FRE
				else if ( lang == 4 )	strErr = "La connessione &#232; stata rifiutata" ;
				else if ( lang == 5 )	strErr = "Po&#179;&#177;czenie zosta&#179;o anulowane" ;
				else if ( lang == 6 )	strErr = "Az adatkapcsolat helyre&#225;ll&#237;t&#225;sra ker&#252;lt" ;
				else if ( lang == 7 )	strErr = "Postopek zavrnjen" ;   // SLO
				else if ( lang == 8 )	strErr = "Veza podataka je ponovo uspostavljena" ;   // CRO
				else if ( lang == 9 )	strErr = "Datov&#253; okruh pozastaven" ;   //CZE
				else if ( lang == 10 )	strErr = "D&#225;tov&#233; spojenie bolo vynulovan&#233;" ;   //SLK
				else if ( lang == 11 )	strErr = "Respingere conexiune date" ;   //ROM
				else if ( lang == 12 )	strErr = "the data link was reset" ;   //ENG
				else if ( lang == 13 )	strErr = "La conexi&#243;n de datos fue rechazado" ;   // SPA
				else					strErr = "the data link was reset"			;	// ENG
			}

			else if ( exceptionCode == EFT_E_SOCKET_LINK_ERROR				)	
			{
				// For 103, the lang 13 literal keeps the English words "socket link" inside its
				// text. Lang 12 and the default both return "the socket link was reset".
				if		( lang == 2 )	strErr = "Die Socketverbindung wurde zur&#252;ckgesetzt" ;
				else if ( lang == 3 )	strErr = "Erreur de la liaison socket" ;   // FRE
				else if ( lang == 4 )	strErr = "La connessione socket &#232; stata rifiutata" ;
				else if ( lang == 5 )	strErr = "Po&#179;&#177;czenie z gniazdem zosta&#179;o anulowane" ;
				else if ( lang == 6 )	strErr = "A socket-kapcsolat helyre&#225;ll&#237;t&#225;sra ker&#252;lt" ;
				else if ( lang == 7 )	strErr = "Napaka v povezavi" ;   // SLO
				else if ( lang == 8 )	strErr = "Veza uti&#232;nice je ponovo uspostavljena" ;   // CRO
				else if ( lang == 9 )	strErr = "Socket-spojen&#237; pozastaveno" ;   //CZE
				else if ( lang == 10 )	strErr = "Soketov&#233; spojenie bolo vynulovan&#233;" ;   //SLK
				else if ( lang == 11 )	strErr = "Eroare conexiune" ;   //ROM
				else if ( lang == 12 )	strErr = "the socket link was reset" ;   //ENG
				else if ( lang == 13 )	strErr = "socket link fue rechazado" ;   // SPA
				else					strErr = "the socket link was reset"		;	// ENG
			}

				// Layer 3							
			else if ( exceptionCode == EFT_E_NO_DRIVER_AVAILABLE			)	
			{
				// For 201, ErrorText(201, 12) and ErrorText(201, 0) both give "no device is
				// currently available". Only lang 2 to 11 and 13 return other literals.
				if		( lang == 2 )	strErr = "Zurzeit ist kein Ger&#228;t verf&#252;gbar" ;
				else if ( lang == 3 )	strErr = "Aucun dispositif n'est actuellement disponible" ;   // FRE
				else if ( lang == 4 )	strErr = "Nessun dispositivo presente" ;
				else if ( lang == 5 )	strErr = "W tej chwili &#191;adne urz&#177;dzenie nie jest dost&#234;pne" ;
				else if ( lang == 6 )	strErr = "Jelenleg egy eszk&#246;z sem &#225;ll rendelkez&#233;sre" ;
				else if ( lang == 7 )	strErr = "Terminal ni na voljo" ;   // SLO
				else if ( lang == 8 )	strErr = "Trenutno nema dostupnih ure&#240;aja" ;   // CRO
				else if ( lang == 9 )	strErr = "Moment&#225;ln&#236; &#190;&#225;dn&#253; apar&#225;t k dispozici" ;   //CZE
				else if ( lang == 10 )	strErr = "Moment&#225;lne nie je k dispoz&#237;cii &#190;iadny pr&#237;stroj" ;   //SLK
				else if ( lang == 11 )	strErr = "Pe moment nu este disponibil nici un aparat" ;   //ROM
				else if ( lang == 12 )	strErr = "no device is currently available" ;   //ENG
				else if ( lang == 13 )	strErr = "ningun dispositivo disponible" ;   // SPA
				else					strErr = "no device is currently available"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_DRIVER_USED					)	
			{
				// For 202, lang 7 is the only branch whose literal lacks the letters ECR. Every
				// other branch and the default keep them.
				if		( lang == 2 )	strErr = "Zurzeit ist das Ger&#228;t durch andere ECR besetzt" ;   // GER
				else if ( lang == 3 )	strErr = "Le dispositif est actuellement utilis&#233; par un autre ECR" ;   // FRE
				else if ( lang == 4 )	strErr = "Il dispositivo &#232; occupato con un altro ECR" ;
				else if ( lang == 5 )	strErr = "W tej chwili urz&#177;dzenie jest zaj&#234;te przez inne ECR" ;
				else if ( lang == 6 )	strErr = "Jelenleg az eszk&#246;zt egy m&#225;sik ECR haszn&#225;lja" ;
				else if ( lang == 7 )	strErr = "Terminal v uporabi pri drugi blagajni" ;   // SLO
				else if ( lang == 8 )	strErr = "Trenutno je ure&#240;aj zauzet s drugim ECR" ;   // CRO
				else if ( lang == 9 )	strErr = "Moment&#225;ln&#236; je apar&#225;t obsazen jin&#253;my ECR z&#225;kazn&#237;ky" ;   //CZE
				else if ( lang == 10 )	strErr = "Moment&#225;lne je pr&#237;stroj obsaden&#253; in&#253;m ECR" ;   //SLK
				else if ( lang == 11 )	strErr = "Pe moment aparatul este utilizat de al&#254;i ECR" ;   //ROM
				else if ( lang == 12 )	strErr = "the device is currently used by other ECR" ;   //ENG
				else if ( lang == 13 )	strErr = "dispositivo ocupado por otro ECR" ;   // SPA
				else					strErr = "the device is currently used by other ECR" ;	// ENG
			}

				// Layer 4							
			else if ( exceptionCode == EFT_E_SESSION_BUSY					)	
			{
				// For 301, lang 7 returns the English words "Session busy", so a caller asking for
				// lang 7 still gets English text for this code.
				if		( lang == 2 )	strErr = "Die Sitzung ist mit einer anderen Operation besch&#228;ftigt" ;
				else if ( lang == 3 )	strErr = "La session en cours est occup&#233;e par une autre op&#233;ration" ;
				else if ( lang == 4 )	strErr = "La sessione &#232; in uso da un altra operazione" ;   // ITA
				else if ( lang == 5 )	strErr = "W tej sesji wykonywana jest inna operacja" ;
				else if ( lang == 6 )	strErr = "Az &#252;l&#233;s jelenleg egy m&#225;sik m&#251;velettel foglalkozik" ;
				else if ( lang == 7 )	strErr = "Session busy" ;   // SLO
				else if ( lang == 8 )	strErr = "Sjednica se bavi s drugom operacijom" ;   // CRO
				else if ( lang == 9 )	strErr = "Relace je moment&#225;ln&#236; zam&#236;stn&#225;na jin&#253;mi v&#253;kony" ;   //CZE
				else if ( lang == 10 )	strErr = "Rel&#225;cia je zanepr&#225;zdnen&#225;  inou oper&#225;ciou" ;   //SLK
				else if ( lang == 11 )	strErr = "Sesiunea este indisponibil&#227; datorit&#227; altor opera&#254;iuni" ;   //ROM
				else if ( lang == 12 )	strErr = "session is busy with another operation" ;   //ENG
				else if ( lang == 13 )	strErr = "Sesi&#243;n ocupada por otra operaci&#243;n" ;   // SPA
				else					strErr = "session is busy with another operation"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_SESSION_NOT_CONNECTED			)	
			{
				// For 302, lang 7 again returns English ("Session not connected"). Lang 12 and the
				// default return "session is not connected to a device".
				if		( lang == 2 )	strErr = "Die Sitzung ist mit keinem Ger&#228;t verbunden" ;
				else if ( lang == 3 )	strErr = "La session n'est connect&#233;e &#224; aucun dispositif" ;
				else if ( lang == 4 )	strErr = "La sessione non &#232; collegata a nessun dispositivo" ;
				else if ( lang == 5 )	strErr = "Brak po&#179;&#177;czenia z urz&#177;dzeniem w tej sesji" ;
				else if ( lang == 6 )	strErr = "Az &#252;l&#233;s nem kapcsol&#243;dik semmilyen eszk&#246;zh&#246;z" ;
				else if ( lang == 7 )	strErr = "Session not connected" ;   // SLO
				else if ( lang == 8 )	strErr = "Sjednica nije povezana s drugim ure&#240;ajem" ;   // CRO
				else if ( lang == 9 )	strErr = "Relace nen&#237; napojena na apar&#225;t" ;   //CZE
				else if ( lang == 10 )	strErr = "Rel&#225;cia nie je spojen&#225; so &#190;iadnym pr&#237;strojom" ;   //SLK
				else if ( lang == 11 )	strErr = "Sesiunea nu este conectat&#227; la dispozitiv" ;   //ROM
				else if ( lang == 12 )	strErr = "session is not connected to a device" ;   //ENG
				else if ( lang == 13 )	strErr = "Sesi&#243;n no conectada al dispositivo";   // SPA
				else					strErr = "session is not connected to a device" ;	// ENG
			}

			else if ( exceptionCode == EFT_E_INVALID_REQUEST				)	
			{
				// For 303, lang 12 and the default both return "the session cannot process the
				// request". The lang 13 literal carries its own trailing comment like the default
				// line.
				if		( lang == 2 )	strErr = "Die Sitzung kann die Anfrage nicht bearbeiten" ;
				else if ( lang == 3 )	strErr = "La requ&#234;te ne peut pas &#234;tre trait&#233;e durant cette session" ;
				else if ( lang == 4 )	strErr = "Richiesta non valida" ;
				else if ( lang == 5 )	strErr = "Brak mo&#191;liwo&#182;ci przetwarzania zapytania w tej sesji" ;
				else if ( lang == 6 )	strErr = "Az &#252;l&#233;s nem tudja feldolgozni a k&#233;r&#233;st" ;
				else if ( lang == 7 )	strErr = "Neveljavna zahteva" ;   // SLO
				else if ( lang == 8 )	strErr = "Sjednica ne mo&#190;e obraditi upit" ;   // CRO
				else if ( lang == 9 )	strErr = "Relace moment&#225;ln&#236; nem&#249;&#190;e popt&#225;vku zpracovat" ;   //CZE
				else if ( lang == 10 )	strErr = "Rel&#225;cia nem&#244;&#190;e spracova&#187; dotaz" ;   //SLK
				else if ( lang == 11 )	strErr = "Sesiunea nu poate prelucra solicitarea" ;   //ROM
				else if ( lang == 12 )	strErr = "the session cannot process the request" ;   //ENG
				else if ( lang == 13 )	strErr = "Demanda no valida"			;	// SPA
				else					strErr = "the session cannot process the request"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_MISSING_AMOUNT				)	
			{
				// For 304, the lang 3 and lang 4 literals put the parameter name in single quotes.
				// ErrorText(304, 99) returns "missing amount parameter".
				if		( lang == 2 )	strErr = "Fehlender Betragsparameter" ;
				else if ( lang == 3 )	strErr = "Le param&#232;tre 'montant' n'a pas &#233;t&#233; specifi&#233;" ;   // FRE
				else if ( lang == 4 )	strErr = "Parametro 'importo' non specificato" ;
				else if ( lang == 5 )	strErr = "Brak parametru kwoty" ;
				else if ( lang == 6 )	strErr = "Hi&#225;nyz&#243; &#246;sszegparam&#233;ter" ;
				else if ( lang == 7 )	strErr = "Manjka parameter zneska" ;   // SLO
				else if ( lang == 8 )	strErr = "Nedostaje parametar iznosa" ;   // CRO
				else if ( lang == 9 )	strErr = "Chyb&#236;j&#237;c&#237; &#250;daje o &#232;&#225;stce" ;   //CZE
				else if ( lang == 10 )	strErr = "Ch&#253;baj&#250;ci parameter &#232;iastky" ;   //SLK
				else if ( lang == 11 )	strErr = "Parametru sum&#227; lips&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "missing amount parameter" ;   //ENG
				else if ( lang == 13 )	strErr = "falta par&#225;metro importe"		;	// SPA
				else					strErr = "missing amount parameter"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_INVALID_ARGUMENTS				)	
			{
				// For 305, ErrorText(305, 6) returns the Hungarian literal exactly as stored: its
				// leading &#201; stays as those six characters. Lang 12 and the default return the
				// capitalised English sentence.
				if		( lang == 2 )	strErr = "Ung&#252;ltige Argumente beim Aufruf einer Sitzungsoperation";   // GER
				else if ( lang == 3 )	strErr = "Arguments pas valables lors d'une op&#233;ration de session";   // FRE
				else if ( lang == 4 )	strErr = "Argomenti non validi";   // ITA
				else if ( lang == 5 )	strErr = "Niepoprawne argumenty podczas wywo&#179;ania operacji sesji";
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen argumentumok az egyik &#252;l&#233;sm&#251;velet felh&#237;v&#225;sakor";
				else if ( lang == 7 )	strErr = "Neveljavni argumenti";   // SLO
				else if ( lang == 8 )	strErr = "Poni&#185;teni argumenti kod poziva operacije sjednice";   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#233; d&#249;vody k v&#253;zv&#236; k relaci";   // CZE
				else if ( lang == 10 )	strErr = "Neplatn&#233; argumenty pri inicializ&#225;cii oper&#225;cie rel&#225;cie";   //SLK
				else if ( lang == 11 )	strErr = "Argumente invalide";   //ROM
				else if ( lang == 12 )	strErr = "Invalid argument when calling up a session operation";   //ENG
				else if ( lang == 13 )	strErr = "Argumento invalido"		;			// SPA
				else					strErr = "Invalid argument when calling up a session operation";	// ENG
			}

			else if ( exceptionCode == EFT_E_MESSAGE_IGNORED				)	
			{
				// For 306, lang 12 and the default both return "message ignored". No language
				// branch is special here.
				if		( lang == 2 )	strErr = "Nachricht wurde ignoriert";   // GER
				else if ( lang == 3 )	strErr = "Le message a &#233;t&#233; ignor&#233;";
				else if ( lang == 4 )	strErr = "Messaggio ignorato";
				else if ( lang == 5 )	strErr = "Wiadomo&#182;&#230; zosta&#179;a zignorowana";
				else if ( lang == 6 )	strErr = "Az &#252;zenet figyelmen k&#237;v&#252;l hagyva";
				else if ( lang == 7 )	strErr = "Sporo&#232;ilo neupo&#185;tevano" ;   // SLO
				else if ( lang == 8 )	strErr = "Poruka je ignorirana" ;   // CRO
				else if ( lang == 9 )	strErr = "Zpr&#225;va byla ignorov&#225;na" ;   //CZE
				else if ( lang == 10 )	strErr = "Spr&#225;va bola ignorovan&#225;" ;   //SLK
				else if ( lang == 11 )	strErr = "Mesajul a fost ignorat" ;   //ROM
				else if ( lang == 12 )	strErr = "message ignored" ;   //ENG
				else if ( lang == 13 )	strErr = "Mensaje ignorado"		;		// SPA
				else					strErr = "message ignored"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_INVALID_STATE					)	
			{
				// For 307, the lang 4 literal quotes an 'open-request' command, and the lang 11
				// literal also quotes a command name, which makes both longer than the others.
				// English returns "invalid session status".
				if		( lang == 2 )	strErr = "Ung&#252;ltiger Status";   // GER
				else if ( lang == 3 )	strErr = "Etat pas valable";   // FRE
				else if ( lang == 4 )	strErr = "Stato sessione non valido, mandare prima il comando 'open-request'";   // ITA
				else if ( lang == 5 )	strErr = "Niepoprawny status";
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen st&#225;tusz";
				else if ( lang == 7 )	strErr = "Neveljaven postopek";   // SLO
				else if ( lang == 8 )	strErr = "Neva&#190;e&#230;i status";   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#253; status" ;   //CZE
				else if ( lang == 10 )	strErr = "Neplatn&#253; stav" ;   //SLK
				else if ( lang == 11 )	strErr = "Sesiune invalid&#227;, da&#254;i mai &#238;nt&#226;i comanda 'ini&#254;iere solicitare'" ;   //ROM
				else if ( lang == 12 )	strErr = "invalid session status" ;   //ENG
				else if ( lang == 13 )	strErr = "estado sesi&#243;n invalido"		;		// SPA
				else					strErr = "invalid session status"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_UNSUPPORTED_DEVICE_COMMAND		)	
			{
				// For 308, the lang 2, 9 and 10 literals keep the term Device-Control inside their
				// texts. English returns "unsupported device control command".
				if		( lang == 2 )	strErr = "Das angegebene Device-Control Kommando wird nicht unterst&#252;tzt";   // GER
				else if ( lang == 3 )	strErr = "La commande de contr&#244;le du dispositif indiqu&#233;e n'est pas support&#233;e";   // FRE
				else if ( lang == 4 )	strErr = "Comando non gestito dal dispositivo";   // ITA
				else if ( lang == 5 )	strErr = "Podane polecenie kontroli urz&#177;dzenia jest nieobs&#179;ugiwane";
				else if ( lang == 6 )	strErr = "A megadott eszk&#246;zvez&#233;rl&#233;si utas&#237;t&#225;s nem t&#225;mogatott";
				else if ( lang == 7 )	strErr = "Izvedba postopka ni podprta";   // SLO
				else if ( lang == 8 )	strErr = "Navedeni ure&#240;aj za upravljanje nije podr&#190;an";   // CRO
				else if ( lang == 9 )	strErr = "Zadan&#253; Device-Control p&#248;&#237;kaz nebyl akceptov&#225;n";   // CZE
				else if ( lang == 10 )	strErr = "Uveden&#253; pr&#237;kaz Device-Control sa nepodporuje";   // SLK
				else if ( lang == 11 )	strErr = "Comanda nu poate fi sus&#254;inut&#227;";   //ROM
				else if ( lang == 12 )	strErr = "unsupported device control command";   //ENG
				else if ( lang == 13 )	strErr = "Comando no gestionado por dispositivo"		;		// SPA
				else					strErr = "unsupported device control command"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_GENERIC_DRIVER_ERROR			)	
			{
				// For 400, the lang 9 literal is character-for-character the same as 420's lang 9
				// literal, so Czech messages do not separate a driver error from an unknown error.
				if		( lang == 2 )	strErr = "Allgemeiner Treiberfehler";   // GER
				else if ( lang == 3 )	strErr = "Erreur g&#233;n&#233;rique du pilote";   // FRE
				else if ( lang == 4 )	strErr = "Errore generico del driver";   // ITA
				else if ( lang == 5 )	strErr = "Og&#243;lny b&#179;&#177;d sterownika";
				else if ( lang == 6 )	strErr = "&#193;ltal&#225;nos eszk&#246;zmeghajt&#243; hiba";
				else if ( lang == 7 )	strErr = "Splo&#185;na napaka gonilnika";   // SLO
				else if ( lang == 8 )	strErr = "Op&#230;a gre&#185;ka pogonskog ure&#240;aja";   // CRO
				else if ( lang == 9 )	strErr = "V&#185;eobecn&#225; chyba v zad&#225;n&#237;";   //CZE
				else if ( lang == 10 )	strErr = "V&#185;eobecn&#225; chyba ovl&#225;da&#232;ov";   //SLK
				else if ( lang == 11 )	strErr = "Eroare general&#227; la driver";   //ROM
				else if ( lang == 12 )	strErr = "general driver error";   //ENG
				else if ( lang == 13 )	strErr = "Error general del driver"		;		// SPA
				else					strErr = "general driver error"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_APPLICATION_TIMEOUT			)	
			{
				// For 401, ErrorText(401, 12) and ErrorText(401, 5000) both return "timeout on the
				// application level". The texts of the other timeout codes are listed with their
				// constants.
				if		( lang == 2 )	strErr = "Zeit&#252;berlauf auf Anwendungsebene";   // GER
				else if ( lang == 3 )	strErr = "Time-out au niveau de l'application";   // FRE
				else if ( lang == 4 )	strErr = "Timeout di applicazione";   // ITA
				else if ( lang == 5 )	strErr = "Przekroczenie czasu w warstwie aplikacji";
				else if ( lang == 6 )	strErr = "Id&#245;t&#250;ll&#233;p&#233;s az alkalmas szintj&#233;n";
				else if ( lang == 7 )	strErr = "Povpra&#185;evanje prekinjeno" ;   // SLO
				else if ( lang == 8 )	strErr = "Vremenski prekid razina primjene" ;   // CRO
				else if ( lang == 9 )	strErr = "P&#248;ekro&#232;en&#237; &#232;asu k transakci" ;   // CZE
				else if ( lang == 10 )	strErr = "Uplynutie &#232;asu na &#250;rovni aplik&#225;cie" ;   //SLK
				else if ( lang == 11 )	strErr = "&#206;ntrerupere aplica&#254;ie" ;   //ROM
				else if ( lang == 12 )	strErr = "timeout on the application level" ;   //ENG
				else if ( lang == 13 )	strErr = "timeout al nivel de aplicaci&#243;n"		;		// SPA
				else					strErr = "timeout on the application level"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_RECORD_SIZE					)	
			{
				// For 402, lang 12 and the default return "invalid record size". The lang 9
				// literal here begins with the whole lang 9 literal of 403.
				if		( lang == 2 )	strErr = "Ung&#252;ltige Recordgr&#246;sse";
				else if ( lang == 3 )	strErr = "La dimension de l'enregistrement n'est pas valable";
				else if ( lang == 4 )	strErr = "Dimensione del record non valida";   // ITA
				else if ( lang == 5 )	strErr = "Niepoprawna wielko&#182;&#230; zbioru danych";
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen rekordm&#233;ret";
				else if ( lang == 7 )	strErr = "Neveljavna velikost zapisa" ;   // SLO
				else if ( lang == 8 )	strErr = "Nevaljana veli&#232;ina zapisa" ;   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#225; velikost z&#225;znamu" ;   // CZE
				else if ( lang == 10 )	strErr = "Neplatn&#225; ve&#181;kos&#187; z&#225;znamu" ;   //SLK
				else if ( lang == 11 )	strErr = "Dimensiune &#238;nregistrare invalid&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "invalid record size" ;   //ENG
				else if ( lang == 13 )	strErr = "tama&#241;o de archivo invalido"		;		// SPA
				else					strErr = "invalid record size"		;			// ENG
			}

			else if ( exceptionCode == EFT_E_INVALID_RECORD					)	
			{
				// For 403, the lang 9 literal is a prefix of 402's lang 9 literal, so the two
				// codes still yield different Czech strings.
				if		( lang == 2 )	strErr = "Ung&#252;ltiger Record";
				else if ( lang == 3 )	strErr = "Enregistrement pas valable";   // FRE
				else if ( lang == 4 )	strErr = "Record non valido";
				else if ( lang == 5 )	strErr = "Niepoprawny zbi&#243;r danych";
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen rekord";
				else if ( lang == 7 )	strErr = "Neveljaven zapis";   // SLO
				else if ( lang == 8 )	strErr = "Nevaljani zapis";   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#225; velikost";   //CZE
				else if ( lang == 10 )	strErr = "Neplatn&#253; z&#225;znam";   //SLK
				else if ( lang == 11 )	strErr = "&#206;nregistrare invalid&#227;";   //ROM
				else if ( lang == 12 )	strErr = "invalid record";   //ENG
				else if ( lang == 13 )	strErr = "archivo invalido"		;		// SPA
				else					strErr = "invalid record"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_NOT_ABORTED					)	
			{
				// For 404, lang 12 and the default both return "operation not aborted". The 405
				// branch below mirrors it with the opposite meaning.
				if		( lang == 2 )	strErr = "Die Operation wurde nicht abgebrochen";
				else if ( lang == 3 )	strErr = "L'op&#233;ration est encore en cours";   // FRE
				else if ( lang == 4 )	strErr = "Operazione non interrotta";
				else if ( lang == 5 )	strErr = "Operacja nie zosta&#179;a anulowana";
				else if ( lang == 6 )	strErr = "A m&#251;velet nem szakadt meg";
				else if ( lang == 7 )	strErr = "Postopek ni prekinjen" ;   // SLO
				else if ( lang == 8 )	strErr = "Operacija nije bila prekinuta" ;   // CRO
				else if ( lang == 9 )	strErr = "V&#253;kon nebyl p&#248;eru&#185;en" ;   //CZE
				else if ( lang == 10 )	strErr = "Oper&#225;cia nebola zru&#185;en&#225;" ;   //SLK
				else if ( lang == 11 )	strErr = "Opera&#254;iunea nu a fost abandonat&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "operation not aborted" ;   //ENG
				else if ( lang == 13 )	strErr = "operati&#243;n no apollada"		;		// SPA
				else					strErr = "operation not aborted"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_ABORTED						)	
			{
				// For 405, lang 7 returns the same literal as 101's lang 7 branch, so a Slovenian
				// message alone does not separate an aborted operation from a data link timeout.
				if		( lang == 2 )	strErr = "Die Operation wurde abgebrochen";
				else if ( lang == 3 )	strErr = "L'op&#233;ration a &#233;t&#233; interrompue";   // FRE
				else if ( lang == 4 )	strErr = "Operazione interrotta";
				else if ( lang == 5 )	strErr = "Operacja zosta&#179;a anulowana";
				else if ( lang == 6 )	strErr = "A m&#251;velet megszakadt";
				else if ( lang == 7 )	strErr = "Postopek prekinjen" ;   // SLO
				else if ( lang == 8 )	strErr = "Operacija je bila prekinuta" ;   // CRO
				else if ( lang == 9 )	strErr = "V&#253;kon byl p&#248;eru&#185;en" ;   //CZE
				else if ( lang == 10 )	strErr = "Oper&#225;cia bola zru&#185;en&#225;" ;   //SLK
				else if ( lang == 11 )	strErr = "Opera&#254;iunea a fost abandonat&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "operation aborted" ;   //ENG
				else if ( lang == 13 )	strErr = "operati&#243;n interrumpida"		;		// SPA
				else					strErr = "operation aborted"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_INVALID_FORMAT					)	
			{
				// For 406, lang 9 and lang 10 return identical literals, and the default is
				// "invalid format". For lang 7, the literal is one that 401 and 514 also use in
				// related forms.
				if		( lang == 2 )	strErr = "Ung&#252;ltiges Format";
				else if ( lang == 3 )	strErr = "Format pas valable";   // FRE
				else if ( lang == 4 )	strErr = "Formato non valido";
				else if ( lang == 5 )	strErr = "Niepoprawny format";
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen form&#225;tum";
				else if ( lang == 7 )	strErr = "Napaka pri povpra&#185;evanju" ;   // SLO
				else if ( lang == 8 )	strErr = "Neispravan oblik" ;   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#253; form&#225;t" ;   //CZE
				else if ( lang == 10 )	strErr = "Neplatn&#253; form&#225;t" ;   //SLK
				else if ( lang == 11 )	strErr = "Format invalid" ;   //ROM
				else if ( lang == 12 )	strErr = "invalid format" ;   //ENG
				else if ( lang == 13 )	strErr = "formato invalido"		;		// SPA
				else					strErr = "invalid format"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_UNSUPPORTED_CURRENCY			)	
			{
				// For 407, lang 12 and the default both return "currency entered is not
				// supported". No currency code is inserted into the text.
				if		( lang == 2 )	strErr = "Die angegebene W&#228;hrung wird nicht unterst&#252;tzt";   // GER
				else if ( lang == 3 )	strErr = "La devise indiqu&#233;e n'est pas support&#233;e";   // FRE
				else if ( lang == 4 )	strErr = "Valuta non supportata";   // ITA
				else if ( lang == 5 )	strErr = "Podana waluta nie jest obs&#179;ugiwana";
				else if ( lang == 6 )	strErr = "A megadott p&#233;nznem nem t&#225;mogatott";
				else if ( lang == 7 )	strErr = "Neveljavna valuta" ;   // SLO
				else if ( lang == 8 )	strErr = "Navedena valuta nije podr&#190;ana" ;   // CRO
				else if ( lang == 9 )	strErr = "Zadan&#225; m&#236;na nebyla akceptov&#225;na" ;   //CZE
				else if ( lang == 10 )	strErr = "Uveden&#225; mena sa nepodporuje" ;   //SLK
				else if ( lang == 11 )	strErr = "Moneda nu este sus&#254;inut&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "currency entered is not supported" ;   //ENG
				else if ( lang == 13 )	strErr = "Divisa no apollada"		;		// SPA
				else					strErr = "currency entered is not supported"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_DRIVER_BUSY					)	
			{
				// For 408, ErrorText(408, 0) gives "busy with another operation", the same words
				// that end the English texts of 301 and 801.
				if		( lang == 2 )	strErr = "mit anderer Operation besch&#228;ftigt";   // GER
				else if ( lang == 3 )	strErr = "Occup&#233; par une autre application";
				else if ( lang == 4 )	strErr = "Il driver &#232; occupato con un'altra operazione";   // ITA
				else if ( lang == 5 )	strErr = "Jest zaj&#234;ty wykonywaniem innej operacji";
				else if ( lang == 6 )	strErr = "M&#225;sik m&#251;velettel elfoglalt";   // HUN
				else if ( lang == 7 )	strErr = "Stre&#190;nik zaseden" ;   // SLO
				else if ( lang == 8 )	strErr = "Bavi se s drugom operacijom";   // CRO
				else if ( lang == 9 )	strErr = "Zam&#236;stn&#225;n jin&#253;mi v&#253;kony" ;   // CZE
				else if ( lang == 10 )	strErr = "zanepr&#225;zdnen&#225; s inou oper&#225;ciou" ;   //SLK
				else if ( lang == 11 )	strErr = "Ocupat cu alt&#227; opera&#254;iune" ;   //ROM
				else if ( lang == 12 )	strErr = "busy with another operation" ;   //ENG
				else if ( lang == 13 )	strErr = "ocupado con otra operati&#243;n"		;		// SPA
				else					strErr = "busy with another operation"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_JOURNAL_ACCESS					)	
			{
				// For 409, the lang 13 literal keeps the English word "journal". Lang 12 and the
				// default return "journal access failed".
				if		( lang == 2 )	strErr = "Journalzugriff fehlgeschlagen";
				else if ( lang == 3 )	strErr = "L'acc&#232;s au journal a &#233;chou&#233;";   // FRE
				else if ( lang == 4 )	strErr = "Accesso al giornale fallito";   // ITA
				else if ( lang == 5 )	strErr = "Dost&#234;p do dziennika nieudany";
				else if ( lang == 6 )	strErr = "Napl&#243;hozz&#225;f&#233;r&#233;s sikertelen";
				else if ( lang == 7 )	strErr = "Napaka pri poro&#232;ilu" ;   // SLO
				else if ( lang == 8 )	strErr = "Nije uspjeo pristup &#232;asopisu" ;   // CRO
				else if ( lang == 9 )	strErr = "Chybn&#233; zad&#225;n&#237; k p&#248;&#237;stupu na &#250;&#232;etn&#237; knihu" ;   // CZE
				else if ( lang == 10 )	strErr = "Pr&#237;stup &#190;urn&#225;lu sa nepodaril" ;   //SLK
				else if ( lang == 11 )	strErr = "Accesul la extrasul de cont e&#186;uat" ;   //ROM
				else if ( lang == 12 )	strErr = "journal access failed" ;   //ENG
				else if ( lang == 13 )	strErr = "acceso journal fallido"		;		// SPA
				else					strErr = "journal access failed"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_CLOSE_SHIFT					)	
			{
				// For 410, ErrorText(410, 12) and ErrorText(410, 1) both return "close shift".
				// That is an instruction rather than the state reported by 504.
				if		( lang == 2 )	strErr = "Schicht schliessen";   // GER
				else if ( lang == 3 )	strErr = "Fermer le tour";   // FRE
				else if ( lang == 4 )	strErr = "Chiudi il turno";   // ITA
				else if ( lang == 5 )	strErr = "Zamknij warstw&#234;";
				else if ( lang == 6 )	strErr = "M&#251;szak lez&#225;r&#225;sa";   // HUN
				else if ( lang == 7 )	strErr = "Zaklju&#232;ite izmeno" ;   // SLO
				else if ( lang == 8 )	strErr = "Smjenu zatvoriti" ;   // CRO
				else if ( lang == 9 )	strErr = "Ukon&#232;it sezen&#237;" ;   // CZE
				else if ( lang == 10 )	strErr = "Smenu uzavrie&#187;" ;   //SLK
				else if ( lang == 11 )	strErr = "&#206;nchide&#254;i sesiunea" ;   //ROM
				else if ( lang == 12 )	strErr = "close shift" ;   //ENG
				else if ( lang == 13 )	strErr = "cerrar cesi&#243;n"		;		// SPA
				else					strErr = "close shift"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_ECR_TIMEOUT					)	
			{
				// For 411, lang 12 and the default return the full sentence about the ECR system
				// not replying in the given time. The lang 7 and lang 13 literals are much
				// shorter.
				if		( lang == 2 )	strErr = "Das ECR system hat eine Meldung innerhalb der vorgeschriebenen Zeit nicht beantwortet" ;
				else if ( lang == 3 )	strErr = "Le syst&#232;me ECR n'a pas r&#233;pondu au message dans les d&#233;lais" ;   // FRE
				else if ( lang == 4 )	strErr = "Il sistema ECR non ha riconosciuto un messaggio nel tempo previsto" ;   // ITA
				else if ( lang == 5 )	strErr = "System ECR nie odpowiedzia&#179; na komunikat w zadanym czasie" ;   // POL
				else if ( lang == 6 )	strErr = "Az ECR rendszer az &#252;zenetre nem v&#225;laszolt az el&#245;&#237;rt id&#245;n bel&#252;l";
				else if ( lang == 7 )	strErr = "&#200;asovna omejitev blagajne" ;   // SLO
				else if ( lang == 8 )	strErr = "ECR sustav nije dao odgovor za jednu poruku u predvi&#240;enom vremenu" ;   // CRO
				else if ( lang == 9 )	strErr = "ECR syst&#233;m neodpov&#236;d&#236;l v p&#248;edepsan&#233;m &#232;ase" ;   //CZE
				else if ( lang == 10 )	strErr = "Syst&#233;m ECR nezodpovedal hl&#225;senie v priebehu predp&#237;sanej doby" ;   //SLK
				else if ( lang == 11 )	strErr = "Sistemul ECR nu a r&#227;spuns la un mesaj &#238;n timpul prev&#227;zut" ;   //ROM
				else if ( lang == 12 )	strErr = "the ECR system did not reply to a message in the given time" ;   //ENG
				else if ( lang == 13 )	strErr = "timeout en respuesta de mensaje ECR"		;		// SPA
				else					strErr = "the ECR system did not reply to a message in the given time"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_UNKNOWN_ERROR					)	
			{
				// For 420, lang 12 returns "general error" but the default returns "unknown
				// error", so ErrorText(420, 12) and ErrorText(420, 1) differ. For lang values
				// outside 2 to 13, the result equals the fallback for undefined codes.
				if		( lang == 2 )	strErr = "Unbekannter Fehler";
				else if ( lang == 3 )	strErr = "Erreur g&#233;n&#233;rique";   // FRE
				else if ( lang == 4 )	strErr = "Errore generico";   // ITA
				else if ( lang == 5 )	strErr = "Og&#243;lny b&#179;&#177;d";
				else if ( lang == 6 )	strErr = "&#193;ltal&#225;nos hiba";
				else if ( lang == 7 )	strErr = "Splo&#185;na napaka" ;   // SLO
				else if ( lang == 8 )	strErr = "Op&#230;a gre&#185;ka" ;   // CRO
				else if ( lang == 9 )	strErr = "V&#185;eobecn&#225; chyba v zad&#225;n&#237;" ;   //CZE
				else if ( lang == 10 )	strErr = "V&#185;eobecn&#225; chyba" ;   //SLK
				else if ( lang == 11 )	strErr = "Eroare general&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "general error" ;   //ENG
				else if ( lang == 13 )	strErr = "error general"		;		// SPA
				else					strErr = "unknown error"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_CLIENT_NOT_READY				)	
			{
				// For 501, the English texts speak of a customer ("customer not ready"), not a
				// client.
				if		( lang == 2 )	strErr = "Kunde nicht bereit";
				else if ( lang == 3 )	strErr = "Client pas pr&#234;t";   // FRE
				else if ( lang == 4 )	strErr = "Utente non pronto";   // ITA
				else if ( lang == 5 )	strErr = "Klient nie jest gotowy";
				else if ( lang == 6 )	strErr = "Az &#252;gyf&#233;l nem &#225;ll k&#233;szen";
				else if ( lang == 7 )	strErr = "Stranka ni pripravljena" ;   // SLO
				else if ( lang == 8 )	strErr = "Klijent nije spreman" ;   // CRO
				else if ( lang == 9 )	strErr = "Z&#225;kazn&#237;k nen&#237; p&#248;ichyst&#225;n" ;   // CZE
				else if ( lang == 10 )	strErr = "Z&#225;kazn&#237;k nepripraven&#253;" ;   //SLK
				else if ( lang == 11 )	strErr = "Clientul nu este preg&#227;tit" ;   //ROM
				else if ( lang == 12 )	strErr = "customer not ready" ;   //ENG
				else if ( lang == 13 )	strErr = "cliente no listo"		;		// SPA
				else					strErr = "customer not ready"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_CARD_REMOVED					)	
			{
				// For 503, lang 12 and the default both return "card removed". The default line
				// carries extra tab spacing but the value is the same.
				if		( lang == 2 )	strErr = "Karte entfernt";   // GER
				else if ( lang == 3 )	strErr = "Carte retir&#233;e";   // FRE
				else if ( lang == 4 )	strErr = "Carta rimossa";   // ITA
				else if ( lang == 5 )	strErr = "Karta wyj&#234;ta";
				else if ( lang == 6 )	strErr = "K&#225;rtya elt&#225;vol&#237;tva";
				else if ( lang == 7 )	strErr = "Kartica odstranjena" ;   // SLO
				else if ( lang == 8 )	strErr = "Kartica je uklonjena" ;   // CRO
				else if ( lang == 9 )	strErr = "Karta odstran&#236;na" ;   // CZE
				else if ( lang == 10 )	strErr = "Karta odstr&#225;nen&#225;" ;   //SLK
				else if ( lang == 11 )	strErr = "Card &#238;ndep&#227;rtat" ;   //ROM
				else if ( lang == 12 )	strErr = "card removed" ;   //ENG
				else if ( lang == 13 )	strErr = "tarjeta retirada"		;		// SPA
				else					strErr = "card removed"		;			// ENG
			}

			else if ( exceptionCode == EFT_E_SHIFT_CLOSED					)	
			{
				// For 504, every literal matches the 607 branch except lang 8, so callers that
				// care which code occurred must keep the number.
				if		( lang == 2 )	strErr = "Schicht geschlossen";   // GER
				else if ( lang == 3 )	strErr = "Tour ferm&#233;";   // FRE
				else if ( lang == 4 )	strErr = "Turno chiuso";   // ITA
				else if ( lang == 5 )	strErr = "Warstwa zamkni&#234;ta";
				else if ( lang == 6 )	strErr = "M&#251;szak lez&#225;rva";   // HUN
				else if ( lang == 7 )	strErr = "Izmena zaklju&#232;ena" ;   // SLO
				else if ( lang == 8 )	strErr = "Smjena je zatvorena" ;   // CRO
				else if ( lang == 9 )	strErr = "Sezen&#237; ukon&#232;eno" ;   // CZE
				else if ( lang == 10 )	strErr = "Smena uzavret&#225;" ;   //SLK
				else if ( lang == 11 )	strErr = "Sesiune &#238;nchis&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "shift closed" ;   //ENG
				else if ( lang == 13 )	strErr = "cesi&#243;n cerrada"		;		// SPA
				else					strErr = "shift closed"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_CARD_NOT_REMOVED				)	
			{
				// For 505, lang 12 returns a text about the preceding card, while the default
				// returns only "remove card". ErrorText(505, 12) and ErrorText(505, 1) therefore
				// differ.
				if		( lang == 2 )	strErr = "Karte entfernen";   // GER
				else if ( lang == 3 )	strErr = "Retirer la carte";   // FRE
				else if ( lang == 4 )	strErr = "Rimuovi la carta";   // ITA
				else if ( lang == 5 )	strErr = "Wyjmij ostatni&#177; kart&#234;";
				else if ( lang == 6 )	strErr = "Utols&#243; k&#225;rtya elt&#225;vol&#237;tsa";
				else if ( lang == 7 )	strErr = "Odstranite prej&#185;njo kartico" ;   // SLO
				else if ( lang == 8 )	strErr = "Zadnju karticu ukloniti" ;   // CRO
				else if ( lang == 9 )	strErr = "Odstranit posledn&#237; kartu" ;   // CZE
				else if ( lang == 10 )	strErr = "posledn&#250; kartu odstr&#225;ni&#187;" ;   //SLK
				else if ( lang == 11 )	strErr = "&#206;ndep&#227;rta&#254;i cardul precedent" ;   //ROM
				else if ( lang == 12 )	strErr = "remove preceeding card" ;   //ENG
				else if ( lang == 13 )	strErr = "retirar tarjeta precedente"		;		// SPA
				else					strErr = "remove card"	;	// ENG
			}


			else if ( exceptionCode == EFT_E_TRY_LATER						)	
			{
				// For 506, lang 12 and the default return "try later". The text carries no delay
				// or retry count.
				if		( lang == 2 )	strErr = "Sp&#228;ter versuchen" ;   // GER
				else if ( lang == 3 )	strErr = "Essayer plus tard" ;   // FRE
				else if ( lang == 4 )	strErr = "Riprovare pi&#249; tardi" ;   // ITA
				else if ( lang == 5 )	strErr = "Spr&#243;buj p&#243;&#188;niej" ;   // POL
				else if ( lang == 6 )	strErr = "K&#233;s&#245;bbi pr&#243;b&#225;lkoz&#225;s" ;   // HUN
				else if ( lang == 7 )	strErr = "Poskusite kasneje" ;   // SLO
				else if ( lang == 8 )	strErr = "Kasnije poku&#185;ati" ;   // CRO
				else if ( lang == 9 )	strErr = "Zkusit pozd&#236;ji" ;   // CZE
				else if ( lang == 10 )	strErr = "Sk&#250;ste to nesk&#244;r" ;   //SLK
				else if ( lang == 11 )	strErr = "&#206;ncerca&#254;i mai t&#226;rziu" ;   //ROM
				else if ( lang == 12 )	strErr = "try later" ;   //ENG
				else if ( lang == 13 )	strErr = "intentar mas tarde"		;		// SPA
				else					strErr = "try later"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AMOUNT_ZERO					)	
			{
				// For 507, ErrorText(507, 5) returns the Polish literal with no entities, because
				// that text contains only plain ASCII letters.
				if		( lang == 2 )	strErr = "Betrag is null";   // GER
				else if ( lang == 3 )	strErr = "Le montant est z&#233;ro";   // FRE
				else if ( lang == 4 )	strErr = "L'importo &#232; zero";   // ITA
				else if ( lang == 5 )	strErr = "Kwota wynosi zero";
				else if ( lang == 6 )	strErr = "Az &#246;sszeg nulla";   // HUN
				else if ( lang == 7 )	strErr = "Znesek ni&#232;" ;   // SLO
				else if ( lang == 8 )	strErr = "Iznos je ni&#185;tica" ;   // CRO
				else if ( lang == 9 )	strErr = "&#200;&#225;stka je na nule" ;   // CZE
				else if ( lang == 10 )	strErr = "&#200;iastka je nulov&#225;" ;   //SLK
				else if ( lang == 11 )	strErr = "Valoare zero" ;   //ROM
				else if ( lang == 12 )	strErr = "amount is zero" ;   //ENG
				else if ( lang == 13 )	strErr = "importe es cero"		;		// SPA
				else					strErr = "amount is zero"	;	// ENG
			}
			
			else if ( exceptionCode == EFT_E_NOT_ALLOWED					)	
			{
				// For 508, lang 12 and the default both return "not allowed". No branch mentions
				// what was refused.
				if		( lang == 2 )	strErr = "Nicht erlaubt";   // GER
				else if ( lang == 3 )	strErr = "Pas permis";   // FRE
				else if ( lang == 4 )	strErr = "Non permesso";   // ITA
				else if ( lang == 5 )	strErr = "Niedozwolone";
				else if ( lang == 6 )	strErr = "Nem megengedett";   // HUN
				else if ( lang == 7 )	strErr = "Ni dovoljeno" ;   // SLO
				else if ( lang == 8 )	strErr = "Nije dopu&#185;teno" ;   // CRO
				else if ( lang == 9 )	strErr = "Nedovoleno" ;   // CZE
				else if ( lang == 10 )	strErr = "Nedovolen&#233;" ;   //SLK
				else if ( lang == 11 )	strErr = "Nu este permis" ;   //ROM
				else if ( lang == 12 )	strErr = "not allowed" ;   //ENG
				else if ( lang == 13 )	strErr = "no permitido"		;		// SPA
				else					strErr = "not allowed"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_WRONG_CASHIER					)	
			{
				// For 509, lang 9 and lang 10 return the same literal. English returns "invalid
				// cashier number".
				if		( lang == 2 )	strErr = "Ung&#252;ltige Kassierernummer";   // GER
				else if ( lang == 3 )	strErr = "Num&#233;ro de caissier pas valable";   // FRE
				else if ( lang == 4 )	strErr = "Numero cassiere non valido";   // ITA
				else if ( lang == 5 )	strErr = "Niepoprawny numer kasjera";
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen p&#233;nzt&#225;ros-sz&#225;m";
				else if ( lang == 7 )	strErr = "Napa&#232;en blagajnik" ;   // SLO
				else if ( lang == 8 )	strErr = "Neispravan broj blagajnika" ;   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#233; &#232;&#237;slo pokladn&#237;ka" ;   // CZE
				else if ( lang == 10 )	strErr = "Neplatn&#233; &#232;&#237;slo pokladn&#237;ka" ;   //SLK
				else if ( lang == 11 )	strErr = "Num&#227;r identificare casier invalid" ;   //ROM
				else if ( lang == 12 )	strErr = "invalid cashier number" ;   //ENG
				else if ( lang == 13 )	strErr = "numero cajero invalido"		;		// SPA
				else					strErr = "invalid cashier number"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_WRONG_ECRID					)	
			{
				// For 510, lang 7 is the only branch whose literal lacks the letters ECR. English
				// returns "invalid ECR ID".
				if		( lang == 2 )	strErr = "Ung&#252;ltige ECR ID";
				else if ( lang == 3 )	strErr = "Num&#233;ro ECR pas valable" ;   // FRE
				else if ( lang == 4 )	strErr = "ID ECR non valido";
				else if ( lang == 5 )	strErr = "Niepoprawny nr ident. ECR";
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen ECR azonos&#237;t&#243;";
				else if ( lang == 7 )	strErr = "Napa&#232;na &#185;t. blagajne" ;   // SLO
				else if ( lang == 8 )	strErr = "Neispravan ECR id" ;   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#225; ECR identifikace" ;   // CZE
				else if ( lang == 10 )	strErr = "Neplatn&#233; ECR ID" ;   //SLK
				else if ( lang == 11 )	strErr = "ID ECR invalid" ;   //ROM
				else if ( lang == 12 )	strErr = "invalid ECR ID" ;   //ENG
				else if ( lang == 13 )	strErr = "ECR ID invalido"		;		// SPA
				else					strErr = "invalid ECR ID"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_WRONG_PRINTMODE				)	
			{
				// For 511, the lang 9 literal contains the same word "Printmodus" that appears in
				// the lang 2 literal. English returns "invalid print mode".
				if		( lang == 2 )	strErr = "Ung&#252;ltiger Printmodus";
				else if ( lang == 3 )	strErr = "Mode d'impression pas valable";
				else if ( lang == 4 )	strErr = "Modo stampa non valido";
				else if ( lang == 5 )	strErr = "Niepoprawny tryb drukowania";
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen nyomtat&#225;si m&#243;d";
				else if ( lang == 7 )	strErr = "Napa&#232;en na&#232;in tiskanja" ;   // SLO
				else if ( lang == 8 )	strErr = "Neispravan na&#232;in &#185;tampanja" ;   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#253; Printmodus" ;   // CZE
				else if ( lang == 10 )	strErr = "Neplatn&#253; re&#190;im tla&#232;e" ;   //SLK
				else if ( lang == 11 )	strErr = "Mod de printare invalid" ;   //ROM
				else if ( lang == 12 )	strErr = "invalid print mode" ;   //ENG
				else if ( lang == 13 )	strErr = "modo impreso invalido"		;		// SPA
				else					strErr = "invalid print mode"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_WRONG_TERMINAL					)	
			{
				// For 512, lang 9 and lang 10 return the same literal. English returns "invalid
				// terminal".
				if		( lang == 2 )	strErr = "Ung&#252;ltiges Terminal";
				else if ( lang == 3 )	strErr = "Terminal pas valable";   // FRE
				else if ( lang == 4 )	strErr = "Terminale non valido";
				else if ( lang == 5 )	strErr = "Niepoprawny terminal";
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen termin&#225;l";
				else if ( lang == 7 )	strErr = "Napa&#232;en terminal" ;   // SLO
				else if ( lang == 8 )	strErr = "Neispravan terminal" ;   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#253; termin&#225;l" ;   // CZE
				else if ( lang == 10 )	strErr = "Neplatn&#253; termin&#225;l" ;   //SLK
				else if ( lang == 11 )	strErr = "Terminal invalid" ;   //ROM
				else if ( lang == 12 )	strErr = "invalid terminal" ;   //ENG
				else if ( lang == 13 )	strErr = "terminal invalido"		;		// SPA
				else					strErr = "invalid terminal"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_NEED_BALANCE					)	
			{
				// For 513, each branch returns an instruction to perform the daily closing. Lang
				// 12 and the default say "carry out daily closing".
				if		( lang == 2 )	strErr = "Tagesabschluss ausf&#252;hren";   // GER
				else if ( lang == 3 )	strErr = "Effectuer le bouclement journalier";   // FRE
				else if ( lang == 4 )	strErr = "Eseguire la chiusura giornaliera";   // ITA
				else if ( lang == 5 )	strErr = "Wykonaj zamkni&#234;cie dnia";
				else if ( lang == 6 )	strErr = "Napi z&#225;r&#225;s v&#233;grehajt&#225;sa";
				else if ( lang == 7 )	strErr = "Potrebna poravnava" ;   // SLO
				else if ( lang == 8 )	strErr = "Izvesti saldo" ;   // CRO
				else if ( lang == 9 )	strErr = "Prov&#233;st denn&#237; uz&#225;v&#236;rku" ;   // CZE
				else if ( lang == 10 )	strErr = "Vykona&#187; denn&#250; uz&#225;vierku" ;   //SLK
				else if ( lang == 11 )	strErr = "Este necesar&#227; balan&#254;a zilei" ;   //ROM
				else if ( lang == 12 )	strErr = "carry out daily closing" ;   //ENG
				else if ( lang == 13 )	strErr = "realizar liquidaci&#243;on diaria"		;		// SPA
				else					strErr = "carry out daily closing"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_REQUEST_FAILED					)	
			{
				// For 514, the lang 4 literal is identical to 517's lang 4 literal. English
				// returns "request failed", and lang 13 keeps the English word "request".
				if		( lang == 2 )	strErr = "Anfrage fehlgeschlagen";   // GER
				else if ( lang == 3 )	strErr = "La requ&#234;te a &#233;chou&#233;";   // FRE
				else if ( lang == 4 )	strErr = "Richiesta fallita";   // ITA
				else if ( lang == 5 )	strErr = "Zapytanie nieudane";
				else if ( lang == 6 )	strErr = "Lek&#233;rdez&#233;s sikertelen";
				else if ( lang == 7 )	strErr = "Povpra&#185;evanje neuspe&#185;no" ;   // SLO
				else if ( lang == 8 )	strErr = "Nije uspjeo upit" ;   // CRO
				else if ( lang == 9 )	strErr = "Dotaz se nezda&#248;il" ;   // CZE
				else if ( lang == 10 )	strErr = "Dotaz sa nepodaril" ;   //SLK
				else if ( lang == 11 )	strErr = "Solicitare nereu&#186;it&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "request failed" ;   //ENG
				else if ( lang == 13 )	strErr = "request fallida"		;		// SPA
				else					strErr = "request failed"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_UNSUPPORTED_FUNCTION			)	
			{
				// For 515, lang 12 and the default return "function not supported". Compare 818,
				// which says "this feature is not implemented".
				if		( lang == 2 )	strErr = "Funktion wird nicht unterst&#252;tzt";   // GER
				else if ( lang == 3 )	strErr = "Fonction pas support&#233;e";   // FRE
				else if ( lang == 4 )	strErr = "Funzione non supportata";   // ITA
				else if ( lang == 5 )	strErr = "Funkcja nieobs&#179;ugiwana";
				else if ( lang == 6 )	strErr = "A funkci&#243; nem t&#225;mogatott";   // HUN
				else if ( lang == 7 )	strErr = "Funkcija ni podprta" ;   // SLO
				else if ( lang == 8 )	strErr = "Funkcija nije podr&#190;ana" ;   // CRO
				else if ( lang == 9 )	strErr = "Funkce nejsou syst&#233;mem podpo&#248;eny" ;   // CZE
				else if ( lang == 10 )	strErr = "Funkcia sa nepodporuje" ;   //SLK
				else if ( lang == 11 )	strErr = "Func&#254;ia nu este sprijinit&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "function not supported" ;   //ENG
				else if ( lang == 13 )	strErr = "funci&#243;n no apollada"		;		// SPA
				else					strErr = "function not supported"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_FILL_IN_VOUCHER_			)	
			{
				// For 516, lang 8 is the only branch whose literal differs from the matching
				// branch of 614. All other branches and the default return the same strings.
				if		( lang == 2 )	strErr = "Notbeleg ausf&#252;llen";   // GER
				else if ( lang == 3 )	strErr = "Compl&#233;ter le justificatif";   // FRE
				else if ( lang == 4 )	strErr = "Compilare il voucher";   // ITA
				else if ( lang == 5 )	strErr = "Wype&#179;nij dow&#243;d awaryjny";
				else if ( lang == 6 )	strErr = "V&#233;szbizonylat kit&#246;lt&#233;se";
				else if ( lang == 7 )	strErr = "Izpolnite kupon" ;   // SLO
				else if ( lang == 8 )	strErr = "Potvrdu za nu&#190;du ispuniti" ;   // CRO
				else if ( lang == 9 )	strErr = "Vyplnit nouzov&#253; doklad" ;   // CZE
				else if ( lang == 10 )	strErr = "N&#250;dzov&#253; doklad vyplni&#187;" ;   //SLK
				else if ( lang == 11 )	strErr = "Completa&#254;i voucher-ul" ;   //ROM
				else if ( lang == 12 )	strErr = "fill in emergency slip" ;   //ENG
				else if ( lang == 13 )	strErr = "complementar comprobante"		;		// SPA
				else					strErr = "fill in emergency slip"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_DEVICE_COMMAND_FAILED			)	
			{
				// For 517, the lang 2 and lang 9 literals keep the word "Kommando", and lang 4
				// reuses 514's text. English returns "the control command entry has failed".
				if		( lang == 2 )	strErr = "Das angegebene Control Kommando ist fehlgeschlagen" ;
				else if ( lang == 3 )	strErr = "La commande de contr&#244;le indiqu&#233;e a &#233;chou&#233;" ;
				else if ( lang == 4 )	strErr = "Richiesta fallita" ;   // ITA
				else if ( lang == 5 )	strErr = "Podane polecenie kontrolne niepoprawne" ;		// POL
				else if ( lang == 6 )	strErr = "A megadott ellen&#245;rz&#245; parancs sikertelen" ;   // HUN
				else if ( lang == 7 )	strErr = "Krmilni ukaz ni uspel" ;   // SLO
				else if ( lang == 8 )	strErr = "Nije uspjeo navedeni kontrolni upravlja&#232;ki ure&#240;aj" ;   // CRO
				else if ( lang == 9 )	strErr = "Zadan&#233; Control Kommando se nezda&#248;ilo" ;   // CZE
				else if ( lang == 10 )	strErr = "Uveden&#253; pr&#237;kaz Control sa nepodaril" ;   //SLK
				else if ( lang == 11 )	strErr = "Comanda de control nereu&#186;it&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "the control command entry has failed" ;   //ENG
				else if ( lang == 13 )	strErr = "comando control fallido"		;		// SPA
				else					strErr = "the control command entry has failed"	;	// ENG
			}


			else if ( exceptionCode == EFT_E_ICC_TIMEOUT					)	
			{
				// For 518, lang 4 returns the English words "ICC timeout". Lang 12 and the default
				// return "ICC control command timeout".
				if		( lang == 2 )	strErr = "ICC-Control Kommando Timeout" ;
				else if ( lang == 3 )	strErr = "Time-out commande contr&#244;le ICC" ;
				else if ( lang == 4 )	strErr = "ICC timeout" ;
				else if ( lang == 5 )	strErr = "Przekroczenie czasu polecenia kontrolnego ICC" ;
				else if ( lang == 6 )	strErr = "ICC-vez&#233;rl&#233;si utas&#237;t&#225;s id&#245;t&#250;ll&#233;p&#233;s" ;
				else if ( lang == 7 )	strErr = "ICC ukaz prekinjen" ;   // SLO
				else if ( lang == 8 )	strErr = "Vremenski prekid icc kontrolnog upravlja&#232;kog ure&#240;aja" ;   // CRO
				else if ( lang == 9 )	strErr = "ICC Kommando vypr&#185;ela doba" ;   // CZE
				else if ( lang == 10 )	strErr = "ICC-Control pr&#237;kaz &#200;asov&#253; limit" ;   //SLK
				else if ( lang == 11 )	strErr = "Comanda ICC &#238;ntrerupt&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "ICC control command timeout" ;   //ENG
				else if ( lang == 13 )	strErr = "ICC control comando timeout"		;		// SPA
				else					strErr = "ICC control command timeout"	;	// ENG
			}
			else if ( exceptionCode == EFT_E_ICC_CARD_IS_REMOVED			)	
			{
				// For 519, the lang 8 literal writes the abbreviation as "Icc". Lang 12 and the
				// default return "ICC no card".
				if		( lang == 2 )	strErr = "ICC keine Karte" ;
				else if ( lang == 3 )	strErr = "ICC pas de carte" ;
				else if ( lang == 4 )	strErr = "ICC carta rimossa" ;   // ITA
				else if ( lang == 5 )	strErr = "ICC - brak karty" ;		// POL
				else if ( lang == 6 )	strErr = "ICC nincs k&#225;rtya" ;   // HUN
				else if ( lang == 7 )	strErr = "ICC ni kartice" ;   // SLO
				else if ( lang == 8 )	strErr = "Icc nema kartice" ;   // CRO
				else if ( lang == 9 )	strErr = "ICC chyb&#237; karta" ;   // CZE
				else if ( lang == 10 )	strErr = "ICC &#190;iadna karta" ;   //SLK
				else if ( lang == 11 )	strErr = "ICC lips&#227; card" ;   //ROM
				else if ( lang == 12 )	strErr = "ICC no card" ;   //ENG
				else if ( lang == 13 )	strErr = "ICC no tarjeta"		;		// SPA
				else					strErr = "ICC no card"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_INVALID_FORMAT_TRM_REPLY		)	
			{
				// For 520, the lang 2, 4 and 9 literals keep the word "Reply" or "reply". English
				// returns "invalid format in reply".
				if		( lang == 2 )	strErr = "Ung&#252;ltiges Format in Reply" ;
				else if ( lang == 3 )	strErr = "Format de r&#233;ponse incorrect" ;
				else if ( lang == 4 )	strErr = "Formato non valido in reply" ;   // ITA
				else if ( lang == 5 )	strErr = "Niepoprawny format w odpowiedzi" ;   // POL
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen v&#225;lasz-form&#225;tum" ;   // HUN
				else if ( lang == 7 )	strErr = "Napaka formata v odgovoru" ;   // SLO
				else if ( lang == 8 )	strErr = "Neispravan oblik u odgovoru" ;   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#253; form&#225;t v Reply" ;   // CZE
				else if ( lang == 10 )	strErr = "Neplatn&#253; form&#225;t v odpovedi" ;   //SLK
				else if ( lang == 11 )	strErr = "Format de r&#227;spuns invalid" ;   //ROM
				else if ( lang == 12 )	strErr = "invalid format in reply" ;   //ENG
				else if ( lang == 13 )	strErr = "formato respuesta invalido"		;		// SPA
				else					strErr = "invalid format in reply"		;		//ENG
			}

			else if ( exceptionCode == EFT_E_TRM_BUSY						)	
			{
				// For 521, lang 12 and the default return "terminal is busy". Each numbered branch
				// has its own literal.
				if		( lang == 2 )	strErr = "Das Terminal ist besch&#228;ftigt" ;
				else if ( lang == 3 )	strErr = "Le terminal est occup&#233;" ;
				else if ( lang == 4 )	strErr = "Terminale occupato" ;   // ITA
				else if ( lang == 5 )	strErr = "Terminal jest zaj&#234;ty" ;   // POL
				else if ( lang == 6 )	strErr = "A termin&#225;l elfoglalt" ;   // HUN
				else if ( lang == 7 )	strErr = "Terminal zaseden" ;   // SLO
				else if ( lang == 8 )	strErr = "Terminal je zauzet" ;   // CRO
				else if ( lang == 9 )	strErr = "Termin&#225;l obsazen" ;   // CZE
				else if ( lang == 10 )	strErr = "Termin&#225;l je zanepr&#225;zdnen&#253;" ;   //SLK
				else if ( lang == 11 )	strErr = "Terminalul este ocupat" ;   //ROM
				else if ( lang == 12 )	strErr = "terminal is busy" ;   //ENG
				else if ( lang == 13 )	strErr = "terminal ocupado"		;		// SPA
				else					strErr = "terminal is busy"	;	// ENG
			}
			
			else if ( exceptionCode == EFT_E_AUTH_FAILED					)	
			{
				// For 600, the English text is "authorization rejected". Its literals for lang 2,
				// 3, 5, 6, 8, 9 and 10 equal those of 601, so only lang 4, 7, 11, 12, 13 and the
				// default separate the two codes.
				if		( lang == 2 )	strErr = "Autorisation abgelehnt";   // GER
				else if ( lang == 3 )	strErr = "Autorisation refus&#233;e";   // FRE
				else if ( lang == 4 )	strErr = "Autorizzazione fallita";   // ITA
				else if ( lang == 5 )	strErr = "Autoryzacja odrzucona";
				else if ( lang == 6 )	strErr = "J&#243;v&#225;hagy&#225;s elutas&#237;tva";   // HUN
				else if ( lang == 7 )	strErr = "Avtorizacija neuspe&#185;na" ;   // SLO
				else if ( lang == 8 )	strErr = "Autorizacija je odbijena" ;   // CRO
				else if ( lang == 9 )	strErr = "Autorizace zam&#237;tnuta" ;   // CZE
				else if ( lang == 10 )	strErr = "Autoriz&#225;cia zamietnut&#225;" ;   //SLK
				else if ( lang == 11 )	strErr = "Autorizare nereu&#186;it&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "authorization rejected" ;   //ENG
				else if ( lang == 13 )	strErr = "autorizati&#243;n fallida"		;		// SPA
				else					strErr = "authorization rejected"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_DENIED					)	
			{
				// For 601, lang 2 to 7, 10, 12 and the default return the same literals as 620.
				// Only lang 8, 9, 11 and 13 differ between these two codes.
				if		( lang == 2 )	strErr = "Autorisation abgelehnt";   // GER
				else if ( lang == 3 )	strErr = "Autorisation refus&#233;e";   // FRE
				else if ( lang == 4 )	strErr = "Autorizazzione rifiutata";   // ITA
				else if ( lang == 5 )	strErr = "Autoryzacja odrzucona";
				else if ( lang == 6 )	strErr = "J&#243;v&#225;hagy&#225;s elutas&#237;tva";   // HUN
				else if ( lang == 7 )	strErr = "Avtorizacija zavrnjena" ;   // SLO
				else if ( lang == 8 )	strErr = "Autorizacija je odbijena" ;   // CRO
				else if ( lang == 9 )	strErr = "Autorizace zam&#237;tnuta" ;   // CZE
				else if ( lang == 10 )	strErr = "Autoriz&#225;cia zamietnut&#225;" ;   //SLK
				else if ( lang == 11 )	strErr = "Autorizare respins&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "authorization denied" ;   //ENG
				else if ( lang == 13 )	strErr = "autorizati&#243;n denegada"		;		// SPA
				else					strErr = "authorization denied"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_LIMIT_EXCEEDED			)	
			{
				// For 602, lang 12 and the default return "limit exceeded". 613's texts add that
				// the limit concerns cash withdrawal.
				if		( lang == 2 )	strErr = "Limite &#252;berschritten";
				else if ( lang == 3 )	strErr = "Limite d&#233;pass&#233;e";
				else if ( lang == 4 )	strErr = "Limite superato";   // ITA
				else if ( lang == 5 )	strErr = "Przekroczono limity";
				else if ( lang == 6 )	strErr = "Limitek t&#250;ll&#233;pve";
				else if ( lang == 7 )	strErr = "Omejitev prese&#190;ena" ;   // SLO
				else if ( lang == 8 )	strErr = "Limiti su prekora&#232;eni" ;   // CRO
				else if ( lang == 9 )	strErr = "P&#248;ekro&#232;en&#237; limit&#249;" ;   // CZE
				else if ( lang == 10 )	strErr = "Limity prekro&#232;en&#233;" ;   //SLK
				else if ( lang == 11 )	strErr = "Limit&#227; dep&#227;&#186;it&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "limit exceeded" ;   //ENG
				else if ( lang == 13 )	strErr = "limite superado"		;		// SPA
				else					strErr = "limit exceeded"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_DOUBLE_OPERATION			)	
			{
				// For 603, lang 12 and the default return "duplicate operation". Each language has
				// its own literal.
				if		( lang == 2 )	strErr = "Doppeloperation";   // GER
				else if ( lang == 3 )	strErr = "Op&#233;ration double";   // FRE
				else if ( lang == 4 )	strErr = "Doppia operazione";   // ITA
				else if ( lang == 5 )	strErr = "Operacja podw&#243;jna";
				else if ( lang == 6 )	strErr = "Dupla m&#251;velet";   // HUN
				else if ( lang == 7 )	strErr = "Dvojni postopek" ;   // SLO
				else if ( lang == 8 )	strErr = "Dvostruka operacija" ;   // CRO
				else if ( lang == 9 )	strErr = "Dvojit&#225; operace" ;   // CZE
				else if ( lang == 10 )	strErr = "Dvojit&#225; oper&#225;cia" ;   //SLK
				else if ( lang == 11 )	strErr = "Opera&#254;iune dubl&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "duplicate operation" ;   //ENG
				else if ( lang == 13 )	strErr = "operaci&#243;on doble"		;		// SPA
				else					strErr = "duplicate operation"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_CARDHOLDER_ABORT			)	
			{
				// For 604, lang 12 and the default return "cardholder abort". 605 below has a
				// separate timeout text.
				if		( lang == 2 )	strErr = "Stopp des Kunden";   // GER
				else if ( lang == 3 )	strErr = "Interruption du client";   // FRE
				else if ( lang == 4 )	strErr = "Interruzione del titolare carta";   // ITA
				else if ( lang == 5 )	strErr = "Zatrzymanie klienta";
				else if ( lang == 6 )	strErr = "Le&#225;ll&#237;t&#225;s az &#252;gyf&#233;l &#225;ltal";
				else if ( lang == 7 )	strErr = "&#200;asovna omejitev imetnika kartice" ;   // SLO
				else if ( lang == 8 )	strErr = "Klijentov stop" ;   // CRO
				else if ( lang == 9 )	strErr = "Zastaven&#237; z&#225;kazn&#237;kem" ;   // CZE
				else if ( lang == 10 )	strErr = "Stop z&#225;kazn&#237;kov" ;   //SLK
				else if ( lang == 11 )	strErr = "Utilizator de card oprit" ;   //ROM
				else if ( lang == 12 )	strErr = "cardholder abort" ;   //ENG
				else if ( lang == 13 )	strErr = "interrupci&#243;on del cliente"		;		// SPA
				else					strErr = "cardholder abort"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_CARDHOLDER_TIMEOUT		)	
			{
				// For 605, lang 12 and the default return "cardholder timeout". Compare the lang 7
				// literal of 604, which is worded with a time limit.
				if		( lang == 2 )	strErr = "Timeout Kunde";   // GER
				else if ( lang == 3 )	strErr = "Time-out du client";   // FRE
				else if ( lang == 4 )	strErr = "Timeout del titolare carta";   // ITA
				else if ( lang == 5 )	strErr = "Przekroczenie czasu klienta";
				else if ( lang == 6 )	strErr = "&#220;gyf&#233;l id&#245;t&#250;ll&#233;p&#233;s";
				else if ( lang == 7 )	strErr = "Prekinitev s strani imetnika kartice" ;   // SLO
				else if ( lang == 8 )	strErr = "Klijentov vremenski prekid" ;   // CRO
				else if ( lang == 9 )	strErr = "Time out z&#225;kazn&#237;k" ;   // CZE
				else if ( lang == 10 )	strErr = "&#200;asov&#253; limit Z&#225;kazn&#237;k" ;   //SLK
				else if ( lang == 11 )	strErr = "Utilizator de card &#238;ntrerupt" ;   //ROM
				else if ( lang == 12 )	strErr = "cardholder timeout" ;   //ENG
				else if ( lang == 13 )	strErr = "timeout del cliente"		;		// SPA
				else					strErr = "cardholder timeout"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_REVERSAL_INVALID			)	
			{
				// For 606, lang 12 and the default return "invalid reference number, annulation
				// invalid", including the comma.
				if		( lang == 2 )	strErr = "Ung&#252;ltige Referenznummer, Storno ung&#252;ltig";   // GER
				else if ( lang == 3 )	strErr = "Num&#233;ro de r&#233;f&#233;rence pas valable, annulation impossible";   // FRE
				else if ( lang == 4 )	strErr = "Numero di riferimento non valido, storno non possibile";   // ITA
				else if ( lang == 5 )	strErr = "Niepoprawny nr referencyjny, storno niepoprawne";
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen referenciasz&#225;m, sztorn&#243; &#233;rv&#233;nytelen";
				else if ( lang == 7 )	strErr = "Razveljavitev neveljavna" ;   // SLO
				else if ( lang == 8 )	strErr = "Nevaljani referentni broj, nevaljan storno" ;   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#233; &#232;&#237;slo &#250;daj&#249;, storno neplatn&#233;" ;   // CZE
				else if ( lang == 10 )	strErr = "Neplatn&#233; referen&#232;n&#233; &#232;&#237;slo, storno neplatn&#233;" ;   //SLK
				else if ( lang == 11 )	strErr = "Num&#227;r de referin&#254;&#227; invalid, stornare invalid&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "invalid reference number, annulation invalid" ;   //ENG
				else if ( lang == 13 )	strErr = "numero referente invalido, anulaci&#243;on invalida"		;		// SPA
				else					strErr = "invalid reference number, annulation invalid"	;	// ENG
			}
			
			else if ( exceptionCode == EFT_E_AUTH_SHIFT_CLOSED				)	
			{
				// For 607, the literals repeat 504's except for lang 8, whose literal ends one
				// letter shorter.
				if		( lang == 2 )	strErr = "Schicht geschlossen";   // GER
				else if ( lang == 3 )	strErr = "Tour ferm&#233;";
				else if ( lang == 4 )	strErr = "Turno chiuso";   // ITA
				else if ( lang == 5 )	strErr = "Warstwa zamkni&#234;ta";
				else if ( lang == 6 )	strErr = "M&#251;szak lez&#225;rva";   // HUN
				else if ( lang == 7 )	strErr = "Izmena zaklju&#232;ena" ;   // SLO
				else if ( lang == 8 )	strErr = "Smjena je zatvoren" ;   // CRO
				else if ( lang == 9 )	strErr = "Sezen&#237; ukon&#232;eno" ;   // CZE
				else if ( lang == 10 )	strErr = "Smena uzavret&#225;" ;   //SLK
				else if ( lang == 11 )	strErr = "Sesiune &#238;nchis&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "shift closed" ;   //ENG
				else if ( lang == 13 )	strErr = "cesi&#243;n cerrada"		;		// SPA
				else					strErr = "shift closed"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_UNKNOWN_TRANSACTION		)	
			{
				// For 610, lang 12 and the default return "unknown transaction". No transaction
				// identifier is added.
				if		( lang == 2 )	strErr = "Unbekannte Transaktion";
				else if ( lang == 3 )	strErr = "Transaction inconnue";   // FRE
				else if ( lang == 4 )	strErr = "Transazione sconosciuta";   // ITA
				else if ( lang == 5 )	strErr = "Nieznana transakcja";
				else if ( lang == 6 )	strErr = "Ismeretlen tranzakci&#243;";   // HUN
				else if ( lang == 7 )	strErr = "Neznana transakcija" ;   // SLO
				else if ( lang == 8 )	strErr = "Nepoznata transakcija" ;   // CRO
				else if ( lang == 9 )	strErr = "Nezn&#225;m&#225; transakce" ;   // CZE
				else if ( lang == 10 )	strErr = "Nezn&#225;ma transakcia" ;   //SLK
				else if ( lang == 11 )	strErr = "Tranzac&#254;ie necunoscut&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "unknown transaction" ;   //ENG
				else if ( lang == 13 )	strErr = "transacci&#243;n desconocida"		;		// SPA
				else					strErr = "unknown transaction"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_CASH_OR_OTHER_CARD		)	
			{
				// For 611, lang 12 and the default return "pay with cash or other card".
				if		( lang == 2 )	strErr = "Bar bezahlen oder andere Karte";
				else if ( lang == 3 )	strErr = "Paiement comptant ou avec une autre carte";   // FRE
				else if ( lang == 4 )	strErr = "Pagare a contanti o con un'altra carta";   // ITA
				else if ( lang == 5 )	strErr = "Zap&#179;a&#230; got&#243;wk&#177; lub inn&#177; kart&#177;";   // POL
				else if ( lang == 6 )	strErr = "K&#233;szp&#233;nzes fizet&#233;s vagy m&#225;sik k&#225;rtya";
				else if ( lang == 7 )	strErr = "Gotovina ali druga kartica" ;   // SLO
				else if ( lang == 8 )	strErr = "Platiti u gotovini ili druge kartice" ;   // CRO
				else if ( lang == 9 )	strErr = "V&#253;plata v hotovosti, nebo jinou kartu" ;   // CZE
				else if ( lang == 10 )	strErr = "Plati&#187; v hotovosti alebo in&#225; karta" ;   //SLK
				else if ( lang == 11 )	strErr = "Achita&#254;i numerar sau utiliza&#254;i alt card" ;   //ROM
				else if ( lang == 12 )	strErr = "pay with cash or other card" ;   //ENG
				else if ( lang == 13 )	strErr = "pagar con otra tarjeta"		;		// SPA
				else					strErr = "pay with cash or other card"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_CASH_PICKUP_REFUSED		)	
			{
				// For 612, lang 12 and the default return "cash withdrawal not possible".
				if		( lang == 2 )	strErr = "Barbezug nicht m&#246;glich";   // GER
				else if ( lang == 3 )	strErr = "Retrait d'esp&#232;ces impossible";   // FRE
				else if ( lang == 4 )	strErr = "Prelievo contanti non possibile";   // ITA
				else if ( lang == 5 )	strErr = "Pobranie got&#243;wki niemo&#191;liwe";
				else if ( lang == 6 )	strErr = "K&#233;szp&#233;nzes v&#225;s&#225;rl&#225;s nem lehets&#233;ges";
				else if ( lang == 7 )	strErr = "Prevzem denarja zavrnjen" ;   // SLO
				else if ( lang == 8 )	strErr = "Podizanje gotovine nije mogu&#230;e" ;   // CRO
				else if ( lang == 9 )	strErr = "V&#253;plata v hotovosti nen&#237; mo&#190;n&#225;" ;   // CZE
				else if ( lang == 10 )	strErr = "V&#253;ber hotovosti nemo&#190;n&#253;" ;   //SLK
				else if ( lang == 11 )	strErr = "Retragere numerar refuzat&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "cash withdrawal not possible" ;   //ENG
				else if ( lang == 13 )	strErr = "retirar efectivo no posible"		;		// SPA
				else					strErr = "cash withdrawal not possible"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_CASH_LIMIT_EXCEEDED		)	
			{
				// For 613, lang 12 and the default return "cash withdrawal limit exceeded".
				// Compare 602, which names no cash limit.
				if		( lang == 2 )	strErr = "Limite Barbezug &#252;berschritten";
				else if ( lang == 3 )	strErr = "Limite de retrait d'esp&#232;ces d&#233;pass&#233;e";
				else if ( lang == 4 )	strErr = "Limite prelievo superato";   // ITA
				else if ( lang == 5 )	strErr = "Przekroczono limit pobrania got&#243;wki";
				else if ( lang == 6 )	strErr = "K&#233;szp&#233;nzes v&#225;s&#225;rl&#225;s hat&#225;r&#233;rt&#233;ke t&#250;ll&#233;pve";
				else if ( lang == 7 )	strErr = "Gotovinska omejitev prese&#190;ena" ;   // SLO
				else if ( lang == 8 )	strErr = "Prekora&#232;eni limiti za podizanje gotovine" ;   // CRO
				else if ( lang == 9 )	strErr = "Limity pro v&#253;platu v hotovosti p&#248;ekro&#232;eny" ;   // CZE
				else if ( lang == 10 )	strErr = "Limity v&#253;beru hotovosti prekro&#232;en&#233;" ;   //SLK
				else if ( lang == 11 )	strErr = "Dep&#227;&#186;ire limit&#227; numerar" ;   //ROM
				else if ( lang == 12 )	strErr = "cash withdrawal limit exceeded" ;   //ENG
				else if ( lang == 13 )	strErr = "limite retirar efectivo superado"		;		// SPA
				else					strErr = "cash withdrawal limit exceeded"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_FILL_IN_VOUCHER			)	
			{
				// For 614, the literals match 516's for every lang value except 8.
				if		( lang == 2 )	strErr = "Notbeleg ausf&#252;llen";   // GER
				else if ( lang == 3 )	strErr = "Compl&#233;ter le justificatif";   // FRE
				else if ( lang == 4 )	strErr = "Compilare il voucher";   // ITA
				else if ( lang == 5 )	strErr = "Wype&#179;nij dow&#243;d awaryjny";
				else if ( lang == 6 )	strErr = "V&#233;szbizonylat kit&#246;lt&#233;se";
				else if ( lang == 7 )	strErr = "Izpolnite kupon" ;   // SLO
				else if ( lang == 8 )	strErr = "Ispuniti potvrdu za nu&#190;du" ;   // CRO
				else if ( lang == 9 )	strErr = "Vyplnit nouzov&#253; doklad" ;   // CZE
				else if ( lang == 10 )	strErr = "N&#250;dzov&#253; doklad vyplni&#187;" ;   //SLK
				else if ( lang == 11 )	strErr = "Completa&#254;i voucher-ul" ;   //ROM
				else if ( lang == 12 )	strErr = "fill in emergency slip" ;   //ENG
				else if ( lang == 13 )	strErr = "complementar comprobante"		;		// SPA
				else					strErr = "fill in emergency slip"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_CARD_PICKUP				)	
			{
				// For 615, lang 12 and the default return "confiscate card". The lang 3 literal
				// equals 505's lang 3 literal.
				if		( lang == 2 )	strErr = "Karte einziehen";   // GER
				else if ( lang == 3 )	strErr = "Retirer la carte";   // FRE
				else if ( lang == 4 )	strErr = "Ritirare la carta";   // ITA
				else if ( lang == 5 )	strErr = "W&#179;&#243;&#191; kart&#234;";
				else if ( lang == 6 )	strErr = "K&#225;rtya bevon&#225;sa";   // HUN
				else if ( lang == 7 )	strErr = "Vzemite kartico" ;   // SLO
				else if ( lang == 8 )	strErr = "Karticu uvu&#230;i" ;   // CRO
				else if ( lang == 9 )	strErr = "Vt&#225;hnout kartu" ;   // CZE
				else if ( lang == 10 )	strErr = "Kartu vtiahnu&#187;" ;   //SLK
				else if ( lang == 11 )	strErr = "Ridica&#254;i cardul" ;   //ROM
				else if ( lang == 12 )	strErr = "confiscate card" ;   //ENG
				else if ( lang == 13 )	strErr = "retirar tarjeta"		;		// SPA
				else					strErr = "confiscate card"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_WAIT						)	
			{
				// For 616, lang 12 and the default return "please wait". It is an instruction
				// rather than a failure description.
				if		( lang == 2 )	strErr = "Bitte warten";   // GER
				else if ( lang == 3 )	strErr = "Veuillez patienter s.v.p.";   // FRE
				else if ( lang == 4 )	strErr = "Attendere prego";   // ITA
				else if ( lang == 5 )	strErr = "Prosz&#234; czeka&#230;";
				else if ( lang == 6 )	strErr = "K&#233;rj&#252;k, v&#225;rjon";   // HUN
				else if ( lang == 7 )	strErr = "Prosimo po&#232;akajte" ;   // SLO
				else if ( lang == 8 )	strErr = "Molimo &#232;ekajte" ;   // CRO
				else if ( lang == 9 )	strErr = "Pros&#237;m &#232;ekejte" ;   // CZE
				else if ( lang == 10 )	strErr = "&#200;akajte pros&#237;m" ;   //SLK
				else if ( lang == 11 )	strErr = "Va rug&#227;m a&#186;tepta&#254;i" ;   //ROM
				else if ( lang == 12 )	strErr = "please wait" ;   //ENG
				else if ( lang == 13 )	strErr = "espere por favor"		;		// SPA
				else					strErr = "please wait"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_CONTACT_BANK				)	
			{
				// For 617, lang 12 and the default return "call bank".
				if		( lang == 2 )	strErr = "Bank anrufen";   // GER
				else if ( lang == 3 )	strErr = "Appeler la banque";   // FRE
				else if ( lang == 4 )	strErr = "Chiamare la banca";   // ITA
				else if ( lang == 5 )	strErr = "Zadzwo&#241; do banku";
				else if ( lang == 6 )	strErr = "Bank felh&#237;v&#225;sa";   // HUN
				else if ( lang == 7 )	strErr = "Pokli&#232;ite banko" ;   // SLO
				else if ( lang == 8 )	strErr = "Nazvati banku" ;   // CRO
				else if ( lang == 9 )	strErr = "Volat banku" ;   // CZE
				else if ( lang == 10 )	strErr = "Banku zavola&#187;" ;   //SLK
				else if ( lang == 11 )	strErr = "Adresa&#254;i-v&#227; b&#227;ncii" ;   //ROM
				else if ( lang == 12 )	strErr = "call bank" ;   //ENG
				else if ( lang == 13 )	strErr = "contactar banco"		;		// SPA
				else					strErr = "call bank"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_INVALID_TRACK_DATA				)	
			{
				// For 618, lang 6 to 12 all return "invalid Track Data", the same as the default.
				// Only lang 2, 3, 4, 5 and 13 get other texts.
				if		( lang == 2 )	strErr = "ung&#252;ltige Spurdaten" ;
				else if ( lang == 3 )	strErr = "donn&#233;es de la piste invalides" ;
				else if ( lang == 4 )	strErr = "dati della traccia non validi" ;   // ITA
				else if ( lang == 5 )	strErr = "Niepoprawne dane karty" ; // POL
				else if ( lang == 6 )	strErr = "invalid Track Data" ;   // HU
				else if ( lang == 7 )	strErr = "invalid Track Data" ;   // SLO
				else if ( lang == 8 )	strErr = "invalid Track Data" ;   // CRO
				else if ( lang == 9 )	strErr = "invalid Track Data" ;   // CZE
				else if ( lang == 10 )	strErr = "invalid Track Data" ;   //SLK
				else if ( lang == 11 )	strErr = "invalid Track Data" ;   //ROM
				else if ( lang == 12 )	strErr = "invalid Track Data" ;   //ENG
				else if ( lang == 13 )	strErr = "datos de pista no validos"		;		// SPA
				else					strErr = "invalid Track Data"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_PIN_INCORRECT					)	
			{
				// For 619, ErrorText(619, 3) and ErrorText(619, 12) return the same literal, "PIN
				// incorrect". The lang 7 and lang 8 literals contain no entities.
				if		( lang == 2 )	strErr = "PIN falsch";
				else if ( lang == 3 )	strErr = "PIN incorrect";
				else if ( lang == 4 )	strErr = "PIN sbagliato";   // ITA
				else if ( lang == 5 )	strErr = "Niepoprawny PIN";   // POL
				else if ( lang == 6 )	strErr = "rosz vagy hib&#225;s PIN";   // HUN
				else if ( lang == 7 )	strErr = "Napacen PIN" ;   // SLO
				else if ( lang == 8 )	strErr = "PIN nije tocan" ;   // CRO
				else if ( lang == 9 )	strErr = "Nespr&#225;vn&#253; PIN" ;   // CZE
				else if ( lang == 10 )	strErr = "PIN nespr&#225;vne" ;   //SLK
				else if ( lang == 11 )	strErr = "PIN incorect" ;   //ROM
				else if ( lang == 12 )	strErr = "PIN incorrect" ;   //ENG
				else if ( lang == 13 )	strErr = "PIN err&#243;neo"		;		// SPA
				else					strErr = "PIN incorrect"	;	// ENG
			}


			else if ( exceptionCode == EFT_E_AUTH_DENIED_MSC				)	
			{
				// For 620, see 601 for which languages match. The lang 8, 9, 11 and 13 literals
				// here differ from 601's.
				if		( lang == 2 )	strErr = "Autorisation abgelehnt";   // GER
				else if ( lang == 3 )	strErr = "Autorisation refus&#233;e";   // FRE
				else if ( lang == 4 )	strErr = "Autorizazzione rifiutata";   // ITA
				else if ( lang == 5 )	strErr = "Autoryzacja odrzucona";
				else if ( lang == 6 )	strErr = "J&#243;v&#225;hagy&#225;s elutas&#237;tva";   // HUN
				else if ( lang == 7 )	strErr = "Avtorizacija zavrnjena" ;   // SLO
				else if ( lang == 8 )	strErr = "Autorizacija odbijena" ;   // CRO
				else if ( lang == 9 )	strErr = "Autorizace odm&#237;tnuta" ;   // CZE
				else if ( lang == 10 )	strErr = "Autoriz&#225;cia zamietnut&#225;" ;   //SLK
				else if ( lang == 11 )	strErr = "Autorizare refuzat&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "authorization denied" ;   //ENG
				else if ( lang == 13 )	strErr = "autorizaci&#243;on denegada"		;		// SPA
				else					strErr = "authorization denied"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_AUTH_CARD_EXPIRED				)	
			{
				// For 621, only lang 2 returns a different literal. Every other lang value,
				// whether 3 to 13 or outside that range, returns "card expired".
				if		( lang == 2 )	strErr = "Karte abgelaufen";   // GER
				else if ( lang == 3 )	strErr = "card expired";   // FRE
				else if ( lang == 4 )	strErr = "card expired";   // ITA
				else if ( lang == 5 )	strErr = "card expired";   // POL
				else if ( lang == 6 )	strErr = "card expired";   // HUN
				else if ( lang == 7 )	strErr = "card expired";   // SLO
				else if ( lang == 8 )	strErr = "card expired";   // CRO
				else if ( lang == 9 )	strErr = "card expired";   // CZE
				else if ( lang == 10 )	strErr = "card expired";   //SLK
				else if ( lang == 11 )	strErr = "card expired" ;   //ROM
				else if ( lang == 12 )	strErr = "card expired" ;   //ENG
				else if ( lang == 13 )	strErr = "card expired"		;		// SPA
				else					strErr = "card expired"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_FIELD_OUT_OF_BUFFER			)	
			{
				// For 701, lang 12 and the default return "invalid field width".
				if		( lang == 2 )	strErr = "Ung&#252;ltige Feldbreite";
				else if ( lang == 3 )	strErr = "Dimension de champ incorrecte";
				else if ( lang == 4 )	strErr = "Dimensione campo non valida";   // ITA
				else if ( lang == 5 )	strErr = "Niepoprawna szeroko&#182;&#230; pola";
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen mez&#245;sz&#233;less&#233;g";
				else if ( lang == 7 )	strErr = "Neveljavno &#185;tevilo polj" ;   // SLO
				else if ( lang == 8 )	strErr = "Nevaljana &#185;irina polja" ;   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#225; &#185;&#237;&#248;ka pol&#237;&#232;ka" ;   // CZE
				else if ( lang == 10 )	strErr = "Neplatn&#225; &#185;&#237;rka po&#181;a" ;   //SLK
				else if ( lang == 11 )	strErr = "C&#226;mp invalid" ;   //ROM
				else if ( lang == 12 )	strErr = "invalid field width" ;   //ENG
				else if ( lang == 13 )	strErr = "extensi&#243;n de dimensi&#243;n invalida"		;		// SPA
				else					strErr = "invalid field width"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_FORMAT_ERROR					)	
			{
				// For 702, lang 12 and the default return "format error". Compare 406 and 520 for
				// the other format texts.
				if		( lang == 2 )	strErr = "Formatfehler";
				else if ( lang == 3 )	strErr = "Erreur de format";
				else if ( lang == 4 )	strErr = "Errore di formato";   // ITA
				else if ( lang == 5 )	strErr = "B&#179;&#177;d formatu";
				else if ( lang == 6 )	strErr = "Form&#225;tumhiba";   // HUN
				else if ( lang == 7 )	strErr = "Napaka v formatu" ;   // SLO
				else if ( lang == 8 )	strErr = "Gre&#185;ka u obliku" ;   // CRO
				else if ( lang == 9 )	strErr = "Chybn&#253; form&#225;t" ;   // CZE
				else if ( lang == 10 )	strErr = "Chyba form&#225;tu" ;   //SLK
				else if ( lang == 11 )	strErr = "Eroare de format" ;   //ROM
				else if ( lang == 12 )	strErr = "format error" ;   //ENG
				else if ( lang == 13 )	strErr = "formato erroneo"		;		// SPA
				else					strErr = "format error"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_CLIENT_SESSION_BUSY			)	
			{
				// For 801, lang 7 returns the English words "Client session busy". The default
				// returns "client session is busy with another operation".
				if		( lang == 2 )	strErr = "Die Anwendersitzung ist mit einer anderen Operation besch&#228;ftigt";
				else if ( lang == 3 )	strErr = "La session utilisateur est occup&#233;e par une autre op&#233;ration";
				else if ( lang == 4 )	strErr = "La sessione utente &#232; occupata con un'altra operazione";   // ITA
				else if ( lang == 5 )	strErr = "W sesji u&#191;ytkownika wykonywana jest inna operacja";
				else if ( lang == 6 )	strErr = "A felhaszn&#225;l&#243;i &#252;l&#233;s egy m&#225;sik m&#251;velettel foglalkozik";  // HUN
				else if ( lang == 7 )	strErr = "Client session busy" ;   // SLO
				else if ( lang == 8 )	strErr = "Sjednica korisnika bavi se s drugom operacijom" ;   // CRO
				else if ( lang == 9 )	strErr = "Sezen&#237; u&#190;ivatele se zab&#253;v&#225; moment&#225;ln&#236; jin&#253;my &#250;kony" ;   // CZE
				else if ( lang == 10 )	strErr = "Rel&#225;cia u&#190;&#237;vate&#181;a je zanepr&#225;zdnen&#225; inou oper&#225;ciou" ;   //SLK
				else if ( lang == 11 )	strErr = "Sesiunea client este ocupat&#227; cu alt&#227; opera&#254;iune" ;   //ROM
				else if ( lang == 12 )	strErr = "client session is busy with another operation" ;   //ENG
				else if ( lang == 13 )	strErr = "sesi&#243;n cliente occupado con otra operaci&#243;n"		;		// SPA
				else					strErr = "client session is busy with another operation"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_EXCEPTION						)	
			{
				// For 802, lang 12 and the default share the literal "an application error has
				// occured" exactly as written.
				if		( lang == 2 )	strErr = "Ein Ausnahmefehler ist aufgetreten";
				else if ( lang == 3 )	strErr = "Erreur exceptionnelle";
				else if ( lang == 4 )	strErr = "Si &#232; verificata un'eccezione nell'applicazione";   // ITA
				else if ( lang == 5 )	strErr = "Wyst&#177;pi&#179; b&#179;&#177;d";
				else if ( lang == 6 )	strErr = "Kiv&#233;telhiba l&#233;pett fel";
				else if ( lang == 7 )	strErr = "Izjema aplikacije" ;   // SLO
				else if ( lang == 8 )	strErr = "Iznimna gre&#185;ka se dogodila" ;   // CRO
				else if ( lang == 9 )	strErr = "Projevila se vyj&#237;me&#232;n&#225; chyba" ;   // CZE
				else if ( lang == 10 )	strErr = "Vyskytla sa v&#253;nimo&#232;n&#225; chyba" ;   //SLK
				else if ( lang == 11 )	strErr = "A ap&#227;rut o excep&#254;ie &#238;n aplica&#254;ie" ;   //ROM
				else if ( lang == 12 )	strErr = "an application error has occured" ;   //ENG
				else if ( lang == 13 )	strErr = "error excepcional"		;		// SPA
				else					strErr = "an application error has occured"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_TIMEOUT						)	
			{
				// For 803, lang 7 returns "Client session timeout" with a capital letter, while
				// lang 12 and the default return the lower-case form.
				if		( lang == 2 )	strErr = "Timeout der Anwendersitzung";
				else if ( lang == 3 )	strErr = "Time-out de la session utilisateur";
				else if ( lang == 4 )	strErr = "Timeout della sessione utente";   // ITA
				else if ( lang == 5 )	strErr = "Przekroczenie czasu sesji u&#191;ytkownika";
				else if ( lang == 6 )	strErr = "Felhaszn&#225;l&#243;i &#252;l&#233;s id&#245;t&#250;ll&#233;p&#233;s";
				else if ( lang == 7 )	strErr = "Client session timeout" ;   // SLO
				else if ( lang == 8 )	strErr = "Vremenski prekid sjednice korisnika" ;   // CRO
				else if ( lang == 9 )	strErr = "Doba pro proveden&#237; operace vypr&#185;ela" ;   // CZE
				else if ( lang == 10 )	strErr = "&#200;asov&#253; limit rel&#225;cie u&#190;&#237;vate&#181;a" ;   //SLK
				else if ( lang == 11 )	strErr = "Sesiune client &#238;ntrerupt&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "client session timeout" ;   //ENG
				else if ( lang == 13 )	strErr = "timeout sesi&#243;n cliente"		;		// SPA
				else					strErr = "client session timeout";	// ENG
			}

			else if ( exceptionCode == EFT_E_NOT_PREPARED					)	
			{
				// For 804, lang 12 and the default return "no transaction is currently prepared to
				// be commited" exactly as written.
				if		( lang == 2 )	strErr = "Es ist zurzeit keine Transaktion vorbereitet";
				else if ( lang == 3 )	strErr = "Aucune transaction n'est pr&#233;par&#233;e actuellement";
				else if ( lang == 4 )	strErr = "Non &#232; presente alcuna transazione da confermare";   // ITA
				else if ( lang == 5 )	strErr = "W tej chwili brak przygotowanej transakcji";   // POL
				else if ( lang == 6 )	strErr = "Jelenleg nincs el&#245;k&#233;sz&#237;tett tranzakci&#243;";   // HUN
				else if ( lang == 7 )	strErr = "Transakcija ni pripravljena" ;   // SLO
				else if ( lang == 8 )	strErr = "Trenutno nije pripremljena nijedna transakcija" ;   // CRO
				else if ( lang == 9 )	strErr = "Moment&#225;ln&#236; z&#225;dn&#225; transakce p&#248;ipravena" ;   //CZE
				else if ( lang == 10 )	strErr = "Moment&#225;lne nie je pripraven&#225; &#190;iadna transakcia" ;   //SLK
				else if ( lang == 11 )	strErr = "&#206;n acest moment nu se preg&#227;te&#186;te nici o tranzac&#254;ie pentru efectuare" ;   //ROM
				else if ( lang == 12 )	strErr = "no transaction is currently prepared to be commited" ;   //ENG
				else if ( lang == 13 )	strErr = "ninguna transacci&#243;n preparada"	;		// SPA
				else					strErr = "no transaction is currently prepared to be commited"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_SOCKET_ERROR					)	
			{
				// For 805, lang 12 and the default return "connection problem with the driver
				// process". Compare 815, which reports a failed connect.
				if		( lang == 2 )	strErr = "Verbindungsproblem mit dem Treiberprozess";
				else if ( lang == 3 )	strErr = "Probl&#232;me de connexion avec le processus pilote";
				else if ( lang == 4 )	strErr = "Errore di connessione al processo Driver";   // ITA
				else if ( lang == 5 )	strErr = "Problem z po&#179;&#177;czeniem z procesem sterownika";
				else if ( lang == 6 )	strErr = "Eszk&#246;zmeghajt&#243; folyamat csatlakoz&#225;si hiba";   // HUN
				else if ( lang == 7 )	strErr = "Problem povezave s stre&#190;nikom" ;   // SLO
				else if ( lang == 8 )	strErr = "Problem u vezi s pogonskim procesom" ;   // CRO
				else if ( lang == 9 )	strErr = "Problem v ovl&#225;dac&#237;m procesu" ;   // CZE
				else if ( lang == 10 )	strErr = "Probl&#233;m spojenia s procesom ovl&#225;da&#232;ov" ;   //SLK
				else if ( lang == 11 )	strErr = "Probleme de conexiune cu serverul" ;   //ROM
				else if ( lang == 12 )	strErr = "connection problem with the driver process" ;   //ENG
				else if ( lang == 13 )	strErr = "problema connecci&#243;n con proceso driver"		;		// SPA
				else					strErr = "connection problem with the driver process"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_NO_OPERATION_PENDING			)	
			{
				// For 806, lang 12 and the default return "no operation is currently pending".
				if		( lang == 2 )	strErr = "Es ist keine Operation h&#228;ngig";
				else if ( lang == 3 )	strErr = "Pas d'op&#233;ration en cours";
				else if ( lang == 4 )	strErr = "Non ci sono operazioni in sospeso";   // ITA
				else if ( lang == 5 )	strErr = "W tej chwili brak oczekuj&#177;cej operacji";
				else if ( lang == 6 )	strErr = "Jelenleg nincs f&#252;gg&#245;ben l&#233;v&#245; m&#251;velet";
				else if ( lang == 7 )	strErr = "Trenutno operacija ne poteka" ;   // SLO
				else if ( lang == 8 )	strErr = "Nema operacija u toku" ;   // CRO
				else if ( lang == 9 )	strErr = "Moment&#225;ln&#236; &#190;&#225;dn&#225; transakce neprob&#237;h&#225;" ;   // CZE
				else if ( lang == 10 )	strErr = "Tu nie je &#190;iadna oper&#225;cia po ruke" ;   //SLK
				else if ( lang == 11 )	strErr = "Nu exist&#227; nici o opera&#254;iune &#238;n a&#186;teptare" ;   //ROM
				else if ( lang == 12 )	strErr = "no operation is currently pending" ;   //ENG
				else if ( lang == 13 )	strErr = "ninguna operaci&#243;n pendiente"		;		// SPA
				else					strErr = "no operation is currently pending"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_STATE_UNEXPECTED				)	
			{
				// For 807, the lang 13 literal keeps the English word "request". Lang 12 and the
				// default return "request not supported in the current state".
				if		( lang == 2 )	strErr = "Die Anfrage ist in diesem Zustand nicht m&#246;glich";
				else if ( lang == 3 )	strErr = "La requ&#234;te ne peut pas &#234;tre execut&#233;e actuellement";
				else if ( lang == 4 )	strErr = "La richiesta non &#232; supportata nello stato attuale";  // ITA
				else if ( lang == 5 )	strErr = "Zapytanie w tym stanie jest niemo&#191;liwe";
				else if ( lang == 6 )	strErr = "A lek&#233;rdez&#233;s ebben az &#225;llapotban nem lehets&#233;ges";
				else if ( lang == 7 )	strErr = "Zahtevki trenutno niso podprti" ;   // SLO
				else if ( lang == 8 )	strErr = "Upit nije mogu&#230; u ovoj situaciji" ;   // CRO
				else if ( lang == 9 )	strErr = "Dotaz v tomto stavu nen&#237; mo&#190;no prov&#233;st" ;   // CZE
				else if ( lang == 10 )	strErr = "Dotaz nie je mo&#190;n&#253; v tomto stave" ;   //SLK
				else if ( lang == 11 )	strErr = "&#206;n aceast&#227; situa&#254;ie nu este posibil&#227; solicitarea" ;   //ROM
				else if ( lang == 12 )	strErr = "request not supported in the current state" ;   //ENG
				else if ( lang == 13 )	strErr = "request no apollada en este estado"		;		// SPA
				else					strErr = "request not supported in the current state"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_OUT_OF_SINKS					)	
			{
				// For 809, the lang 13 literal keeps the English word "sinks". Lang 12 and the
				// default return "no more sinks available".
				if		( lang == 2 )	strErr = "Es sind keine weiteren Ereignisquellen verf&#252;gbar";
				else if ( lang == 3 )	strErr = "Aucune autre source d'&#233;v&#233;nement n'est disponible";
				else if ( lang == 4 )	strErr = "Non sono disponibili altri eventi";   // ITA
				else if ( lang == 5 )	strErr = "Brak innych &#188;r&#243;de&#179; zdarzenia";
				else if ( lang == 6 )	strErr = "Nem &#225;ll rendelkez&#233;sre tov&#225;bbi esem&#233;nyforr&#225;s";  // HUN
				else if ( lang == 7 )	strErr = "Ni drugih virov" ;   // SLO
				else if ( lang == 8 )	strErr = "Nisu raspolo&#190;ivi dalji izvori doga&#240;aja" ;   // CRO
				else if ( lang == 9 )	strErr = "&#174;&#225;dn&#233; dal&#185;&#237; prameny ud&#225;lost&#237; p&#248;&#237;stupn&#233;" ;   //CZE
				else if ( lang == 10 )	strErr = "Tu nie s&#250; k dispoz&#237;cii &#190;iadne &#239;al&#185;ie zdroje udalosti" ;   //SLK
				else if ( lang == 11 )	strErr = "Nu sunt disponibile alte descre&#186;teri" ;   //ROM
				else if ( lang == 12 )	strErr = "no more sinks available" ;   //ENG
				else if ( lang == 13 )	strErr = "no mas sinks disponible"		;		// SPA
				else					strErr = "no more sinks available"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_INVALID_SINK					)	
			{
				// For 810, the lang 13 literal keeps the English word "sink". Lang 12 and the
				// default return "invalid sink reference".
				if		( lang == 2 )	strErr = "Ung&#252;ltige Ereigniszielreferenz";
				else if ( lang == 3 )	strErr = "R&#233;f&#233;rence du bloc r&#233;cepteur pas valable";
				else if ( lang == 4 )	strErr = "Riferimento eventi non valido";   // ITA
				else if ( lang == 5 )	strErr = "Niepoprawne odniesienie do celu zdarzenia";
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen esem&#233;nyc&#233;l-hivatkoz&#225;s";   // HUN
				else if ( lang == 7 )	strErr = "Neveljaven vir" ;   // SLO
				else if ( lang == 8 )	strErr = "Neispravna ciljna referencija doga&#240;aja" ;   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#233; reference o ud&#225;lostech" ;   // CZE
				else if ( lang == 10 )	strErr = "Neplatn&#225; cie&#181;ov&#225; referencia udalosti" ;   //SLK
				else if ( lang == 11 )	strErr = "Referin&#254;e de descre&#186;tere invalide" ;   //ROM
				else if ( lang == 12 )	strErr = "invalid sink reference" ;   //ENG
				else if ( lang == 13 )	strErr = "referencia sink invalida"		;		// SPA
				else					strErr = "invalid sink reference"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_RECEIPT_UNAVAILABLE			)	
			{
				// For 811, lang 12 and the default return "no receipt data is available".
				if		( lang == 2 )	strErr = "Es sind keine Belegdaten verf&#252;gbar";   // GER
				else if ( lang == 3 )	strErr = "Les donn&#233;es relatives au justificatif ne sont pas disponibles";   // FRE
				else if ( lang == 4 )	strErr = "Dati della ricevuta non disponibili";   // ITA
				else if ( lang == 5 )	strErr = "Brak danych potwierdzenia";
				else if ( lang == 6 )	strErr = "Nem &#225;llnak rendelkez&#233;sre bizonylat-adatok";  // HUN
				else if ( lang == 7 )	strErr = "Potrdilo ni na voljo" ;   // SLO
				else if ( lang == 8 )	strErr = "Nisu dostupni podaci potvrde" ;   // CRO
				else if ( lang == 9 )	strErr = "&#174;&#225;dn&#225; p&#248;&#237;stupn&#225; data k &#250;&#232;etn&#237;m doklad&#249;m" ;   //CZE
				else if ( lang == 10 )	strErr = "Tu nie s&#250; k dispoz&#237;cii &#190;iadne &#250;daje dokladu" ;   //SLK
				else if ( lang == 11 )	strErr = "Nu sunt disponibile datele din chitan&#254;&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "no receipt data is available" ;   //ENG
				else if ( lang == 13 )	strErr = "ningun dato recibo disponible"		;		// SPA
				else					strErr = "no receipt data is available"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_INVALID_ATTRIBUTE_REF			)	
			{
				// For 812, the lang 9 literal keeps the word "Attributreferenze". Lang 12 and the
				// default return "invalid attribute reference".
				if		( lang == 2 )	strErr = "Ung&#252;ltige Attributreferenz";   // GER
				else if ( lang == 3 )	strErr = "R&#233;ferences attribut pas valables";   // FRE
				else if ( lang == 4 )	strErr = "Riferimento attributo non valido";   // ITA
				else if ( lang == 5 )	strErr = "Niepoprawne odniesienie atrybutu";   // POL
				else if ( lang == 6 )	strErr = "&#201;rv&#233;nytelen attrib&#250;tum-hivatkoz&#225;s";   // HUN
				else if ( lang == 7 )	strErr = "Neveljaven atribut" ;   // SLO
				else if ( lang == 8 )	strErr = "Neispravna referencija atributa" ;   // CRO
				else if ( lang == 9 )	strErr = "Neplatn&#225; Attributreferenze" ;   // CZE
				else if ( lang == 10 )	strErr = "Neplatn&#225; referencia atrib&#250;tu" ;   //SLK
				else if ( lang == 11 )	strErr = "Atribut de referin&#254;&#227; invalid" ;   //ROM
				else if ( lang == 12 )	strErr = "invalid attribute reference" ;   //ENG
				else if ( lang == 13 )	strErr = "referencia de atributo invalido"		;		// SPA
				else					strErr = "invalid attribute reference"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_NO_APPLICATION					)	
			{
				// For 813, lang 12 and the default return "no application information is
				// available".
				if		( lang == 2 )	strErr = "Es sind keine Anwendungsinformationen verf&#252;gbar";   // GER
				else if ( lang == 3 )	strErr = "Les informations sur l'application ne sont pas disponibles";   // FRE
				else if ( lang == 4 )	strErr = "Le informazioni sull'applicazione non sono disponibili";   // ITA
				else if ( lang == 5 )	strErr = "Brak informacji o aplikacji";   // POL
				else if ( lang == 6 )	strErr = "Nem &#225;llnak rendelkez&#233;sre alkalmaz&#225;si inform&#225;ci&#243;k";  // HUN
				else if ( lang == 7 )	strErr = "Informacije o uporabi niso na voljo" ;   // SLO
				else if ( lang == 8 )	strErr = "Nisu dostupne korisni&#232;ke informacije" ;   // CRO
				else if ( lang == 9 )	strErr = "&#174;&#225;dn&#233; p&#248;&#237;stupn&#233; u&#190;ivatelsk&#233; informace pro z&#225;kazn&#237;ka" ;   //CZE
				else if ( lang == 10 )	strErr = "Nie s&#250; k dispoz&#237;cii &#190;iadne inform&#225;cie o aplik&#225;cii" ;   //SLK
				else if ( lang == 11 )	strErr = "Nu sunt disponibile informa&#254;ii despre aplica&#254;ie" ;   //ROM
				else if ( lang == 12 )	strErr = "no application information is available" ;   //ENG
				else if ( lang == 13 )	strErr = "no informaci&#243;n de aplicaci&#243;n disponible"		;		// SPA
				else					strErr = "no application information is available"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_CLIENT_SOCKET_CLOSED			)	
			{
				// For 814, lang 12 and the default return "client session closed". Compare 815,
				// which reports a connection that never succeeded.
				if		( lang == 2 )	strErr = "Anwendersitzung wurde getrennt";   // GER
				else if ( lang == 3 )	strErr = "La session utilisateur a &#233;t&#233; interrompue";
				else if ( lang == 4 )	strErr = "Connessione utente chiusa";   // ITA
				else if ( lang == 5 )	strErr = "Sesja u&#191;ytkownika zosta&#179;a zako&#241;czona";
				else if ( lang == 6 )	strErr = "A felhaszn&#225;l&#243;i &#252;l&#233;s megszakadt";  // HUN
				else if ( lang == 7 )	strErr = "Priklju&#232;ek za uporabnika zaprt" ;   // SLO
				else if ( lang == 8 )	strErr = "Korisni&#232;ka sjednica je iskop&#232;ana" ;   // CRO
				else if ( lang == 9 )	strErr = "U&#190;ivatelsk&#233; sezen&#237; bylo p&#248;eru&#185;eno" ;   // CZE
				else if ( lang == 10 )	strErr = "Rel&#225;cia u&#190;&#237;vate&#181;a bola odpojen&#225;" ;   //SLK
				else if ( lang == 11 )	strErr = "Sesiune client &#238;nchis&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "client session closed" ;   //ENG
				else if ( lang == 13 )	strErr = "sesi&#243;n cliente cerrada"		;		// SPA
				else					strErr = "client session closed"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_CLIENT_NO_CONNECT				)	
			{
				// For 815, lang 12 and the default return "failed to connect to driver process".
				if		( lang == 2 )	strErr = "Die Verbindung zum Treiber-Prozess ist fehlgeschlagen";
				else if ( lang == 3 )	strErr = "Erreur de connexion au processus pilote";   // FRE
				else if ( lang == 4 )	strErr = "Errore di connessione utente al processo Driver";   // ITA
				else if ( lang == 5 )	strErr = "Po&#179;&#177;czenie z procesem sterownika nieudane";   // POL
				else if ( lang == 6 )	strErr = "Az eszk&#246;zmeghajt&#243;-folyamathoz t&#246;rt&#233;n&#245; csatlakoz&#225;s sikertelen";  // HUN
				else if ( lang == 7 )	strErr = "Priklju&#232;itev na server neuspe&#185;na" ;   // SLO
				else if ( lang == 8 )	strErr = "Nije uspjela veza s pogonskim procesom" ;   // CRO
				else if ( lang == 9 )	strErr = "Spojen&#237; ovl&#225;dac&#237;ho procesu se nezda&#248;ilo" ;   // CZE
				else if ( lang == 10 )	strErr = "Spojenie k procesu ovl&#225;da&#232;ov sa nepodarilo" ;   //SLK
				else if ( lang == 11 )	strErr = "Conectarea cu serverul nereu&#186;it&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "failed to connect to driver process" ;   //ENG
				else if ( lang == 13 )	strErr = "conexi&#243;n al proceso driver fallida"		;		// SPA
				else					strErr = "failed to connect to driver process"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_NO_DEVICE						)	
			{
				// For 816, lang 12 and the default return "no device information is available".
				// Compare 201, whose text says no device is available at all.
				if		( lang == 2 )	strErr = "Es sind keine Ger&#228;teinformationen verf&#252;gbar";
				else if ( lang == 3 )	strErr = "Les informations sur le dispositif ne sont pas disponibles";
				else if ( lang == 4 )	strErr = "Le informazioni del dispositivo non sono disponibili";   // ITA
				else if ( lang == 5 )	strErr = "Brak informacji o urz&#177;dzeniu";   // POL
				else if ( lang == 6 )	strErr = "Nem &#225;llnak rendelkez&#233;sre eszk&#246;z-inform&#225;ci&#243;k";  // HUN
				else if ( lang == 7 )	strErr = "Informacije o napravi niso na voljo" ;   // SLO
				else if ( lang == 8 )	strErr = "Nisu dostupne informacije o ure&#240;aju" ;   // CRO
				else if ( lang == 9 )	strErr = "&#174;&#225;dn&#233; informace k za&#248;&#237;zen&#237; k dispozici" ;   // CZE
				else if ( lang == 10 )	strErr = "Nie s&#250; k dispoz&#237;cii &#190;iadne inform&#225;cie o pr&#237;strojoch" ;   //SLK
				else if ( lang == 11 )	strErr = "Nu sunt disponibile informa&#254;ii despre aparat" ;   //ROM
				else if ( lang == 12 )	strErr = "no device information is available" ;   //ENG
				else if ( lang == 13 )	strErr = "no informaci&#243;n del dispositivo disponible"		;		// SPA
				else					strErr = "no device information is available"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_BUFFER_OVERFLOW				)	
			{
				// For 817, lang 4, 12, 13 and the default all return the words "buffer overflow",
				// with lang 4 capitalised.
				if		( lang == 2 )	strErr = "Puffer&#252;berlauf";   // GER
				else if ( lang == 3 )	strErr = "d&#233;bordement de la m&#233;moire tampon";
				else if ( lang == 4 )	strErr = "Buffer overflow";   // ITA
				else if ( lang == 5 )	strErr = "Przepe&#179;nienie bufora";   // POL
				else if ( lang == 6 )	strErr = "Puffer t&#250;lcsordul&#225;s";   // HUN
				else if ( lang == 7 )	strErr = "Prekora&#232;itev medpomnilnika" ;   // SLO
				else if ( lang == 8 )	strErr = "Pretek me&#240;uspremnika" ;   // CRO
				else if ( lang == 9 )	strErr = "P&#248;epln&#236;n&#237; vyrovn&#225;vac&#237; pam&#236;ti" ;   // CZE
				else if ( lang == 10 )	strErr = "Preplnenie vyrovn&#225;vacej pam&#228;te" ;   //SLK
				else if ( lang == 11 )	strErr = "Dep&#227;&#186;ire tampon" ;   //ROM
				else if ( lang == 12 )	strErr = "buffer overflow" ;   //ENG
				else if ( lang == 13 )	strErr = "buffer overflow"		;		// SPA
				else					strErr = "buffer overflow"	;	// ENG
			}

			else if ( exceptionCode == EFT_E_NOT_IMPLEMENTED				)	
			{
				// For 818, lang 12 and the default return "this feature is not implemented".
				if		( lang == 2 )	strErr = "Diese Funktion ist nicht implementiert";
				else if ( lang == 3 )	strErr = "Cette fonction n'est pas encore active";
				else if ( lang == 4 )	strErr = "Questa funzione non &#232; implementata";   // ITA
				else if ( lang == 5 )	strErr = "Ta funkcja nie jest zaimplementowana";
				else if ( lang == 6 )	strErr = "A funkci&#243; nem implement&#225;lt";  // HUN
				else if ( lang == 7 )	strErr = "Funkcija ni izvedena" ;   // SLO
				else if ( lang == 8 )	strErr = "Ova funkcija nije provedena" ;   // CRO
				else if ( lang == 9 )	strErr = "Tato funkce nen&#237; implementov&#225;na" ;   // CZE
				else if ( lang == 10 )	strErr = "T&#225;to funkcia nie je implementovan&#225;" ;   //SLK
				else if ( lang == 11 )	strErr = "Aceast&#227; func&#254;ie nu este implementat&#227;" ;   //ROM
				else if ( lang == 12 )	strErr = "this feature is not implemented" ;   //ENG
				else if ( lang == 13 )	strErr = "funci&#243;n no disponible"		;		// SPA
				else					strErr = "this feature is not implemented"	;	// ENG
			}

			else
			{
				// This branch is reached for any integer that matches none of the constants, such
				// as 500, 502, 808, 1000 or -1. Here lang is ignored, so the result is "unknown
				// error" in every language.
				strErr = "unknown error" ;
			}


			// strErr holds exactly one literal from the matched branch. It is returned without
			// trimming, formatting or decoding of its entity sequences.
			return strErr ;
		}
	}
}
