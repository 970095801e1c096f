/*
 * Reads the daily-text tables of the SQLite file at Path, opening a new connection per call, so
 * Path must be set first. GetDailyText returns one row of a per-language table for a date prefix.
 * TableNames lists tables ending in Text, which the activities count to decide whether to recopy
 * the bundled database.
 */
using System.Data;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace DailyText
{
	public class DbHelper
	{
		public string Path {get; set;}

		public SqliteConnection GetConnection ()
		{
			return new SqliteConnection("Data Source=" + Path + ";UTF8Encoding=True");
		}

		public DailyTextResult GetDailyText(string textDate, string lang)
		{
			string queryString = "SELECT [TextDate],[DailyText],[Comment] from EnglishText where [TextDate] like @TextDate;";
			string queryStringJapan = "SELECT [TextDate],[DailyText],[Comment] from JapanText where [TextDate] like @TextDate;";
			string queryStringSpanish = "SELECT [TextDate],[DailyText],[Comment] from SpanishText where [TextDate] like @TextDate;";

			DailyTextResult dailyTextResult = null;

			using (var connection = GetConnection ())
			{

				connection.Open();
				using (var command = connection.CreateCommand())
				{
					// Only "Japan" and "Spanish" select their own tables; any other lang,
					// including null, reads EnglishText.
					if (lang == "Japan") {
						command.CommandText = queryStringJapan;
					} else if (lang == "Spanish") {
						command.CommandText = queryStringSpanish;
					} else {
						command.CommandText = queryString;
					}
					// The trailing % makes LIKE a prefix match, so a textDate in M/d/yyyy form
					// matches any stored value that starts with it.
					command.Parameters.AddWithValue("@TextDate",textDate + "%");
					using (var reader = command.ExecuteReader())
					{
						// Each row overwrites the previous one, so the last match is returned, and
						// null is returned when nothing matches.
						while (reader.Read())
						{
							dailyTextResult = new DailyTextResult();
							dailyTextResult.Date = reader.GetString(0);
							dailyTextResult.BibleText = reader.GetString(1);
							dailyTextResult.Comment = reader.GetString(2);
						}
					}
				}
			}
			return dailyTextResult;
		}
		public List<string> TableNames()
		{
			string queryString = "SELECT name FROM sqlite_master WHERE type='table' and name like '%Text';";
			List<string> names = new List<string>();

			using (var connection = GetConnection ())
			{
				connection.Open();
				using (var command = connection.CreateCommand())
				{
					command.CommandText = queryString;
					using (var reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							names.Add(reader.GetString(0));
						}
					}
				}
			}
			return names;
		}
	}
}
