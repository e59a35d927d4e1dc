/*
 * Tests a socket handler against a loopback listener that plays the peer. Sent text must arrive
 * after a five-byte header whose last two bytes hold its length. A reply sent in pieces must reach
 * the client once, joined. A body cut short by the peer must raise the close event with no data
 * handed on. The client records events and data under its own lock, which the polling checks also
 * take.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace pelrorix.Tests
{
	public class SocketHandlerTests
	{
		sealed class Client : SocketHandlerClient
		{
			public readonly List<int> Events = new List<int>();
			public readonly List<string> Data = new List<string>();
			/// <summary>
			/// Callbacks may come from another thread than the test, so each list is changed under
			/// the object's lock.
			/// </summary>
			public void OnSocketEvent(int eventNr, int error) { lock (this) Events.Add(eventNr); }
			public void OnReceiveData(string input) { lock (this) Data.Add(input); }
		}

		/// <summary>
		/// Receive can return fewer bytes than asked, so this loops until count bytes are in the
		/// buffer.
		/// </summary>
		private static byte[] Read(Socket s, int count)
		{
			byte[] buffer = new byte[count];
			for (int got = 0; got < count; )
				got += s.Receive(buffer, got, count - got, SocketFlags.None);
			return buffer;
		}

		[Fact]
		public void FramesLongPayloadsJoinsAReplyInPiecesAndClosesOnACutBody()
		{
			TcpListener peer = new TcpListener(IPAddress.Loopback, 0);
			peer.Start();
			Client client = new Client();
			SocketHandler handler = new SocketHandler(client, "127.0.0.1:" + ((IPEndPoint)peer.LocalEndpoint).Port);
			// This blocks until the handler, built just before, connects to the listener.
			Socket s = peer.AcceptSocket();
			try
			{
				Assert.True(StandIn.Eventually(() => { lock (client) return client.Events.Contains(SocketHandler.FD_OPEN); }));

				string request = "<r a='" + new string('q', 300) + "'/>";
				handler.SendData(request);
				byte[] header = Read(s, 5);
				// The request is 309 characters, so bytes 3 and 4 hold 1 and 309 - 256 = 53.
				Assert.Equal(new byte[] { 0, 0, 0, 1, (byte)(request.Length - 256) }, header);
				Assert.Equal(request, Encoding.ASCII.GetString(Read(s, request.Length)));

				string reply = "<status device-msg='" + new string('z', 600) + "'/>";
				byte[] frame = new byte[5 + reply.Length];
				// The reply is 623 characters: 623 / 256 = 2 and 623 % 256 = 111; bytes 0 to 2
				// stay zero.
				frame[3] = (byte)(reply.Length / 256);
				frame[4] = (byte)(reply.Length % 256);
				Encoding.ASCII.GetBytes(reply, 0, reply.Length, frame, 5);
				// The header is split after three bytes and the pauses keep the pieces apart, so
				// the handler must hold partial headers and bodies until they are complete.
				foreach (int[] piece in new[] { new[] { 0, 3 }, new[] { 3, 200 }, new[] { 203, frame.Length - 203 } })
				{
					s.Send(frame, piece[0], piece[1], SocketFlags.None);
					Thread.Sleep(100);
				}
				Assert.True(StandIn.Eventually(() => { lock (client) return client.Data.Count == 1; }));
				Assert.Equal(reply, client.Data[0]);

				// the peer closes after 10 bytes of a 100-byte body: the connection closes, nothing is handed on
				s.Send(new byte[] { 0, 0, 0, 0, 100, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 });
				s.Shutdown(SocketShutdown.Both);
				Assert.True(StandIn.Eventually(() => { lock (client) return client.Events.Contains(SocketHandler.FD_CLOSE); }));
				Assert.Single(client.Data);
			}
			finally
			{
				handler.Disconnect();
				handler.Dispose();
				s.Close();
				peer.Stop();
			}
		}

		[Fact]
		public void AnAddressWithoutPortUsesTheDefaultPort()
		{
			Client client = new Client();
			SocketHandler handler = new SocketHandler(client, "127.0.0.1");
			Assert.Equal(new IPEndPoint(IPAddress.Loopback, 8137), handler.driverAddress);
			handler.Disconnect();
			handler.Dispose();
		}
	}
}
