/*
 * Sets up one persistent GameManager component and fills the fields reached through g_ and g_play.
 * Initialize reads the platform, the screen size and density, and the system language, allocates
 * every array, and builds the stage table. It then loads saved settings and scores. Settings,
 * per-team progress and the last rondo score go through PlayerPrefs; the top rondo score and four
 * item flags go through ZDatabase. Each Write method pairs with a Read method on the same keys.
 * SetTeam fills 32 teams and their 11-slot squads from fixed tables, and SetPlayer resets every
 * squad slot, so both depend on the arrays and language that Initialize sets up first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A copy that is not SingletonMonoBehaviour&lt;GameManager&gt;.Instance removes itself in Awake,
/// so the fields below are only ever driven by one component.
/// </summary>
public class GameManager : SingletonMonoBehaviour<GameManager>
{
    const string ANDROID_BANNERS_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
    const string IOS_BANNERS_AD_UNIT_ID = "ca-app-pub-0000000000000000/1111111111";

    /// <summary>
    /// Returns the smaller of two ints; on a tie it returns n2, which is the same value.
    /// ReadRondoScore uses it to cap the last rondo score at the top one.
    /// </summary>
    int Min(int n1, int n2)
    {
        if (n1 < n2)
            return n1;
        return n2;
    }

    /// <summary>
    /// Returns the larger of two ints; ReadScore uses it to lift a negative saved top score to 0,
    /// e.g. Max(0, -5) returns 0 and Max(0, 40) returns 40.
    /// </summary>
    int Max(int n1, int n2)
    {
        if (n1 > n2)
            return n1;
        return n2;
    }

    /// <summary>
    /// Float overload of Min. Any comparison with NaN is false, so the method returns f2 whenever
    /// either argument is NaN: Min(NaN, 3) gives 3 while Min(3, NaN) gives NaN.
    /// </summary>
    float Min(float f1, float f2)
    {
        if (f1 < f2)
            return f1;
        return f2;
    }

    /// <summary>
    /// Float overload of Max, used by Initialize for fDpm2. As with Min, a NaN on either side makes
    /// it return f2, because f1 &gt; f2 is then false.
    /// </summary>
    float Max(float f1, float f2)
    {
        if (f1 > f2)
            return f1;
        return f2;
    }




    /// <summary>
    /// Builds the startup state in a fixed order, and the order matters. First the operating system
    /// string is matched by case-sensitive Contains tests in the order Android, Mac, Windows,
    /// iPhone; the first match wins and anything else gives _OTHER. Next come screen scaling and
    /// the language, then the arrays, and only then ReadConfig, ReadScore and ReadRondoScore.
    /// ReadConfig needs sysLanguage and nTeam_, and ReadScore needs the team ReadConfig chose.
    /// Calling Initialize again replaces every array with a new one, discarding team, player and
    /// round data held in the old arrays.
    /// </summary>
    public void Initialize()
    {
        // The key read here is "nLastRondoScore_0", with the 0 appended to the prefix. If it holds
        // any value other than -1, every PlayerPrefs entry and every ZDatabase field is erased. A
        // missing key returns the -1 default and leaves saved data alone. WriteRondoScore stores
        // "nLastRondoScore" with no suffix, and no method in this class writes the suffixed key.
        if (PlayerPrefs.GetInt("nLastRondoScore_" + 0, -1) != -1)
        {
            // The wipe comes before the Read calls at the end of Initialize, so after it they all
            // return their defaults, e.g. nSound 2, nLevel 1 and a team picked from the system
            // language.
            PlayerPrefs.DeleteAll();
            ZDatabase.RemoveAllFields();
        }

        // OS チェック
        if (SystemInfo.operatingSystem.Contains("Android"))
            g_.nOs = (int)ID_OS._ANDROID;
        else if (SystemInfo.operatingSystem.Contains("Mac"))
            g_.nOs = (int)ID_OS._MAC;
        else if (SystemInfo.operatingSystem.Contains("Windows"))
            g_.nOs = (int)ID_OS._WINDOWS;
        else if (SystemInfo.operatingSystem.Contains("iPhone"))
            g_.nOs = (int)ID_OS._IOS;
        else
            g_.nOs = (int)ID_OS._OTHER;

        // Takes the larger of two resolution ratios measured against a 480 by 320 layout, each
        // halved. For 1920x1080 the height gives 1080/320/2 = 1.6875 and the width gives
        // 1920/480/2 = 2.0, so fDpm2 is 2.0.
        g_.fDpm2 = Max((float)Screen.height / 320f / 2f, (float)Screen.width / 480f / 2f);
        // Screen.dpi is 0 when the platform cannot report it; fDpm then falls back to fDpm2
        // instead of becoming 0. Otherwise fDpm is dpi/254, e.g. a 441 dpi screen gives about
        // 1.736.
        if (Screen.dpi == 0f)
            g_.fDpm = g_.fDpm2;
        else
            g_.fDpm = Screen.dpi / 254f;
        // After this step fDpm2 is never below fDpm. With the 1920x1080 example, a 254 dpi screen
        // gives fDpm 1.0 and leaves fDpm2 at 2.0. A 635 dpi screen gives fDpm 2.5, which lifts
        // fDpm2 to 2.5.
        if (g_.fDpm > g_.fDpm2)
            g_.fDpm2 = g_.fDpm;

        // Vertical scale against a 320-pixel height: 320 gives 1.0 and 1080 gives 3.375.
        g_.fScale = (float)Screen.height / 320f;

        // fRatio compares a 1.5 aspect with the real width/height. For 1920x1080 the aspect is
        // about 1.778, so fRatio is 0.84375. For a portrait 1080x1920 the aspect is 0.5625, so
        // fRatio is about 2.667.
        g_.fRatio = 1.5f / ((float)Screen.width / (float)Screen.height);
        // Screens wider than 1.5:1 keep fScale2 at 1. Narrower ones shrink it to 1/fRatio, e.g.
        // portrait 1080x1920 gives 0.375. Exactly 1.5:1 (480x320) takes the else branch but still
        // yields 1/1 = 1, so the two branches meet at the boundary.
        if (g_.fRatio < 1f)
            g_.fScale2 = 1f;
        else
            g_.fScale2 = 1f / g_.fRatio;


        // Stored once here and read later by ReadConfig for the default team, by SetLocalize for
        // child object names, and by SetTeam to choose Japanese or English team names.
        g_.sysLanguage = Application.systemLanguage;
        // Only the eight enum values listed match, each giving a dash-prefixed locale suffix such
        // as "-ja" for Japanese. Every other SystemLanguage value, English included, takes the
        // default branch and gets string.Empty.
        switch (g_.sysLanguage)
        {
            case SystemLanguage.Chinese:
                g_.slocalId = "-zh-CN";
                break;
            case SystemLanguage.Japanese:
                g_.slocalId = "-ja";
                break;
            case SystemLanguage.Korean:
                g_.slocalId = "-ko";
                break;
            case SystemLanguage.French:
                g_.slocalId = "-fr";
                break;
            case SystemLanguage.German:
                g_.slocalId = "-de";
                break;
            case SystemLanguage.Italian:
                g_.slocalId = "-it";
                break;
            case SystemLanguage.Spanish:
                g_.slocalId = "-es";
                break;
            case SystemLanguage.Portuguese:
                g_.slocalId = "-pt";
                break;
            default:
                g_.slocalId = string.Empty;
                break;
        }

        // Two entries; ReadConfig fills index 0 and ReadScore is called with it. Index 1 stays 0
        // here.
        g_.nTeam_ = new int[2];

        // Five two-element counters in g_play, each starting at zero through array allocation.
        // Anything that indexes them must stay within 0 and 1.
        g_play.nGoal_ = new int[2];
        g_play.nShot_ = new int[2];
        g_play.nSog_ = new int[2];
        g_play.nFoul_ = new int[2];
        g_play.timeBp_ = new int[2];

        // Two more two-element arrays, also zero on creation.
        g_play.nPlayerCount1st_ = new int[2];
        g_play.nPlayerCount2nd_ = new int[2];

        // Each of the 32 OTHER_TEAM objects is constructed here, because SetTeam assigns their
        // fields directly and would fail on a null element. The size matches SetTeam's indices 0
        // to 31.
        g_.team_ = new OTHER_TEAM[32];
        for (int n = 0; n < 32; n++)
            g_.team_[n] = new OTHER_TEAM();

        // Fills a linear table: entry n is n*10, so nMaxExp_[0] is 0, nMaxExp_[5] is 50 and
        // nMaxExp_[99] is 990.
        g_.nMaxExp_ = new int[100];
        for (int n = 0; n < 100; n++)	//100レベル分設定可能
        {
            g_.nMaxExp_[n] = n * 10;
        }

        //ステージ国
        g_.nStageTeam_ = new int[8, 8];
        // Every cell starts at 0. No assignment below touches row 7, so it stays all zeros.
        for (int dn = 0; dn < 8; dn++)
            for (int n = 0; n < 8; n++)
                g_.nStageTeam_[dn, n] = 0;
        // Row 0 is teams 5, 6, 7, 8 from the loop, then 0, 22, 23 and 30. Each of rows 0 to 6 ends
        // up with eight distinct values between 0 and 31, the same range as the team_ indices
        // SetTeam fills.
        for (int n = 0; n < 4; n++)
            g_.nStageTeam_[0, n] = 5 + n;
        g_.nStageTeam_[0, 4] = 0;
        g_.nStageTeam_[0, 5] = 22;
        g_.nStageTeam_[0, 6] = 23;
        g_.nStageTeam_[0, 7] = 30;
        // Row 1 is 22, 23, 24, 25 from the loop, then 6, 10, 11 and 21.
        for (int n = 0; n < 4; n++)
            g_.nStageTeam_[1, n] = 22 + n;
        g_.nStageTeam_[1, 4] = 6;
        g_.nStageTeam_[1, 5] = 10;
        g_.nStageTeam_[1, 6] = 11;
        g_.nStageTeam_[1, 7] = 21;
        // Row 2 is set cell by cell: 10, 11, 15, 19, 21, 0, 6, 22.
        g_.nStageTeam_[2, 0] = 10;
        g_.nStageTeam_[2, 1] = 11;
        g_.nStageTeam_[2, 2] = 15;
        g_.nStageTeam_[2, 3] = 19;
        g_.nStageTeam_[2, 4] = 21;
        g_.nStageTeam_[2, 5] = 0;
        g_.nStageTeam_[2, 6] = 6;
        g_.nStageTeam_[2, 7] = 22;
        // Row 3 is 0 to 4 from the loop, then 10, 11 and 30. Its first five entries are exactly
        // the teams SetTeam puts in area 0.
        for (int n = 0; n < 5; n++)
            g_.nStageTeam_[3, n] = 0 + n;
        g_.nStageTeam_[3, 5] = 10;
        g_.nStageTeam_[3, 6] = 11;
        g_.nStageTeam_[3, 7] = 30;
        // Row 4 is 26 to 31 from the loop, the six teams SetTeam puts in area 4, followed by 22
        // and 23.
        for (int n = 0; n < 6; n++)
            g_.nStageTeam_[4, n] = 26 + n;
        g_.nStageTeam_[4, 6] = 22;
        g_.nStageTeam_[4, 7] = 23;
        // Row 5 holds eight teams that SetTeam all places in area 2: 9, 12, 13, 14, 16, 17, 18,
        // 20.
        g_.nStageTeam_[5, 0] = 9;
        g_.nStageTeam_[5, 1] = 12;
        g_.nStageTeam_[5, 2] = 13;
        g_.nStageTeam_[5, 3] = 14;
        g_.nStageTeam_[5, 4] = 16;
        g_.nStageTeam_[5, 5] = 17;
        g_.nStageTeam_[5, 6] = 18;
        g_.nStageTeam_[5, 7] = 20;
        // Row 6 mixes areas 2 and 4: 27, 12, 26, 14, 20, 29, 17, 16.
        g_.nStageTeam_[6, 0] = 27;
        g_.nStageTeam_[6, 1] = 12;
        g_.nStageTeam_[6, 2] = 26;
        g_.nStageTeam_[6, 3] = 14;
        g_.nStageTeam_[6, 4] = 20;
        g_.nStageTeam_[6, 5] = 29;
        g_.nStageTeam_[6, 6] = 17;
        g_.nStageTeam_[6, 7] = 16;

        //今日のロンド記録
        g_.nTodayRondoScore_ = new int[3];
        // Three daily rondo slots reset to zero on every Initialize; nothing here loads them from
        // storage.
        for (int n = 0; n < 3; n++)
            g_.nTodayRondoScore_[n] = 0;

        //対戦国
        g_.nRoundTeam_ = new int[8, 2];
        g_.nRoundScore_ = new int[8, 2];
        g_.nRoundPk_ = new int[8, 2];
        // Clears the eight rows of team, score and penalty pairs. Index 0 and 1 of each row are
        // set together, so the three arrays stay aligned row by row.
        for (int dn = 0; dn < 8; dn++)
        for (int n = 0; n < 2; n++)
        {
            g_.nRoundTeam_[dn, n] = 0;
            g_.nRoundScore_[dn, n] = 0;
            g_.nRoundPk_[dn, n] = 0;
        }

        // Each of the 32×11 OTHER_PLAYER objects is created here, indexed as [team, slot]. SetTeam
        // and SetPlayer write fields on them and need every element to exist.
        g_.player_ = new OTHER_PLAYER[32, 11];
        for (int dn = 0; dn < 32; dn++)
        for (int n = 0; n < 11; n++)
            g_.player_[dn, n] = new OTHER_PLAYER();

        // ReadConfig must run before ReadScore, because it sets nTeam_[0], which is the argument
        // ReadScore uses to build its per-team keys.
        ReadConfig();
        ReadScore(g_.nTeam_[0]);
        // Loads the top rondo score through ZDatabase and caps the last rondo score at it.
        ReadRondoScore();

        // Integer division rounds the last score down to a multiple of 30, e.g. 95 becomes 90 and
        // nStage becomes 3. Any score from 0 to 29 gives stage 0. A negative last score such as -5
        // also gives 0, because C# division truncates toward zero.
        g_.nScore = (g_.nLastScore / 30) * 30;
        g_.nStage = g_.nScore / 30;
        // nStageSv keeps a copy of the starting stage, so the two can be compared after nStage
        // changes.
        g_.nStageSv = g_.nStage;
        // nRound starts at -1, which is outside the 0 to 7 row range of the round arrays allocated
        // above.
        g_.nRound = -1;
    }

    /// <summary>
    /// このPrefabにある一つめのコンポーネントであるかをチェックする
    /// </summary>
    public void Awake()
    {
        // A second GameManager finds it is not the registered Instance. It destroys only this
        // component, not its GameObject, and returns early so it never calls DontDestroyOnLoad.
        if (this != SingletonMonoBehaviour<GameManager>.Instance)
        {
            Destroy(this);
            return;
        }

        // Only the surviving instance keeps its GameObject across scene loads. Awake does not call
        // Initialize, so that must be invoked separately before the Read, Write and Set methods
        // are used.
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Saves the settings that ReadConfig loads, under the same key names. Once "nTeam" is saved,
    /// ReadConfig stops choosing a team from the system language. An nRec of 1 or -1 is stored as
    /// it is, but ReadConfig turns it back into 0 on the next load.
    /// </summary>
    public void WriteConfig()
    {
        PlayerPrefs.SetInt("nTeam", g_.nTeam_[0]);

        PlayerPrefs.SetInt("nSound", g_.nSound);
        PlayerPrefs.SetInt("nTrace", g_.nTrace);
        PlayerPrefs.SetInt("nRec", g_.nRec);
        PlayerPrefs.SetInt("nGraphics", g_.nGraphics);

        PlayerPrefs.SetInt("nLookL", g_.nLookL);
        PlayerPrefs.SetInt("nLookV", g_.nLookV);
        PlayerPrefs.SetInt("nLookAngle", g_.nLookAngle);

        PlayerPrefs.SetInt("nHighSpeedMode", g_.nHighSpeedMode);
        PlayerPrefs.SetInt("nRemoveAds", g_.nRemoveAds);
        PlayerPrefs.SetInt("nRunToSpace", g_.nRunToSpace);
        PlayerPrefs.SetInt("nPowerKick", g_.nPowerKick);
        
        // Only a positive nInfomation is stored, so 0 or a negative value never reaches
        // PlayerPrefs. The next ReadConfig then returns the last positive value saved, or its
        // default of 1 if none was ever saved.
        if(g_.nInfomation > 0)
            PlayerPrefs.SetInt("nInfomation", g_.nInfomation);
        PlayerPrefs.SetInt("nReview", g_.nReview);
        // nAd1 is stored as it is, but ReadConfig raises anything below 120 to 120 when it reads
        // it back.
        PlayerPrefs.SetInt("nAd1", g_.nAd1);
        PlayerPrefs.SetInt("nAd2", g_.nAd2);
    }

    /// <summary>
    /// Writes level, experience, top score and last score under keys suffixed with the team index,
    /// e.g. nTeam 7 writes "nLevel_7". The values come from the single set of g_ fields that the
    /// last ReadScore filled. A caller must therefore pass the same team index that was read, or
    /// one team's progress is stored under another team's keys.
    /// </summary>
    public void WriteScore(int nTeam)
    {
        PlayerPrefs.SetInt("nLevel_" + nTeam, g_.nLevel);
        PlayerPrefs.SetInt("nExp_" + nTeam, g_.nExp);

        PlayerPrefs.SetInt("nTopScore_" + nTeam, g_.nTopScore);
        PlayerPrefs.SetInt("nLastScore_" + nTeam, g_.nLastScore);
    }

    public void WriteRondoScore()
    {
        // Uses a strict comparison, so a score equal to the stored top is not rewritten.
        // g_.nTopRondoScore itself is not updated here; ReadRondoScore reloads it from ZDatabase.
        if(g_.nTopRondoScore < g_.nRondoScore)
            ZDatabase.WriteEnc("nTopRondoScore", g_.nRondoScore);

        // The last rondo score is always written, even when it is lower than the top.
        // ReadRondoScore later caps it at the top score.
        PlayerPrefs.SetInt("nLastRondoScore", g_.nRondoScore);
    }

    /// <summary>
    /// Stores the four item flags through ZDatabase rather than PlayerPrefs, under the exact keys
    /// ReadWarmupConfig reads. They are kept apart from the nHighSpeedMode and related settings
    /// that WriteConfig saves in PlayerPrefs.
    /// </summary>
    public void WriteWarmupConfig()
    {
        ZDatabase.WriteEnc("nItemHighSpeedMode", g_.nItemHighSpeedMode);
        ZDatabase.WriteEnc("nItemRemoveAds", g_.nItemRemoveAds);
        ZDatabase.WriteEnc("nItemRunToSpace", g_.nItemRunToSpace);
        ZDatabase.WriteEnc("nItemPowerKick", g_.nItemPowerKick);
    }


    /// <summary>
    /// Swaps a Text element for a child built for the current language. The child is looked up by
    /// the path sPath + "/" + the SystemLanguage name, e.g. "Title/Japanese" when sPath is "Title"
    /// on a Japanese system. If no such child is found, nothing changes and the parent Text stays
    /// visible.
    /// </summary>
    public void SetLocalize(string sPath)
    {
        if (GameObject.Find(sPath + "/" + g_.sysLanguage.ToString()) != null)
        {
            // Hides the parent Text first and then copies its string into the child, so the child
            // shows the same text with its own Text settings. Both objects must carry a Text
            // component; otherwise GetComponent returns null and the property access throws.
            GameObject.Find(sPath).GetComponent<Text>().enabled = false;
            GameObject.Find(sPath + "/" + g_.sysLanguage.ToString()).GetComponent<Text>().text = GameObject.Find(sPath).GetComponent<Text>().text;
            GameObject.Find(sPath + "/" + g_.sysLanguage.ToString()).GetComponent<Text>().enabled = true;
        }
    }

    /// <summary>
    /// Loads every setting WriteConfig saves, supplying defaults for missing keys. It reads
    /// g_.sysLanguage and writes nTeam_[0], so Initialize must have set the language and allocated
    /// nTeam_ first.
    /// </summary>
    public void ReadConfig()
    {
        // -1 marks "no team saved yet"; any stored value, including 0, is kept as it is.
        g_.nTeam_[0] = PlayerPrefs.GetInt("nTeam", -1);
        if (g_.nTeam_[0] == -1)
        {
            // Maps the system language to a starting team index as SetTeam numbers them. Chinese
            // gives 21, the index SetTeam fills as CHE. Japanese gives 7 (JPN), Korean 8 (KOR),
            // French 13 (FRA), German 14 (DEU), Italian 16 (ITA), Spanish 20 (ESP) and Portuguese
            // 27 (BRA). Every other language gets 12 (ENG).
            switch(g_.sysLanguage)
            {
                case SystemLanguage.Chinese:
                    g_.nTeam_[0] = 21;
                    break;
                case SystemLanguage.Japanese:
                    g_.nTeam_[0] = 7;
                    break;
                case SystemLanguage.Korean:
                    g_.nTeam_[0] = 8;
                    break;
                case SystemLanguage.French:
                    g_.nTeam_[0] = 13;
                    break;
                case SystemLanguage.German:
                    g_.nTeam_[0] = 14;
                    break;
                case SystemLanguage.Italian:
                    g_.nTeam_[0] = 16;
                    break;
                case SystemLanguage.Spanish:
                    g_.nTeam_[0] = 20;
                    break;
                case SystemLanguage.Portuguese:
                    g_.nTeam_[0] = 27;
                    break;
                default:
                    g_.nTeam_[0] = 12;
                    break;
            }
        }

        // A missing sound setting defaults to 2.
        g_.nSound = PlayerPrefs.GetInt("nSound", 2);		//フル
        g_.nTrace = PlayerPrefs.GetInt("nTrace", 0);
        g_.nRec = PlayerPrefs.GetInt("nRec", 0);
        // Stored values 1 and -1 are both forced to 0; any other value, such as 2, is kept.
        if (g_.nRec == -1 || g_.nRec == 1)
            g_.nRec = 0;
        // -99 marks a missing key, and a stored -99 is treated the same way. When a value exists
        // it wins; the NORMAL default inside this GetInt call only matters if the key disappears
        // between the two reads.
        if (PlayerPrefs.GetInt("nGraphics", -99) != -99)
            g_.nGraphics = PlayerPrefs.GetInt("nGraphics", (int)ID_GRAPHICS_MODE.NORMAL);		//ミドル
        else if (Screen.height < Screen.width)
        {
            // Landscape screens are graded by width. 2436 wide gives GOOD, 1334 gives NORMAL, and
            // 1136 gives FAST because the middle test is strictly greater than 1136.
            if (Screen.width >= 1920)
                g_.nGraphics = (int)ID_GRAPHICS_MODE.GOOD;
            else if (Screen.width > 1136)
                g_.nGraphics = (int)ID_GRAPHICS_MODE.NORMAL;
            else
                g_.nGraphics = (int)ID_GRAPHICS_MODE.FAST;
        }
        else
        {
            // Portrait and square screens are graded by height with the same thresholds, e.g. a
            // 750x1334 screen gets NORMAL.
            if (Screen.height >= 1920)
                g_.nGraphics = (int)ID_GRAPHICS_MODE.GOOD;
            else if (Screen.height > 1136)
                g_.nGraphics = (int)ID_GRAPHICS_MODE.NORMAL;
            else
                g_.nGraphics = (int)ID_GRAPHICS_MODE.FAST;
        }

        // The three view settings default to 0 when nothing has been saved.
        g_.nLookL = PlayerPrefs.GetInt("nLookL", 0);
        g_.nLookV = PlayerPrefs.GetInt("nLookV", 0);
        g_.nLookAngle = PlayerPrefs.GetInt("nLookAngle", 0);

        // These four feature settings come from PlayerPrefs and default to 0. The item flags with
        // similar names are loaded separately by ReadWarmupConfig from ZDatabase.
        g_.nHighSpeedMode = PlayerPrefs.GetInt("nHighSpeedMode", 0);
        g_.nRemoveAds = PlayerPrefs.GetInt("nRemoveAds", 0);
        g_.nRunToSpace = PlayerPrefs.GetInt("nRunToSpace", 0);
        g_.nPowerKick = PlayerPrefs.GetInt("nPowerKick", 0);

        // Together with WriteConfig, which never stores 0 or less, this field comes back positive
        // after every restart.
        g_.nInfomation = PlayerPrefs.GetInt("nInfomation", 1);		//初回はお知らせ表示
        g_.nReview = PlayerPrefs.GetInt("nReview", 0);
        // Mathf.Max sets a floor of 120. A missing key returns the 90 default, which becomes 120;
        // a stored 300 stays 300.
        g_.nAd1 = Mathf.Max(120, PlayerPrefs.GetInt("nAd1", 90));
        // nAd2 defaults to 0 and has no floor applied.
        g_.nAd2 = PlayerPrefs.GetInt("nAd2", 0);
    }

    /// <summary>
    /// Loads the four item flags that WriteWarmupConfig stores, each defaulting to 0 when ZDatabase
    /// has no value.
    /// </summary>
    public void ReadWarmupConfig()
    {
        g_.nItemHighSpeedMode = ZDatabase.ReadEncInt("nItemHighSpeedMode", 0);
        g_.nItemRemoveAds = ZDatabase.ReadEncInt("nItemRemoveAds", 0);
        g_.nItemRunToSpace = ZDatabase.ReadEncInt("nItemRunToSpace", 0);
        g_.nItemPowerKick = ZDatabase.ReadEncInt("nItemPowerKick", 0);
    }

    /// <summary>
    /// Loads one team's progress from keys suffixed with the team index, e.g. "nTopScore_12" for
    /// team 12. A team with nothing saved starts at level 1 with 0 experience and 0 scores.
    /// </summary>
    public void ReadScore(int nTeam)
    {
        g_.nLevel = PlayerPrefs.GetInt("nLevel_" + nTeam, 1);
        g_.nExp = PlayerPrefs.GetInt("nExp_" + nTeam, 0);

        g_.nTopScore = PlayerPrefs.GetInt("nTopScore_" + nTeam, 0);
        // A negative stored top score is lifted to 0, so nTopStage below is never negative.
        g_.nTopScore = Max(0, g_.nTopScore);

        // Unlike the top score, the last score is not clamped. Initialize rounds it down to a
        // multiple of 30 to get the starting stage.
        g_.nLastScore = PlayerPrefs.GetInt("nLastScore_" + nTeam, 0);

        // Stage number reached by the top score, e.g. 75 gives 2 and 29 gives 0.
        g_.nTopStage = g_.nTopScore / 30;
    }

    public void ReadRondoScore()
    {
        g_.nTopRondoScore = ZDatabase.ReadEncInt("nTopRondoScore", 0);
        // The last rondo score can never exceed the top, e.g. a stored last score of 55 with a top
        // of 40 becomes 40. If no top is stored, it is 0, so the last score becomes 0 as well.
        g_.nLastRondoScore = Min(g_.nTopRondoScore, PlayerPrefs.GetInt("nLastRondoScore", 0));
    }

    /// <summary>
    /// Fills all 32 teams and their 11-slot squads, writing into team_ and player_, so Initialize
    /// must have allocated both first. Each block uses the same recipe: name and short code, area
    /// and index, badge offset, kit colours, formation, one base skill copied to all eleven slots,
    /// and then two slots raised with nMesh 1. In every team the first raised slot gets nTexture 4
    /// and the second gets 6. The base loop never touches nTexture, so every other slot keeps
    /// whatever value it held before, for example the value SetPlayer set.
    /// </summary>
    public void SetTeam()
    {
        int nIndex;
        // nArea counts groups of teams and nIndex counts position within the current group. Every
        // time nArea goes up, nIndex goes back to 0. This gives five groups: teams 0 to 4, 5 to 8,
        // 9 to 21, 22 to 25 and 26 to 31.
        int nArea = 0;
        nIndex = 0;

        // nTemp is the team slot being filled and is also stored as the team's nTeam and nSkinUv.
        // It ends at 31, which sets nTeamCount.
        int nTemp = 0;
        int n;
        int n_;

        //00	アルジェリア
        g_.team_[nTemp].nTeam = nTemp;
        // Placing default first is legal in C#. Only a Japanese system gets the katakana or kanji
        // name; every other language gets the English string.
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Algeria";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "アルジェリア";
                break;
        }
        g_.team_[nTemp].sTeamShort = "DZA";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        // posMarkUv follows one rule for every team k: x is 0.25 times (k mod 4) and y is 0.0625
        // times (k / 4), using integer division. Team 0 gets (0, 0), team 5 gets (0.25, 0.0625),
        // and team 31 gets (0.75, 0.4375).
        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0f, 0f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        // Every team in this method gets the same goalkeeper colours: GREEN at MEDIUM brightness,
        // then BLACK at DARK brightness.
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._433_A;
        // The base skill is chosen once per team and copied to speed, acceleration, dribble and
        // shot for all eleven slots, each with nMesh 0 and nLengthAnim 0.
        n = (int)ID_SKILL.LOW;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        // The raised slots are written after the loop, so they override it. Here slot 2 gets
        // base+1 with texture 4 and slot 0 gets base+1 with texture 6. "base+1" is integer
        // arithmetic on the LOW value, not a named ID_SKILL member.
        n_ = 2;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //01	カメルーン
        nTemp++;
        // Team 1 (CMR): index 1 in group 0, badge offset (0.25, 0), formation _442_A. The base is
        // MEDIUM; slot 3 is raised to VERY_HIGH with texture 4 and slot 1 to base+1 with texture
        // 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Cameroon";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "カメルーン";
                break;
        }
        g_.team_[nTemp].sTeamShort = "CMR";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.25f, 0f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.YELLOW;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._442_A;
        n = (int)ID_SKILL.MEDIUM;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //02	コートジボワール
        nTemp++;
        // Team 2 (CIV): index 2 in group 0, badge offset (0.5, 0), _433_A. The base is MEDIUM;
        // slot 1 goes to S with texture 4 and slot 0 to base+1 with texture 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Cote d'Ivoire";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "コートジボワール";
                break;
        }
        g_.team_[nTemp].sTeamShort = "CIV";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.5f, 0f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.YELLOW;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._433_A;
        n = (int)ID_SKILL.MEDIUM;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //03	ガーナ
        nTemp++;
        // Team 3 (GHA): index 3 in group 0, badge offset (0.75, 0), _352_A. The base is HIGH; slot
        // 1 goes to VERY_HIGH with texture 4 and slot 3 to base+1 with texture 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Ghana";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "ガーナ";
                break;
        }
        g_.team_[nTemp].sTeamShort = "GHA";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.75f, 0f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._352_A;
        n = (int)ID_SKILL.HIGH;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //04	ナイジェリア
        nTemp++;
        // Team 4 (NGA), the last of group 0 at index 4. Its badge starts the second row at (0,
        // 0.0625). Formation _433_A; base LOW, with slot 3 and slot 2 both at base+1, using
        // textures 4 and 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Nigeria";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "ナイジェリア";
                break;
        }
        g_.team_[nTemp].sTeamShort = "NGA";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0f, 0.0625f * 1f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._433_A;
        n = (int)ID_SKILL.LOW;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 2;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //05	オーストラリア
        nTemp++;
        // Team 5 (AUS) starts group 1, so nArea becomes 1 and nIndex resets to 0. Badge offset
        // (0.25, 0.0625), _433_A; base LOW, with slot 0 (texture 4) and slot 1 (texture 6) at
        // base+1.
        nArea++;
        nIndex = 0;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Australia";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "オーストラリア";
                break;
        }
        g_.team_[nTemp].sTeamShort = "AUS";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.25f, 0.0625f * 1f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.YELLOW;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.BLUE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._433_A;
        n = (int)ID_SKILL.LOW;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //06	イラン
        nTemp++;
        // Team 6 (IRN): index 1 in group 1, badge offset (0.5, 0.0625), _442_A. The base is LOW;
        // slot 3 takes texture 4 and slot 0 texture 6, both at base+1.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Iran";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "イラン";
                break;
        }
        g_.team_[nTemp].sTeamShort = "IRN";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.5f, 0.0625f * 1f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._442_A;
        n = (int)ID_SKILL.LOW;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //07	日本
        nTemp++;
        // Team 7 (JPN), the default team for a Japanese system: index 2 in group 1, badge offset
        // (0.75, 0.0625), _433_A. The base is MEDIUM; slot 1 goes to base+1 with texture 4 and
        // slot 3 to VERY_HIGH with texture 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Japan";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "日本";
                break;
        }
        g_.team_[nTemp].sTeamShort = "JPN";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.75f, 0.0625f * 1f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.BLUE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._433_A;
        n = (int)ID_SKILL.MEDIUM;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //08	韓国
        nTemp++;
        // Team 8 (KOR), the default for a Korean system and the last of group 1 at index 3. Badge
        // offset (0, 0.125), _433_A. The base is MEDIUM; slot 3 goes to VERY_HIGH with texture 4
        // and slot 1 to base+1 with texture 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Korea";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "韓国";
                break;
        }
        g_.team_[nTemp].sTeamShort = "KOR";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0f, 0.0625f * 2f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._433_A;
        n = (int)ID_SKILL.MEDIUM;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //09	ベルギー
        nTemp++;
        // Team 9 (BEL) opens group 2, the largest group with thirteen teams up to index 21. Badge
        // offset (0.25, 0.125), _442_A. The base is HIGH; slot 3 goes to S with texture 4 and slot
        // 1 to base+1 with texture 6.
        nArea++;
        nIndex = 0;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Belgium";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "ベルギー";
                break;
        }
        g_.team_[nTemp].sTeamShort = "BEL";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.25f, 0.0625f * 2f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._442_A;
        n = (int)ID_SKILL.HIGH;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //10	ボスニア・ヘルツェゴビナ
        nTemp++;
        // Team 10 (BIH): index 1 in group 2, badge offset (0.5, 0.125), formation _352_B. The base
        // is LOW; slots 0 and 3 are set to base+1 with textures 4 and 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Bosnia and Herzegovina";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "ボスニア・ヘルツェゴビナ";
                break;
        }
        g_.team_[nTemp].sTeamShort = "BIH";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.5f, 0.0625f * 2f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.BLUE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._352_B;
        n = (int)ID_SKILL.LOW;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //11	クロアチア
        nTemp++;
        // Team 11 (HRV): index 2 in group 2, badge offset (0.75, 0.125), _442_A. The base is LOW;
        // slot 0 goes to base+1 with texture 4 and slot 3 to S with texture 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Croatia";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "クロアチア";
                break;
        }
        g_.team_[nTemp].sTeamShort = "HRV";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.75f, 0.0625f * 2f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.BLUE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._442_A;
        n = (int)ID_SKILL.LOW;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //12	イングランド
        nTemp++;
        // Team 12 (ENG), the fallback team for any unlisted system language: index 3 in group 2,
        // badge offset (0, 0.1875), _433_A. The base is HIGH, and both raised slots, 1 and 3, go
        // to SS.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "England";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "イングランド";
                break;
        }
        g_.team_[nTemp].sTeamShort = "ENG";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0f, 0.0625f * 3f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._433_A;
        n = (int)ID_SKILL.HIGH;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //13	フランス
        nTemp++;
        // Team 13 (FRA), the default for a French system: index 4 in group 2, badge offset (0.25,
        // 0.1875), _442_A. The base is HIGH; slot 1 goes to SS with texture 4 and slot 0 to S with
        // texture 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "France";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "フランス";
                break;
        }
        g_.team_[nTemp].sTeamShort = "FRA";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.25f, 0.0625f * 3f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.BLUE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._442_A;
        n = (int)ID_SKILL.HIGH;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //14	ドイツ
        nTemp++;
        // Team 14 (DEU), the default for a German system: index 5 in group 2, badge offset (0.5,
        // 0.1875), _442_A. Its base is S, the same named rank some other teams give only to a
        // raised slot; slots 1 and 3 go to SS.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Germany";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "ドイツ";
                break;
        }
        g_.team_[nTemp].sTeamShort = "DEU";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.5f, 0.0625f * 3f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._442_A;
        n = (int)ID_SKILL.S;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //15	ギリシャ
        nTemp++;
        // Team 15 (GRC): index 6 in group 2, badge offset (0.75, 0.1875), _433_A. The base is
        // MEDIUM; slots 0 and 3 are set to base+1 with textures 4 and 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Greece";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "ギリシャ";
                break;
        }
        g_.team_[nTemp].sTeamShort = "GRC";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.75f, 0.0625f * 3f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.BLUE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._433_A;
        n = (int)ID_SKILL.MEDIUM;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //16	イタリア
        nTemp++;
        // Team 16 (ITA), the default for an Italian system: index 7 in group 2, badge offset (0,
        // 0.25). It is the only team using _442_B. The base is HIGH; slots 2 and 3 go to SS.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Italy";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "イタリア";
                break;
        }
        g_.team_[nTemp].sTeamShort = "ITA";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0f, 0.0625f * 4f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.BLUE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._442_B;
        n = (int)ID_SKILL.HIGH;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 2;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //17	オランダ
        nTemp++;
        // Team 17 (NLD): index 8 in group 2, badge offset (0.25, 0.25), _343_A. The base is
        // VERY_HIGH, and slots 0 and 1 both go to SSS.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Netherlands";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "オランダ";
                break;
        }
        g_.team_[nTemp].sTeamShort = "NLD";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.25f, 0.0625f * 4f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.BLUE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._343_A;
        n = (int)ID_SKILL.VERY_HIGH;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //18	ポルトガル
        nTemp++;
        // Team 18 (PRT): index 9 in group 2, badge offset (0.5, 0.25), _442_A. The base is HIGH;
        // slot 1 goes to SSS with texture 4 and slot 3 to base+1 with texture 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Portugal";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "ポルトガル";
                break;
        }
        g_.team_[nTemp].sTeamShort = "PRT";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.5f, 0.0625f * 4f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._442_A;
        n = (int)ID_SKILL.HIGH;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //19	ロシア
        nTemp++;
        // Team 19 (RUS): index 10 in group 2, badge offset (0.75, 0.25), _442_A. The base is
        // MEDIUM; slots 0 and 3 are set to base+1 with textures 4 and 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Russia";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "ロシア";
                break;
        }
        g_.team_[nTemp].sTeamShort = "RUS";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.75f, 0.0625f * 4f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._442_A;
        n = (int)ID_SKILL.MEDIUM;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //20	スペイン
        nTemp++;
        // Team 20 (ESP), the default for a Spanish system: index 11 in group 2, badge offset (0,
        // 0.3125), _433_A. The base is VERY_HIGH, and slots 1 and 3 go to SSS.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Spain";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "スペイン";
                break;
        }
        g_.team_[nTemp].sTeamShort = "ESP";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0f, 0.0625f * 5f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._433_A;
        n = (int)ID_SKILL.VERY_HIGH;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //21	スイス
        nTemp++;
        // Team 21 (CHE), the last of group 2 at index 12, and the team ReadConfig picks for a
        // Chinese system. Badge offset (0.25, 0.3125), _433_A; base LOW, with slot 2 (texture 4)
        // and slot 1 (texture 6) at base+1.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Switzerland";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "スイス";
                break;
        }
        g_.team_[nTemp].sTeamShort = "CHE";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.25f, 0.0625f * 5f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._433_A;
        n = (int)ID_SKILL.LOW;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 2;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //22	コスタリカ
        nTemp++;
        // Team 22 (CRI) starts group 3, so nArea becomes 3 and nIndex resets to 0. Badge offset
        // (0.5, 0.3125). It is the only team with formation _532. The base is LOW; slots 0 and 2
        // go to base+1.
        nArea++;
        nIndex = 0;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Costa Rica";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "コスタリカ";
                break;
        }
        g_.team_[nTemp].sTeamShort = "CRI";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.5f, 0.0625f * 5f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._532;
        n = (int)ID_SKILL.LOW;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 2;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //23	ホンジュラス
        nTemp++;
        // Team 23 (HND): index 1 in group 3, badge offset (0.75, 0.3125), _352_A. The base is LOW;
        // slot 1 takes texture 4 and slot 0 texture 6, both at base+1.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Honduras";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "ホンジュラス";
                break;
        }
        g_.team_[nTemp].sTeamShort = "HND";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.75f, 0.0625f * 5f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.BLUE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._352_A;
        n = (int)ID_SKILL.LOW;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //24	メキシコ
        nTemp++;
        // Team 24 (MEX): index 2 in group 3, badge offset (0, 0.375), _343_A. The base is HIGH;
        // slot 2 (texture 4) and slot 1 (texture 6) both go to VERY_HIGH.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Mexico";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "メキシコ";
                break;
        }
        g_.team_[nTemp].sTeamShort = "MEX";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0f, 0.0625f * 6f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.PURPLE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._343_A;
        n = (int)ID_SKILL.HIGH;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 2;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.VERY_HIGH;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //25	アメリカ
        nTemp++;
        // Team 25 (USA), the last of group 3 at index 3. Its sTeam and sTeamShort are the same
        // string outside Japanese. Badge offset (0.25, 0.375), _442_A; base MEDIUM, with slots 1
        // and 0 at base+1.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "USA";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "アメリカ";
                break;
        }
        g_.team_[nTemp].sTeamShort = "USA";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.25f, 0.0625f * 6f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._442_A;
        n = (int)ID_SKILL.MEDIUM;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //26	アルゼンチン
        nTemp++;
        // Team 26 (ARG) opens group 4, the final group, which runs to team 31 with indices 0 to 5.
        // Badge offset (0.5, 0.375), _433_A. The base is VERY_HIGH; slot 1 goes to SSS with
        // texture 4 and slot 3 to SS with texture 6.
        nArea++;
        nIndex = 0;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Argentina";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "アルゼンチン";
                break;
        }
        g_.team_[nTemp].sTeamShort = "ARG";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.5f, 0.0625f * 6f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.SKY_BLUE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.BLUE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._433_A;
        n = (int)ID_SKILL.VERY_HIGH;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //27	ブラジル
        nTemp++;
        // Team 27 (BRA), the default for a Portuguese system: index 1 in group 4, badge offset
        // (0.75, 0.375), _433_A. Its base is S. It is the only team whose raised slots reach past
        // index 3: slots 1 and 9 both go to SSS.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Brazil";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "ブラジル";
                break;
        }
        g_.team_[nTemp].sTeamShort = "BRA";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.75f, 0.0625f * 6f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.YELLOW;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.BLUE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._433_A;
        n = (int)ID_SKILL.S;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 9;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //28	チリ
        nTemp++;
        // Team 28 (CHL): index 2 in group 4, badge offset (0, 0.4375), which begins the eighth and
        // last badge row. Formation _343_A; base MEDIUM, with slot 2 at S (texture 4) and slot 3
        // at base+1 (texture 6).
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Chile";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "チリ";
                break;
        }
        g_.team_[nTemp].sTeamShort = "CHL";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0f, 0.0625f * 7f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.RED;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._343_A;
        n = (int)ID_SKILL.MEDIUM;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 2;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.S;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 3;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //29	コロンビア
        nTemp++;
        // Team 29 (COL): index 3 in group 4, badge offset (0.25, 0.4375), _433_A. The base is
        // HIGH; slot 1 goes to SS with texture 4 and slot 0 to base+1 with texture 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Columbia";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "コロンビア";
                break;
        }
        g_.team_[nTemp].sTeamShort = "COL";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;
        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.25f, 0.0625f * 7f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.YELLOW;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.BLUE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._433_A;
        n = (int)ID_SKILL.HIGH;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //30	エクアドル
        nTemp++;
        // Team 30 (ECU): index 4 in group 4, badge offset (0.5, 0.4375), _352_A. The base is LOW;
        // slot 2 (texture 4) and slot 1 (texture 6) go to base+1.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Ecuador";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "エクアドル";
                break;
        }
        g_.team_[nTemp].sTeamShort = "ECU";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.5f, 0.0625f * 7f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.YELLOW;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.BLUE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._352_A;
        n = (int)ID_SKILL.LOW;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 2;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = n + 1;
        g_.player_[nTemp, n_].nAccelerate = n + 1;
        g_.player_[nTemp, n_].nDribble = n + 1;
        g_.player_[nTemp, n_].nShot = n + 1;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        //31	ウルグアイ
        nTemp++;
        // Team 31 (URY), the final slot in team_ at index 5 of group 4, badge offset (0.75,
        // 0.4375), _343_A. The base is HIGH; slot 1 goes to SSS with texture 4 and slot 0 to SS
        // with texture 6.
        nIndex++;
        g_.team_[nTemp].nTeam = nTemp;
        switch (g_.sysLanguage)
        {
            default:
                g_.team_[nTemp].sTeam = "Uruguay";
                break;
            case SystemLanguage.Japanese:
                g_.team_[nTemp].sTeam = "ウルグアイ";
                break;
        }
        g_.team_[nTemp].sTeamShort = "URY";
        g_.team_[nTemp].nArea = nArea;
        g_.team_[nTemp].nIndex = nIndex;

        g_.team_[nTemp].nMarkUv = 0;
        g_.team_[nTemp].posMarkUv.Set(0.75f, 0.0625f * 7f);
        g_.team_[nTemp].nSkinUv = nTemp;
        g_.team_[nTemp].nColor_1 = (int)ID_COLOR.SKY_BLUE;
        g_.team_[nTemp].nBrightness_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColor_2 = (int)ID_COLOR.WHITE;
        g_.team_[nTemp].nBrightness_2 = (int)ID_BRIGHTNESS.LIGHT;
        g_.team_[nTemp].nColorGk_1 = (int)ID_COLOR.GREEN;
        g_.team_[nTemp].nBrightnessGk_1 = (int)ID_BRIGHTNESS.MEDIUM;
        g_.team_[nTemp].nColorGk_2 = (int)ID_COLOR.BLACK;
        g_.team_[nTemp].nBrightnessGk_2 = (int)ID_BRIGHTNESS.DARK;
        g_.team_[nTemp].nFormation = (int)ID_FORMATION._343_A;
        n = (int)ID_SKILL.HIGH;
        for (n_ = 0; n_ < 11; n_++)
        {
            g_.player_[nTemp, n_].nSpeed = n;
            g_.player_[nTemp, n_].nAccelerate = n;
            g_.player_[nTemp, n_].nDribble = n;
            g_.player_[nTemp, n_].nShot = n;
            g_.player_[nTemp, n_].nLengthAnim = 0;
            g_.player_[nTemp, n_].nMesh = 0;
        }
        n_ = 1;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SSS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 4;
        n_ = 0;
        g_.player_[nTemp, n_].nSpeed = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nAccelerate = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nDribble = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nShot = (int)ID_SKILL.SS;
        g_.player_[nTemp, n_].nLengthAnim = 0;
        g_.player_[nTemp, n_].nMesh = 1;
        g_.player_[nTemp, n_].nTexture = 6;

        // nTemp stops at 31 after the last block, so nTeamCount becomes 32, equal to the length of
        // team_ and the first dimension of player_.
        g_.nTeamCount = nTemp + 1;
        // Writes the resulting count, 32, to the Unity console.
        Debug.Log("count = " + g_.nTeamCount);
    }

    /// <summary>
    /// Resets every one of the 32×11 squad slots to zero skill, mesh and animation length. Slot 10
    /// gets nTexture 1 and all other slots get 0. Running this after SetTeam erases the skills
    /// SetTeam wrote. SetTeam, for its part, leaves nTexture alone except on its two raised slots
    /// per team, so the values set here remain on those other slots.
    /// </summary>
    public void SetPlayer()
    {
        for (int n = 0; n < 32; n++)
        {
            for (int n_ = 0; n_ < 11; n_++)
            {
                g_.player_[n, n_].nSpeed = 0;
                g_.player_[n, n_].nAccelerate = 0;
                g_.player_[n, n_].nDribble = 0;
                g_.player_[n, n_].nShot = 0;
                g_.player_[n, n_].nLengthAnim = 0;
                g_.player_[n, n_].nMesh = 0;
                // Slot 10, the last of the eleven, is the only one given texture 1.
                if (n_ == 10)
                    g_.player_[n, n_].nTexture = 1;
                else
                    g_.player_[n, n_].nTexture = 0;
            }
        }
    }













    /// <summary>
    /// Three explicit values: _STYLUS 0, _TOUCH 1 and _MOUSE 2. The enum is private, so only code
    /// inside GameManager can name these members.
    /// </summary>
    private enum ID_OPERATION : int
    {
        _STYLUS = 0,
        _TOUCH = 1,
        _MOUSE = 2,
    }

    /// <summary>
    /// Only _NULL is given an explicit value; the rest count up by one, so _OPENING is 1,
    /// _FIRST_HALF 2, _HALFTIME_EX 7 and _ENDING 9.
    /// </summary>
    private enum ID_TIME : int
    {
        _NULL = 0,
        _OPENING,
        _FIRST_HALF,
        _HALFTIME,
        _SECOND_HALF,
        _OVERTIME,
        _FIRST_HALF_EX,
        _HALFTIME_EX,
        _SECOND_HALF_EX,
        _ENDING,
    }

    /// <summary>
    /// Initialize stores these as plain ints in g_.nOs: _WINDOWS 0, _ANDROID 1, _MAC 2, _IOS 3 and
    /// _OTHER 4. The enum is private, so code outside GameManager can only compare g_.nOs against
    /// those numbers.
    /// </summary>
    private enum ID_OS : int
    {
        _WINDOWS = 0,
        _ANDROID,
        _MAC,
        _IOS,
        _OTHER,
    }
}
