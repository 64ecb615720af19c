/*
 * Keeps the game's shared state in static fields that any script reads and writes directly: screen
 * scaling, device and language, settings, purchased items, match and record values, input times,
 * teams and players. Being static, the values outlive every scene load. The arrays start null, so
 * each must be assigned before it is indexed; numbers and flags start at zero or false.
 */
using UnityEngine;

/// <summary>
/// ゲーム全体の状態（設定・記録・チーム・選手）
/// </summary>
public static class g_
{
    public static bool bInitialize;         // 起動時の初期化済み
    public static bool bLookAngle;          // 視点の一時切り替え中
    public static bool bRecorded;           // 記録あり

    // 画面
    public static float fDpm;               // 0.1mmあたりのドット数
    public static float fDpm2;
    /// <summary>
    /// The host sets a 480x320 screen, which exactly meets the 320-high base here and the 3:2 base
    /// of fRatio.
    /// </summary>
    public static float fScale;             // 高さ320基準の拡大率
    public static float fScale2;
    public static float fRatio;             // 3:2基準の画面比

    // 端末・言語
    public static int nOs;                  // ID_OS
    public static SystemLanguage sysLanguage;
    public static string slocalId = string.Empty;   // "-ja" など

    // 設定
    public static int nSound;               // 2:フル
    public static int nTrace;
    public static int nRec;
    /// <summary>
    /// ID_GRAPHICS_MODE values are 0, 2 and 4, so a valid setting is even rather than a consecutive
    /// index.
    /// </summary>
    public static int nGraphics;            // ID_GRAPHICS_MODE
    public static int nLookL;
    public static int nLookV;
    public static int nLookAngle;
    /// <summary>
    /// OPERATION names only 1 (WIPE), and INPUTDATA.nOperation carries this value with each input.
    /// </summary>
    public static int nOperation;           // 0:スタイラス 1:タッチ 2:マウス
    public static int nPlaySpeed;
    public static int nPause;
    public static int nInfomation;
    public static int nReview;
    public static int nAd1;                 // 広告までの秒数
    public static int nAd2;

    // ウォームアップ（オプション）
    public static int nHighSpeedMode;
    public static int nRemoveAds;
    public static int nRunToSpace;
    public static int nPowerKick;
    public static int nItemHighSpeedMode;   // 購入済みアイテム（暗号化して保存）
    public static int nItemRemoveAds;
    public static int nItemRunToSpace;
    public static int nItemPowerKick;

    // 試合
    public static int nHome;                // ホームのチーム（0/1）
    public static int nPlayTime;            // プレイ時間（分）
    public static int nStadium;
    /// <summary>
    /// After every script command, the host prints this as tries, alongside nRondoScore as score
    /// and nTopRondoScore as top.
    /// </summary>
    public static int nTry;                 // 残りのシュート数
    public static int[] nTeam_;             // [2] 自分と相手の国

    // 記録
    public static int nLevel;
    public static int nExp;
    public static int[] nMaxExp_;           // [100] レベルごとの経験値
    public static int nScore;
    public static int nTopScore;
    public static int nLastScore;
    public static int nStage;
    public static int nStageSv;
    public static int nTopStage;
    public static int nRound;
    public static int[,] nStageTeam_;       // [8,8] ステージ国
    public static int[,] nRoundTeam_;       // [8,2] 対戦国
    public static int[,] nRoundScore_;
    public static int[,] nRoundPk_;
    public static int nRondoScore;
    public static int nTopRondoScore;       // 暗号化して保存
    public static int nLastRondoScore;
    public static int nStartRondoScore;
    public static int nRecordStartScore;
    public static int[] nTodayRondoScore_;  // [3] 今日のロンド記録

    // 時刻（起動からの秒）
    public static int secStartInput;
    public static int secLastInput;
    public static int secCheckMsg;

    // チームと選手
    public static int nTeamCount;
    public static OTHER_TEAM[] team_;       // [32]
    /// <summary>
    /// The second dimension of 11 matches the 11 players that FORMATION places per team.
    /// </summary>
    public static OTHER_PLAYER[,] player_;  // [32,11]
}
