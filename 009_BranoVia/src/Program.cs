using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("Tests")]

namespace BranoVia
{
	/// <summary>
	/// SelsaTo 가 끝나기를 기다려 call.ini [server] update_url 에서 UpdateFile.xml 과 그 목록의
	/// 파일들을 실행 폴더에 받고, SelsaTo.exe 를 다시 띄운다.
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main()
		{
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

			using (Mutex mutex = new Mutex(false, "SelsaTo"))
			{
				try
				{
					mutex.WaitOne();
				}
				catch (AbandonedMutexException)
				{
				}
				mutex.ReleaseMutex();
			}

			string strError = Update(new SelsaTo.INIFile("call.ini").IniReadValue("server", "update_url", "http://127.0.0.1:8080/update"));
			if (strError != null)
			{
				MessageBox.Show(strError, "프로그램 업데이트", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return 1;
			}

			Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelsaTo.exe"));
			return 0;
		}

		/// <summary>
		/// strUrl/UpdateFile.xml 과 GetFiles 의 파일들을 현재 폴더에 받는다. 실패하면 알릴 글, 아니면 null.
		/// </summary>
		internal static string Update(string strUrl)
		{
			string strFile = "UpdateFile.xml";
			try
			{
				WebDownload web = new WebDownload();
				web.DownloadFile(strUrl + "/" + strFile, strFile);
				foreach (string strName in new XmlUpdateFile().GetFiles())
				{
					strFile = strName;
					web.DownloadFile(strUrl + "/" + strFile, strFile);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
				return "프로그램을 업데이트하지 못했습니다. (" + strFile + ")\n" + ex.Message;
			}
			return null;
		}
	}
}
