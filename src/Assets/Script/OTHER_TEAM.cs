/*
 * Holds one national team's data as plain public fields with no logic: its names, its area and
 * slot within it, the emblem UV offset, and colour and brightness pairs for the first and second
 * outfield kits and keeper kits, stored as ints.
 */
using UnityEngine;

/// <summary>
/// 国（チーム）のデータ
/// </summary>
public class OTHER_TEAM
{
    public int nTeam;
    public string sTeam;                // 国名
    public string sTeamShort;           // 3文字の略称
    public int nArea;                   // 地域
    public int nIndex;                  // 地域内の番号
    public int nMarkUv;
    public Vector2 posMarkUv;           // エンブレムのUV
    public int nSkinUv;
    public int nColor_1;                // ID_COLOR
    public int nBrightness_1;           // ID_BRIGHTNESS
    public int nColor_2;
    public int nBrightness_2;
    public int nColorGk_1;
    public int nBrightnessGk_1;
    public int nColorGk_2;
    public int nBrightnessGk_2;
    public int nFormation;              // ID_FORMATION
}
