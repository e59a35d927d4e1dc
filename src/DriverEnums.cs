/*
 * Enumerations whose members are zero or take their numbers from DriverConstants, so that casting
 * a member to int gives the matching DriverConstants code.
 */
namespace pelrorix
{
	// Codes that Driver keeps in its state fields; only the members that Driver uses.
	public enum DccModes { DCC_MODE_NONE = DriverConstants.EFT_DCC_NO_DCC }
	public enum ActivationStates { AS_NONE = 0 }
	public enum ConnectionStates { CS_LOCAL_SETUP = 0 }
	public enum DeviceStatusCodes { DS_NOT_CONNECTED = 0 }
	public enum DeviceEventCodes { DE_NONE = 0 }
	public enum ReaderStatusCodes { RS_NO_ERROR = 0 }
	public enum CardProcessingInfos { CPI_NONE = 0 }
	public enum AccountTypes { AC_DEFAULT = 0 }

	public enum AccountInfoTypes
	{
		ACCNT_SIX_TRX_REF_NUM = DriverConstants.EFT_PROP_TABLE_GENERIC_SIXPAY
	}

	/// <summary>
	/// Each sub type carries an EFT_IFSF constant; all three belong under the one SIXPAY table type
	/// above.
	/// </summary>
	public enum AccountInfoSubTypes
	{
		ACCNT_SUB_SIX_TRX_REF_NUM_SIX = DriverConstants.EFT_IFSF_SIXPAY_REFNO,
		ACCNT_SUB_SIX_TRX_REF_NUM_SAFERPAY_ALIAS = DriverConstants.EFT_IFSF_SAFERPAY_ALIAS,
		ACCNT_SUB_SIX_TRX_REF_NUM_SAFERPAY_RECURRING = DriverConstants.EFT_IFSF_SAFERPAY_RECURRING
	}
}
