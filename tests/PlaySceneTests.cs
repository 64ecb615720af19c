using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class PlaySceneTests : GameTest
{
	readonly ITestOutputHelper m_out;
	public PlaySceneTests(ITestOutputHelper o) { m_out = o; }

	static T F<T>(Play play, string name) => (T)typeof(Play).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(play);

	// The title's Start on a saved stage, as a player reaches it; returns the live play scene.
	static Play StartStage(int score)
	{
		ZDatabase.WriteEnc("nTopRondoScore", score);
		PlayerPrefs.SetInt("nLastRondoScore", score);
		Run("wait 500\nclick OnButtonStart\nwait 2000\n");
		return (Play)Object.FindObjectOfType(typeof(Play));
	}

	[Theory]
	[InlineData(0)] [InlineData(30)] [InlineData(60)] [InlineData(360)] [InlineData(210)]
	public void Probe(int score)
	{
		Play p = StartStage(score);
		var cnt = F<int[]>(p, "m_nPlayerCount_"); var cnt2 = F<int[]>(p, "m_nPlayerCount2_");
		var team = F<TEAM[]>(p, "m_team_"); var pl = F<PLAYER[,]>(p, "m_player_");
		m_out.WriteLine($"score {g_.nRondoScore} ct {g_ct.width}x{g_ct.height} cnt {cnt[0]},{cnt[1]} cnt2 {cnt2[0]},{cnt2[1]} warm {F<float>(p,"m_widthWarmup")}x{F<float>(p,"m_heightWarmup")} teams {g_.nTeam_[0]},{g_.nTeam_[1]} home {team[0].param.bHome},{team[1].param.bHome} gk {team[0].param.bHomeGk},{team[1].param.bHomeGk} kicker {team[0].nKickerPlayer} sel {team[0].nSel},{team[1].nSel} ball {F<BALL>(p,"m_ball").pos}");
		for (int n = 0; n < 2; n++) for (int i = 0; i < cnt[n]; i++)
			m_out.WriteLine($" {n},{i} pos {pl[n,i].pos} out {pl[n,i].bStateSub_[11]} npos {pl[n,i].nPosition} state {pl[n,i].nState} speed2 {pl[n,i].param.speed2}");
	}
}
