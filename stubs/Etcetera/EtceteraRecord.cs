// Part of the Prime31 Etcetera stand-in: the record of what the native dialogs showed, for a run to
// read back. It also makes namespace Prime31 exist, which the game's scripts import.
using System.Collections.Generic;

namespace Prime31 {
	public static class EtceteraRecord {
		// "title: message" per alert.
		public static readonly List<string> alerts = new List<string>();
		public static readonly List<string> toasts = new List<string>();
		// Subject and text per e-mail handed to the composer.
		public static readonly List<(string subject, string text)> emails = new List<(string subject, string text)>();
		public static int reviewPrompts;
		// The last scaleImageAtPath call.
		public static string lastScaledPath;
		public static float lastScale;

		public static void Clear() {
			alerts.Clear();
			toasts.Clear();
			emails.Clear();
			reviewPrompts = 0;
			lastScaledPath = null;
			lastScale = 0f;
		}
	}
}
