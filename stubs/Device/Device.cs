// Stands in for the phone: starts the app's MainLauncher activity, prints the screen, and reads
// one command a line from standard input: tap ID, select ID POSITION, menu ID, back. ID is a
// Resource.Id name or a number.
using System;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Device
{
	static class Program
	{
		static void Main ()
		{
			Console.OutputEncoding = new System.Text.UTF8Encoding (false);
			Phone.Launch (typeof (DailyText.Resource).Assembly);
			Print ();
			string line;
			while ((line = Console.ReadLine ()) != null) {
				var words = line.Split (' ');
				switch (words [0]) {
				case "tap":
					Phone.Current.FindViewById<View> (Id (words [1])).PerformClick ();
					break;
				case "select":
					Phone.Current.FindViewById<Spinner> (Id (words [1])).SetSelection (int.Parse (words [2]));
					break;
				case "menu":
					Phone.Menu (Id (words [1]));
					break;
				case "back":
					Phone.Back ();
					break;
				}
				Console.WriteLine ("> " + line);
				Print ();
			}
		}

		static int Id (string word)
		{
			int number;
			return int.TryParse (word, out number) ? number : Phone.Number ("Id", word);
		}

		static void Print ()
		{
			if (Phone.Current == null) {
				Console.WriteLine ("== (closed)");
				return;
			}
			Console.WriteLine ("== " + Phone.Current.GetType ().Name);
			var names = Phone.Names ("Id");
			foreach (var view in Phone.Screen ().Where (v => v.Id != -1 || v.Shown != null)) {
				var name = view.Id == -1 ? "" : names.ContainsKey (view.Id) ? names [view.Id] : view.Id.ToString ();
				Console.WriteLine ("  " + string.Join (": ", new [] { name, view.Shown }.Where (s => !string.IsNullOrEmpty (s))));
			}
			foreach (var alert in Phone.Alerts)
				Console.WriteLine ("alert " + alert);
			Phone.Alerts.Clear ();
			if (Phone.Player != null)
				Console.WriteLine ("player: " + Phone.Player.DataSource + (Phone.Player.IsPlaying ? " playing" : " stopped") + (Phone.Player.Released ? ", released" : ""));
		}
	}
}
