/*
 * Tests the picture features of the end screen: saving a screenshot to the gallery, showing a
 * picture picked from the album, and the Gallery scene that opens the picker. WinLevelZero reaches
 * the full results board by winning level 0. Picture writes a PNG of a chosen size, and
 * HostSettings.AlbumPicture points the picker at it. The saved PNG's header is read with BigEndian
 * to check its size against the screen.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PhotoTests : GameTest
{
	static LevelEnd WinLevelZero()
	{
		Boot();
		Game game = Play(0);
		game.BackToGame();
		Host.Frame();
		WearBest(game, 0);
		LevelEnd end = Finish();
		Host.Tap(GameObject.Find("WinMini/Continue"));
		return end;
	}

	/// <summary>A picture of that size in the album.</summary>
	string Picture(int width, int height)
	{
		// A fresh data path may not have the folder yet, and CreateDirectory does nothing if it
		// already exists.
		Directory.CreateDirectory(dataPath);
		string path = Path.Combine(dataPath, "picked.png");
		// A blank texture is enough because only its width and height are checked later.
		File.WriteAllBytes(path, new Texture2D(width, height).EncodeToPNG());
		return path;
	}

	static int BigEndian(byte[] data, int at)
	{
		// Joins four bytes, most significant first, into an int: the bytes 0, 0, 1, 44 give 256 +
		// 44 = 300.
		return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
	}

	[Fact]
	public void APhotoSavesAScreenSizedPngToTheGalleryAndShowsTheSuccessPopupASecondLater()
	{
		LevelEnd end = WinLevelZero();

		// While the shot is taken, the hidden UI and the banner are off, and they come back after
		// the frame in which the file is written.
		end.SaveScreenshot();
		Assert.False(end.thingsToHide[0].activeSelf);
		Assert.False(MoPubAndroid.bannerShown);
		Host.Frame();

		byte[] png = File.ReadAllBytes(Path.Combine(dataPath, "myImage.png"));
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
		// In the PNG format the first chunk is IHDR, and its width and height follow the chunk
		// type at offsets 16 and 20.
		Assert.Equal("IHDR", System.Text.Encoding.ASCII.GetString(png, 12, 4));
		Assert.Equal(Screen.width, BigEndian(png, 16));
		Assert.Equal(Screen.height, BigEndian(png, 20));
		// The gallery copy must be byte-for-byte the same file.
		Assert.Equal(png, File.ReadAllBytes(Path.Combine(dataPath, "Gallery", "My image from Unity.png")));
		Assert.True(end.thingsToHide[0].activeSelf);
		Assert.True(MoPubAndroid.bannerShown);
		Assert.True(end.flashEffect.activeSelf);
		Assert.Contains(FlurryAndroid.events, e => e.name == "Take a Pic");

		// The success popup appears between 0.9 and 1.1 seconds after the shot, and by then the
		// flash is off.
		Host.RunSeconds(0.9f);
		Assert.False(end.pictureSuccess.activeSelf);
		Host.RunSeconds(0.2f);
		Assert.True(end.pictureSuccess.activeSelf);
		Assert.False(end.flashEffect.activeSelf);

		// Escape closes the popup but stays on LevelEnd.
		Escape();
		Assert.False(end.pictureSuccess.activeSelf);
		Assert.Equal("LevelEnd", Application.loadedLevelName);
	}

	[Fact]
	public void APictureFromTheAlbumIsShownOnTheEndScreenUntilEscape()
	{
		LevelEnd end = WinLevelZero();
		HostSettings.AlbumPicture = Picture(300, 200);

		// Opening the picker turns the banner off, and the picked image is shown a frame later at
		// its own size.
		end.GoToGallery();
		Assert.False(MoPubAndroid.bannerShown);
		Host.Frame();

		Assert.True(end.galleryImage.activeSelf);
		Assert.Equal(300, end.screenshotImage.texture.width);
		Assert.Equal(200, end.screenshotImage.texture.height);

		Escape();
		Assert.False(end.galleryImage.activeSelf);
		Assert.True(MoPubAndroid.bannerShown);
		Assert.Equal("LevelEnd", Application.loadedLevelName);
	}

	[Fact]
	public void TheGalleryOpensTheAlbumPickerAtOnceAndEscapeReturnsToTheEndScreen()
	{
		// The album picture is set before the Gallery scene opens, because the scene opens the
		// picker at once and copies the pick to albumImage.jpg.
		HostSettings.AlbumPicture = Picture(64, 48);
		Boot();
		Host.Load("Gallery");
		Host.Frame();
		Assert.True(File.Exists(Path.Combine(dataPath, "albumImage.jpg")));

		Escape();
		Assert.Equal("LevelEnd", Application.loadedLevelName);
	}
}
