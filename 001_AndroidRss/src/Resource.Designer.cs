namespace AndroidRss
{
	public class Resource
	{
		public class String
		{
			public static int ApplicationName = 2130837505;
			public static int Hello = 2130837504;
		}
	}
}
