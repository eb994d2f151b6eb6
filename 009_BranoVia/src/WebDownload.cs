using System;
using System.Windows.Forms;

namespace BranoVia
{
	/// <summary>
	/// WebClient whose requests accept gzip or deflate responses and decompress them transparently.
	/// </summary>
	public class WebDownload : System.Net.WebClient {
		
		protected override System.Net.WebRequest GetWebRequest( Uri address ) {
			System.Net.HttpWebRequest request = (System.Net.HttpWebRequest) base.GetWebRequest( address );
			// Base may return a non-HTTP request; the cast then yields null, so only HTTP requests
			// get decompression.
			if( request != null )
				request.AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate;
			
			return request;
		}
		
	}
}
