/*
 * Drives the whole menu through Session text commands and checks the screen text that comes back.
 * That text lists buttons, labels, images and, in brackets, calls made to the platform. The tests
 * cover options kept across a restart, help paging and swipes, the Lite-version prompts, friendly
 * match setup, and the trophy counts in the gallery. Each button label shows the current state, so
 * a click names the label as it reads before the click.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void OptionsAreSavedInConfigAndShownAfterARestart()
	{
		Session s = new Session();
		s.Run("click Options");
		// Turning sound off sets the audio listener volume to 0.
		Assert.Contains("[audio] listener volume 0", s.Run("click Sound : ON"));
		Assert.Contains("button \"Vibrate : OFF\"", s.Run("click Vibrate : OFF"));
		// The right arrow changes the control type from one finger to two.
		s.Run("click Effects ball : YES", "click panel_arrow_R");
		Assert.Contains("label \"Control : Two Fingers\"", s.Screen);
		Assert.Contains("button \"Play\"", s.Run("click Ok"));

		// A new Session on the same data folder acts as a restart, so the options shown come from
		// the saved config alone.
		Session restarted = new Session(s.DataPath);
		restarted.Run("click Options");
		foreach (string shown in new[] { "\"Sound : OFF\"", "\"Vibrate : OFF\"", "\"Effects ball : NO\"", "\"Control : Two Fingers\"", "(control_two_finger)" })
			Assert.Contains(shown, restarted.Screen);
	}

	[Fact]
	public void HelpPagesStepWrapAndSwipe()
	{
		Session s = new Session();
		Assert.Contains("image (help_direcional)", s.Run("click menugame_help"));
		Assert.Contains("label \"How To Play\"", s.Screen);
		Assert.Contains("image (help_spin)", s.Run("click panel_arrow_R"));
		Assert.Contains("image (help_fire_one_finger)", s.Run("click panel_arrow_R"));
		// There are three help pages, and the right arrow wraps from the third back to the first.
		// The left arrow then wraps from the first to the third.
		Assert.Contains("image (help_direcional)", s.Run("click panel_arrow_R"));
		Assert.Contains("image (help_fire_one_finger)", s.Run("click panel_arrow_L"));
		// A 20-pixel swipe leaves the page as it is. A 300-pixel swipe to the right moves forward
		// one page and wraps from the third to the first.
		Assert.Contains("image (help_fire_one_finger)", s.Run("swipe 600 300 620 300"));
		Assert.Contains("image (help_direcional)", s.Run("swipe 300 300 600 300"));
		Assert.Contains("button \"Play\"", s.Run("click OK"));
	}

	[Fact]
	public void RatingAndLitePromptsCallTheActivityAndUnlockNothing()
	{
		Session s = new Session();
		// The quit prompt is opened and turned down first, so the check that nothing asked to quit
		// also covers the Yes on the rating prompt.
		s.Run("click button_exit", "click No");
		Assert.Contains("If you like", s.Run("click menugame_rating"));
		s.Run("click Yes");
		Assert.Contains("[currentActivity] openUrlLite()", s.Screen);
		Assert.False(Engine.QuitRequested);

		Assert.Contains("\"Not available in Lite version, Buy Now!\"", s.Run("click World Cup"));
		Assert.Contains("[currentActivity] openUrl()", s.Run("click BUY"));
		Assert.Contains("\"Not available in Lite version, Buy Now!\"", s.Run("click Gallery"));
		// OK closes the Lite prompt without calling openUrl, while BUY calls it.
		Assert.DoesNotContain("openUrl", s.Run("click OK"));
		// China is on the second page of team buttons. Clicking it shows the same Lite prompt, and
		// OK goes back to the team list.
		s.Run("click Play", "click panel_arrow_R");
		Assert.Contains("\"Not available in Lite version, Buy Now!\"", s.Run("click China"));
		Assert.Contains("button (China)", s.Run("click OK"));
		Assert.True(Global.isVersionLite);
	}

	[Fact]
	public void FriendlySetupChoosesTeamsSettingsAndLoadsTheGarage()
	{
		Session s = new Session();
		s.Run("click Play");
		Assert.Contains("\"Select Opponent Team\"", s.Run("click Red"));
		// Picking Red as the opponent after playing as Red keeps the opponent screen open. Blue
		// then moves on to the settings.
		Assert.Contains("\"Select Opponent Team\"", s.Run("click Red"));
		Assert.Contains("\"Game Settings\"", s.Run("click Blue"));
		Assert.Contains("\"Difficulty: MEDIUM\"", s.Run("click Difficulty: EASY"));
		s.Run("click Difficulty: MEDIUM");
		// Difficulty cycles EASY, MEDIUM, HARD and back to EASY. The click on EASY that follows
		// leaves it at MEDIUM.
		Assert.Contains("\"Difficulty: EASY\"", s.Run("click Difficulty: HARD"));
		s.Run("click Difficulty: EASY");
		Assert.Contains("\"Best Of: 5\"", s.Run("click Best Of: 3"));
		Assert.Contains("\"Scene: School\"", s.Run("click panel_arrow_R"));
		Assert.Contains("\"The school scene Not available in Lite version,\\n Buy now!\"", s.Run("click PLAY"));
		// School is locked in Lite, so OK and the left arrow go back to Garage.
		Assert.Contains("\"Scene: Garage\"", s.Run("click OK", "click panel_arrow_L"));
		s.Run("click PLAY");
		Assert.Contains("\"Loading ...\"", s.Screen);
		Assert.Contains("[application] LoadLevel Scene01", s.Screen);
		Assert.Equal("Scene01", Application.loadedLevelName);
		Assert.Equal("Blue", Game.getCpuTeam().Nome);
		Config.loadConfig();
		// MEDIUM was saved to the config file as difficulty 1.
		Assert.Equal(1, Config.difficulty);
	}

	[Fact]
	public void GalleryCountsTheTrophiesOfGaleryBin()
	{
		Session s = new Session();
		Galery.addTrophy(1, Game.TypeGame.tg_amateur);
		Galery.addTrophy(1, Game.TypeGame.tg_amateur);
		Galery.addTrophy(3, Game.TypeGame.tg_world);
		// Three trophies are written to galery.bin. Then the amateur trophies in memory are
		// cleared, so the counts shown must be read back from the file.
		Galery.amateurTrophys = new Galery.Trophys();
		// The Gallery button only shows the Lite prompt, so the gallery menu is opened on the menu
		// manager itself.
		Engine.Objects.Select(o => o.GetComponent<MenuManager>()).First(m => m != null).setIndexMenuCurrent(null, MenuManager.MenuName.mn_galery);
		string amateur = s.Run("show", "wait 0.1");
		Assert.Contains("label \"Amateur Cup\"", amateur);
		// Two trophies added at the same index count as "x 2".
		Assert.Contains("label \"x 2\"", amateur);
		string world = s.Run("click panel_arrow_R");
		Assert.Contains("label \"World Cup\"", world);
		Assert.Contains("image (trophy_world_bronze)", world);
		Assert.Contains("label \"x 1\"", world);
		Assert.Contains("button \"Play\"", s.Run("click BACK"));
	}
}
