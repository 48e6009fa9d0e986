/*
 * Starts a new session and checks the main menu and its buttons, the shop badges on World Cup and
 * Gallery, the ads call and the config.bin file written at start. It then answers the quit prompt
 * with No, which keeps the program running, and with Yes, which sets Engine.QuitRequested.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsTheMainMenuAndTheQuitPromptEndsTheProgram()
	{
		Session s = new Session();
		foreach (string button in new[] { "\"Play\"", "\"Amateur Cup\"", "\"World Cup\"", "\"Gallery\"", "\"Options\"", "(menugame_help)", "(menugame_rating)", "(button_exit)" })
			Assert.Contains("button " + button, s.Screen);
		// The shop image comes right after the button line, which gives its position and size.
		Assert.Contains("button \"World Cup\" (777,331 366x58)\nimage (shop)", s.Screen);
		Assert.Contains("button \"Gallery\" (777,449 366x58)\nimage (shop)", s.Screen);
		Assert.Contains("[currentActivity] showAds()", s.Screen);
		Assert.True(File.Exists(Path.Combine(s.DataPath, "config.bin")));

		Assert.Contains("\"Are you sure you want to quit?\"", s.Run("click button_exit"));
		Assert.Contains("button \"Play\"", s.Run("click No"));
		Assert.False(Engine.QuitRequested);
		s.Run("click button_exit", "click Yes");
		Assert.True(Engine.QuitRequested);
	}
}
