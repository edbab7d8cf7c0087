/*
 * Drives the sign-in button on the start screen and in the chapter options panel. A successful
 * sign-in copies the player's name and id, swaps the button sprite and posts one registration to
 * the test server, and tapping again signs out. A failed sign-in posts nothing, and an unreachable
 * server leaves the registration unsent.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SignInTests : GameTest
{
	/// <summary>
	/// Boots, then runs one frame so the intro scene's button exists before it is looked up.
	/// </summary>
	static AuthenticateButton IntroButton()
	{
		Boot();
		Host.Frame();
		return Host.Find<AuthenticateButton>();
	}

	[Fact]
	public void SigningInCopiesThePlayerSwapsTheSpriteAndRegistersForTheContest()
	{
		GameServer server = StartServer();
		HostSettings.userName = "Amy";
		HostSettings.userId = "g42";
		HostSettings.deviceEmails = "amy@mail.example";
		AuthenticateButton intro = IntroButton();
		Image image = intro.GetComponent<Image>();
		Assert.Same(intro.signInSprite, image.sprite);

		intro.AuthenticateIntro();
		// The sprite, player fields and post are checked only after this frame has run.
		Host.Frame();

		Assert.Same(intro.signOutSprite, image.sprite);
		Assert.Equal("Amy", GameConstants.myName);
		Assert.Equal("g42", GameConstants.MyPlayerID);
		Assert.True(GameConstants.EmailDataSent);
		Assert.Equal("Start Screen", FlurryAndroid.events.Last(e => e.name == "Google Sign In").parameters["Tapped in"]);
		var fields = server.GetPosts().Single(p => p.path == "/submit").fields;
		Assert.Equal("register", fields["contestMode"]);
		Assert.Equal("bffhsf2_android", fields["game_id"]);
		Assert.Equal("g42", fields["googleId"]);
		Assert.Equal("Amy", fields["googleName"]);
		Assert.Equal("amy@mail.example", fields["emailAddress"]);
		Assert.Equal("android", fields["osv"]);
		Assert.Equal("1.2", fields["v"]);

		// A second tap while signed in signs out: the sprite reverts and the local user is no
		// longer authenticated.
		intro.AuthenticateIntro();
		Assert.Same(intro.signInSprite, image.sprite);
		Assert.False(Social.localUser.authenticated);

		Open("ChapterSelection");
		ChapterSelection._instance.OpenOptions();
		Host.Frame();
		AuthenticateButton options = ChapterSelection._instance.optionsPanel.GetComponentInChildren<AuthenticateButton>();
		options.Authenticate();
		Host.Frame();
		Assert.Same(options.signOutSprite, options.GetComponent<Image>().sprite);
		Assert.Equal("Option Menu", FlurryAndroid.events.Last(e => e.name == "Google Sign In").parameters["Tapped in"]);
		// Two /submit posts in total, one from each successful sign-in in this test.
		Assert.Equal(2, server.GetPosts().Count(p => p.path == "/submit"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AFailedSignInPostsNothingAndAnUnreachableServerLeavesTheRegistrationUnsent()
	{
		GameServer server = StartServer();
		HostSettings.signInSucceeds = false;
		AuthenticateButton intro = IntroButton();
		intro.AuthenticateIntro();
		Host.Frame();
		Assert.Same(intro.signInSprite, intro.GetComponent<Image>().sprite);
		Assert.Equal(string.Empty, GameConstants.myName);
		Assert.DoesNotContain(server.GetPosts(), p => p.path == "/submit");

		// With the server stopped, sign-in still succeeds and swaps the sprite, but EmailDataSent
		// stays false.
		server.Stop();
		HostSettings.signInSucceeds = true;
		intro.AuthenticateIntro();
		Host.Frame();
		Assert.Same(intro.signOutSprite, intro.GetComponent<Image>().sprite);
		Assert.False(GameConstants.EmailDataSent);
	}
}
