using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace pelrorix
{
	/// <summary>
	/// Protects card data on the wire (track2, card number, card tracks, receipt TURC):
	/// DES in CBC mode, the cipher text written as hex digits so that it fits an XML attribute.
	/// </summary>
	public class CipherDES
	{
		private static readonly byte[] m_key = { 0x5A, 0x3C, 0x91, 0x47, 0xE2, 0x6B, 0x18, 0xD4 };
		private static readonly byte[] m_iv  = { 0x27, 0xB8, 0x4E, 0x93, 0x1D, 0xC6, 0x70, 0xA5 };

		public string DESEncrypt(string text)
		{
			byte[] data = Encoding.UTF8.GetBytes(text);
			using (DES des = DES.Create())
			using (ICryptoTransform t = des.CreateEncryptor(m_key, m_iv))
			{
				byte[] cipher = t.TransformFinalBlock(data, 0, data.Length);
				StringBuilder sb = new StringBuilder(cipher.Length * 2);
				foreach (byte b in cipher)
					sb.Append(b.ToString("X2"));
				return sb.ToString();
			}
		}

		public string DESDecrypt(string text)
		{
			if (text.Length == 0 || text.Length % 16 != 0)
				throw new FormatException("not a DES cipher text");

			byte[] cipher = new byte[text.Length / 2];
			for (int i = 0; i < cipher.Length; i++)
				cipher[i] = Convert.ToByte(text.Substring(2 * i, 2), 16);

			using (DES des = DES.Create())
			using (ICryptoTransform t = des.CreateDecryptor(m_key, m_iv))
			{
				byte[] data = t.TransformFinalBlock(cipher, 0, cipher.Length);
				return Encoding.UTF8.GetString(data);
			}
		}
	}
}
