/*
 * Tests GameManager on the base class's fresh engine and prefs file: system language and team on a
 * first start, saved config, scores and items read back by a new manager, a tampered stored value
 * falling back to its default, the team table, localization, and the camera's field of view.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameManagerTests : GameTest
{
	/// <summary>
	/// Returns GameManager.Instance rather than AddComponent's result, so it relies on adding the
	/// component to set that instance.
	/// </summary>
	static GameManager NewGameManager()
	{
		new GameObject("GameManager").AddComponent<GameManager>();
		return GameManager.Instance;
	}

	[Fact]
	public void FirstStartTakesLanguageAndTeamFromTheSystem()
	{
		Application.systemLanguage = SystemLanguage.Japanese;
		GameManager gm = NewGameManager();
		gm.Initialize();
		gm.ReadConfig();
		Assert.Equal("-ja", g_.slocalId);
		Assert.Equal(SystemLanguage.Japanese, g_.sysLanguage);
		Assert.Equal(7, g_.nTeam_[0]);
	}

	[Fact]
	public void SavedConfigScoresAndItemsComeBackInAFreshGameManager()
	{
		GameManager gm = NewGameManager();
		gm.Initialize();
		gm.ReadConfig();
		g_.nTeam_[0] = 12;
		g_.nSound = 1;
		g_.nTopScore = 90;
		g_.nRondoScore = 370;
		g_.nItemPowerKick = 2;
		g_.nItemRunToSpace = 1;
		gm.WriteConfig();
		gm.WriteScore(12);
		gm.WriteRondoScore();
		gm.WriteWarmupConfig();

		// The engine is reset but the prefs file stays, and the next line zeroes the statics, so
		// every value asserted below must come from what was saved.
		StubHost.Reset();
		g_.nTeam_[0] = 0; g_.nSound = 0; g_.nTopScore = 0; g_.nItemPowerKick = 0; g_.nItemRunToSpace = 0;
		gm = NewGameManager();
		gm.ReadConfig();
		gm.ReadScore(g_.nTeam_[0]);
		gm.ReadRondoScore();
		gm.ReadWarmupConfig();
		Assert.Equal(12, g_.nTeam_[0]);
		Assert.Equal(1, g_.nSound);
		Assert.Equal(90, g_.nTopScore);
		Assert.Equal(3, g_.nTopStage);
		Assert.Equal(370, g_.nTopRondoScore);
		Assert.Equal(370, g_.nLastRondoScore);
		Assert.Equal(2, g_.nItemPowerKick);
		Assert.Equal(1, g_.nItemRunToSpace);

		// The rondo top score and the item count go through ZDatabase, so their names must not
		// show in the saved prefs text.
		string saved = System.IO.File.ReadAllText(m_sPrefs);
		Assert.DoesNotContain("nTopRondoScore", saved);
		Assert.DoesNotContain("nItemPowerKick", saved);
	}

	[Fact]
	public void AValueTamperedWithInTheFileReadsAsTheDefault()
	{
		ZDatabase.WriteEnc("nItemRemoveAds", 1);
		// With one value written, the field list holds a single key after its leading comma, and
		// that key's stored string is altered next.
		string field = PlayerPrefs.GetString("ZDatabase.fields").TrimStart(',');
		char[] value = PlayerPrefs.GetString(field).ToCharArray();
		// Swapping between 'A' and 'B' always changes the third character, whatever it was.
		value[2] = value[2] == 'A' ? 'B' : 'A';
		PlayerPrefs.SetString(field, new string(value));
		Assert.Equal(0, ZDatabase.ReadEncInt("nItemRemoveAds", 0));
	}

	[Fact]
	public void SetTeamFillsTheThirtyTwoTeams()
	{
		GameManager gm = NewGameManager();
		gm.Initialize();
		gm.SetTeam();
		Assert.Equal(32, g_.team_.Length);
		foreach (OTHER_TEAM team in g_.team_)
			Assert.False(string.IsNullOrEmpty(team.sTeam));
		Assert.Equal("Algeria", g_.team_[0].sTeam);
		Assert.Equal((int)ID_COLOR.WHITE, g_.team_[0].nColor_1);
		Assert.Equal((int)ID_FORMATION._433_A, g_.team_[0].nFormation);
		Assert.Equal((int)ID_SKILL.LOW + 1, g_.player_[0, 2].nShot);
	}

	[Fact]
	public void SetLocalizeCopiesTheTextIntoItsLanguageChild()
	{
		GameManager gm = NewGameManager();
		gm.Initialize();
		GameObject.Find("cvsTitle/txtTop_").GetComponent<Text>().text = "Shoot";
		gm.SetLocalize("cvsTitle/txtTop_");
		Assert.Equal("Shoot", GameObject.Find("cvsTitle/txtTop_/English").GetComponent<Text>().text);
		Assert.False(GameObject.Find("cvsTitle/txtTop_").GetComponent<Text>().enabled);
	}

	[Fact]
	public void MainCameraSetsTheFieldOfView()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<MainCamera>();
		// One 60 Hz frame lets the camera script run before its field of view is read.
		StubHost.Frame(1f / 60f);
		Assert.Equal(42.5f, camera.GetComponent<Camera>().fieldOfView);
	}
}
