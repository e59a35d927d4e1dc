/*
 * Keeps one TCP connection to a server and exchanges length-prefixed ASCII messages over it. The
 * constructor parses the address and starts two background threads. run connects, reads each
 * 5-byte header and its body, and hands the decoded message to the client's OnReceiveData. send
 * drains a synchronized queue that SendData fills and signals. Both threads report connection
 * state through OnSocketEvent with FD_OPEN or FD_CLOSE. Disconnect clears the enabled flag before
 * closing the socket, and Dispose aborts both threads.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections;
using System.Text;
 
namespace pelrorix
{	
//###############################################################		

public interface SocketHandlerClient
{
	/// <summary>
	/// eventNr is FD_OPEN or FD_CLOSE; error is 0 on a normal open or when the socket reports
	/// itself not connected, and 1 when a connect, send or receive fails.
	/// </summary>
	void OnSocketEvent(int eventNr, int error);
	void OnReceiveData(string input);
}

//###############################################################		

public class SocketHandler
{
	public const int FD_OPEN = (1 << 4);	
	public const int FD_CLOSE = (1 << 5);
		
	private SocketHandlerClient client;	
	private Thread receiveThread;
	private Thread sendThread;
	private AutoResetEvent sendSignal;
	public IPEndPoint driverAddress;
	private Socket socket;
	private Queue sendQueue;
	/// <summary>
	/// Cleared only by Disconnect; run reads it after a failure to choose between reporting and
	/// stopping, stopping silently, or reconnecting.
	/// </summary>
	private bool enabled = true;
	
//###############################################################		

	public SocketHandler(SocketHandlerClient c, string ip)
	{
		client = c;
				
		// Port used unless the address string carries one after a colon.
		int port = 8137;
					
		socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				
		IPAddress ipAddress;
    		
    	if (ip == null)
    	{
			ipAddress = IPAddress.Parse("127.0.0.1");			
    	}
    	else
    	{
			int pos = ip.IndexOf(':');
			if (pos > 0)
			{
				port = int.Parse(ip.Substring(pos+1));
				ipAddress = IPAddress.Parse(ip.Substring(0, pos));
			}
			else
			{
				ipAddress = IPAddress.Parse(ip);
			}
    	}		
    	
    	driverAddress = new IPEndPoint(ipAddress, port);	

    	receiveThread = new Thread(new ThreadStart(run));
    	receiveThread.IsBackground = true;
    	receiveThread.Start();
	
    	sendQueue = Queue.Synchronized(new Queue());
		sendSignal = new AutoResetEvent(false);
		sendThread = new Thread(new ThreadStart(send));
		sendThread.Priority = ThreadPriority.BelowNormal;
		sendThread.IsBackground = true;
		sendThread.Start();
	}

//###############################################################		

	public void Dispose()
	{
		try
		{
			// Short pause before aborting; failures of either Abort are swallowed.
			Thread.Sleep(200);
			receiveThread.Abort();
		}
		catch
		{}
				
		
		try
		{
			sendThread.Abort();
		}
		catch
		{}		
	}
	
//###############################################################		

	public void Disconnect()
	{
		try
		{
			// Cleared before the socket closes, so the receive loop that then fails sees a
			// requested disconnect.
			enabled = false;
			socket.Shutdown(SocketShutdown.Both);
			socket.Close();
		}
		catch
		{}	
	}
	

	
//###############################################################		
	
	public void SendData(string data)
	{
		// Only queues the data and wakes the send thread; bytes go out later on that thread, in
		// call order.
		sendQueue.Enqueue(data);
		sendSignal.Set();
	}
	
	public void send()
	{
		try
		{
			while (true)
			{			
				// AutoResetEvent wakes once per Set, but the inner loop drains every queued item,
				// so several SendData calls between wakes are all sent.
				sendSignal.WaitOne();
			
				while (sendQueue.Count > 0)
				{
					Thread.Sleep(20);
					
					string data = (string)sendQueue.Dequeue();
					
			 		byte[] payload = Encoding.ASCII.GetBytes(data);
					// Header of 5 bytes: bytes 0-2 stay zero and bytes 3-4 hold the length high
					// byte first, e.g. 300 bytes gives 1 and 44, so lengths must stay below 65536
					// to fit.
					byte[] frame = new byte[5 + payload.Length];
						
					frame[3] = (byte) (payload.Length/256);
					frame[4] = (byte) (payload.Length % 256);
						
					Array.Copy(payload, 0, frame, 5, payload.Length);
						
					if (DebugPrinter.enableClientLog)
					{
						DebugPrinter.Print(LogLevel.socket, "socket send...");
					}		
					
					int sendBytesCount = socket.Send(frame, 0, payload.Length+5, SocketFlags.None);
				
					// A short send counts as a broken link: the client gets FD_CLOSE with error 1
					// and this thread ends, so later queued data is not sent.
					if (sendBytesCount < (payload.Length+5))
					{
						if (DebugPrinter.enableClientLog)
						{
							DebugPrinter.Print(LogLevel.warning, "socket send: something went wrong -> close");
						}		
						
						client.OnSocketEvent(SocketHandler.FD_CLOSE, 1);
						Thread.Sleep(200);
						return;
					}		
				}
			}
		}
		catch (ThreadAbortException)
		{
			// An abort from Dispose ends the thread without rethrowing; any other failure is
			// reported as a close.
			Thread.ResetAbort();
		}
		catch
		{    
			client.OnSocketEvent(SocketHandler.FD_CLOSE, 1);
			Thread.Sleep(200);
		} 	 	
	}
	
//###############################################################							
	
	public void run()
	{
		try
		{
			while (true)
			{
    			int receivedBytesCount;
    			
				byte[] buffer = new byte[1];    	
				byte[] oneByteBuffer = new byte[1];
	
				int pos = 0;
				int length = 0;
				
				if (DebugPrinter.enableClientLog)
				{
					DebugPrinter.Print(LogLevel.socket, "connecting to MPD server socket {0}", driverAddress.ToString());
				}						
								
				try
				{
			  		// On failure while enabled, reports FD_CLOSE and ends this thread; after
			  		// Disconnect it ends silently.
			  		socket.Connect(driverAddress);			 
				       	
			  		if (socket.Connected)
			  		{
						if (DebugPrinter.enableClientLog)
						{
							DebugPrinter.Print(LogLevel.socket, "socket connected");
						}										
			  			client.OnSocketEvent(FD_OPEN, 0);
			  		}
				}
				catch
				{
					if (DebugPrinter.enableClientLog)
					{
						DebugPrinter.Print(LogLevel.warning, "socket connect failed");
					}		
					
					if (enabled)
					{
						client.OnSocketEvent(FD_CLOSE, 1);
						Thread.Sleep(200);
						return;
					}
					else
					{
						return;
					}					
				}
								
				// Reads the header one byte at a time, counting with pos, then reads the body in
				// bulk.
				while (true)
				{										
					if (socket.Connected == false)
					{
						client.OnSocketEvent(FD_CLOSE, 0);
						break;
					}
					
					try
					{
						receivedBytesCount = socket.Receive(oneByteBuffer, 1, SocketFlags.None);
						
						if (receivedBytesCount <= 0)
						{
							if (DebugPrinter.enableClientLog)
							{
								DebugPrinter.Print(LogLevel.warning, "socket.Receive returned {0} -> socket closed", receivedBytesCount);
							}		
			
							// Either way the client hears FD_CLOSE; after Disconnect the thread
							// ends, otherwise it breaks to the outer loop, which tries to connect
							// again.
							if (enabled == false)
							{
								client.OnSocketEvent(FD_CLOSE, 1);
								return;
							}
							else
							{                           
								client.OnSocketEvent(FD_CLOSE, 1);
							}	
							break;
						}
					}
					catch
					{
						
						if (DebugPrinter.enableClientLog)
						{
							DebugPrinter.Print(LogLevel.warning, "socket.Receive failed -> socket closed");
						}		
			
						if (enabled == false)
						{
							client.OnSocketEvent(FD_CLOSE, 1);
							return;
						}
						else
						{                           
							client.OnSocketEvent(FD_CLOSE, 1);
						}	
						break;		  		
					}

					switch (pos)
					{
						case 0: {if (DebugPrinter.enableClientLog) DebugPrinter.Print(LogLevel.socket, "socket.Receive: first byte ok");} break;
		
						case 1: break;
					
						case 2: break;
						
						// Bytes 3 and 4 form the body length, e.g. 1 then 44 gives 256 + 44 = 300;
						// bytes 0-2 are read and ignored.
						case 3: length = 256 * oneByteBuffer[0]; break; 
						
						case 4: length = length + (oneByteBuffer[0]%256); buffer = new byte[length]; break; 
						
						default: buffer[(pos-5)] = (byte) receivedBytesCount; break; 
					}									
					
					pos = pos + 1;

					if (pos == 5)
					{
						if (DebugPrinter.enableClientLog)
						{
							DebugPrinter.Print(LogLevel.socket, "socket.Receive: header ok -> receive bytes: {0}", length);
						}		
						
						// Receive may return fewer bytes than asked, so the loop below copies
						// further reads into buffer at a running offset until length bytes are in.
						receivedBytesCount = socket.Receive(buffer, length, SocketFlags.None);
						
						if (DebugPrinter.enableClientLog)
						{
							DebugPrinter.Print(LogLevel.socket, "socket.Receive: received bytes: {0}", receivedBytesCount);
						}		
						
						if (receivedBytesCount < length)
						{
							int bufferOffset = receivedBytesCount;
							
							while (bufferOffset < length)
							{
								byte[] rest = new byte[length-bufferOffset];
								
								receivedBytesCount = socket.Receive(rest, length-bufferOffset, SocketFlags.None);
								if (receivedBytesCount <= 0)
									throw new SocketException((int)SocketError.ConnectionReset);	// closed in the middle of the body
								
								if (DebugPrinter.enableClientLog)
								{
									DebugPrinter.Print(LogLevel.socket, "socket.Receive: received bytes2: {0}", receivedBytesCount);
								}		
								
								for (int i=0; i<receivedBytesCount; i++)
								{
									buffer[bufferOffset+i] = rest[i];
								}
								bufferOffset += receivedBytesCount;
							}
						}														
						// Reset for the next header, then hand the ASCII body to the client on
						// this thread.
						pos = 0;
						length = 0;
						
						client.OnReceiveData(Encoding.ASCII.GetString(buffer));
					}	 	      
				}
			}
		}
		catch (ThreadAbortException)
		{
			Thread.ResetAbort();
		}
		catch
		{    
			// Any other failure, including a peer close mid-body, reports FD_CLOSE with error 1
			// and ends the thread.
			client.OnSocketEvent(FD_CLOSE, 1);
			Thread.Sleep(200);
		} 
	}	
}
}
