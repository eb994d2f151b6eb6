using System.Reflection;

using SelsaTo;

namespace SolraVik
{
    /// <summary>
    /// 환경 설정. 아이디와 비밀번호는 로그인 창에서 받는다.
    /// </summary>
    public class SAdminConfig
    {
        public string m_strSpID = "";
        public string m_strPwd = "";
        public string m_strSerialPort = "";     // COMn, 없음
        public string m_strSerialKind = "";     // R800, T100
        public string m_strBaudRate = "";
        public string m_strSerialVirtual = "";
        public string m_strKtIsConn = "";
        public string m_strIsPstn = "";
        public string m_strIsOrder = "";
        public string m_strIsOrderSound = "";
        public string m_strIsMap = "";
        public string m_strFontSize = "";
        public string m_strAddrSelect = "";
        public string m_strMapSelect = "";
        public string m_strTimeView = "";
        public string m_strCostType = "";
        public string m_strViewKind = "";       // QUICK, CUSTOMER
    }

    /// <summary>
    /// Keeps the settings in adminconfig.ini, section "config", one key per field named as the
    /// field. The login id and password are not stored here (Config.xml keeps a saved login).
    /// </summary>
    public class AdminConfigTbl
    {
        public SAdminConfig SelectConfig()
        {
            SAdminConfig config = new SAdminConfig();
            INIFile ini = new INIFile("adminconfig.ini");
            foreach (FieldInfo field in StoredFields())
                field.SetValue(config, ini.IniReadValue("config", field.Name, ""));

            return config;
        }

        public bool UpdateConfig(SAdminConfig config)
        {
            INIFile ini = new INIFile("adminconfig.ini");
            foreach (FieldInfo field in StoredFields())
                ini.IniWriteValue("config", field.Name, (string)field.GetValue(config));

            return true;
        }

        private static FieldInfo[] StoredFields()
        {
            return System.Array.FindAll(typeof(SAdminConfig).GetFields(), f => f.Name != "m_strSpID" && f.Name != "m_strPwd");
        }
    }
}
