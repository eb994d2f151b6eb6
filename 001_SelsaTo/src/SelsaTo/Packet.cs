/*
 * Frames data for serial devices in two wire formats behind one abstract send/receive contract,
 * returning 1 on success and 0 or -1 on failure. PacketR800 uses SOH-led frames with an 8-bit
 * additive checksum. Its SendPacket writes a type frame and waits for ACK. For any type except
 * TIMERAL_SERIAL_SERAIL_MODE it then sends the data as numbered blocks of at most 128 bytes, each
 * answered by ACK, and ends with EOT. PacketT100 instead writes one STX frame with an XOR check
 * byte and waits for a single ACK.
 */
using System;
using System.IO.Ports;

namespace SelsaTo
{
	public abstract class Packet
	{
		protected Packet() { }
		//
		public const int TIMERAL_TRANS_RESULT         = 255;
		public const int TIMERAL_SERIAL_MODE_RESULT   = 254;
		public const int TIMERAL_SERIAL_TRNASTION     = 0x10;
		public const int TIMERAL_SERIAL_SERAIL_MODE   = 0x03;
		public const int TIMERAL_SERIAL_SOUND         = 0xAA;		
		//
		protected const int MAX_DATA  = 4098;
		protected const int STX = 0x02;
		protected const int ETX = 0x03;
		protected const int ENQ = 0x05;
		protected const int ACK = 0x06;
		protected const int NAK = 0x15;
		protected const int SOH = 0x01;
		protected const int EOT = 0x04;
		protected const int ETB = 0x17;

		public abstract int SendPacket(SerialPort serialport, byte byType, int iLength, byte[] byData);
		public abstract int GetPacket(SerialPort serialport, ref int iRefLength, byte[] byData);
	}

	class PacketR800 : Packet
	{
		/// <summary>
		/// byData must hold the received length, up to MAX_DATA bytes. Returns 1 on success, or -1
		/// on an over-long length, a checksum mismatch or a caught exception; iRefLength keeps the
		/// received value even on failure.
		/// </summary>
		public override int GetPacket(SerialPort serialport, ref int iRefLength, byte[] byData)
		{
			/*
			 * SOH             0x01
			 * DATA LENGTH     2 BYTE
			 * DATA            DATA LENGTH BYTE
			 * CKS             1 BYTE			 
			 */
			System.Text.StringBuilder strbuf = new System.Text.StringBuilder();			
			// The byte sum wraps at 256 and covers SOH, both length bytes and the data. For
			// example 0x01 + 0x02 + 0x00 + 0x10 + 0x20 = 0x33.
			byte byCalc = 0x00;
			byte byValue;
			
			try
			{
				// Any bytes before SOH are read and discarded.
				do 
				{	
					byValue = (byte)serialport.ReadByte();
				} while(byValue != SOH);

				byCalc += byValue;
				
				byValue = (byte)serialport.ReadByte();
				iRefLength = byValue;
				byCalc += byValue;

				// The second length byte is the high byte, as SendPacketType writes it.
				byValue = (byte)serialport.ReadByte();
				// Length bytes 0x04 then 0x01 give 4 + 256 = 260.
				iRefLength += byValue << 8;
				byCalc += byValue;
				
				if(iRefLength > MAX_DATA)
					return -1;

				for(int i = 0; i < iRefLength; i++)
				{
					byValue = (byte)serialport.ReadByte();
					byData[i] = byValue;
					byCalc += byValue;
				}

				byValue = (byte)serialport.ReadByte();
				// On a mismatch the method returns without sending ACK.
				if(byCalc != byValue)
					return -1;

				byte[] bySend = new byte[4];

				bySend[0] = ACK;
				serialport.Write(bySend, 0, 1);

				// One more byte is read after the ACK and its value is not checked; an exception
				// here still makes the method return -1.
				byValue = (byte)serialport.ReadByte();				
			}
			catch(Exception e)
			{
				Util.Output(e.ToString());
				return -1;
			}
			finally
			{
				// The finally block runs on every return path, the early -1 returns included.
				serialport.DiscardOutBuffer();
			}

			return 1;
		}

		public override int SendPacket(SerialPort serialport, byte byType, int iLength, byte[] byData)
		{
			int   start = 0;

			SendPacketType(serialport, byType);
			try
			{
				byte byValue = (byte)serialport.ReadByte();

				if(byValue != ACK)
					return 0;

				if(byType != Packet.TIMERAL_SERIAL_SERAIL_MODE)
				{
					int iBlock = 0;
					// For iLength 300 this sends block 1 with bytes 0–127, block 2 with 128–255
					// and block 3 with the 44 bytes from 256. At zero the loop is skipped, so only
					// the type frame and EOT go out.
					while(iLength != 0)
					{
						if(iLength > 128)
						{
							// iBlock << 7 is iBlock * 128.
							start = (iBlock << 7);
							SendPacketDataBlock(serialport, (byte)(iBlock + 1), 128, byData, start);
							iLength -= 128;
							byValue = (byte)serialport.ReadByte();
							if(byValue != ACK)
								return 0;
						}
						else
						{
							start = (iBlock << 7);
							SendPacketDataBlock(serialport, (byte)(iBlock + 1), (byte)iLength, byData, start);
							byValue = (byte)serialport.ReadByte();
							if(byValue != ACK)
								return 0;
							iLength = 0;
						}
						iBlock++;
					}
				}
				
				// EOT is sent in serial mode as well, where no data blocks precede it.
				SendPacketPrint(serialport);				
			}
			catch(Exception e)
			{
				Util.Output(e.ToString());
				return 0;
			}
			finally
			{
				serialport.DiscardOutBuffer();
			}
			
			return 1;
		}

