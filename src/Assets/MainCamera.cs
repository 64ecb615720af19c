/*
 * Narrows the attached camera's vertical field of view once, when Unity calls Start before the
 * first frame.
 */
using UnityEngine;

/// <summary>
/// メインカメラの管理
/// </summary>
public class MainCamera : MonoBehaviour {

	void Start () 
    {
        // カメラの視野角を設定する（デフォルトは60度）
        camera.fieldOfView = 42.5f;
	}
	
	void Update () 
    {
	
	}
}
