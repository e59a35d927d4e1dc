/*
 * Holds a deep copy of a list element whose child nodes are applications and creates a new
 * Application for each lookup, by position or by application-key. A null node gives an empty list:
 * Count is 0 and lookups return null.
 */
using System;
using System.Xml;

namespace pelrorix
{
	public class Applications
	{
		private XmlElement m_appList;

		public Applications(XmlNode node)
		{
			if (node != null)
			{
				m_appList = (XmlElement) node.CloneNode(true);
			}
		}

		public int Count
		{
			get
			{
				if (m_appList == null)
					return 0;
				else
					return m_appList.ChildNodes.Count;
			}
		}

		public Application Item(int index)
		{
			if (m_appList == null)
				return null;
			XmlNodeList list = m_appList.ChildNodes;
			if (index >= list.Count)
				return null;
			else
				return new Application(list[index]);
		}

		//
		// Returns null if key not found, otherwise a deep copy of the application.
		//
		public Application Item(string key)
		{
			if (m_appList == null)
				return null;
			XmlNodeList list = m_appList.ChildNodes;
			for (int i = 0; i < list.Count; i++)
			{
				XmlElement e = list[i] as XmlElement;
				// Non-element children are skipped. The first matching key wins, so a duplicate
				// key is never returned.
				if (e != null && e.Attributes["application-key"].Value == key)
					return new Application(e);
			}
			return null;
		}
	}
}
