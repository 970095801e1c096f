// Stand-in for Android's Android.App (Mono.Android): activities, alerts, and the phone that
// starts them. It draws nothing; the start (stubs/Device) and the tests read what it keeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Media;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public class ActivityAttribute : Attribute
	{
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
		public string Label { get; set; }
	}

	public enum Result
	{
		Canceled = 0,
		Ok = -1
	}

	public class Activity : Context
	{
		internal View Content;

		public AssetManager Assets { get { return new AssetManager (); } }

		public MenuInflater MenuInflater { get { return new MenuInflater (); } }

		protected internal virtual void OnCreate (Bundle savedInstanceState)
		{
		}

		protected internal virtual void OnPause ()
		{
		}

		public virtual bool OnCreateOptionsMenu (IMenu menu)
		{
			return false;
		}

		public virtual bool OnOptionsItemSelected (IMenuItem item)
		{
			return false;
		}

		public void SetContentView (int layoutResID)
		{
			Content = Phone.Inflate (this, Phone.Xml ("Layout", layoutResID, ".axml"));
		}

		public T FindViewById<T> (int id) where T : View
		{
			return (T)Phone.Views (Content).FirstOrDefault (v => v.Id == id);
		}

		public void StartActivity (Type type)
		{
			Phone.Start (type);
		}
	}

	public class AlertDialog
	{
		public class Builder
		{
			string _title;
			string _message;

			public Builder (Context context)
			{
			}

			public void SetTitle (string title)
			{
				_title = title;
			}

			public void SetMessage (string message)
			{
				_message = message;
			}

			public void SetPositiveButton (string text, EventHandler handler)
			{
			}

			public void SetNegativeButton (string text, EventHandler handler)
			{
			}

			public void Show ()
			{
				Phone.Alerts.Add (_title + ": " + _message);
			}
		}
	}

	/// <summary>
	/// Not an Android type: the phone's part. It starts the app's activities on a back stack,
	/// inflates the app's resource XML, and keeps the alerts shown and the last media player.
	/// </summary>
	public static class Phone
	{
		static readonly XNamespace _android = "http://schemas.android.com/apk/res/android";

		public static Assembly App;
		public static readonly List<Activity> BackStack = new List<Activity> ();
		public static readonly List<string> Alerts = new List<string> ();
		public static MediaPlayer Player;

		public static Activity Current { get { return BackStack.LastOrDefault (); } }

		/// <summary>
		/// Starts the app's MainLauncher activity on an empty back stack.
		/// </summary>
		public static void Launch (Assembly app)
		{
			if (App == null) {
				App = app;
				Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}
			BackStack.Clear ();
			Alerts.Clear ();
			Player = null;
			Start (app.GetTypes ().First (t => t.GetCustomAttributes<ActivityAttribute> ().Any (a => a.MainLauncher)));
		}

		internal static void Start (Type type)
		{
			var below = Current;
			var activity = (Activity)Activator.CreateInstance (type);
			BackStack.Add (activity);
			if (below != null)
				below.OnPause ();
			activity.OnCreate (null);
		}

		public static void Back ()
		{
			Current.OnPause ();
			BackStack.RemoveAt (BackStack.Count - 1);
		}

		public static void Menu (int id)
		{
			var menu = new Menu ();
			Current.OnCreateOptionsMenu (menu);
			Current.OnOptionsItemSelected (menu.Items.First (i => i.ItemId == id));
		}

		internal static Type Resource { get { return App.GetTypes ().First (t => t.Name == "Resource"); } }

		/// <summary>
		/// The app's resources of one kind, such as "Id" or "Layout", by number.
		/// </summary>
		public static Dictionary<int, string> Names (string kind)
		{
			var fields = Resource.GetNestedType (kind).GetFields ().AsEnumerable ();
			if (kind == "Drawable")
				fields = fields.Concat (typeof (Android.Resource.Drawable).GetFields ());
			return fields.ToDictionary (f => (int)f.GetValue (null), f => f.Name);
		}

		/// <summary>
		/// The number of a resource named as in Resource.Designer.cs or as "@+id/name".
		/// </summary>
		public static int Number (string kind, string name)
		{
			return Names (kind).First (p => p.Value == name.Substring (name.IndexOf ('/') + 1)).Key;
		}

		internal static XElement Xml (string kind, int number, string extension)
		{
			return XElement.Load (Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "Resources", kind.ToLowerInvariant (), Names (kind) [number] + extension));
		}

		internal static string Attribute (XElement element, string name)
		{
			return (string)element.Attribute (_android + name);
		}

		internal static View Inflate (Context context, XElement element)
		{
			var view = (View)Activator.CreateInstance (typeof (View).Assembly.GetType ("Android.Widget." + element.Name.LocalName), context);
			if (Attribute (element, "id") != null)
				view.Id = Number ("Id", Attribute (element, "id"));
			if (Attribute (element, "text") != null)
				((Android.Widget.TextView)view).Text = Attribute (element, "text");
			if (Attribute (element, "src") != null)
				((Android.Widget.ImageButton)view).SetImageResource (Number ("Drawable", Attribute (element, "src")));
			foreach (var child in element.Elements ())
				((ViewGroup)view).AddView (Inflate (context, child));
			return view;
		}

		/// <summary>
		/// The view and all the views inside it, in layout order.
		/// </summary>
		public static IEnumerable<View> Views (View view)
		{
			var group = view as ViewGroup;
			return new [] { view }.Concat (group == null ? new View [0] : group.Children.SelectMany (Views));
		}

		/// <summary>
		/// The views of the screen on top.
		/// </summary>
		public static IEnumerable<View> Screen ()
		{
			return Views (Current.Content);
		}
	}
}
