// The title scene (scriptShot) as the host runs it: start-up, its buttons, purchases, dialogs and Escape.
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the title scene through the host's script runner and checks what each button or key
/// leaves behind: saved settings, unlocked items, loaded scenes, store replies, dialog text and
/// quitting. Tests that need saved state write it to PlayerPrefs or the encrypted ZDatabase store
/// before Run, because the scene reads them at start-up. After the run, the tests read g_ fields,
/// the saved values or the host's output lines. Global and Shown let the theories name a g_ field
/// or a canvas as a string.
/// </summary>
public class TitleTests : GameTest
{
	/// <summary>
	/// Reads a public static field of g_ by reflection; a misspelled name makes GetField return
	/// null, so the test throws rather than failing an assert.
	/// </summary>
	static int Global(string field) => (int)typeof(g_).GetField(field).GetValue(null);

	/// <summary>
	/// Visibility here is the Canvas component's enabled flag, not the object's active state;
	/// GameObject.Find only finds active objects, so a deactivated canvas would throw.
	/// </summary>
	static bool Shown(string canvas) => GameObject.Find(canvas).GetComponent<Canvas>().enabled;

	[Fact]
	public void FirstStartReadsTheSavedConfigAndShowsTheTitleTexts()
	{
		PlayerPrefs.SetInt("nTeam", 5);
		// The saved nSound of 1 is expected to leave background music disabled.
		PlayerPrefs.SetInt("nSound", 1);
		string output = Run("");
		Assert.True(g_.bInitialize);
		Assert.Equal(-1, g_.nStage);
		Assert.Equal(5, g_.nTeam_[0]);
		Assert.False(AudioManager.Instance.m_bBGMEnabled);
		Assert.Contains("cvsTitle/txtTop_/English: Shooting Warm-up", output);
		Assert.Contains("Canvas/btnRestore/Text_/English: Restore", output);
		Assert.Contains("Canvas/txtTop: TOP : 0", output);
	}

	// Each top score passes one more threshold: the items it unlocks are saved, the canvases it reaches shown.
	[Theory]
	[InlineData(0, 0, 0, 0, 0)]
	[InlineData(120, 1, 0, 0, 1)]
	[InlineData(240, 1, 1, 0, 2)]
	[InlineData(960, 1, 1, 1, 3)]
	[InlineData(1920, 1, 2, 1, 4)]
	[InlineData(3840, 1, 3, 1, 5)]
	public void TheTopScoreUnlocksItemsAndModes(int top, int runToSpace, int powerKick, int highSpeed, int modes)
	{
		// Only the top score is seeded. The unlocks are expected to come from the scene's own
		// start-up and be written back: at 1920 that is run to space 1, power kick 2, high speed 1
		// and four mode canvases.
		ZDatabase.WriteEnc("nTopRondoScore", top);
		string output = Run("");
		Assert.Contains("Canvas/txtTop: TOP : " + top, output);
		Assert.Equal(new[] { runToSpace, powerKick, highSpeed }, new[] { g_.nRunToSpace, g_.nPowerKick, g_.nHighSpeedMode });
		Assert.Equal(new[] { runToSpace, powerKick, highSpeed },
			new[] { ZDatabase.ReadEncInt("nItemRunToSpace", 0), ZDatabase.ReadEncInt("nItemPowerKick", 0), ZDatabase.ReadEncInt("nItemHighSpeedMode", 0) });
		// Canvases cvsMode1 up to cvsMode{modes} are shown and the rest hidden; with modes 3,
		// cvsMode4 and cvsMode5 stay off.
		for (int n = 1; n <= 5; n++)
			Assert.Equal(n <= modes, Shown("cvsMode" + n));
	}

	[Fact]
	public void StartSetsUpSixASideFromTheLastStageAndLoadsThePlayScene()
	{
		ZDatabase.WriteEnc("nTopRondoScore", 200);
		PlayerPrefs.SetInt("nLastRondoScore", 75);
		string output = Run("click OnButtonStart\nwait 1500");
		Assert.Contains("scene: scenePlay2", output);
		// With a last score of 75, the round is expected to start from a score of 60.
		Assert.Equal(60, g_.nRondoScore);
		Assert.Equal(5, g_.nTry);
		Assert.Equal(1, g_.nStadium);
		Assert.Equal(new[] { 6, 6 }, g_play.nPlayerCount1st_);
		Assert.Equal(new[] { 6, 6 }, g_play.nPlayerCount2nd_);
	}

	[Fact]
	public void RestartSavesTheConfigAndLoadsTheTeamScene()
	{
		string output = Run("click OnButtonRestart\nwait 1500");
		Assert.Contains("scene: sceneTeam", output);
		// Nothing was seeded, so 12 is the team value the restart writes out.
		Assert.Equal(12, PlayerPrefs.GetInt("nTeam", -1));
	}

	[Fact]
	public void RankAndMessageCloseShowTheLeaderboard()
	{
		string output = Run("click OnButtonRank\nclick OnMessageClose");
		// Splitting on the marker yields one more piece than there are matches, so subtracting one
		// counts the leaderboard lines: one from the rank button and one from closing the message.
		Assert.Equal(2, output.Split("leaderboard YOUR_LEADERBOARD_ID").Length - 1);
	}

