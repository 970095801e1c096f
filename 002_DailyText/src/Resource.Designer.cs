#pragma warning disable 1591

namespace DailyText {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		private Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			global::AndroidRss.Resource.String.ApplicationName = global::DailyText.Resource.String.ApplicationName;
			global::AndroidRss.Resource.String.Hello = global::DailyText.Resource.String.Hello;
		}
		
		public class Attribute {
			
			private Attribute() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int ic_action_mp3 = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ic_action_stop = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int ic_launcher = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int Icon = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int small = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int web_hi_res_512 = 2130837509;
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f060004
			public const int buttonToday = 2131099652;
			
			// aapt resource value: 0x7f060010
			public const int english = 2131099664;
			
			// aapt resource value: 0x7f06000a
			public const int imageButton1 = 2131099658;
			
			// aapt resource value: 0x7f060003
			public const int imageButtonLeft = 2131099651;
			
			// aapt resource value: 0x7f060005
			public const int imageButtonRight = 2131099653;
			
			// aapt resource value: 0x7f060011
			public const int japanese = 2131099665;
			
			// aapt resource value: 0x7f060001
			public const int linearLayout1 = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int linearLayout2 = 2131099650;
			
			// aapt resource value: 0x7f06000b
			public const int linearLayoutBibleComment = 2131099659;
			
			// aapt resource value: 0x7f060006
			public const int linearLayoutBibleText = 2131099654;
			
			// aapt resource value: 0x7f06000e
			public const int linearLayoutDynamic = 2131099662;
			
			// aapt resource value: 0x7f060000
			public const int scrollView1 = 2131099648;
			
			// aapt resource value: 0x7f06000f
			public const int spanish = 2131099663;
			
			// aapt resource value: 0x7f06000d
			public const int spinnerChannelTitle = 2131099661;
			
			// aapt resource value: 0x7f060008
			public const int textView1 = 2131099656;
			
			// aapt resource value: 0x7f06000c
			public const int textViewDailyComment = 2131099660;
			
			// aapt resource value: 0x7f060009
			public const int textViewDailyText = 2131099657;
			
			// aapt resource value: 0x7f060007
			public const int textViewDate = 2131099655;
			
			private Id() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int Main = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int MyMp3 = 2130903041;
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			// aapt resource value: 0x7f050000
			public const int MyActions = 2131034112;
			
			private Menu() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f040001
			public const int ApplicationName = 2130968577;
			
			// aapt resource value: 0x7f040000
			public const int Hello = 2130968576;
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
