using System;
using pelrorix;

// One card sale as a cash register runs it: open the shift, debit, commit, close.
// Usage: mono Example.exe <driver address ip[:port]> <amount in cents>
class Example
{
	static int Main(string[] args)
	{
		Driver driver = new Driver();
		try
		{
			driver.DriverAddress = args[0];
			int rc = driver.Open();
			if (rc == 0)
				rc = driver.Transaction("debit", int.Parse(args[1]), 0);
			if (rc == 0)
				rc = driver.Commit(true);
			if (rc != 0)
			{
				Console.WriteLine("error " + rc + ": " + driver.ExceptionMessage);
				return rc;
			}
			Console.WriteLine(driver.ReceiptText);
			Console.WriteLine("card number: " + driver.CardNumber);
			Console.WriteLine("auth code:   " + driver.AuthCode);
			return driver.Close();
		}
		finally
		{
			driver.Dispose();
		}
	}
}
