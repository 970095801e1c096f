/*
 * Carries one looked-up row: its stored date string, text and comment.
 */
namespace DailyText
{
	public class DailyTextResult
	{
		public string Date {get;set;}
		public string BibleText {get;set;}
		public string Comment {get;set;}
	}
}
