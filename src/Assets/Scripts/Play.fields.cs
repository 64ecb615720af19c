/*
 * Holds the per-instance state of the partial class Play, along with two methods that both read
 * the global score g_.nRondoScore. The event handler picks a looping background track from that
 * score and records when input began. GetShotStageField splits the same score into a stage, a
 * sub-stage and a round. From those it writes the play-field width and height back through its ref
 * parameters and, for some rounds, enables the arrow canvas and draws guide arrows. It also caches
 * three UI objects into fields on every call and sizes the finger image to the screen.
 */
using UnityEngine;

public partial class Play : MonoBehaviour {
  int SPEED1;
  string m_sFps;
  int m_nRandom0;
  int m_nRandom1;
  int m_nRandom2;
  int[] m_nPlayerCount_;
  int[] m_nPlayerCount2_;
  int[] m_nPlayerGk_;
  bool m_bClosing;
  int m_time;
  int m_timeDelta;
  int m_index;
  int m_indexBallAir;
  int m_timeRestart;
  int m_timeLook;
  int m_timeLookEnd;
  int m_timeCamera;
  int m_timeCameraEnd;
  bool m_bLookGoal;
  int m_timeChangeMode;
  int m_nMode;
  int m_nDispScore;
  int m_nPopup;
  bool m_bAborted;
  bool m_bFirstInput;
  int m_timeFirstInput;
  BALL m_ball;
  BALL m_ballDummy;
  BALL m_ballSv;
  int m_nBallCollide;
  TEAM[] m_team_;
  FORMATION[] m_formation_;
  PLAYER[,] m_player_;
  Vector2[,] m_posOffside_;
  string[,] m_sAnimation_;
  int m_nLook;
  int m_nLookOld;
  int m_nLookAngleOld;
  Vector3 m_posCamera;
  Vector3 m_posCameraTo;
  Vector3 m_posCameraOld;
  Vector3 m_posCameraOldTo;
  Vector2 m_posCameraShot;
  Vector2 m_posCameraShotTo;
  bool m_bLookReverse;
  Vector2 m_posLookCursor;
  INPUTDATA[] m_input_;
  int m_nInputTeam;
  int m_timePlay;
  int m_timeAdditional;
  int[] m_nBp_;
  int m_nDispTime;
  bool m_bQuick;
  Vector2 m_posMove;
  Vector2 m_posCursor;
  Vector2 m_posTouch;
  Vector2 m_posCursorOut;
  Vector2 m_posPanel;
  Vector2[] m_posCursorSv_;
  Vector2[] m_posScreenSv_;
  Vector2[] m_posCursorSv2_;
  float m_speedCursorVAngle;
  Vector2 m_posClick;
  Vector2 m_posClickRaw;
  int m_nClickPlayer;
  int m_nClickPlayer2;
  Vector2 m_posPlayerClick;
  Vector2 m_posPlayerClick2;
  Vector2 m_posUp;
  bool m_bClicking_0;
  int m_nClicking;
  int m_nClickingSv;
  bool m_bTap;
  bool m_bTapAuto;
  int m_timeTapAuto;
  bool m_bKicking;
  bool m_bKickingSv;
  bool m_bJumping;
  bool m_bRuning;
  bool m_bEdgeing;
  int m_nSelSv;
  int m_timeClick;
  int m_timeClickRaw;
  int m_nBallSpeed;
  int m_nIAngle;
  float m_angleInput;
  int m_timeFlick;
  int m_timeFlickSv;
  Vector2 m_posClickSv2;
  int m_timeClickSv2;
  int m_timeUpBegin;
  int m_timeDribbleAuto;
  Vector2 m_posRunClick;
  Vector2 m_posJumpClick;
  int m_timeComPlay;
  int m_timeComPlayDribble;
  int m_nAiCalc;
  int m_nAiIndex;
  bool m_bAiFailure;
  AI m_ai;
  int[] m_nLastBallTouchPlayerSv_;
  int m_timeMarking;
  float m_fLineControl;
  bool m_bVirtual;
  int m_nLastBallTouch;
  int m_nLastBallTouchSv;
  int m_nLastBallTouchPlayer;
  int m_timeLastBallTouch;
  Vector3 m_posLastBallTouch;
  int m_nScoreTeam;
  int m_nScorePlayer;
  int m_nRestart;
  int m_nAdvantage;
  int m_timeAdvantage;
  int m_nFoul;
  Vector2 m_posRestart;
  int m_nModeNext;
  int m_timeSuccess;
  float m_widthWarmup;
  float m_heightWarmup;
  int m_nWorldWarmup;
  int m_nRotate;
  int m_timePoint;

