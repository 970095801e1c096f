/*
 * Shows the Spanish daily text for a day and lets the user step a day back or forward or return to
 * today. OnCreate copies the bundled database from the app assets when it is missing or does not
 * hold exactly three tables ending in Text, then wires the buttons and loads today. Each lookup
 * goes through DbHelper.GetDailyText with "Spanish". The current day is kept in _EnglishDate
 * rather than read back from the screen, which shows the Spanish long-date form. The options menu
 * opens the other language screens.
 */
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
	[Activity (Label = "")]			
	public class SpanishActivity : Activity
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
		/// <summary>
		/// The day that Left and Right step from. It starts as today, and Today sets it only when a
		/// text is found. Left and Right move it before the lookup, whether or not the lookup
		/// succeeds.
		/// </summary>
		private DateTime _EnglishDate = DateTime.Today;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// Set our view from the "main" layout resource
			SetContentView (Resource.Layout.Main);

			_dbHelper = new DbHelper ();
			_dbHelper.Path = destPath;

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
				// A database with a different number of tables ending in Text is overwritten by
				// the asset copy; File.Create truncates the existing file.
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

			// Time.Month counts from 0, hence the +1. There is no zero padding, so day 5 of the
			// third month gives "3/5/" followed by the four-digit year, the same M/d/yyyy shape
			// that Left and Right pass.
			string textDate = (now.Month + 1).ToString (CultureInfo.InvariantCulture) + _dateDivider + now.MonthDay.ToString (CultureInfo.InvariantCulture) + _dateDivider + now.Year.ToString (CultureInfo.InvariantCulture);

			// find daily text
			var dailyTextResult = _dbHelper.GetDailyText(textDate, "Spanish");

			if (dailyTextResult != null) {
				// Bind Textview
				_EnglishDate = DateTime.Parse (dailyTextResult.Date, CultureInfo.InvariantCulture);
				// The stored date is parsed with invariant rules and shown with the es-ES
				// long-date pattern.
				_textViewDate.Text	= DateTime.Parse(dailyTextResult.Date, CultureInfo.InvariantCulture).ToString("D" ,new CultureInfo("es-ES"));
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
			// Because _EnglishDate moves even when nothing is found, repeated presses keep going:
			// starting on day 10, a miss on day 9 leaves _EnglishDate on 9, so the next press asks
			// for day 8.
			var lastDate = _EnglishDate;

			_EnglishDate = _EnglishDate.AddDays (-1);

			// find daily text
			var dailyTextResult = _dbHelper.GetDailyText(lastDate.AddDays (-1).ToString("M/d/yyyy", CultureInfo.InvariantCulture), "Spanish");

			if (dailyTextResult != null) {
				// Bind Textview
				_textViewDate.Text	= DateTime.Parse(dailyTextResult.Date, CultureInfo.InvariantCulture).ToString("D", new CultureInfo("es-ES"));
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
			// Mirrors Left one day forward, with the same move-before-lookup order.
			var lastDate = _EnglishDate;

			_EnglishDate = _EnglishDate.AddDays (1);

			// find daily text
			var dailyTextResult = _dbHelper.GetDailyText(lastDate.AddDays (+1).ToString("M/d/yyyy", CultureInfo.InvariantCulture), "Spanish");

			if (dailyTextResult != null) {
				// Bind Textview
				_textViewDate.Text	= DateTime.Parse(dailyTextResult.Date, CultureInfo.InvariantCulture).ToString("D" ,new CultureInfo("es-ES"));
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
			// Menu entries switch to the English or Japanese screen; any other item goes to the
			// base handler.
			switch (item.ItemId) 
			{
			case Resource.Id.japanese:
				StartActivity(typeof(JapanActivity));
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
			// The callback gets Result.Ok or, only when CancelButton is true, Result.Canceled;
			// Show returns at once without waiting for a tap.
			alert.SetPositiveButton ("Ok",(sender, e) => { callback(Result.Ok);});
			if (CancelButton == true) 
				alert.SetNegativeButton ("Cancel",(sender, e) => { callback(Result.Canceled);});
			alert.Show();
		}
	}
}
