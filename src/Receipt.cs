/*
 * Keeps a deep copy of one receipt XML element and reads its attributes by name, with the
 * application key as its own property.
 */
using System.Xml;
using System.Xml.XPath;


namespace pelrorix
{
	public class Receipt
	{
		public XmlElement m_receipt;

		public Receipt(XmlNode node)
		{
			m_receipt = (XmlElement) node.CloneNode(true);
		}

		public string ApplicationKey
		{
			get { return m_receipt.Attributes["application-key"].Value; }
		}

		public string getValue(string fieldName)
		{
			return m_receipt.Attributes[fieldName].Value;
		}
	}
}