  int m_nPointPlayer;
  int m_nPoint;
  GameObject m_uiPoint;
  GameObject m_uiPointStart;
  GameObject m_uiPointStart2;
  GameObject m_uiPointStart3;
  GameObject m_uiPointStart4;
  GameObject m_uiPointTry;
  GameObject m_uiPointClear;
  GameObject m_uiPointClear2;
  GameObject m_uiPointClear3;
  GameObject m_uiPointClear4;
  GameObject m_uiPointMiss;
  GameObject m_uiPointThrough;
  GameObject m_uiShade;
  GameObject m_uiTrace;
  GameObject m_uiFinger;
  GameObject m_uiFinger2;
  GameObject m_uiTFinger;
  GameObject m_uiTFinger2;
  GameObject m_uiWarmupMsg;
  GameObject[] m_line_;
  GameObject[] m_cone_;
  float m_lengthThroughBall;
  int m_timeThroughBallBegin;

  int m_timeThroughBall;
  Vector2 m_posThroughBall;

  GameObject m_planeCursorArrow;
  GameObject m_planeCursorPoint;
  GameObject m_planeCursorPoint2;
  GameObject m_planeCursorPointSd;
  GameObject m_planeCursorTrace;
  GameObject m_planeCursorDribble;
  GameObject m_planeCursorDribble2;
  GameObject[] m_planeCursorDribbleRv_;
  GameObject m_planeCursorMove;
  GameObject m_planeCursorMove2;
  GameObject[] m_planeCursorRun_;
  GameObject[] m_planeCursorRun2_;
  GameObject m_planeCursorDribbleAuto;
  GameObject m_planeCursorDribbleAuto2;
  GameObject m_meshCursorRun;
  GameObject m_meshBall;
  GameObject m_meshBallSd;
  GameObject m_particleBallAir;
  GameObject m_particleBallAirSd;
  GameObject m_particleCollide;
  GameObject m_particleSlide;
  GameObject m_particleBallFire;
  Vector3 m_posBallFire;
  Mesh mesh;
  GameObject[,] m_meshPlayer_;
  GameObject[,] m_meshPlayer2_;
  GameObject[,] m_meshFace_;
  GameObject[,] m_boneRoot_;
  GameObject[,] m_boneSpine1_;
  GameObject[,] m_bonePelvis_;
  GameObject[,] m_boneHead_;
  GameObject[,] m_boneHand_;
  GameObject m_lightDirect;
  GameObject m_cameraMain;
  int m_nTest;
  int m_nTest2;
  int m_nTest3;
  float m_fTest;
  float m_fTest2;
  string m_sTest;
  Vector2 m_posTest;
  Vector2 m_posTest2;
  Vector2 m_posTest3;

  int m_timeCursorAuto;
  Vector2 m_posCursorAuto;
  int m_timeDribbleDashBegin;
  int m_timeKickPointBegin;
  /// <summary>
  /// These three are instance fields with initializers, not constants, so they can be reassigned at
  /// run time.
  /// </summary>
  int ANIM_LEFT_COUNT = 15;
  int CALC_TIME = 16;
  int CALC_RANGE = 6000;
  /// <summary>
  /// Unity serializes public fields, so a value set on the component in the editor replaces this
  /// initializer of 1.
  /// </summary>
  public float m_updateInterval = 1f;
  private void onAppLovinEventReceived(string ev)
  {
    // Only events whose text contains this marker restart the music; every other event string is
    // ignored.
    if (ev.Contains("HIDDENINTER"))
    {
      // The track suffix cycles 1..6 with each 10 points of score; for example, a score of 70
      // gives 7 % 6 = 1, plus 1, so track 2. The trailing 1000 is passed through unchanged to the
      // audio manager.
      SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("BoxyKu Future City Loop " + (((g_.nRondoScore / 10) % 6) + 1), 1000);
      // The real-time clock is truncated to whole seconds here, so any fraction of a second is
      // dropped.
      g_.secStartInput = (int)Time.realtimeSinceStartup;
    }
  }

