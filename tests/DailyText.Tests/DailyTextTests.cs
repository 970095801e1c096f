/*
 * Drives the app end to end through the Phone stub over a database file that each test builds from
 * nothing. The constructor and Dispose delete the file, Tables and Row fill it through DbHelper,
 * and Phone.Launch then starts the MainLauncher activity over it. Tap, Phone.Menu and AssertScreen
 * act on views and check them by resource id. Row and AssertScreen take the same day offset from
 * Today, so tests name days relative to now. Test parallelization is off because Phone's back
 * stack, alerts and player are static, and both test classes use one database path.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Views;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace DailyText.Tests
{
	/// <summary>
	/// Starts the app as the start does, over a database written where the activities read it.
	/// </summary>
	public class DailyTextTests : IDisposable
	{
		/// <summary>
		/// MagazineTests deletes this file too, so both classes share the one path the app opens.
		/// </summary>
		internal static readonly string DbPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments), "DailyText.s3db");
		/// <summary>
		/// Read once. Inserted keys and expected dates are both offsets from this value, so they
		/// agree with each other.
		/// </summary>
		static readonly DateTime Today = DateTime.Today;

		public DailyTextTests ()
		{
			// Resets both the current and the default culture, so each test starts in en-US
			// whatever an earlier theory case set. Threads started without their own culture also
			// default to it.
			CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo ("en-US");
			// With no file, launching copies the bundled database instead, as
			// FirstStartCopiesTheBundledDatabase expects. Deleting here makes each test see only
			// the tables it creates.
			File.Delete (DbPath);
		}

		public void Dispose ()
		{
			File.Delete (DbPath);
		}

		static void Sql (string sql, params string [] values)
		{
			using (var connection = new DbHelper { Path = DbPath }.GetConnection ()) {
				connection.Open ();
				using (var command = connection.CreateCommand ()) {
					command.CommandText = sql;
					// Values bind by position to @0, @1 and so on, matching the placeholders Row
					// writes.
					for (int i = 0; i < values.Length; i++)
						command.Parameters.AddWithValue ("@" + i, values [i]);
					command.ExecuteNonQuery ();
				}
			}
		}

		static void Tables (params string [] tables)
		{
			foreach (var table in tables)
				Sql ("CREATE TABLE " + table + " (TextDate TEXT, DailyText TEXT, Comment TEXT)");
		}

		static void Row (string table, int day, string text)
		{
			// The key is written with the invariant culture, so it keeps the M/d/yyyy shape under
			// en-GB too. For example, if Today is 1/6/2014, a day of -1 stores "1/5/2014". The
			// comment column is the text plus " comment", which AssertScreen relies on.
			Sql ("INSERT INTO " + table + " VALUES (@0, @1, @2)", Today.AddDays (day).ToString ("M/d/yyyy", CultureInfo.InvariantCulture), text, text + " comment");
		}

		internal static void Tap (string id)
		{
			// Resolves a Resource.Id field name to its number through Phone.Number. MagazineTests
			// reuses it.
			Phone.Current.FindViewById<View> (Phone.Number ("Id", id)).PerformClick ();
		}

		static string Shown (int id)
		{
			return Phone.Current.FindViewById<View> (id).Shown;
		}

		static void AssertScreen (int day, string text, string culture = null)
		{
			// "D" is the long date pattern. In en-US, 1/6/2014 gives "Monday, January 6, 2014".
			// With no culture given, the expected date follows the thread's culture at the time of
			// the check.
			Assert.Equal (Today.AddDays (day).ToString ("D", culture == null ? CultureInfo.CurrentCulture : new CultureInfo (culture)), Shown (Resource.Id.textViewDate));
			Assert.Equal (text, Shown (Resource.Id.textViewDailyText));
			Assert.Equal (text + " comment", Shown (Resource.Id.textViewDailyComment));
		}

		[Fact]
		public void StartShowsTodaysText ()
		{
			Tables ("EnglishText", "JapanText", "SpanishText");
			Row ("EnglishText", 0, "Today's text");
			Phone.Launch (typeof (MainActivity).Assembly);
			AssertScreen (0, "Today's text");
			Assert.Empty (Phone.Alerts);
		}

		[Theory]
		[InlineData ("en-US")]
		[InlineData ("en-GB")]
		public void PreviousNextAndTodayOnTheEnglishScreen (string culture)
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo (culture);
			Tables ("EnglishText", "JapanText", "SpanishText");
			Row ("EnglishText", -1, "Yesterday");
			Row ("EnglishText", 0, "Today");
			Row ("EnglishText", 1, "Tomorrow");
			Phone.Launch (typeof (MainActivity).Assembly);
			Tap ("imageButtonRight");
			AssertScreen (1, "Tomorrow");
			Tap ("imageButtonRight");
			AssertScreen (1, "Tomorrow");
			// The alert is the builder's title, ": " and message. A second right tap finds no row
			// for day 2, so the screen stays on day 1.
			Assert.Equal (new [] { "Date: Daily Text was not found" }, Phone.Alerts);
			Tap ("imageButtonLeft");
			Tap ("imageButtonLeft");
			// Two left taps from day 1 reach day -1, and each step finds a row.
			AssertScreen (-1, "Yesterday");
			Tap ("buttonToday");
			AssertScreen (0, "Today");
		}

		[Fact]
		public void PreviousStepsFromTodayWhenTodayHasNoText ()
		{
			Tables ("EnglishText", "JapanText", "SpanishText");
			Row ("EnglishText", -1, "Yesterday");
			Row ("SpanishText", -1, "Ayer");
			Phone.Launch (typeof (MainActivity).Assembly);
			// Today has no row, yet one left tap lands on day -1, so the step counts from today's
			// date and not from a shown text.
			Tap ("imageButtonLeft");
			AssertScreen (-1, "Yesterday");
			Phone.Menu (Resource.Id.spanish);
			Tap ("imageButtonLeft");
			// The Spanish screen is expected to format its date in es-ES whatever the thread
			// culture is.
			AssertScreen (-1, "Ayer", "es-ES");
		}

		[Fact]
		public void FirstStartCopiesTheBundledDatabase ()
		{
			Phone.Launch (typeof (MainActivity).Assembly);
			// Only the table count is checked. The alert shows that the copied database has no row
			// for today.
			Assert.Equal (3, new DbHelper { Path = DbPath }.TableNames ().Count);
			Assert.Equal (new [] { "Date: Daily Text was not found" }, Phone.Alerts);
		}

		[Fact]
		public void ADatabaseWithoutThreeTablesIsReplaced ()
		{
			Tables ("EnglishText");
			Row ("EnglishText", 0, "Today");
			Phone.Launch (typeof (MainActivity).Assembly);
			// The one-table file is replaced and its row for today is lost, hence the alert.
			Assert.Equal (new [] { "EnglishText", "JapanText", "SpanishText" }, new DbHelper { Path = DbPath }.TableNames ().OrderBy (n => n));
			Assert.Equal (new [] { "Date: Daily Text was not found" }, Phone.Alerts);
		}

		[Fact]
		public void TheDateKeyMatchesTheStartOfTextDateOnly ()
		{
			Tables ("EnglishText");
			// "1/15/2014" is inserted first and starts with "1/1". The lookup must still skip it
			// for the key "1/1/2014" and match "1/1/2014 Wednesday", so a looser prefix match
			// would wrongly return "Fifteenth".
			Sql ("INSERT INTO EnglishText VALUES ('1/15/2014', 'Fifteenth', ''), ('1/1/2014 Wednesday', 'First', '')");
			var dbHelper = new DbHelper { Path = DbPath };
			Assert.Equal ("First", dbHelper.GetDailyText ("1/1/2014", "English").BibleText);
			Assert.Null (dbHelper.GetDailyText ("1/2/2014", "English"));
		}

		[Theory]
		[InlineData ("en-US")]
		[InlineData ("ja-JP")]
		public void JapaneseScreenFromTheMenu (string culture)
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo (culture);
			Tables ("EnglishText", "JapanText", "SpanishText");
			Row ("JapanText", 0, "今日の聖句");
			Row ("JapanText", 1, "明日の聖句");
			Phone.Launch (typeof (MainActivity).Assembly);
			Phone.Menu (Resource.Id.japanese);
			Assert.IsType<JapanActivity> (Phone.Current);
			// Unlike the Spanish screen, the Japanese screen's date is expected in the thread's
			// own culture, en-US in one case and ja-JP in the other.
			AssertScreen (0, "今日の聖句");
			Tap ("imageButtonRight");
			AssertScreen (1, "明日の聖句");
		}

		[Theory]
		[InlineData ("en-US")]
		[InlineData ("es-ES")]
		public void SpanishScreenFromTheMenu (string culture)
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo (culture);
			Tables ("EnglishText", "JapanText", "SpanishText");
			Row ("SpanishText", 0, "Texto de hoy");
			Row ("SpanishText", -1, "Texto de ayer");
			Phone.Launch (typeof (MainActivity).Assembly);
			Phone.Menu (Resource.Id.spanish);
			Assert.IsType<SpanishActivity> (Phone.Current);
			AssertScreen (0, "Texto de hoy", "es-ES");
			Tap ("imageButtonLeft");
			AssertScreen (-1, "Texto de ayer", "es-ES");
		}

		[Fact]
		public void EnglishMenuBringsBackTheEnglishScreen ()
		{
			Tables ("EnglishText", "JapanText", "SpanishText");
			Row ("EnglishText", 0, "Today");
			Phone.Launch (typeof (MainActivity).Assembly);
			Phone.Menu (Resource.Id.japanese);
			// English is chosen from both other screens in turn, and each time the top activity
			// must be MainActivity again, showing today's English text.
			Phone.Menu (Resource.Id.english);
			Assert.IsType<MainActivity> (Phone.Current);
			AssertScreen (0, "Today");
			Phone.Menu (Resource.Id.spanish);
			Phone.Menu (Resource.Id.english);
			Assert.IsType<MainActivity> (Phone.Current);
			AssertScreen (0, "Today");
		}
	}
}
