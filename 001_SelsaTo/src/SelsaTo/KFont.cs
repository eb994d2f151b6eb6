using System;
using System.Text;

namespace SelsaTo
{
    /// <summary>
    /// Text for the serial terminal: Korean as KS C 5601 (code page 949), Chinese as GB2312 (936).
    /// </summary>
    class KFont
    {
        /// <summary>
        /// byDst gets the text of bySrc (Encoding.Default bytes) in KS C 5601; it is never longer
        /// than bySrc, and the bytes after it stay 0.
        /// </summary>
        public static void FormatTextData(byte[] bySrc, byte[] byDst)
        {
            byte[] byText = Encoding.GetEncoding(949).GetBytes(Encoding.Default.GetString(bySrc));
            Buffer.BlockCopy(byText, 0, byDst, 0, Math.Min(byText.Length, byDst.Length));
        }

        /// <summary>
        /// Writes the text in GB2312 into byBuf and returns the number of bytes written.
        /// </summary>
        public static int FormatTextDataChina(string strText, ref byte[] byBuf)
        {
            byte[] byText = Encoding.GetEncoding(936).GetBytes(strText);
            int iSize = Math.Min(byText.Length, byBuf.Length);
            Buffer.BlockCopy(byText, 0, byBuf, 0, iSize);
            return iSize;
        }
    }
}
