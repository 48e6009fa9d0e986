/*
 * Checks the rules behind the menus directly on Config, Game, Pages and ComboBoxMenu. Each test
 * first builds a Session so the host starts on a new data folder. One test saves and reloads
 * config.bin and then corrupts it. The other two cycle difficulty and best-of and check that pages
 * and combo boxes wrap at both ends.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuRulesTests
{
	[Fact]
	public void ConfigSavesAndLoadsAndACorruptFileIsRebuilt()
	{
		Session s = new Session();
		Config.sound = 0; Config.vibrate = 0; Config.typeControl = Config.TypeControl.tc_Two_finger; Config.showEffectSpin = false; Config.difficulty = 2;
		Config.SaveConfig();
		// Every field is changed in memory after saving, so the values asserted next can only come
		// from the file.
		Config.sound = 1; Config.vibrate = 1; Config.typeControl = Config.TypeControl.tc_One_finger; Config.showEffectSpin = true; Config.difficulty = 0;
		Config.loadConfig();
		Assert.Equal(new object[] { 0, 0, Config.TypeControl.tc_Two_finger, false, 2 },
			new object[] { Config.sound, Config.vibrate, Config.typeControl, Config.showEffectSpin, Config.difficulty });

		string file = Path.Combine(s.DataPath, "config.bin");
		// The saved file has no "<sound>" text in it.
		Assert.DoesNotContain("<sound>", File.ReadAllText(file));
		File.WriteAllText(file, "not a saved config");
		Config.sound = 1;
		// The file cannot be read, so this load rebuilds it from what is in memory, which has
		// sound at 1.
		Config.loadConfig();
		Config.sound = 0;
		// This load reads the rebuilt file, so sound goes from 0 back to 1.
		Config.loadConfig();
		Assert.Equal(1, Config.sound);
	}

	[Fact]
	public void DifficultyAndBestOfCycle()
	{
		new Session();
		Game.setDifficulty(3);
		Assert.Equal("EASY", Game.getDifficulty());
		Assert.Equal(0.95f, Time.timeScale);
		// One step down from here reads HARD and runs at timeScale 1.1, and one step up from HARD
		// gives 0, so difficulty wraps both ways.
		Game.decDifficulty();
		Assert.Equal("HARD", Game.getDifficulty());
		Assert.Equal(1.1f, Time.timeScale);
		Game.addDifficulty();
		Assert.Equal(0, Game.difficulty);
		// The options button named "difficulty" moves difficulty up by one, from 0 to 1.
		new ConfigMenu(0, null, null).OnButtonEvents("difficulty");
		Assert.Equal(1, Game.difficulty);
		Game.bestOf = 3;
		// Each call switches best-of between 3 and 5 and returns the new value, giving 5 and then
		// 3.
		Assert.Equal(new[] { 5, 3 }, new[] { Game.changeBestOf(), Game.changeBestOf() });
	}

	[Fact]
	public void PagesAndComboBoxesWrapAtBothEnds()
	{
		new Session();
		Pages pages = new Pages(0, "pages", null);
		for (int i = 0; i < 3; i++) pages.addPage(i, "page" + i);
		// Going back from the first of three pages lands on index 2, and going forward from there
		// lands on 0.
		pages.priorPage();
		Assert.Equal(2, pages.getIndexActivePage());
		pages.nextPage();
		Assert.Equal(0, pages.getIndexActivePage());
		pages.selectPage("page1");
		Assert.Equal(1, pages.getIndexActivePage());

		ComboBoxMenu combo = new ComboBoxMenu(ComboBoxMenu.TypeComboBox.tcb_image, "Scene");
		combo.configure(new Rect(0, 0, 400, 300));
		combo.AddItem(new Texture2D());
		combo.AddItemShop(new Texture2D(), true);
		// Index -1 wraps to the last item, which is the shop item added as locked. Index 2 wraps
		// to item 0, which is not locked.
		combo.setActiveItem(-1);
		Assert.Equal(1, combo.getActiveItem());
		Assert.True(combo.getActiveItemLocked());
		combo.setActiveItem(2);
		Assert.Equal(0, combo.getActiveItem());
		Assert.False(combo.getActiveItemLocked());
	}
}
