/*
 * Checks the magazine screen and the feed reader against a FeedServer running in this process. The
 * first test instance writes three 16-byte .mp3 files with fixed write times, starts the server on
 * a free loopback port, and points WebRequest.DefaultWebProxy at it, so requests through the
 * default proxy for any host, such as feeds.test, are answered from those files. The server and
 * proxy stay in place for later tests. Screen flattens what the top activity shows, in layout
 * order, and skips views that show nothing.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidRss;
using Xunit;

namespace DailyText.Tests
{
	/// <summary>
	/// Runs the feed server in this process over small .mp3 files, reached through the proxy setting.
	/// </summary>
	public class MagazineTests : IDisposable
	{
		static FeedServer.Server _server;
		static readonly DateTime IssueOne = new DateTime (2026, 11, 1, 12, 0, 0, DateTimeKind.Utc);
		static readonly DateTime IssueTwo = new DateTime (2026, 12, 1, 12, 0, 0, DateTimeKind.Utc);

		public MagazineTests ()
		{
			CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo ("en-US");
			// The server is static, so later test instances reuse it instead of binding a second
			// listener.
			if (_server != null)
				return;
			var feeds = Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "feeds");
			Mp3 (feeds, "wp/Issue one.mp3", IssueOne);
			Mp3 (feeds, "wp/Issue two.mp3", IssueTwo);
			Mp3 (feeds, "g/Awake one.mp3", IssueOne);
			// Binding to port 0 lets the system pick a free port, which is read and released
			// before the server takes it.
			var free = new TcpListener (IPAddress.Loopback, 0);
			free.Start ();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop ();
			_server = new FeedServer.Server (feeds, port);
			WebRequest.DefaultWebProxy = new WebProxy ("http://localhost:" + port);
		}

		public void Dispose ()
		{
			// Launching the app writes the database, so it is removed after each test.
			File.Delete (DailyTextTests.DbPath);
		}

		static void Mp3 (string feeds, string name, DateTime written)
		{
			var path = Path.Combine (feeds, name);
			Directory.CreateDirectory (Path.GetDirectoryName (path));
			File.WriteAllBytes (path, new byte [16]);
			File.SetLastWriteTimeUtc (path, written);
		}

		static string [] Screen ()
		{
			return Phone.Screen ().Select (v => v.Shown).Where (s => s != null).ToArray ();
		}

		[Fact]
		public void MyRssGetReturnsTheFeedItems ()
		{
			// The items come in file-name order. The link escapes the space as %20.
			var items = Assert.Single (new MyRss ("http://feeds.test/apps/x?rmn=wp").Get ().Channels).Items;
			Assert.Equal (new [] { "Issue one", "Issue two" }, items.Select (i => i.Title));
			Assert.Equal (IssueTwo, DateTime.Parse (items [1].PubDate).ToUniversalTime ());
			Assert.EndsWith ("/wp/Issue%20two.mp3", items [1].Link);
			// No wp-like folder exists for "none", so Directory.GetFiles throws
			// DirectoryNotFoundException, an IOException. The server answers 404, and the reader
			// throws WebException.
			Assert.Throws<WebException> (() => new MyRss ("http://feeds.test/apps/x?rmn=none").Get ());
		}

		[Fact]
		public void TheMagazineScreenListsTheChosenMagazine ()
		{
			Phone.Launch (typeof (MainActivity).Assembly);
			DailyTextTests.Tap ("imageButton1");
			Assert.IsType<GetMp3> (Phone.Current);
			// The spinner's selected title comes first, then each item's title, its local long
			// date and its image name.
			Assert.Equal (new [] { "Watchtower Public", "Issue one", IssueOne.ToLocalTime ().ToLongDateString (), "ic_action_mp3",
				"Issue two", IssueTwo.ToLocalTime ().ToLongDateString (), "ic_action_mp3" }, Screen ());
			Phone.Current.FindViewById<Spinner> (Resource.Id.spinnerChannelTitle).SetSelection (2);
			Assert.Equal (new [] { "Awake", "Awake one", IssueOne.ToLocalTime ().ToLongDateString (), "ic_action_mp3" }, Screen ());
		}

		[Fact]
		public void PlayStopAndLeave ()
		{
			Phone.Launch (typeof (MainActivity).Assembly);
			DailyTextTests.Tap ("imageButton1");
			// Ids 1 and 2 are not Resource.Id values. They are the play buttons the app gives to
			// the first and second items.
			var first = Phone.Current.FindViewById<View> (1);
			var second = Phone.Current.FindViewById<View> (2);
			first.PerformClick ();
			Assert.True (Phone.Player.IsPlaying);
			Assert.EndsWith ("/wp/Issue%20one.mp3", Phone.Player.DataSource);
			Assert.Equal ("ic_action_stop", first.Shown);
			// Tapping the second item while the first plays only stops playback. The first button
			// returns to the IcMediaPlay drawable, named by its Android.Resource field, and the
			// second shows as not playing. A third tap is needed to play the second item.
			second.PerformClick ();
			Assert.False (Phone.Player.IsPlaying);
			Assert.Equal ("IcMediaPlay", first.Shown);
			Assert.Equal ("ic_action_mp3", second.Shown);
			second.PerformClick ();
			var player = Phone.Player;
			Assert.True (player.IsPlaying);
			// Leaving the screen pauses it, and the test expects the player to be stopped and
			// released then.
			Phone.Back ();
			Assert.True (player.Released);
			Assert.False (player.IsPlaying);
			Assert.IsType<MainActivity> (Phone.Current);
		}
	}
}
