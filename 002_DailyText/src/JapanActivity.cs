using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.IO;
using Android.Text.Format;
using System.Globalization;

namespace DailyText
{
	/// <summary>
	/// Japanese version of the daily text screen. It reuses the Main layout and the same database
	/// file.
	/// </summary>
	[Activity (Label = "")]			
	public class JapanActivity : Activity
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

			// All three activities share DailyText.s3db, so whichever opens first creates or
			// restores it.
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
				// Any table count other than three replaces the file with the bundled copy.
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

			// Zero based Time.Month needs the +1. The key is unpadded, for example "12/5/2014".
			string textDate = (now.Month + 1).ToString (CultureInfo.InvariantCulture) + _dateDivider + now.MonthDay.ToString (CultureInfo.InvariantCulture) + _dateDivider + now.Year.ToString (CultureInfo.InvariantCulture);

			// find daily text
			var dailyTextResult = _dbHelper.GetDailyText(textDate, "Japan");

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
			// The neighbouring day comes from the displayed text, or from today while none is shown.
			// A failed lookup leaves the display as it was.
			DateTime date = string.IsNullOrEmpty (_textViewDate.Text) ? DateTime.Today : DateTime.Parse (_textViewDate.Text);

			// find daily text
			var dailyTextResult = _dbHelper.GetDailyText(date.AddDays (-1).ToString("M/d/yyyy", CultureInfo.InvariantCulture), "Japan");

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
			var dailyTextResult = _dbHelper.GetDailyText(date.AddDays (1).ToString("M/d/yyyy", CultureInfo.InvariantCulture), "Japan");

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
			// Japanese has no case because it is this screen. Switching languages starts a new
			// activity on top of this one.
			switch (item.ItemId) 
			{
			case Resource.Id.spanish:
				StartActivity(typeof(SpanishActivity));
				return true;
			case Resource.Id.english:
				StartActivity(typeof(MainActivity));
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
