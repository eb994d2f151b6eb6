namespace SelsaTo
{
    public class SLogin
    {
        public string m_strLoginID = "";
        public string m_strLoginPwd = "";
        /// <summary>
        /// Both flags are kept as strings, default "0", and go to and from Config.xml as text.
        /// </summary>
        public string m_strIsLoginSaveID = "0";	//아이디 저장 여부
        public string m_strIsLoginSavePwd = "0";	//비밀번호 저장 여부
    }
}
