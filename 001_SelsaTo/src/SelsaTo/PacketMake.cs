/*
 * Builds and parses packets in a caller-supplied byte buffer laid out as an 8-byte header followed
 * by a body. SetBuf must come first, since it attaches the buffer and puts the single shared
 * cursor just past the header. Put methods append little-endian numbers and zero-terminated text
 * at the cursor. A SetHeader method comes last because it takes the body size from the cursor. Get
 * methods advance the same cursor to read a received body.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaTo
{
    class PacketMake
    {
        /// <summary>
        /// Header layout: bytes 0-1 hold the body size, byte 2 the process type, byte 3 the message
        /// type and bytes 4-7 the code from GetCode, all multi-byte values little-endian.
        /// </summary>
        private const int M_PACKET_HEADER_SIZE = 8;

        /// <summary>
        /// GetCode shifts each ID byte left by 3 (times 8), multiplies the sum by 0x11 (17) and
        /// subtracts 0x0505 (1285) for each body byte.
        /// </summary>
        private int M_BIT_CODE = 0x03;
        private int M_MUTIPL_CODE = 0x11;
        private int M_SUB_CODE = 0x0505;

        private byte[] m_byBuffer;
        private Int16 m_sPacketEnd;

        public void SetBuf(byte[] byBuf)
        {
            m_byBuffer = byBuf;
            m_sPacketEnd = M_PACKET_HEADER_SIZE;
        }

        /// <summary>
        /// Turns every '?' byte into a space, scanning the whole buffer rather than only the part
        /// written so far.
        /// </summary>
        public void ReplaceQuestion()
        {
            for (int i = 0; i < m_byBuffer.Length; i++)
            {
                if (m_byBuffer[i] == '?')
                    m_byBuffer[i] = 0x20;   //ASCII Space
            }
        }

        private int GetCode(string strID, Int16 sSize, int iCrc)
        {
            int iCode = 0;
            byte[] bStr = System.Text.Encoding.Default.GetBytes(strID);
            for (int i = 0; i < bStr.Length; i++)
            {
                iCode += (bStr[i] << M_BIT_CODE);
            }
            // Example: ID bytes {1, 2} give (8 + 16) * 17 = 408, and a 2-byte body makes that 408
            // - 2570 = -2162 before the CRC is added. The int result can be negative.
            iCode = (iCode) * M_MUTIPL_CODE - M_SUB_CODE * sSize;
            iCode += iCrc;

            return iCode;
        }

        /// <summary>
        /// Fills the header for Service-protocol messages, exactly as SetHeaderOrder does, except
        /// that Login, KeepAlive and Ping under Service are exempt from the code.
        /// </summary>
        public int SetHeaderQuick(byte byProecessType, byte byType, string strID, int iCrc)
        {
            Int16 sBodySize;

            // Body size is everything written past the header, so every Put must come first. For
            // example, one PutInt and one PutByte give 5.
            sBodySize = (Int16)(m_sPacketEnd - M_PACKET_HEADER_SIZE);
            m_byBuffer[0] = (byte)(sBodySize);
            m_byBuffer[1] = (byte)(sBodySize >> 8);

            m_byBuffer[2] = byProecessType;
            m_byBuffer[3] = byType;
            int iCode = 0;

            bool bCheckFlag = ((byProecessType == (byte)MainManager.PROTOCOL_TYPE.Service)
                                                && (byType == (byte)MainManager.SERVICE.Login ||
                                                      byType == (byte)MainManager.SERVICE.KeepAlive ||
                                                      byType == (byte)MainManager.SERVICE.Ping));
            // The code stays 0 when the ID is empty or the message is exempt, and is otherwise
            // derived from the ID, body size and CRC.
            if (strID.Length > 0)
            {
                if (!bCheckFlag)
                {
                    iCode = GetCode(strID, sBodySize, iCrc);
                }
            }

            m_byBuffer[4] = (byte)(iCode);
            m_byBuffer[5] = (byte)(iCode >> 8);
            m_byBuffer[6] = (byte)(iCode >> 16);
            m_byBuffer[7] = (byte)(iCode >> 24);

            Util.Output("SetHeaderQuick: " + byType.ToString());

            // Returns the full length, header included; the order senders pass it to SendPacket.
            return sBodySize + M_PACKET_HEADER_SIZE;
        }

        /// <summary>
        /// Same header layout as SetHeaderQuick, but only Login and Ping under the Order process
        /// type are exempt from the code.
        /// </summary>
        public int SetHeaderOrder(byte byProecessType, byte byType, string strID, int iCrc)
        {
            Int16 sBodySize;

            sBodySize = (Int16)(m_sPacketEnd - M_PACKET_HEADER_SIZE);
            m_byBuffer[0] = (byte)(sBodySize);
            m_byBuffer[1] = (byte)(sBodySize >> 8);

            m_byBuffer[2] = byProecessType;
            m_byBuffer[3] = byType;
            int iCode = 0;

            bool bCheckFlag = ((byProecessType == (byte)MainManager.PROCESS_TYPE_ORDER.Order)
                                                && (byType == (byte)MainManager.ORDER.Login ||
                                                      byType == (byte)MainManager.ORDER.Ping));

            if (strID.Length > 0)
            {
                if (!bCheckFlag)
                {
                    iCode = GetCode(strID, sBodySize, iCrc);
                }
            }

            m_byBuffer[4] = (byte)(iCode);
            m_byBuffer[5] = (byte)(iCode >> 8);
            m_byBuffer[6] = (byte)(iCode >> 16);
            m_byBuffer[7] = (byte)(iCode >> 24);

            Util.Output("SendHeaderOrder: " + byType.ToString());

            return sBodySize + M_PACKET_HEADER_SIZE;
        }

        /// <summary>
        /// Reads the header fields at fixed offsets and leaves the cursor where it is.
        /// </summary>
        public void GetHeader(ref Int16 sBodySize, ref byte byProcessType, ref byte byType)
        {
            sBodySize = (Int16)((m_byBuffer[1] << 8) | m_byBuffer[0]);
            byProcessType = m_byBuffer[2];
            byType = m_byBuffer[3];
        }

        /// <summary>
        /// Writes the low byte first, matching the byte order GetShort reads back.
        /// </summary>
        public void PutShort(Int16 sData)
        {
            m_byBuffer[m_sPacketEnd + 0] = (byte)sData;
            m_byBuffer[m_sPacketEnd + 1] = (byte)(sData >> 8);

            m_sPacketEnd += sizeof(Int16);
        }
        public Int16 GetShort()
        {
            Int16 sShortData = (Int16)((m_byBuffer[m_sPacketEnd + 1] << 8) | m_byBuffer[m_sPacketEnd + 0]);
            m_sPacketEnd += sizeof(Int16);

            return sShortData;
        }

        public void PutInt(int iData)
        {
            m_byBuffer[m_sPacketEnd + 0] = (byte)iData;
            m_byBuffer[m_sPacketEnd + 1] = (byte)(iData >> 8);
            m_byBuffer[m_sPacketEnd + 2] = (byte)(iData >> 16);
            m_byBuffer[m_sPacketEnd + 3] = (byte)(iData >> 24);

            m_sPacketEnd += sizeof(int);
        }
        public int GetInt()
        {
            int iIntData = (m_byBuffer[m_sPacketEnd + 3] << 24) | (m_byBuffer[m_sPacketEnd + 2] << 16) | (m_byBuffer[m_sPacketEnd + 1] << 8) | m_byBuffer[m_sPacketEnd + 0];
            m_sPacketEnd += sizeof(int);

            return iIntData;
        }

        public void PutByte(byte byData)
        {
            m_byBuffer[m_sPacketEnd] = byData;
            m_sPacketEnd += sizeof(byte);
        }
        public byte GetByte()
        {
            byte bData = m_byBuffer[m_sPacketEnd];
            m_sPacketEnd += sizeof(byte);

            return bData;
        }
        /// <summary>
        /// Writes a 1-byte length, the encoded text and a zero terminator. The length counts the
        /// terminator and is kept at 254 or below, so at most 253 text bytes fit.
        /// </summary>
        public void PutText(string strText)
        {
            int size = 254;
            string strCopySet = strText;

            if (strText.Length > 254)
            {
                strCopySet = strText.Substring(0, 254);
                size = strCopySet.Length;
            }

            string strCopy = strCopySet;
            byte size8 = 0;
            byte[] bytesA = new byte[2048];

            // Each pass drops one character until the encoded bytes plus the terminator fit in
            // 254. Example: 254 one-byte characters give 255 on the first pass, so the text is cut
            // to 253 characters and the second pass ends at 254. An empty string writes length 1
            // and a lone zero.
            while (true)
            {
                if (strCopy.Length > size)
                {
                    strCopy = strCopySet.Substring(0, size);
                    Util.Output(strCopy);
                }

                bytesA = System.Text.Encoding.Default.GetBytes(strCopy);
                size8 = (byte)Math.Min(bytesA.Length + 1, 255);  //255 over error 해결
                size = strCopy.Length - 1;

                if (size8 <= 254)
                    break;
            }

            PutByte(size8);
            Buffer.BlockCopy(bytesA, 0, m_byBuffer, m_sPacketEnd, (size8 - 1));
            m_byBuffer[m_sPacketEnd + size8 - 1] = 0;
            m_sPacketEnd += size8;
        }
        /// <summary>
        /// Writes the text and a zero terminator with no length prefix, so a reader must find the
        /// end itself.
        /// </summary>
        public void PutTextOnly(string strText)
        {
            byte[] bytes = System.Text.Encoding.Default.GetBytes(strText);
            int size = bytes.Length + 1;

            Buffer.BlockCopy(bytes, 0, m_byBuffer, m_sPacketEnd, (size - 1));
            m_byBuffer[m_sPacketEnd + size - 1] = 0;
            m_sPacketEnd += (Int16)size;

            Util.Output(bytes.ToString());
        }
        /// <summary>
        /// Writes a 4-byte length that counts the terminator, then the text and a zero byte. For
        /// example, "ab" writes length 3 followed by 3 bytes.
        /// </summary>
        public void PutTextInt(string strText)
        {
            byte[] bytes = System.Text.Encoding.Default.GetBytes(strText);
            int size = bytes.Length + 1;
            PutInt(size);

            Buffer.BlockCopy(bytes, 0, m_byBuffer, m_sPacketEnd, (size - 1));
            m_byBuffer[m_sPacketEnd + size - 1] = 0;
            m_sPacketEnd += (Int16)size;
        }
        /// <summary>
        /// Same as PutTextInt but with a 2-byte length, which GetTextShort reads back.
        /// </summary>
        public void PutTextShort(string strText)
        {
            byte[] bytes = System.Text.Encoding.Default.GetBytes(strText);
            Int16 size = (Int16)(bytes.Length + 1);
            PutShort(size);

            Buffer.BlockCopy(bytes, 0, m_byBuffer, m_sPacketEnd, (size - 1));
            m_byBuffer[m_sPacketEnd + size - 1] = 0;
            m_sPacketEnd += size;
        }

        private int RemainingBytes()
        {
            return Math.Max(0, m_byBuffer.Length - m_sPacketEnd);
        }

        /// <summary>
        /// Reads iSize bytes, clamped to what remains, and drops the last decoded character, which
        /// is the terminator the Put methods add. A size below 1 after clamping returns an empty
        /// string without moving the cursor.
        /// </summary>
        public string GetText(int iSize)
        {
            iSize = Math.Min(iSize, RemainingBytes());
            if (iSize < 1) return "";

            byte[] byterTemp = new byte[iSize];
            Buffer.BlockCopy(m_byBuffer, m_sPacketEnd, byterTemp, 0, iSize);
            m_sPacketEnd += (Int16)iSize;

            string strTemp = System.Text.Encoding.Default.GetString(byterTemp);

            return strTemp.Substring(0, (strTemp.Length - 1));
        }

        /// <summary>
        /// Reads text in the PutText format: one length byte, then that many bytes, clamped to the
        /// buffer end. The result is both stored in strTemp and returned, and it is empty when
        /// nothing remains or the length is 0.
        /// </summary>
        public string GetTextRef(ref string strTemp)
        {
            if (RemainingBytes() < 1)
            {
                strTemp = "";
                return strTemp;
            }

            byte byTextSize = m_byBuffer[m_sPacketEnd];
            m_sPacketEnd += sizeof(byte);

            int iTextSize = Math.Min((int)byTextSize, RemainingBytes());

            if (iTextSize < 1)
            {
                strTemp = "";
                return strTemp;
            }

            byte[] byterTemp = new byte[iTextSize];
            Buffer.BlockCopy(m_byBuffer, m_sPacketEnd, byterTemp, 0, iTextSize);
            m_sPacketEnd += (Int16)iTextSize;

            strTemp = System.Text.Encoding.Default.GetString(byterTemp);
            strTemp = strTemp.Substring(0, (strTemp.Length - 1));

            return strTemp;
        }

        /// <summary>
        /// Same reading as GetTextRef, without the ref argument.
        /// </summary>
        public string GetText()
        {
            string strTemp = "";

            if (RemainingBytes() < 1)
            {
                return strTemp;
            }

            byte byTextSize = m_byBuffer[m_sPacketEnd];
            m_sPacketEnd += sizeof(byte);

            int iTextSize = Math.Min((int)byTextSize, RemainingBytes());

            if (iTextSize < 1)
            {
                return strTemp;
            }

            byte[] byterTemp = new byte[iTextSize];
            Buffer.BlockCopy(m_byBuffer, m_sPacketEnd, byterTemp, 0, iTextSize);
            m_sPacketEnd += (Int16)iTextSize;

            strTemp = System.Text.Encoding.Default.GetString(byterTemp);
            strTemp = strTemp.Substring(0, (strTemp.Length - 1));

            return strTemp;
        }

        /// <summary>
        /// Reads a text written by PutTextShort: a 2-byte length, then that many bytes, dropping the
        /// last character.
        /// </summary>
        public string GetTextShort()
        {
            return GetText(GetShort());
        }

        /// <summary>
        /// Pulls the items of the first JSON-like array after the first "results" by plain string
        /// search over the whole buffer, header included. Example: results:[{a:1},{b:2}] splits
        /// into "a:1}," and "b:2}", and each piece keeps its closing brace and any comma.
        /// </summary>
        public string[] SetJsonData()
        {
            byte[] byBody = new byte[m_byBuffer.Length];
            Buffer.BlockCopy(m_byBuffer, 0, byBody, 0, m_byBuffer.Length);

            string strJson = System.Text.Encoding.Default.GetString(byBody);

            int nIndex = strJson.IndexOf("results");
            if (nIndex < 0)
                nIndex = 0;

            strJson = strJson.Remove(0, nIndex);

            int nStartTag = strJson.IndexOf('[') + 1;
            int nEndTag = strJson.IndexOf(']');

            // With no ']' there is no array to slice, so an empty array is returned.
            if (nEndTag < 0)
                return new string[0];

            string strResult = strJson.Substring(nStartTag, (nEndTag - nStartTag));
            string[] strSplit = strResult.Split(new char[] { '{' }, StringSplitOptions.RemoveEmptyEntries);

            return strSplit;
        }
    }
}
