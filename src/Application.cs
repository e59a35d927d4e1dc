/*
 * Wraps one application XML element, copied in full when constructed, and exposes its attributes
 * as read-only properties. Text values are returned as they are, while counts, amounts and ids go
 * through an integer parser that turns bad input into 0.
 */
using System;
using System.Xml;

namespace pelrorix
{
	public class Application
	{
		private XmlElement m_app;

		public Application(XmlNode node)
		{
			// CloneNode(true) makes a deep copy, so later edits to the source document do not show
			// up in this object.
			m_app = (XmlElement) node.CloneNode(true);
		}

		public string Key
		{
			// A missing attribute gives null from the indexer, so reading Value throws
			// NullReferenceException; every string getter here behaves the same way.
			get{ return m_app.Attributes["application-key"]	.Value; }
		}

		public string Name
		{
			get{return m_app.Attributes["application-name"].Value; }
		}

		public string AID
		{
			get{return m_app.Attributes["aid"].Value;			   }
		}

		public string AcqId
		{
			get{return m_app.Attributes["acq-id"].Value;		   }
		}

		public int	BrandId
		{
			get{return GetApplAttributeInteger("brand-id");}
		}
		

		public string TerminalId
		{
			get{return m_app.Attributes["terminal-id"].Value;	   }
		}

		public string Currency
		{
			get{return m_app.Attributes["currency"].Value;		   }
		}

		public int	PeriodNumber
		{
			get{ return 0; }
		}

		public int TotalCount
		{
			get{ return GetApplAttributeInteger("total-count");}
		}

		public int TotalAmount
		{
			get{ return GetApplAttributeInteger("total-amount");}			
		}

		public int DebitCount
		{
			get{ return GetApplAttributeInteger("debit-count");}
		}

		public int DebitAmount
		{
			get{ return GetApplAttributeInteger("debit-amount");}
		}

		public int CreditCount
		{
			get{ return GetApplAttributeInteger("credit-count");}
		}

		public int CreditAmount
		{
			get{ return GetApplAttributeInteger("credit-amount");}
		}		

		public int VoidCount
		{
			get{ return GetApplAttributeInteger("void-count");}
		}

		public int VoidAmount
		{
			get{ return GetApplAttributeInteger("void-amount");}
		}

		public int ReservationCount
		{
			get{ return GetApplAttributeInteger("reservation-count");}
		}

		public int ReservationAmount
		{
			get{ return GetApplAttributeInteger("reservation-amount");}
		}

		public int ApplicationType
		{
			get{ return GetApplAttributeInteger("application-type");}
		}

		public string getValue(string tag)
		{
			return m_app.Attributes[tag].Value;
		}

		/// <summary>
		/// Returns 0 when the attribute is missing or its text is not a valid int, such as "12a" or
		/// "3000000000", which overflows. A real 0 therefore looks the same as a failure.
		/// </summary>
		private int GetApplAttributeInteger(String name)
		{
			try
			{
				return int.Parse(m_app.Attributes[name].Value);
			}
			catch
			{
				return 0;
			}
		}
	}
}
