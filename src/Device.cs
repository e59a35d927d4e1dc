/*
 * Wraps a deep copy of one device XML element and returns its attributes as strings. A missing
 * attribute makes the getter throw, because the indexer gives null before Value is read.
 */
using System.Xml;

namespace pelrorix
{
	public class Device
	{
		private XmlElement m_device;

		public Device(XmlNode node)
		{
			m_device = (XmlElement) node.CloneNode(true);
		}

		public string getValue(string fieldName)
		{
			return m_device.Attributes[fieldName].Value;
		}

        public string DeviceID
        {
            get { return m_device.Attributes["device-id"].Value; }
        }

		public string Port
		{
			get { return m_device.Attributes["port"].Value; }
		}

		public string ClassName
		{
			get { return m_device.Attributes["class"].Value; }
		}

		public string ProductName
		{
			get { return m_device.Attributes["product-name"].Value; }
		}

		public string SoftwareVersion
		{
			get { return m_device.Attributes["software-version"].Value; }
		}
	}
}
