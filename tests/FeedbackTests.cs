/*
 * Exercises the VIP email sign-up panel against a local GameServer. The submit button becomes
 * interactable once an email is typed. A valid email is posted to /feedback/submit with the game
 * id and a placeholder feedback field, and success hides the feedback buttons and saves emailSent.
 * Invalid, empty or offline submissions show a message, close the panel and post nothing. Submit
 * reactivates the panel first because every attempt closes it.
 */
using System.Linq;
using System.Threading;
using Prime31;
using UnityEngine;
using Xunit;

public class FeedbackTests : GameTest
{
	static FeedbackScript OpenVipPanel()
	{
		Open("ChapterSelection");
		ChapterSelection._instance.OpenOptions();
		ChapterSelection._instance.ShowVipPanel(true);
		Host.Frame();
		return ChapterSelection._instance.vipPanel.GetComponent<FeedbackScript>();
	}

	static void Submit(FeedbackScript vip, string email)
	{
		vip.gameObject.SetActive(true);
		vip.emailText.text = email;
		// A frame passes so the panel sees the typed text before feedback() runs.
		Host.Frame();
		vip.feedback();
	}

	[Fact]
	public void VipSignUpPostsTheEmailKeepsTheFlagAndHidesTheFeedbackButtons()
	{
		GameServer server = StartServer();
		Boot();
		FeedbackScript vip = OpenVipPanel();
		Assert.False(vip.submitButton.interactable);
		vip.emailText.text = "amy@mail.example";
		Host.Frame();
		Assert.True(vip.submitButton.interactable);

		vip.feedback();

		// The post arrives asynchronously, so the test polls the server for up to five seconds.
		Assert.True(SpinWait.SpinUntil(() => server.GetPosts().Any(p => p.path == "/feedback/submit"), 5000));
		var fields = server.GetPosts().Single(p => p.path == "/feedback/submit").fields;
		Assert.Equal("bffhsf2_android", fields["game_id"]);
		Assert.Equal("_", fields["feedback"]);
		Assert.Equal("amy@mail.example", fields["email_id"]);
		Assert.Equal("Submitted email successfully.", EtceteraRecord.toasts.Last());
		Assert.False(vip.gameObject.activeSelf);
		Assert.False(ChapterSelection._instance.feedbackButtons.activeSelf);
		Assert.Equal(new Vector2(2f, -159f), ChapterSelection._instance.backButton.anchoredPosition);
		// Reload rereads the saved prefs, showing that emailSent was written to storage and not
		// only set in memory.
		PlayerPrefs.Reload();
		Assert.Equal(1, PlayerPrefs.GetInt("emailSent"));
	}

	[Fact]
	public void SignUpOnTheLevelEndHidesItsFeedbackButtons()
	{
		GameServer server = StartServer();
		Boot();
		Game game = Play(0);
		game.BackToGame();
		LevelEnd end = Finish();
		end.ShowVipPanelLevelEnd(true);
		Assert.True(end.feedbackButtons.activeSelf);

		Submit(end.vipPanel.GetComponent<FeedbackScript>(), "amy@mail.example");

		Assert.False(end.feedbackButtons.activeSelf);
		Assert.False(end.vipPanel.activeSelf);
		Assert.Equal("Submitted email successfully.", EtceteraRecord.toasts.Last());
	}

	[Fact]
	public void AnInvalidOrEmptyEmailOrNoNetworkIsRefusedAndThePanelCloses()
	{
		GameServer server = StartServer();
		Boot();
		FeedbackScript vip = OpenVipPanel();

		// A missing @ is refused with a toast. An empty email leaves submit disabled, yet calling
		// feedback() still toasts, which gives two toasts.
		Submit(vip, "amy.mail.example");
		Assert.Equal("Invalid email ID.", EtceteraRecord.toasts.Last());
		Assert.False(vip.gameObject.activeSelf);
		Submit(vip, "");
		Assert.False(vip.submitButton.interactable);
		Assert.Equal(2, EtceteraRecord.toasts.Count(t => t == "Invalid email ID."));
		HostSettings.network = NetworkReachability.NotReachable;
		Submit(vip, "amy@mail.example");
		Assert.Equal("Not Connected: Unable to connect to internet!", EtceteraRecord.alerts.Last());
		Assert.False(vip.gameObject.activeSelf);

		// The pause gives any asynchronous post time to arrive before the test checks that none
		// was made.
		Thread.Sleep(200);
		Assert.DoesNotContain(server.GetPosts(), p => p.path == "/feedback/submit");
		Assert.True(ChapterSelection._instance.feedbackButtons.activeSelf);
		PlayerPrefs.Reload();
		Assert.False(PlayerPrefs.HasKey("emailSent"));
	}
}
