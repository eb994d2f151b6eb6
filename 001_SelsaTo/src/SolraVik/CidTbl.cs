/*
 * Keeps caller-ID port settings in CidTbl.ini: SCid adds a port and kind to the key from SDB, and
 * CidTbl reads entries into a list and writes single entries back.
 */
using System.Collections;

namespace SolraVik
{
    public class SDB
    {
        public string m_strKey;
    }

    public class SCid : SDB
    {
        public string m_strCidPort;
        public string m_strCidKind;
    }

    public class CidTbl
    {
        public ArrayList SelectList_()
        {
            ArrayList alList = new ArrayList();
            SelsaTo.INIFile iniCid = new SelsaTo.INIFile("CidTbl.ini");
            int iSection = 0;
            // The loop steps by 2, so sections 1, 3 and 5 are read and three entries are returned.
            // iSection is 7 after the loop, and that value is written as the cid count.
            for (iSection = 1; iSection < 6; iSection++, iSection++)
            {
                SCid sCidX = new SCid();
                sCidX.m_strKey = iSection.ToString();
                // The section's uid replaces the key, so cid_port and cid_kind are read from the
                // section named by that uid, with null passed as their default.
                sCidX.m_strKey = iniCid.IniReadValue(sCidX.m_strKey, "uid", sCidX.m_strKey);
                sCidX.m_strCidPort = iniCid.IniReadValue(sCidX.m_strKey, "cid_port", sCidX.m_strCidPort);
                sCidX.m_strCidKind = iniCid.IniReadValue(sCidX.m_strKey, "cid_kind", sCidX.m_strCidKind);
                alList.Add(sCidX);
            }
            iniCid.WriteRead("cid", "count", iSection.ToString());
            return alList;
        }

        public bool Update(SCid cidPort)
        {
            SelsaTo.INIFile iniCid = new SelsaTo.INIFile("CidTbl.ini");
            iniCid.IniWriteValue(cidPort.m_strKey, "uid", cidPort.m_strKey);
            iniCid.WriteRead(cidPort.m_strKey, "cid_port", cidPort.m_strCidPort);
            iniCid.WriteRead(cidPort.m_strKey, "cid_kind", cidPort.m_strCidKind);

            // Reports success unconditionally.
            return true;
        }
    }
}
