// Stands in for the magazine feed site that GetMp3's fixed addresses name. FeedServer FOLDER PORT
// serves, on PORT of this machine, the requests that reach it through the proxy setting: one with
// rmn=CODE in its query gets an RSS 2.0 feed of the .mp3 files in FOLDER/CODE/, and each item's
// link gets that file's bytes.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace FeedServer
{
	public class Server
	{
		readonly string _folder;
		readonly int _port;
		readonly HttpListener _listener = new HttpListener ();

		public Server (string folder, int port)
		{
			_folder = folder;
			_port = port;
			// The host * lets the listener take proxy requests for other hosts.
			_listener.Prefixes.Add ("http://*:" + port + "/");
			_listener.Start ();
			new Thread (Serve) { IsBackground = true }.Start ();
		}

		static void Main (string [] args)
		{
			new Server (args [0], int.Parse (args [1]));
			Thread.Sleep (Timeout.Infinite);
		}

		void Serve ()
		{
			while (true) {
				var context = _listener.GetContext ();
				var response = context.Response;
				try {
					var code = context.Request.QueryString ["rmn"];
					byte [] body;
					if (code != null) {
						response.ContentType = "application/rss+xml";
						body = Encoding.UTF8.GetBytes (Feed (code).ToString ());
					} else {
						response.ContentType = "audio/mpeg";
						body = File.ReadAllBytes (Path.Combine (_folder, Uri.UnescapeDataString (context.Request.Url.AbsolutePath).TrimStart ('/')));
					}
					response.OutputStream.Write (body, 0, body.Length);
				} catch (IOException) {
					response.StatusCode = 404;
				}
				response.Close ();
			}
		}

		XDocument Feed (string code)
		{
			var items = Directory.GetFiles (Path.Combine (_folder, code), "*.mp3").OrderBy (f => f).Select (f => new XElement ("item",
				new XElement ("title", Path.GetFileNameWithoutExtension (f)),
				new XElement ("pubDate", File.GetLastWriteTimeUtc (f).ToString ("R")),
				new XElement ("link", "http://localhost:" + _port + "/" + code + "/" + Uri.EscapeDataString (Path.GetFileName (f)))));
			return new XDocument (new XElement ("rss", new XAttribute ("version", "2.0"), new XElement ("channel", new XElement ("title", code), items)));
		}
	}
}
