/// <summary>
/// 1 チームの操作（ユーザーは GetInputData、コンピューターは MakeComInputData が作る）
/// </summary>
public class INPUTDATA
{
	public int nState;			// TYPESTATE
	public int nX, nY;			// 目標の位置
	public int nDrive;			// 縦回転
	public int nCurve;			// 曲がり
	public int nDribbleAngle;	// ドリブルの向き（256 で一周）
	public int nVAngle;			// 蹴り上げる角度の段
	public int nIAngle;			// 向き（16 方向 + 8）
	public int nSpeed;			// 強さ（1..15）
	public int nMAngle;			// 移動キーの向き（16 方向 + 8）
	public int nMSpeed;			// 移動キーの強さ（0:なし 1:歩く 2:走る）
	public int nPlayer;			// 選んだ選手（-1:今の選手）
	public int nOperation;		// 操作方法（g_.nOperation）

	public void Clone(ref INPUTDATA input)
	{
		nState = input.nState;
		nX = input.nX;
		nY = input.nY;
		nDrive = input.nDrive;
		nCurve = input.nCurve;
		nDribbleAngle = input.nDribbleAngle;
		nVAngle = input.nVAngle;
		nIAngle = input.nIAngle;
		nSpeed = input.nSpeed;
		nMAngle = input.nMAngle;
		nMSpeed = input.nMSpeed;
		nPlayer = input.nPlayer;
		nOperation = input.nOperation;
	}
}
