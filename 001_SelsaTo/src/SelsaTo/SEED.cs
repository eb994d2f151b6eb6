using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace SelsaTo
{
    /// <summary>
    /// KISA SEED (128-bit block, ECB, PKCS#7 padding). The key is call.ini [seed] key: its
    /// Encoding.Default bytes, cut or padded with zeros to 16.
    /// </summary>
    class SEED
    {
        public static string ENCRYPT_BASE64(string strText)
        {
            byte[] byKey = new byte[16];
            byte[] byIniKey = Encoding.Default.GetBytes(new INIFile("call.ini").IniReadValue("seed", "key", ""));
            Buffer.BlockCopy(byIniKey, 0, byKey, 0, Math.Min(byIniKey.Length, byKey.Length));

            PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new EcbBlockCipher(new SeedEngine()));
            cipher.Init(true, new KeyParameter(byKey));
            return Convert.ToBase64String(cipher.DoFinal(Encoding.Default.GetBytes(strText)));
        }
    }
}
