/*
 * Checks that CipherDES turns text, empty text included, into whole 16-digit hex blocks and back.
 * It also checks that a Driver reads an undecryptable card number as empty but gives a properly
 * encrypted track2 in clear.
 */
using System;
using Xunit;

namespace pelrorix.Tests
{
	public class CipherDESTests
	{
		[Fact]
		public void EncryptsToPrintableTextAndBack()
		{
			CipherDES des = new CipherDES();
			string cipher = des.DESEncrypt("5413330089010012=2812201");
			Assert.Matches("^([0-9A-F]{16})+$", cipher);
			Assert.Equal("5413330089010012=2812201", des.DESDecrypt(cipher));
			Assert.Equal("", des.DESDecrypt(des.DESEncrypt("")));
		}

		[Fact]
		public void TextThatIsNoCipherFailsAndReadsAsEmpty()
		{
			CipherDES des = new CipherDES();
			Assert.ThrowsAny<Exception>(() => des.DESDecrypt("4761"));
			// Sixteen hex digits pass the length check, so this failure comes from decryption
			// itself.
			Assert.ThrowsAny<Exception>(() => des.DESDecrypt("0123456789ABCDEF"));

			Driver d = new Driver();
			d.OnReceiveData("<status has-card-infos='1' card-number='4761' card-track2='" + des.DESEncrypt("4761=25") + "'/>");
			Assert.Equal("", d.CardNumber);
			Assert.Equal("4761=25", d.CardTrack2);
			d.Dispose();
		}
	}
}
