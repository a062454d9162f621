using System.Net;
using System.Text;

/// <summary>
/// Synchronous GET that returns the body; a failure throws.
/// </summary>
public class HTTPRequest
{
	public static string getResponse(string url)
	{
		using (WebClient client = new WebClient())
		{
			client.Encoding = Encoding.UTF8;
			return client.DownloadString(url);
		}
	}
}
