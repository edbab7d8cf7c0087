/*
 * Checks that flipping the sound button swaps its icon and sets the audio volume and the Sound
 * preference. It logs an event with its source only on the intro and chapter options screens. A
 * stored Sound of 0 starts the game muted, and a level plays its season's music.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundTests : GameTest
{
	/// <summary>
	/// The icon is the Image on the button's first child, not on the button itself.
	/// </summary>
	static Sprite Icon(AudioButton button)
	{
		return button.transform.GetChild(0).GetComponent<Image>().sprite;
	}

	[Fact]
	public void TheSoundButtonFlipsTheSoundAndLogsOnlyOnIntroAndOptions()
	{
		Boot();
		Host.Frame();
		AudioButton intro = Host.Find<AudioButton>();
		Assert.Same(intro.soundOn, Icon(intro));

		intro.FlipSound();
		Assert.Same(intro.soundOff, Icon(intro));
		Assert.Equal(0, AudioManager.Instance.audio.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal("Sound Off", FlurryAndroid.events.Last().name);
		Assert.Equal("Intro Screen", FlurryAndroid.events.Last().parameters["Source"]);

		Open("ChapterSelection");
		ChapterSelection._instance.OpenOptions();
		Host.Frame();
		AudioButton options = ChapterSelection._instance.optionsPanel.GetComponentInChildren<AudioButton>();
		// The options button starts with the off icon because sound was turned off on the intro
		// screen.
		Assert.Same(options.soundOff, Icon(options));
		options.FlipSound();
		Assert.Equal(1, AudioManager.Instance.audio.volume);
		Assert.Equal("Sound On", FlurryAndroid.events.Last().name);
		Assert.Equal("Option Screen", FlurryAndroid.events.Last().parameters["Source"]);

		Open("LevelSelection");
		LevelSelectNew book = Host.Find<LevelSelectNew>();
		book.OpenOptions();
		Host.Frame();
		// Events are counted here because the level selection options flip must log nothing.
		int logged = FlurryAndroid.events.Count;
		book.optionsPanel.GetComponentInChildren<AudioButton>().FlipSound();
		Assert.False(AudioManager.SoundState);
		Assert.Equal(logged, FlurryAndroid.events.Count);
	}

	[Fact]
	public void TheGameStartsMutedWhenSoundIsOffAndALevelPlaysItsSeasonsMusic()
	{
		// Storing Sound as 0 before booting makes both the main audio and the music start at
		// volume 0.
		PlayerPrefs.SetInt("Sound", 0);
		PlayerPrefs.Save();
		Boot();
		Host.Frame();
		AudioManager manager = AudioManager.Instance;
		AudioSource music = manager.transform.GetChild(0).GetComponent<AudioSource>();
		Assert.Equal(0, manager.audio.volume);
		Assert.Equal(0, music.volume);
		Assert.Same(Host.Find<AudioButton>().soundOff, Icon(Host.Find<AudioButton>()));

		Game game = Play(31);
		game.BackToGame();
		Assert.Same(manager, AudioManager.Instance);
		Assert.Same(game.bgmClipsSummer[1], music.clip);
		Assert.True(music.isPlaying);
	}
}