  /// <summary>
  /// The ref parameters are outputs, and the caller's values survive only when no branch assigns
  /// them. That happens only for a negative score, whose negative remainders match no case. For
  /// score 70: stage 70/120 = 0, sub-stage (70/30) % 4 = 2, round (70/10) % 3 = 1.
  /// </summary>
  private void GetShotStageField(ref float width, ref float height)
  {
    float mag;
    int nStage = g_.nRondoScore / 120;
    int nSubStage = (g_.nRondoScore / 30) % 4;
    int nRound = (g_.nRondoScore / 10) % 3;
    // GameObject.Find looks up active objects by hierarchy path and returns null when none match.
    // These three fields are refreshed on every call, before any size is chosen.
    m_uiShade = GameObject.Find("cvsArrow/imgShade");
    m_uiFinger = GameObject.Find("cvsPoint/imgFinger");
    m_uiFinger2 = GameObject.Find("cvsPoint/imgFinger/imgFinger2");
    // The scale starts from the shorter screen side divided by 768, so landscape and portrait
    // screens of the same size give the same starting value.
    if (Screen.height < Screen.width)
    {
      mag = (float)Screen.height / 768.0f;
    }
    else
    {
      mag = (float)Screen.width / 768.0f;
    }

    // Unity reports a dpi of 0 when it cannot tell the density, and this guard avoids dividing by
    // that. 25.4 * height / dpi is the physical screen height in millimetres; it always uses
    // Screen.height, even in landscape.
    if (Screen.dpi != 0f)
      mag = 240.0f / (25.4f * (float)Screen.height / Screen.dpi) * mag;

    // Worked example: a 1080x1920 screen at 420 dpi gives 1080/768 ≈ 1.406. Its height is about
    // 116.1 mm, so the scale is multiplied by 240/116.1 ≈ 2.067 to reach ≈ 2.907. Because one side
    // reaches 1920, it is then divided by 1.5, giving ≈ 1.938.
    if (Screen.width >= 1920 || Screen.height >= 1920)
    {
      mag /= 1.5f;
    }
    m_uiFinger.transform.localScale = new Vector3(mag, mag, mag);

    // Stage 0 covers scores 0..119. Only in this stage do some rounds set a different size than
    // others, and only here are most of the arrows drawn.
    if (nStage == 0)
    {
      if (nSubStage == 0)
      {
        GameObject.Find("cvsArrow").GetComponent<Canvas>().enabled = true;
        GameObject l_swipe = GameObject.Find("cvsArrow/imgSwipe");
        GameObject l_swipe_2 = GameObject.Find("cvsArrow/imgSwipe2");
        GameObject l_drag = GameObject.Find("cvsArrow/imgDrag");
        GameObject l_drag_2 = GameObject.Find("cvsArrow/imgDrag2");
        GameObject l_drag_3 = GameObject.Find("cvsArrow/imgDrag3");
        GameObject l_run = GameObject.Find("cvsArrow/imgRun");
        GameObject l_l_drag = GameObject.Find("cvsArrow/imgLSwipe");
        GameObject l_swipe_h = GameObject.Find("cvsArrow/imgSwipe/imgSwipeH");
        GameObject l_swipe_h2 = GameObject.Find("cvsArrow/imgSwipe2/imgSwipeH2");
        GameObject l_drag_h = GameObject.Find("cvsArrow/imgDrag/imgDragH");
        GameObject l_drag_h2 = GameObject.Find("cvsArrow/imgDrag2/imgDragH2");
        GameObject l_drag_h3 = GameObject.Find("cvsArrow/imgDrag3/imgDragH3");
        GameObject l_run_h = GameObject.Find("cvsArrow/imgRun/imgRunH");
        GameObject l_l_drag_h = GameObject.Find("cvsArrow/imgLSwipe/imgLSwipeH");
        GameObject l_swipe_c = GameObject.Find("cvsArrow/imgSwipe/imgSwipeC");
        // Width and height are assigned before each DrawArrow call, because every call receives
        // the size just chosen. Rounds 1 and 2 pass the same points for the drag arrow but use
        // DrawArrow and DrawArrowH respectively.
        switch (nRound)
        {
          case 0:
            width = g_ct.width * 0.575f;
            height = g_ct.height * 0.40f;
            DrawArrow(width, height, new Vector2(0.5f, 0.5f), new Vector2(0.5f, 1.05f), ref l_swipe, ref l_swipe_h, ref l_swipe_c);
            break;
          case 1:
            width = g_ct.width * 0.75f;
            height = g_ct.height * 0.4f;
            DrawArrow(width, height, new Vector2(0.25f, 0.325f), new Vector2(0.45f, 0.4f), ref l_drag, ref l_drag_h);
            DrawArrow(width, height, new Vector2(0.5f, 0.55f), new Vector2(0.5f, 1.05f), ref l_swipe, ref l_swipe_h, ref l_swipe_c);

            break;
          case 2:
            width = g_ct.width * 0.75f;
            height = g_ct.height * 0.4f;
            DrawArrowH(width, height, new Vector2(0.25f, 0.325f), new Vector2(0.45f, 0.4f), ref l_drag, ref l_drag_h);
            DrawArrow(width, height, new Vector2(0.5f, 0.55f), new Vector2(0.5f, 1.05f), ref l_swipe, ref l_swipe_h, ref l_swipe_c);
            break;
        }
      }
      else if (nSubStage == 1)
      {
        // The size is the same for all three rounds, but only round 0 draws an arrow. For rounds 1
        // and 2 the canvas is left in whatever state it already had.
        width = g_ct.width * 0.575f;
        height = g_ct.height * 0.50f;


        if (nRound == 0)
        {
          GameObject.Find("cvsArrow").GetComponent<Canvas>().enabled = true;
          GameObject l_swipe = GameObject.Find("cvsArrow/imgSwipe");
          GameObject l_swipe_h = GameObject.Find("cvsArrow/imgSwipe/imgSwipeH");
          GameObject l_swipe_c = GameObject.Find("cvsArrow/imgSwipe/imgSwipeC");
          DrawArrow(width, height, new Vector2(0.4f, 0.125f), new Vector2(0.75f, 0.25f), ref l_swipe, ref l_swipe_h, ref l_swipe_c);
        }

      }
      else if (nSubStage == 2)
      {

        GameObject.Find("cvsArrow").GetComponent<Canvas>().enabled = true;
        GameObject l_swipe = GameObject.Find("cvsArrow/imgSwipe");
        GameObject l_swipe_2 = GameObject.Find("cvsArrow/imgSwipe2");
        GameObject l_drag = GameObject.Find("cvsArrow/imgDrag");
        GameObject l_run = GameObject.Find("cvsArrow/imgRun");
        GameObject l_l_drag = GameObject.Find("cvsArrow/imgLSwipe");
        GameObject l_swipe_h = GameObject.Find("cvsArrow/imgSwipe/imgSwipeH");
        GameObject l_swipe_c = GameObject.Find("cvsArrow/imgSwipe/imgSwipeC");
        GameObject l_swipe_h2 = GameObject.Find("cvsArrow/imgSwipe2/imgSwipeH2");
        // The second swipe and the long swipe look up a child named imgSwipeC under their own
        // parents, which keeps each arrow's child separate from the first swipe's.
        GameObject l_swipe_c2 = GameObject.Find("cvsArrow/imgSwipe2/imgSwipeC");
        GameObject l_drag_h = GameObject.Find("cvsArrow/imgDrag/imgDragH");
        GameObject l_run_h = GameObject.Find("cvsArrow/imgRun/imgRunH");
        GameObject l_l_drag_h = GameObject.Find("cvsArrow/imgLSwipe/imgLSwipeH");
        GameObject l_l_drag_c = GameObject.Find("cvsArrow/imgLSwipe/imgSwipeC");
        // Sub-stage 2 uses the full field width, and each round draws a chain of two or three
        // arrows. In each chain, one arrow's second point sits near the next arrow's first point.
        width = g_ct.width * 1.000f;
        height = g_ct.height * 0.40f;


        switch (nRound)
        {
          case 0:
            DrawArrow(width, height, new Vector2(0.835f, 0.33f), new Vector2(0.615f, 0.37f), ref l_swipe, ref l_swipe_h, ref l_swipe_c);
            DrawArrow(width, height, new Vector2(0.58625f, 0.54f), new Vector2(0.5f, 1.05f), ref l_swipe_2, ref l_swipe_h2, ref l_swipe_c2);

            break;
          case 1:
            DrawArrow(width, height, new Vector2(0.800f, 0.325f), new Vector2(0.525f, 0.40f), ref l_swipe, ref l_swipe_h, ref l_swipe_c);
            DrawArrowH(width, height, new Vector2(0.550f, 0.4f), new Vector2(0.375f, 0.675f), ref l_drag, ref l_drag_h);
            DrawArrow(width, height, new Vector2(0.475f, 0.600f), new Vector2(0.500f, 1.05f), ref l_swipe_2, ref l_swipe_h2, ref l_swipe_c2);

            break;
          case 2:
            DrawArrow(width, height, new Vector2(1.00f, 0.3f), new Vector2(0.450f, 0.40f), ref l_l_drag, ref l_l_drag_h, ref l_l_drag_c);
            DrawArrow(width, height, new Vector2(0.45f, 0.6f), new Vector2(0.50f, 1.05f), ref l_swipe, ref l_swipe_h, ref l_swipe_c);
            break;

        }
      }
      else
      {
        // Sub-stage 3 of stage 0 only sets the size and draws nothing.
        width = g_ct.width * 1.000f;
        height = g_ct.height * 0.50f;


      }
    }
    else
    {
      // From stage 1 onward, the size depends only on the sub-stage. It differs from stage 0 in
      // sub-stage 0 (0.75 x 0.5 instead of a round-dependent size) and in sub-stage 3 (height 0.55
      // instead of 0.5).
      switch (nSubStage)
      {
        case 0:
          width = g_ct.width * 0.75f;
          height = g_ct.height * 0.5f;
          break;
        case 1:
          width = g_ct.width * 0.575f;
          height = g_ct.height * 0.50f;
          break;
        case 2:
          width = g_ct.width * 1.000f;
          height = g_ct.height * 0.40f;
          break;
        case 3:
          width = g_ct.width * 1.000f;
          height = g_ct.height * 0.55f;
          break;

      }

      // This test passes only when nStage is exactly 1, so scores 240 and above never draw this
      // arrow. Tracing it: stage 1 means scores 120..239, sub-stage 2 narrows that to 180..209,
      // and round 0 narrows it to 180..189. Within that range the arrow is drawn only when
      // g_.nRunToSpace is 1.
      if (g_.nRunToSpace == 1 && nStage == 1 && nSubStage == 2 && nRound == 0)
      {

        GameObject.Find("cvsArrow").GetComponent<Canvas>().enabled = true;
        // The variable names suggest a drag arrow, but the objects found are the run arrow and its
        // child. The two-reference overload of DrawArrow is used for it.
        GameObject l_l_drag = GameObject.Find("cvsArrow/imgRun");

        GameObject l_l_drag_h = GameObject.Find("cvsArrow/imgRun/imgRunH");
        DrawArrow(width, height, new Vector2(0.5f, 0.25f), new Vector2(0.35f, 0.45f), ref l_l_drag, ref l_l_drag_h);
      }

    }
  }
}
