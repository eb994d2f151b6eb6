/*
 * Keeps Config.xml from the application's base directory in one in-memory XmlDocument and reads or
 * writes the four login values under root/Login by XPath. LoadFile must run first: until then the
 * document is empty, so GetLoginConfig fills every field with null. SetLoginConfig only changes
 * nodes that already exist, and SaveFile writes only when the file already exists, so nothing
 * creates a missing file or node.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Diagnostics;

namespace SelsaTo
{
    class XmlConfig
    {
        const string M_FILE_NAME = "Config.xml";
        XmlDocument m_doc = new XmlDocument();

        public XmlConfig()
        {
        }

        //로그인 정보 얻기
        public SLogin GetLoginConfig()
        {
            SLogin sLogin = new SLogin();

            string strNode = "root/Login/";
            sLogin.m_strLoginID = ReadXml(strNode + "LOGIN_ID");
            sLogin.m_strLoginPwd = ReadXml(strNode + "LOGIN_PWD");
            sLogin.m_strIsLoginSaveID = ReadXml(strNode + "LOGIN_SAVE_ID");
            sLogin.m_strIsLoginSavePwd = ReadXml(strNode + "LOGIN_SAVE_PWD");
            return sLogin;
        }

        //로그인 정보 설정하기
        public void SetLoginConfig(SLogin login)
        {
            string strNode = "root/Login/";
            WriteXml(strNode + "LOGIN_ID", login.m_strLoginID);
            WriteXml(strNode + "LOGIN_PWD", login.m_strLoginPwd);
            WriteXml(strNode + "LOGIN_SAVE_ID", login.m_strIsLoginSaveID);
            WriteXml(strNode + "LOGIN_SAVE_PWD", login.m_strIsLoginSavePwd);
        }

        // 파일 읽기
        public void LoadFile()
        {
            // GetDirectoryName drops the trailing separator of the base directory, so a base
            // directory of C:\app\ becomes C:\app and the path becomes C:\app\Config.xml.
            string filePath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\" + M_FILE_NAME;
            if (File.Exists(filePath))
            {
                // If the file is missing, the document stays empty and later reads return null.
                m_doc.Load(filePath);
            }
        }

        // 파일 저장
        public void SaveFile()
        {
            string filePath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\" + M_FILE_NAME;
            if (File.Exists(filePath))
            {
                m_doc.Save(filePath);
            }
        }

        //노드 목록 읽기
        private XmlNodeList GetChild(string strNode)
        {
            // Only the first match is used. With no match, Item(0) is null and reading ChildNodes
            // throws.
            XmlNode node = m_doc.SelectNodes(strNode).Item(0);
            return node.ChildNodes;
        }


        private string ReadXml(string strNode)
        {
            try
            {
                // Value returns the text of the first matching node, or null when the node is
                // absent.
                XPathNavigator xNav = m_doc.CreateNavigator().SelectSingleNode(strNode);
                if (xNav == null)
                    return null;

                return xNav.Value;
            }
            catch (Exception ex)
            {
                // An invalid XPath expression throws here; the error is logged and treated like a
                // missing node.
                Util.Output(ex.ToString());

                return null;
            }
        }

        private bool WriteXml(string strNode, string strValue)
        {
            try
            {
                XPathNavigator xNav = m_doc.CreateNavigator().SelectSingleNode(strNode);
                if (xNav == null)
                    return false;

                // The whole content of the node is replaced, so a missing node makes the write a
                // silent no-op.
                xNav.SetValue(strValue);
                return true;
            }
            catch (Exception ex)
            {
                Util.Output(ex.ToString());
                return false;
            }
        }

    }
}
