/*
 * Deep-copies a device list element and returns a new Device by child index. A null node, or an
 * index outside 0 to Count-1, gives null.
 */
using System;
using System.Xml;

namespace pelrorix
{
	public class Devices
	{
		private XmlElement m_deviceList;

		public Devices(XmlNode node)
		{
			if (node != null)
			{
				m_deviceList = (XmlElement) node.CloneNode(true);
			}
		}

		public int Count
		{
			get
			{
				if (m_deviceList == null)
					return 0;
				else
					return m_deviceList.ChildNodes.Count;
			}
		}

		public Device Item(int index)
		{
			if (m_deviceList == null)
				return null;
			XmlNodeList list = m_deviceList.ChildNodes;
			if (index < 0 || index >= list.Count)
				return null;
			else
				return new Device(list[index]);
		}
	}
}