		/// <summary>
		/// Writes byLength bytes from byData[iAddr]. The checksum sums SOH, length, block number
		/// and data. Exceptions are only passed to Util.Output, so the caller sees a failure only
		/// through the ACK it then reads.
		/// </summary>
		void SendPacketDataBlock(SerialPort serialport, byte byBlockNumber, byte byLength, byte[] byData, int iAddr)
		{
			/*
			 * SOH             0x01
			 * DATA LENGTH     1 BYTE
			 * BLOCK NUMBER    1 BYTE
			 * DATA            y BYTE
			 * CKS             1 BYTE			 
			 */
			byte[] byValue = new byte[MAX_DATA];
			byte   byCalc = 0x00;
			
			byValue[0] = SOH;			
			byCalc += byValue[0];

			try
			{
				serialport.Write(byValue, 0, 1);
				
				byValue[0] = byLength;
				byCalc += byValue[0];
				serialport.Write(byValue, 0, 1);

				byValue[0] = byBlockNumber;
				byCalc += byBlockNumber;
				serialport.Write(byValue, 0, 1);

				for(int i = 0; i < byLength; i++)//DATA
				{
					byCalc += byData[iAddr + i];
					serialport.Write(byData, iAddr + i, 1);
				}

				byValue[0] = byCalc;
				serialport.Write(byValue, 0, 1);
			}
			catch(Exception e)
			{
				Util.Output(e.ToString());
			}
		}

		/// <summary>
		/// Writes a single EOT byte and nothing else.
		/// </summary>
		void SendPacketPrint(SerialPort serialport)
		{
			byte[] byValue = new byte[MAX_DATA];
			byte   byCalc = 0x00;

			byValue[0] = SOH;			
			byCalc += byValue[0];

			try
			{
				byValue[0] = EOT;
				serialport.Write(byValue, 0, 1);
			}
			catch(Exception e)
			{
				Util.Output(e.ToString());
			}
		}

		/// <summary>
		/// For type 0x10 the frame is 0x01 0x01 0x00 0x10 with checksum 0x12. Exceptions are
		/// swallowed here, so SendPacket goes on to read the ACK.
		/// </summary>
		void SendPacketType(SerialPort serialport, byte byType)
		{
		    /*
		    * SOH             0x01
			* LENGTH        0x01  0x00(2 BYTE)
			* TYPE        MESSAGE/SOUND(1 BYTE)
			* CKS             1 BYTE			 
			*/
		
			byte[] byValue = new byte[MAX_DATA];
			byte   byCalc = 0x00;
			
			byValue[0] = SOH;			
			byCalc += byValue[0];

			try
			{
				serialport.Write(byValue, 0, 1);

				byValue[0] = 1;//byLength
				byCalc += byValue[0];
				serialport.Write(byValue, 0, 1);

				byValue[0] = 0;
				byCalc += 0;
				serialport.Write(byValue, 0, 1);

				byValue[0] = byType;
				byCalc += byValue[0];
				serialport.Write(byValue, 0, 1);

				byValue[0] = byCalc;
				serialport.Write(byValue, 0, 1);
			}
			catch(Exception e)
			{
				e.ToString();
			}
		}
	}

	/// <summary>
	/// T100 terminal framing, both ways: STX, type, 2-byte length (low byte first), data, ETX, BCC.
	/// BCC is the XOR of every byte after STX up to and including ETX. Each frame is answered with
	/// ACK.
	/// </summary>
	class PacketT100 : Packet
	{
		/// <summary>
		/// Nothing reads a frame of the terminal's own: SendPacket reads its answer. Always -1.
		/// </summary>
		public override int GetPacket(SerialPort serialport, ref int iRefLength, byte[] byData)
		{
			return -1;
		}

		/// <summary>
		/// Returns 1 when the terminal answers ACK, 0 on any other reply or an exception.
		/// </summary>
		public override int SendPacket(SerialPort serialport, byte byType, int iLength, byte[] byData)
		{
			// The frame is iLength + 6 bytes long. Buffer.BlockCopy runs outside the try, so an
			// iLength larger than byData throws to the caller.
			byte[] byFrame = new byte[iLength + 6];
			byFrame[0] = STX;
			byFrame[1] = byType;
			byFrame[2] = (byte)iLength;
			byFrame[3] = (byte)(iLength >> 8);
			Buffer.BlockCopy(byData, 0, byFrame, 4, iLength);
			byFrame[iLength + 4] = ETX;
			// The check byte covers type, both length bytes, data and ETX. For type 0x10, length 1
			// and data 0x41: 0x10 ^ 0x01 ^ 0x00 ^ 0x41 ^ 0x03 = 0x53.
			byFrame[iLength + 5] = GetBcc(byFrame, 1, iLength + 4);

			try
			{
				serialport.Write(byFrame, 0, byFrame.Length);
				if(serialport.ReadByte() != ACK)
					return 0;
			}
			catch(Exception e)
			{
				Util.Output(e.ToString());
				return 0;
			}
			finally
			{
				serialport.DiscardOutBuffer();
			}
			return 1;
		}

		/// <summary>
		/// XORs iLength bytes from iStart; an empty range gives 0.
		/// </summary>
		static byte GetBcc(byte[] byData, int iStart, int iLength)
		{
			byte byBcc = 0;
			for(int i = iStart; i < iStart + iLength; i++)
				byBcc ^= byData[i];
			return byBcc;
		}
	}
}
