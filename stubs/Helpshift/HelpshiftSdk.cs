// Stand-in for the in-app support SDK: it prints the screen it would show (the FAQ or the contact form).
using System;

namespace Helpshift {
	public static class HelpshiftSdk {
		public static void ShowFAQs() { Console.WriteLine("[support] FAQ shown"); }
		public static void ShowConversation() { Console.WriteLine("[support] contact form shown"); }
	}
}
