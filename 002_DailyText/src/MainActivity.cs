using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Text.Format;
using System.Globalization;

namespace DailyText
{
	/// <summary>
	/// Launcher activity showing the English text. It also makes sure the working copy of the
	/// database exists before any query.
	/// </summary>
	[Activity(MainLauncher = true, Icon = "@drawable/icon")]
	public class MainActivity : Activity
	{
		// db path
		private string destPath = System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.MyDocuments), "DailyText.s3db");
		// data home path
		private DbHelper _dbHelper;

		// change date divider here
		private string _dateDivider = "/";

		// date view
		private TextView _textViewDate;
		// text view
		private TextView _textViewText;
		// comment view
		private TextView _textViewComment;

		// right arrow button
		private ImageButton _RightButton;
		// left arrow button
		private ImageButton _LeftButton;
		// today
		private Button _TodayButton;

		private int _notFound;
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// Set our view from the "main" layout resource
			SetContentView (Resource.Layout.Main);

			_dbHelper = new DbHelper ();
			_dbHelper.Path = destPath;

			// SQLite opens a file path, so the bundled asset is copied into the documents folder
			// on first run.
			if (!File.Exists (destPath)) 
			{
				using (Stream input = this.Assets.Open("DailyText.s3db"))
				using (Stream output = System.IO.File.Create (destPath))
				{
					input.CopyTo(output);
					input.Close();
				}	
			} 
			else 
			{
				// A copy with any table count other than three is overwritten with the bundled
				// file. File.Create truncates the existing file.
				int tableCount = 3;
				int result = 0;
				foreach (string name in _dbHelper.TableNames())
				{
					result += 1;
				}
				if (result != tableCount) {
					using (Stream input = this.Assets.Open ("DailyText.s3db"))
					using (Stream output = System.IO.File.Create (destPath)) {
						input.CopyTo (output);
						input.Close ();
					}
				}
			} 

			// Get UI items
			_textViewDate = FindViewById <TextView> (Resource.Id.textViewDate);
			_textViewText = FindViewById <TextView> (Resource.Id.textViewDailyText);
			_textViewComment = FindViewById <TextView> (Resource.Id.textViewDailyComment);

			// left button setup
			_LeftButton = FindViewById <ImageButton> (Resource.Id.imageButtonLeft);
			_LeftButton.Click += delegate {
				Left();
			};
			// right button setup
			_RightButton = FindViewById <ImageButton> (Resource.Id.imageButtonRight);
			_RightButton.Click += delegate {
				Right();
			};
			// today button setup
			_TodayButton = FindViewById <Button> (Resource.Id.buttonToday);
			_TodayButton.Click += delegate {
				Today();
			};
			// mp3 button setup
			FindViewById <ImageButton> (Resource.Id.imageButton1).Click += delegate {
				StartActivity(typeof(GetMp3));
			};
			// Load today's Daily Text
			Today ();
		}

		/// <summary>
		/// Today
		/// </summary>
		private void Today()
		{			
			Time now = new Time (Android.Text.Format.Time.CurrentTimezone);
			now.SetToNow ();

			// Builds an unpadded M/D/YYYY key. Time.Month is zero based, hence the +1; for
			// example, 3 March 2014 becomes "3/3/2014".
			string textDate = (now.Month + 1).ToString (CultureInfo.InvariantCulture) + _dateDivider + now.MonthDay.ToString (CultureInfo.InvariantCulture) + _dateDivider + now.Year.ToString (CultureInfo.InvariantCulture);

			// find daily text
			var dailyTextResult = _dbHelper.GetDailyText(textDate, "English");

			if (dailyTextResult != null) {
				// Bind Textview
				_textViewDate.Text	= DateTime.Parse(dailyTextResult.Date, CultureInfo.InvariantCulture).ToLongDateString();
				_textViewText.Text	= dailyTextResult.BibleText;
				_textViewComment.Text 	= dailyTextResult.Comment;
			} else {
				Alert ("Date","Daily Text was not found", false, res => {});
			}
		}

		/// <summary>
		/// Left
		/// </summary>
		private void Left()
		{			
			// The current date is taken from the displayed text, or is today while none is shown. A
			// failed lookup leaves it unchanged, so repeated presses try the same neighbouring day
			// again.
			DateTime date = string.IsNullOrEmpty (_textViewDate.Text) ? DateTime.Today : DateTime.Parse (_textViewDate.Text);

			// find daily text
			var dailyTextResult = _dbHelper.GetDailyText(date.AddDays (-1).ToString("M/d/yyyy", CultureInfo.InvariantCulture), "English");

			if (dailyTextResult != null) {
				// Bind Textview
				_textViewDate.Text	= DateTime.Parse(dailyTextResult.Date, CultureInfo.InvariantCulture).ToLongDateString();
				_textViewText.Text	= dailyTextResult.BibleText;
				_textViewComment.Text 	= dailyTextResult.Comment;
			} else {
					Alert ("Ops","Daily Text was not found for that day.", false, res => {});
			}
		}

		/// <summary>
		/// Right
		/// </summary>
		private void Right()
		{
			DateTime date = string.IsNullOrEmpty (_textViewDate.Text) ? DateTime.Today : DateTime.Parse (_textViewDate.Text);

			// find daily text
			var dailyTextResult = _dbHelper.GetDailyText(date.AddDays (1).ToString("M/d/yyyy", CultureInfo.InvariantCulture), "English");

			if (dailyTextResult != null) {
				// Bind Textview
				_textViewDate.Text	= DateTime.Parse(dailyTextResult.Date, CultureInfo.InvariantCulture).ToLongDateString();
				_textViewText.Text	= dailyTextResult.BibleText;
				_textViewComment.Text 	= dailyTextResult.Comment;
			} else {
				Alert ("Date","Daily Text was not found", false, res => {});
			}
		}

		// Main menu
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.MyActions, menu);
			return true;
		}

		/// <summary>
		/// Handle menu action
		/// </summary>
		/// <returns><c>true</c>, if options item selected was handled, <c>false</c> otherwise.</returns>
		/// <param name="item">Item.</param>
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			// English needs no case here because this activity already shows it, so that item
			// falls through to the base handler.
			switch (item.ItemId) 
			{
			case Resource.Id.japanese:
				StartActivity(typeof(JapanActivity));
				return true;
			case Resource.Id.spanish:
				StartActivity(typeof(SpanishActivity));
				return true;
			default:
				return base.OnOptionsItemSelected (item);
			}
		}

		/// <summary>
		/// Alert the specified title, message, CancelButton and callback.
		/// </summary>
		/// <param name="title">Title.</param>
		/// <param name="message">Message.</param>
		/// <param name="CancelButton">If set to <c>true</c> cancel button.</param>
		/// <param name="callback">Callback.</param>
		public void Alert (string title, string message, bool CancelButton, Action <Result> callback)
		{
			var alert = new AlertDialog.Builder (this);
			alert.SetTitle (title);
			alert.SetMessage (message);
			alert.SetPositiveButton ("Ok",(sender, e) => { callback(Result.Ok);});
			if (CancelButton == true) 
				alert.SetNegativeButton ("Cancel",(sender, e) => { callback(Result.Canceled);});
			alert.Show();
		}
	}
}
