/*
 * Button handlers and input polling for the play scene's camera views, with two view modes
 * selected by g_.nLookAngle (1 for the L button, 0 for the V button) and four numbered positions
 * per mode kept in g_.nLookL and g_.nLookV. Each handler changes the camera and then relabels and
 * reskins the two buttons under cvsRT, setting m_bClicking_0 so the next GetInputData_0 call
 * reports input. GetCursorMove turns a 2D move into one rotated by the camera's heading.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Play : MonoBehaviour
{
    private void OnButtonLookL()
    {
        // Presses are ignored while the FadeManager singleton is fading, so a camera change cannot
        // start in mid-fade.
        if(SingletonMonoBehaviour<FadeManager>.Instance.isFading)
        {
            return;
        }
        // Read and cleared by GetInputData_0, which reports one pending click on its next poll.
        m_bClicking_0		= true;
        g_.bLookAngle		= false;
        // The first press from the other mode only switches mode, keeping the stored position;
        // presses while already in mode 1 cycle positions.
        if (g_.nLookAngle != 1)
        {
            // A mode change passes 1500 to ChangeCamera, where cycling passes 1000.
            ChangeCamera(g_.nLookL, 1, 1500);
            GameObject.Find("cvsRT/btnLookL/txtLook").GetComponent<Text>().text     = "" + (g_.nLookL + 1);
            GameObject.Find("cvsRT/btnLookL/txtLookBk").GetComponent<Text>().text   = "" + (g_.nLookL + 1);
            GameObject.Find("cvsRT/btnLookV/txtLook").GetComponent<Text>().text     = "" + (g_.nLookV + 1);
            GameObject.Find("cvsRT/btnLookV/txtLookBk").GetComponent<Text>().text   = "" + (g_.nLookV + 1);

            // Of each button's two labels, the active button enables txtLook and the inactive one
            // txtLookBk.
            GameObject.Find("cvsRT/btnLookL/txtLook").GetComponent<Text>().enabled      = true;
            GameObject.Find("cvsRT/btnLookL/txtLookBk").GetComponent<Text>().enabled    = false;            
            GameObject.Find("cvsRT/btnLookV/txtLook").GetComponent<Text>().enabled      = false;
            GameObject.Find("cvsRT/btnLookV/txtLookBk").GetComponent<Text>().enabled    = true;

            // Sprite order in guiPlay matters: this mode uses 0 for L and 3 for V, while
            // OnButtonLookV uses 2 for V and 1 for L.
            Sprite[] sprites = Resources.LoadAll<Sprite>("guiPlay");            
            GameObject.Find("cvsRT/btnLookL").GetComponent<Image>().sprite = sprites[0];
            GameObject.Find("cvsRT/btnLookV").GetComponent<Image>().sprite = sprites[3];
        }
        else
        {
            // Positions wrap within 0..3, so 3 becomes 0 and the label shows 1.
            g_.nLookL++;
            if (g_.nLookL > 3)
                g_.nLookL = 0;

            GameObject.Find("cvsRT/btnLookL/txtLook").GetComponent<Text>().text    = "" + (g_.nLookL + 1);
            GameObject.Find("cvsRT/btnLookL/txtLookBk").GetComponent<Text>().text    = "" + (g_.nLookL + 1);
            ChangeCamera(g_.nLookL, g_.nLookAngle, 1000);
        }
    }

    /// <summary>
    /// Mirror of OnButtonLookL for mode 0, cycling g_.nLookV instead.
    /// </summary>
    private void OnButtonLookV()
    {
        if(SingletonMonoBehaviour<FadeManager>.Instance.isFading)
        {
            return;
        }
        m_bClicking_0		= true;
        g_.bLookAngle		= false;
        if (g_.nLookAngle != 0)
        {            
            ChangeCamera(g_.nLookV, 0, 1500);
            GameObject.Find("cvsRT/btnLookL/txtLook").GetComponent<Text>().text     = "" + (g_.nLookL + 1);
            GameObject.Find("cvsRT/btnLookL/txtLookBk").GetComponent<Text>().text   = "" + (g_.nLookL + 1);
            GameObject.Find("cvsRT/btnLookV/txtLook").GetComponent<Text>().text     = "" + (g_.nLookV + 1);
            GameObject.Find("cvsRT/btnLookV/txtLookBk").GetComponent<Text>().text   = "" + (g_.nLookV + 1);

            GameObject.Find("cvsRT/btnLookL/txtLook").GetComponent<Text>().enabled      = false;
            GameObject.Find("cvsRT/btnLookL/txtLookBk").GetComponent<Text>().enabled    = true;
            GameObject.Find("cvsRT/btnLookV/txtLook").GetComponent<Text>().enabled      = true;
            GameObject.Find("cvsRT/btnLookV/txtLookBk").GetComponent<Text>().enabled    = false;

            Sprite[] sprites = Resources.LoadAll<Sprite>("guiPlay");
            GameObject.Find("cvsRT/btnLookV").GetComponent<Image>().sprite = sprites[2];
            GameObject.Find("cvsRT/btnLookL").GetComponent<Image>().sprite = sprites[1];
        }
        else
        {
            g_.nLookV++;
            if (g_.nLookV > 3)
                g_.nLookV = 0;
            GameObject.Find("cvsRT/btnLookV/txtLook").GetComponent<Text>().text    = "" + (g_.nLookV + 1);
            GameObject.Find("cvsRT/btnLookV/txtLookBk").GetComponent<Text>().text    = "" + (g_.nLookV + 1);
            ChangeCamera(g_.nLookV, g_.nLookAngle, 1000);
        }
    }

    /////////////////////
    //　入力情報の取得　//
    /////////////////////
    private bool GetInputData_0()
    {   
        bool bClick     = false;
        bool bDrag      = false;
        bool bUp        = false;
        bool bDown      = false;
        
        // In operation mode 2, F1 to F4 pick camera positions 0 to 3 at the current angle, and F5
        // and F6 switch to angle 0 or 1 at position m_nLook.
        if (g_.nOperation == 2)
        {
            // キー入力によるカメラの切り替え        
            if (Input.GetKeyDown(KeyCode.F1))            
                ChangeCamera(0, g_.nLookAngle, 1000);

            if (Input.GetKeyDown(KeyCode.F2))            
                ChangeCamera(1, g_.nLookAngle, 1000);

            if (Input.GetKeyDown(KeyCode.F3))            
                ChangeCamera(2, g_.nLookAngle, 1000);

            if (Input.GetKeyDown(KeyCode.F4))            
                ChangeCamera(3, g_.nLookAngle, 1000);

            if (Input.GetKeyDown(KeyCode.F5))			    
            {
                g_.bLookAngle  = false;
                ChangeCamera(m_nLook, 0, 1500);
            }
            if (Input.GetKeyDown(KeyCode.F6))
            {
                g_.bLookAngle  = false;
                ChangeCamera(m_nLook, 1, 1500);
            }

            // Any pending button click is dropped in this mode, so the call returns false.
            m_bClicking_0		= false;
        }
        else if (Input.touchCount > 0)
        {
        }
        else if(m_bClicking_0)
        {
            // A pending click is reported once as a drag, then cleared; with touches present the
            // flag stays set and is returned as is.
            bDrag = true;
            m_bClicking_0 = false;
        }

        return bClick || bDrag || bUp || bDown || m_bClicking_0;
    }

    /// <summary>
    /// Splits move0 into length and angle, adds the angle GetAngle gives from m_posCamera to
    /// m_posCameraTo, and builds a vector of the same length at that angle plus a quarter turn.
    /// </summary>
    private Vector2 GetCursorMove(Vector2 move0)
    {
        float   r       = GetLength(move0);
        float   theta   = GetAngle(move0) + GetAngle(m_posCamera,m_posCameraTo);
        return r * GetUnitVector(theta + Mathf.PI * 0.5f);
    }
}
