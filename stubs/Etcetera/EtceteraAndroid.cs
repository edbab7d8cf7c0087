// Stand-in for the Prime31 Etcetera Android plug-in (native alerts, toasts, e-mail composer, review prompt,
// gallery and album picker): records what was shown (Prime31.EtceteraRecord) and works on local files.
using System;
using System.IO;
using UnityEngine;
using Prime31;

public static class EtceteraAndroid {
	public static void showAlert(string title, string message, string positiveButton) {
		EtceteraRecord.alerts.Add(title + ": " + message);
		Debug.Log("[Etcetera] alert " + title + ": " + message + " [" + positiveButton + "]");
	}

	public static void showToast(string text, bool useShortDuration) {
		EtceteraRecord.toasts.Add(text);
		Debug.Log("[Etcetera] toast " + text);
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML) {
		EtceteraRecord.emails.Add((subject, text));
		Debug.Log("[Etcetera] e-mail to '" + toAddress + "' " + subject + ":\n" + text);
	}

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isTest) {
		EtceteraRecord.reviewPrompts++;
		Debug.Log("[Etcetera] review prompt " + title + ": " + message);
	}

	// Copies the photo into <persistentDataPath>/Gallery/<title><extension>.
	public static bool saveImageToGallery(string pathToPhoto, string title) {
		if(string.IsNullOrEmpty(pathToPhoto) || !File.Exists(pathToPhoto)) {
			Debug.Log("[Etcetera] saveImageToGallery: no file " + pathToPhoto);
			return false;
		}
		string name = title ?? "";
		foreach(char c in Path.GetInvalidFileNameChars()) {
			name = name.Replace(c, '_');
		}
		string folder = Path.Combine(Application.persistentDataPath, "Gallery");
		string target = Path.Combine(folder, name + Path.GetExtension(pathToPhoto));
		try {
			Directory.CreateDirectory(folder);
			File.Copy(pathToPhoto, target, true);
		}
		catch(Exception e) when(e is IOException || e is UnauthorizedAccessException) {
			Debug.Log("[Etcetera] saveImageToGallery failed: " + e.Message);
			return false;
		}
		Debug.Log("[Etcetera] saved to gallery " + target);
		return true;
	}

	// The player picks HostSettings.AlbumPicture; it is copied to <persistentDataPath>/<name> and
	// albumChooserSucceededEvent fires on the next frame. With no picture set nothing happens.
	public static void promptForPictureFromAlbum(string name) {
		string picture = HostSettings.AlbumPicture;
		if(string.IsNullOrEmpty(picture) || !File.Exists(picture)) {
			Debug.Log("[Etcetera] album picker: nothing picked");
			return;
		}
		string target = Path.Combine(Application.persistentDataPath, name);
		if(Path.GetFullPath(picture) != Path.GetFullPath(target)) {
			File.Copy(picture, target, true);
		}
		Debug.Log("[Etcetera] album picker: picked " + picture + " as " + target);
		Host.Defer(() => EtceteraAndroidManager.raiseAlbumChooserSucceeded(target));
	}

	public static void scaleImageAtPath(string path, float scale) {
		EtceteraRecord.lastScaledPath = path;
		EtceteraRecord.lastScale = scale;
		Debug.Log("[Etcetera] scaleImageAtPath " + path + " x" + scale);
	}

	// A texture of the image's size (the pixels are not decoded); null when missing or not PNG/JPEG.
	public static Texture2D textureFromFileAtPath(string path) {
		Texture2D texture = File.Exists(path) ? Texture2D.FromImage(File.ReadAllBytes(path)) : null;
		Debug.Log("[Etcetera] textureFromFileAtPath " + path + (texture == null ? ": no image" : " " + texture.width + "x" + texture.height));
		return texture;
	}
}
