// Stand-in for the rest of Android that the app calls (Mono.Android): context, assets, bundle,
// resource ids, time, media player and URIs. The media player keeps what it plays and plays no
// sound; namespaces that the app only names hold one internal placeholder type.
using System;
using System.IO;
using Android.App;
using Android.Content;

namespace Android
{
	public class Resource
	{
		public class Layout
		{
			public const int SimpleSpinnerItem = 17367048;
			public const int SimpleSpinnerDropDownItem = 17367049;
		}

		public class Drawable
		{
			public const int IcMediaPlay = 17301540;
		}
	}
}

namespace Android.Content
{
	public class Context
	{
	}
}

namespace Android.Content.Res
{
	public class AssetManager
	{
		public Stream Open (string fileName)
		{
			return File.OpenRead (Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "Assets", fileName));
		}
	}
}

namespace Android.OS
{
	public class Bundle
	{
	}
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		/// <summary>
		/// Hands the app's resource numbers to its libraries, through the app's Resource.UpdateIdValues.
		/// </summary>
		public static void UpdateIdValues ()
		{
			Phone.Resource.GetMethod ("UpdateIdValues").Invoke (null, null);
		}
	}
}

namespace Android.Text.Format
{
	public class Time
	{
		public int Year;
		public int Month;
		public int MonthDay;

		public Time (string timezone)
		{
		}

		public static string CurrentTimezone { get { return TimeZoneInfo.Local.Id; } }

		/// <summary>
		/// Takes the machine's clock; Month counts from zero, as on Android.
		/// </summary>
		public void SetToNow ()
		{
			var now = DateTime.Now;
			Year = now.Year;
			Month = now.Month - 1;
			MonthDay = now.Day;
		}
	}
}

namespace Android.Media
{
	public enum Stream
	{
		Music = 3
	}

	public class MediaRecorder
	{
	}

	public class MediaPlayer
	{
		public string DataSource;
		public bool IsPlaying;
		public bool Released;

		public MediaPlayer ()
		{
			Phone.Player = this;
		}

		public void SetAudioStreamType (Stream streamtype)
		{
		}

		public void SetDataSource (Context context, Android.Net.Uri uri)
		{
			DataSource = uri.ToString ();
		}

		public void Prepare ()
		{
		}

		public void Start ()
		{
			IsPlaying = true;
		}

		public void Stop ()
		{
			IsPlaying = false;
		}

		public void Release ()
		{
			Released = true;
		}

		public void Dispose ()
		{
		}
	}
}

namespace Android.Net
{
	public class Uri
	{
		string _uriString;

		public static Uri Parse (string uriString)
		{
			return new Uri { _uriString = uriString };
		}

		public override string ToString ()
		{
			return _uriString;
		}
	}
}

namespace Android.Views.InputMethods
{
	class Placeholder
	{
	}
}

namespace Android.Util
{
	class Placeholder
	{
	}
}

namespace Android.Webkit
{
	class Placeholder
	{
	}
}

namespace Java.Util
{
	class Placeholder
	{
	}
}
