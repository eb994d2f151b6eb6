using System;
using System.Windows.Forms;

namespace BranoVia
{
	/// <summary>
	/// WebClient whose requests accept gzip or deflate responses and decompress them transparently.
	/// </summary>
	public class WebDownload : System.Net.WebClient {
		
		protected override System.Net.WebRequest GetWebRequest( Uri address ) {
			System.Net.WebRequest baseRequest = base.GetWebRequest( address );
			System.Net.HttpWebRequest request = baseRequest as System.Net.HttpWebRequest;
			// Base may return a non-HTTP request (file://, ftp://); it then goes out as it is, and only
			// HTTP requests get decompression.
			if( request != null )
				request.AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate;
			
			return baseRequest;
		}
		
	}
}
