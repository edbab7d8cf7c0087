// Stand-in for the Prime31 Etcetera event manager: the picker results EtceteraAndroid raises.
using System;

public static class EtceteraAndroidManager {
	// Argument: the path of the picked image.
	public static event Action<string> albumChooserSucceededEvent;

	// There is no camera here, so this one never fires.
#pragma warning disable CS0067
	public static event Action<string> photoChooserSucceededEvent;
#pragma warning restore CS0067

	internal static void raiseAlbumChooserSucceeded(string path) {
		Action<string> handler = albumChooserSucceededEvent;
		if(handler != null) {
			handler(path);
		}
	}
}
