using System;
using System.Net.Sockets;
using System.Threading;

namespace SelsaTo
{
	/// <summary>
	/// TCP client of the Quick and order servers. A receive thread cuts the stream into packets by
	/// the body size in header bytes 0-1 and hands each whole packet (header included) to RecvEvent.
	/// RecvEvent and DisConnectEvent are raised on the receive thread, or on the caller's thread
	/// for DisConnet and a failed SendPacket.
	/// </summary>
	public class ClientSocket
	{
		public event RecvClientEventHandler RecvEvent;
		public event DIsConnectClientEventHandler DisConnectEvent;

		private TcpClient m_tcpClient;

		public bool ConnectPort(int iPort)
		{
			return Connect(Define.sServerIP, iPort);
		}

		public bool Connect(string strHost, int iPort)
		{
			TcpClient client = new TcpClient();
			try
			{
				client.Connect(strHost, iPort);
			}
			catch (Exception e)
			{
				Util.Output(e.ToString());
				client.Close();
				return false;
			}
			m_tcpClient = client;

			Thread thread = new Thread(RecvThread);
			thread.IsBackground = true;
			thread.Start(client.GetStream());
			return true;
		}

		/// <summary>
		/// Closes the connection and raises DisConnectEvent once, with the given flag.
		/// </summary>
		public void DisConnet(bool bException)
		{
			TcpClient client = Interlocked.Exchange(ref m_tcpClient, null);
			if (client == null)
				return;

			client.Close();
			if (DisConnectEvent != null)
				DisConnectEvent(bException);
		}

		public bool IsConnect()
		{
			TcpClient client = m_tcpClient;
			return client != null && client.Connected;
		}

		public bool SendPacket(byte[] byPacket, int iLength)
		{
			TcpClient client = m_tcpClient;
			if (client == null)
				return false;

			try
			{
				client.GetStream().Write(byPacket, 0, iLength);
			}
			catch (Exception e)
			{
				Util.Output(e.ToString());
				DisConnet(true);
				return false;
			}
			return true;
		}

		private void RecvThread(object objStream)
		{
			NetworkStream stream = (NetworkStream)objStream;
			// Room for the largest packet the 16-bit size can announce.
			byte[] byBuf = new byte[QuickProtocol.HEAD_SIZE + ushort.MaxValue];
			int iHave = 0;
			bool bException = false;
			try
			{
				int iRead;
				while ((iRead = stream.Read(byBuf, iHave, byBuf.Length - iHave)) > 0)
				{
					iHave += iRead;
					int iPacket;
					while (iHave >= QuickProtocol.HEAD_SIZE
						&& iHave >= (iPacket = QuickProtocol.HEAD_SIZE + (byBuf[0] | (byBuf[1] << 8))))
					{
						byte[] byPacket = new byte[iPacket];
						Buffer.BlockCopy(byBuf, 0, byPacket, 0, iPacket);
						iHave -= iPacket;
						Buffer.BlockCopy(byBuf, iPacket, byBuf, 0, iHave);

						if (RecvEvent != null)
							RecvEvent(byPacket);
					}
				}
			}
			catch (Exception e)
			{
				// Also the way out after DisConnet closed the stream; DisConnet below then does
				// nothing.
				Util.Output(e.ToString());
				bException = true;
			}
			DisConnet(bException);
		}
	}
}
