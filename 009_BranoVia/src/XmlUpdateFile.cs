/*
 * Loads UpdateFile.xml once, in the constructor, and keeps the parsed document for the object's
 * lifetime. GetFiles returns the inner text of each child of the first Root/Files element, in
 * document order. ReadXml and WriteXml read or set one XPath-selected node of that same document.
 */
using System;
using System.Xml;
using System.Xml.XPath;

namespace BranoVia
{
/// <summary>
/// Xmlファイル読むクラス
/// </summary>
internal class XmlUpdateFile
{
	//ダウンロードしたファイル保存
	const String M_FILE_NAME = "UpdateFile.xml";
	
	private XmlDocument m_doc = new XmlDocument();

	//コンストラクタ
	public XmlUpdateFile()
	{
		LoadFile();
	}
	//ファイルロード
	private void LoadFile()
	{
		// With no resolver, external DTDs or entities are not fetched while loading.
		m_doc.XmlResolver = null;
		// The relative name resolves against the current directory; a missing or malformed file
		// makes the constructor throw.
		m_doc.Load(M_FILE_NAME);
	}
	///
	/// リストに格納された値を取得
	///
	/// <p>変数名   : GetFiles</p>
	///
	/// <返回值>収納したファイル名の配列</返回値>
	///
	public String[] GetFiles()
	{
		XmlNodeList list = GetChild("Root/Files");
		String[] fileNames = new String[list.Count];
		for(int i = 0;i < list.Count;i++)
		{
			// Every child node becomes an entry, so a comment inside Files also yields a name.
			fileNames[i] = list.Item(i).InnerText;
		}

		return fileNames;
	}

	private XmlNodeList GetChild(string strNode)
	{
		// If Root/Files is absent, Item(0) is null and reading ChildNodes throws
		// NullReferenceException.
		XmlNode node = m_doc.SelectNodes(strNode).Item(0);
		return (node.ChildNodes);
	}

	///
	/// xmlファイル読み取れる
	///
	/// <p>変数名   : ReadXml</p>
	///
	/// <param name="String strNode">読みたいnode</param>
	///
	/// <返回值>Xmlに記録された文字列</返回值>
	///
	private String ReadXml(String strNode)
	{
		try
		{
			XPathNavigator navigator = m_doc.CreateNavigator();
			XPathNavigator oNode = navigator.SelectSingleNode(strNode);
			if (oNode == null)
			{
				// Null means no match; an invalid XPath also ends in null through the catch.
				return null;
			}
			return oNode.Value;
		}
		catch(Exception ex)
		{
			Console.WriteLine(ex.ToString());
			return null;
		}
	}

	///
	/// xmlファイルへの書き込み
	///
	/// <p>変数名   : WriteXml</p>
	///
	/// <param name="String strNode">書き込む対象のnode</param>
	/// <param name="String strValue">書き込む文字列</param>
	///
	/// <返回值>書き込み成功かファルス</返回値>
	///
	private bool WriteXml(String strNode,String strValue)
	{
		try
		{
			XPathNavigator oNavigator = m_doc.CreateNavigator();
			XPathNavigator oNode = oNavigator.SelectSingleNode(strNode);
			if (oNode == null)
			{
				return false;
			}

			// Only the in-memory document changes here; nothing in this class writes it back to
			// the file.
			oNode.SetValue(strValue);
			return true;
		}
		catch(Exception ex)
		{
			Console.WriteLine(ex.ToString());
			return false;
		}
	}
}
}
