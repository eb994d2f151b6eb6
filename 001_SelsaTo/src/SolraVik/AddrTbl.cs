/*
 * Maps one row of an address query to a SelsaTo.SAddrNew, reading each column by name as a string
 * into the matching field.
 */
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Text;

using CyvatixEvnet;
using SelsaTo;

namespace SolraVik
{
    public class AddrTbl
    {
        private SelsaTo.SAddrNew SelectColum(SqlDataReader sqlReader)
        {
            SelsaTo.SAddrNew sAddr = new SelsaTo.SAddrNew();
            sAddr.m_strKey = sqlReader.GetString("uid");
            sAddr.m_strGroupName = sqlReader.GetString("group_name");
            sAddr.m_strSimpleAddr = sqlReader.GetString("simple_addr");
            // No separate nickname column is read, so the nickname starts as a copy of
            // simple_addr.
            sAddr.m_strNickAddr = sAddr.m_strSimpleAddr;
            sAddr.m_strDetailAddr = sqlReader.GetString("detail_addr");
            sAddr.m_strZipCode = sqlReader.GetString("zip_code");
            sAddr.m_strCos = sqlReader.GetString("cos");
            sAddr.m_strOrderMin = sqlReader.GetString("order_min");
            sAddr.m_strSido = sqlReader.GetString("sido");
            sAddr.m_strDong = sqlReader.GetString("dong");
            sAddr.m_strLat = sqlReader.GetString("lat");
            sAddr.m_strLng = sqlReader.GetString("lng");

            return sAddr;
        }

    }
}