	// The language is taken at the first start; the title is then shown again with it.
	[Theory]
	[InlineData(SystemLanguage.English, "http://policy.example/privacypolicy/")]
	[InlineData(SystemLanguage.Japanese, "http://policy.example/privacypolicy_jp/")]
	public void PrivacyPolicyOpensTheUrlOfTheLanguage(SystemLanguage language, string url)
	{
		// The first run completes the first start, so the language set next is not overwritten
		// when the second run starts.
		Run("");
		g_.sysLanguage = language;
		Assert.Contains("URL: " + url, Run("click OnButtonPrivacyPolicy"));
	}

	[Theory]
	[InlineData(null, 0, 0)]
	[InlineData("high_speed_mode", 1, 480)]
	public void RestoreBringsBackWhatTheStoreOwns(string owned, int item, int top)
	{
		if (owned != null)
			GoogleIAB.GrantForTest(owned);
		string output = Run("click OnButtonRestore");
		Assert.Equal(item, g_.nItemHighSpeedMode);
		Assert.Equal(item, ZDatabase.ReadEncInt("nItemHighSpeedMode", 0));
		Assert.Equal(top, g_.nTopRondoScore);
		Assert.Equal(top >= 480, Shown("cvsMode3"));
		Assert.DoesNotContain("purchase", output);
	}

	// An item not owned is offered for sale: the stand-in store refuses, nothing is granted.
	[Theory]
	[InlineData(0, "OnButtonMode_2", "high_speed_mode", "nItemHighSpeedMode", 0)]
	[InlineData(0, "OnButtonRemoveAds", "remove_ads", "nItemRemoveAds", 0)]
	[InlineData(240, "OnButtonPowerKick2", "power_kick_2", "nItemPowerKick", 1)]
	[InlineData(1920, "OnButtonPowerKick3", "power_kick_3", "nItemPowerKick", 2)]
	public void AnItemNotOwnedIsRefusedByTheStore(int top, string button, string sku, string item, int owned)
	{
		// A top score of 240 already gives power kick 1, so the refused power_kick_2 purchase
		// leaves 1 in place.
		ZDatabase.WriteEnc("nTopRondoScore", top);
		string output = Run("click " + button);
		Assert.Contains("purchase " + sku + ": refused", output);
		Assert.Equal(owned, Global(item));
		Assert.Equal(owned, ZDatabase.ReadEncInt(item, 0));
	}

	// With every item owned (high speed, power kick 3, run to space by the top score; remove ads bought),
	// each button toggles its item.
	[Theory]
	[InlineData("click OnButtonMode_1", "nHighSpeedMode", 0)]
	[InlineData("click OnButtonMode_1\nclick OnButtonMode_2", "nHighSpeedMode", 1)]
	[InlineData("click OnButtonRemoveAds", "nRemoveAds", 0)]
	[InlineData("click OnButtonRunToSpace", "nRunToSpace", 0)]
	[InlineData("click OnButtonPowerKick", "nPowerKick", 1)]
	[InlineData("click OnButtonPowerKick3\nclick OnButtonPowerKick2", "nPowerKick", 1)]
	[InlineData("click OnButtonPowerKick3\nclick OnButtonPowerKick3", "nPowerKick", 3)]
	public void AnOwnedItemIsToggled(string script, string field, int value)
	{
		// A top score of 3840 unlocks every item by score; remove ads is owned and switched on by
		// hand.
		ZDatabase.WriteEnc("nTopRondoScore", 3840);
		ZDatabase.WriteEnc("nItemRemoveAds", 1);
		PlayerPrefs.SetInt("nRemoveAds", 1);
		string output = Run(script);
		Assert.Equal(value, Global(field));
		Assert.DoesNotContain("purchase", output);
	}

	[Theory]
	[InlineData("OnButtonModeInfo", "High Speed Mode", "The game runs faster. Unlocked at a top score of 960.")]
	[InlineData("OnButtonRemoveAdsInfo", "Remove Ads", "No more ads between the rounds.")]
	[InlineData("OnButtonPowerKickInfo", "Power Kick", "Your shots fly faster. Unlocked at a top score of 240.")]
	[InlineData("OnButtonPowerKick2Info", "Power Kick 2", "Your shots fly faster still. Unlocked at a top score of 1920.")]
	[InlineData("OnButtonPowerKick3Info", "Power Kick 3", "The fastest shots. Unlocked at a top score of 3840.")]
	[InlineData("OnButtonRunToSpaceInfo", "Run to Space", "Your team mates run into free space. Unlocked at a top score of 120.")]
	public void AnInfoButtonShowsItsDialog(string button, string title, string msg)
	{
		// The answer line replies to the dialog so that the script can go on past it.
		string output = Run("click " + button + "\nanswer YES");
		Assert.Contains("dialog: " + title + "\n" + msg + "\n[Close]", output);
	}

	[Fact]
	public void EscapeSavesTheConfigAndQuits()
	{
		string output = Run("key Escape\nwait 500\n");
		Assert.Contains("quit", output);
		// The host echoes each script line with "> ", so no echoed wait shows that the script
		// stopped at the quit.
		Assert.DoesNotContain("> wait", output);	// nothing runs after it
		PlayerPrefs.Reload();
		Assert.Equal(12, PlayerPrefs.GetInt("nTeam", -1));
	}
}
