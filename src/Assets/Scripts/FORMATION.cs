using UnityEngine;

/// <summary>
/// フォーメーション（Play.SetFormation が作る）
/// </summary>
public class FORMATION
{
	public string sFormation;					// "4-4-2" など
	public int[] nPosition_ = new int[11];		// [選手] 0:FW 1:MF 2:DF 3:GK
	public Vector2[,] posPosition_ = new Vector2[11, 20];	// [選手, team.nFormation] 位置
}
