/*
 * Turns simulated match state into what appears on screen. Start_draw sets the first visibility of
 * UI labels and toggles from values in g_. Three coroutines show or flash popup text for a set
 * time. The Draw* methods copy ball and player state into scene transforms, bone rotations and
 * particle alpha. For a player, CalcPlayerAnim advances fAnimTime and picks nAnimMotion, and
 * DrawPlayer turns lean, facing and motion timing into qWorld, qTop, qBottom and qLook on the
 * PLAYER struct. DrawPlayer2 then applies the stored qLook, qTop and qBottom to the head, spine
 * and pelvis bones, so it shows whatever DrawPlayer last computed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public partial class Play : MonoBehaviour
{
    private void Start_draw()
    {
        // The music button's text is greyed (191) and its mark shown for any g_.nSound other than
        // 2; only the value 2 gives white text with the mark hidden.
        if (g_.nSound != 2) {
            GameObject.Find("cvsScore_4/btnMusic/Text").GetComponent<Text>().color = new Color32(191, 191, 191, 255);
            GameObject.Find("cvsScore_4/btnMusic/txtMark").GetComponent<Text>().enabled = true;
        }
        else {
            GameObject.Find("cvsScore_4/btnMusic/Text").GetComponent<Text>().color = new Color32(255, 255, 255, 255);
            GameObject.Find("cvsScore_4/btnMusic/txtMark").GetComponent<Text>().enabled = false;
        }

        // Both the trace button image and the whole cvsTrace canvas are shown only when g_.nTrace
        // is 1.
        GameObject.Find("cvsScore_4/btnTrace/imgTrace").GetComponent<Image>().enabled = g_.nTrace == 1;
        GameObject.Find("cvsTrace").GetComponent<Canvas>().enabled = g_.nTrace == 1;

        // All score and message popups start hidden; coShowThroughText and coShowClearText enable
        // some of them later.
        m_uiPoint.GetComponent<Text>().enabled = false;
        m_uiPointStart.GetComponent<Text>().enabled = false;
        m_uiPointStart2.GetComponent<Text>().enabled = false;
        m_uiPointStart3.GetComponent<Text>().enabled = false;
        m_uiPointStart4.GetComponent<Text>().enabled = false;
        m_uiPointTry.GetComponent<Text>().enabled = false;
        m_uiPointClear.GetComponent<Text>().enabled = false;
        m_uiPointClear2.GetComponent<Text>().enabled = false;
        m_uiPointClear3.GetComponent<Text>().enabled = false;
        m_uiPointClear4.GetComponent<Text>().enabled = false;
        m_uiPointMiss.GetComponent<Text>().enabled = false;
        m_uiPointThrough.GetComponent<Text>().enabled = false;
        m_uiWarmupMsg.GetComponent<Text>().enabled = false;
        GameObject.Find("cvsWarmup/txtStage").GetComponent<Text>().enabled = false;

        m_uiFinger.GetComponent<Image>().enabled = false;
        m_uiFinger2.GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// Shows m_uiTFinger for 0.2 seconds of scaled time. Overlapping runs share one image, so
    /// whichever run finishes first hides it.
    /// </summary>
    private IEnumerator coDrawTFinger()
    {
        m_uiTFinger.GetComponent<Image>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        m_uiTFinger.GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// The scale is the shorter screen side divided by 768, so a 2048x1536 landscape screen gives
    /// 1536/768 = 2.
    /// </summary>
    private IEnumerator coShowThroughText()
    {
        float fScaleScreen;
        if (Screen.height < Screen.width) {
            fScaleScreen = Screen.height / 768f;
        }
        else {
            fScaleScreen = Screen.width / 768f;
        }

        m_uiPointThrough.transform.localScale = new Vector3(fScaleScreen, fScaleScreen, fScaleScreen);

        // The deadline is in whole milliseconds of Time.time, 2000 after the start. Time.time
        // follows the time scale, so the label stays up longer while that scale is reduced.
        int time = (int)(Time.time * 1000f) + 2000;

        while ((int)(Time.time * 1000f) < time) {
            // On every frame the label is projected again from world point (m_posThroughBall.x,
            // 3.25, m_posThroughBall.y), so it follows camera moves and changes to
            // m_posThroughBall.
            Vector3 pos = Camera.main.WorldToScreenPoint(new Vector3(m_posThroughBall.x, 3.25f, m_posThroughBall.y));
            m_uiPointThrough.transform.position = new Vector3(pos.x, pos.y, 0);

            // Enabling inside the loop keeps the label visible for the whole two seconds, even if
            // it is hidden elsewhere in the meantime.
            m_uiPointThrough.GetComponent<Text>().enabled = true;
            yield return null;
        }
        m_uiPointThrough.GetComponent<Text>().enabled = false;
    }

    private IEnumerator coShowClearText()
    {
        // A g_.nRondoScore that is a multiple of 120 waits 1.75 s and shows m_uiPointClear4; any
        // other score waits 1.25 s and shows one of three rotating labels.
        if (g_.nRondoScore % 120 == 0) {
            yield return new WaitForSeconds(1.75f);
        }
        else {
            yield return new WaitForSeconds(1.25f);
        }

        if (g_.nRondoScore % 120 == 0) {
            m_uiPointClear4.GetComponent<Text>().enabled = true;
        }
        else {
            // Tens pick the label: (score/10 - 1) % 3, so 10 gives Clear, 20 gives Clear2, 30
            // gives Clear3 and 40 gives Clear again. Integer division drops the units, and a score
            // below 10 gives -1 % 3 = -1 in C#, which matches no case, so nothing is shown.
            switch ((g_.nRondoScore / 10 - 1) % 3) {
            case 0:
                m_uiPointClear.GetComponent<Text>().enabled = true;
                break;
            case 1:
                m_uiPointClear2.GetComponent<Text>().enabled = true;
                break;
            case 2:
                m_uiPointClear3.GetComponent<Text>().enabled = true;
                break;
            }
        }
    }

    /// <summary>
    /// Stretches a flat plane between m_posClick and m_posCursor. The plane is centred halfway
    /// along the segment, turned to the drag angle and scaled to the segment length along its local
    /// Y.
    /// </summary>
    private void DrawCursorTrace()
    {
        // q1 tips the plane -90° about X, and q2 then turns it about world Y; in q2 * q1, q1 is
        // applied first.
        Quaternion q1 = Quaternion.AngleAxis(-90, new Vector3(1, 0, 0));
        float angle = GetAngle(m_posClick, m_posCursor);
        // The 2D angle in radians becomes a Y rotation in degrees via -angle - π/2, so angle 0
        // gives -90°.
        Quaternion q2 = Quaternion.AngleAxis((-angle - (float)Math.PI / 2) * 180 / (float)Math.PI, new Vector3(0, 1, 0));
        Vector2 dir = GetUnitVector(angle);
        float length = GetLength(m_posClick, m_posCursor) * 1;
        // The centre is found by stepping back from the cursor along dir by half the length.
        Vector2 pos = m_posCursor - dir * (length / 2);

        m_planeCursorTrace.transform.position = new Vector3(pos.x, 0.05f, pos.y);
        m_planeCursorTrace.transform.rotation = q2 * q1;
        m_planeCursorTrace.transform.localScale = new Vector3(1, length, 1);
    }

    private void DrawBall(ref BALL ball)
    {
        if (m_nDispScore == 5) {
            m_meshBall.transform.position = new Vector3(ball.pos.x, ball.pos.z - 100, ball.pos.y);
        }
        else {
            m_meshBall.transform.position = new Vector3(ball.pos.x, ball.pos.z, ball.pos.y);
        }
        m_meshBall.transform.localScale = new Vector3(1.75f, 1.75f, 1.75f);
        // The spin axis starts perpendicular to the travel direction (angle + π/2). Its second
        // angle comes from the ratio curve/drive, scaled by 100 and clamped to [-1, 1], so it
        // spans ±π/2. Max(0.001, |drive|) keeps a zero drive from dividing by zero. For example,
        // curve 0.002 and drive 0.4 give 0.2/0.4 = 0.5, a second angle of π/4.
        Vector3 axis = GetUnitVector(GetAngle(ball.vec) + (float)Math.PI / 2, (float)Math.PI / 2 * Min(1, Max(-1, ball.curve * 100 / Max(0.001f, Mathf.Abs(ball.drive)))));
        // angleRoll is in radians and is converted to degrees. The axis has its y and z swapped to
        // match Unity's axes and is negated, which reverses the roll direction.
        m_meshBall.transform.rotation = Quaternion.AngleAxis(ball.angleRoll * 180 / (float)Math.PI, -new Vector3(axis.x, axis.z, axis.y));

        ParticleSystem particle = m_particleBallAir.GetComponent<ParticleSystem>();
        float alpha;
        // The trail alpha reads m_ball and m_team_ rather than the ball argument. It is 0 while
        // the last-touching team is catching or the ball is still. Otherwise it is 0.15 ×
        // speed/speedRun, capped at 1 and then scaled by 0.65, so speed 4×speedRun gives 0.6 and
        // then 0.39.
        if (m_team_[m_nLastBallTouch].bCatching || m_ball.speed == 0) {
            alpha = 0;
        }
        else {
            alpha = Min(1, m_ball.speed / g_base.speedRun * 0.15f);
        }
        // Only the alpha of the start colour changes; the particle system keeps its current RGB.
        particle.startColor = new Color(particle.startColor.r, particle.startColor.g, particle.startColor.b, alpha * 0.65f);
    }

    private void DrawBallSd(ref BALL ball)
    {
        // A 0° rotation is the identity, so each call resets the shadow's rotation.
        Quaternion quaternion = Quaternion.AngleAxis(0, new Vector3(1, 0, 0));

        if (m_nDispScore == 5) {
            // The shadow uses only the ball's ground position and a fixed height of -fBallSize/2,
            // so a ball in the air keeps its shadow below it.
            m_meshBallSd.transform.position = new Vector3(ball.pos.x, -g_base.fBallSize / 2 - 100, ball.pos.y);
        }
        else {
            m_meshBallSd.transform.position = new Vector3(ball.pos.x, -g_base.fBallSize / 2, ball.pos.y);
        }
        m_meshBallSd.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        m_meshBallSd.transform.rotation = quaternion;

        ParticleSystem particle = m_particleBallAirSd.GetComponent<ParticleSystem>();
        float alpha;
        if (m_team_[m_nLastBallTouch].bCatching || m_ball.speed == 0) {
            alpha = 0;
        }
        else {
            // Uses the same fade rule as DrawBall, but capped at 0.5 and not scaled afterwards;
            // speed 4×speedRun gives 0.6, which is clamped to 0.5.
            alpha = Min(0.5f, m_ball.speed / g_base.speedRun * 0.15f);
        }
        particle.startColor = new Color(particle.startColor.r, particle.startColor.g, particle.startColor.b, alpha * 1.0f);
    }

    private void DrawPlayer(ref PLAYER player, int n, int i)
    {
        float angleLeanMove, angle, angleAnim, angleEye;
        Vector2 vecDir;
        Quaternion qY1, qEye, qLean;

        // A player moving slower than a fifth of speedRun counts as standing. For a standing
        // player, several facing choices below use the ball direction instead of the movement
        // direction.
        bool bStop = GetLength(player.move) < g_base.speedRun / 5;

        // 이동 방향으로 몸이 좌우로 흔들리는 각도 설정
        if (player.bStateSub_[(int)STATESUB.PROTECTING] && bStop) {
            // A standing player with the PROTECTING sub-state gets no lean; any other player leans
            // by 16 times the length of vecMotionLean.
            angleLeanMove = 0;
        }
        else {
            angleLeanMove = GetLength(player.vecMotionLean) * 16;
        }

        // angle is measured relative to the lean vector: toward the ball when standing, along the
        // movement otherwise. Its unit vector splits the lean into a y part (a turn about Z) and
        // an x part (a turn about -Y).
        if (bStop) {
            angle = GetAngle(player.pos, m_ball.pos) - GetAngle(player.vecMotionLean);
        }
        else {
            angle = GetAngle(player.move) - GetAngle(player.vecMotionLean);
        }

        vecDir = GetUnitVector(angle);
        // SPEED1 selects one of four gain sets. In each set qTop gets smaller factors than
        // qBottom, and the x part turns the top and bottom in opposite directions about -Y. The
        // radian products are converted to degrees with *180/π.
        switch (SPEED1) {
        case 1:
            player.qTop = Quaternion.AngleAxis(-angleLeanMove * vecDir.y * 75 * 180 / (float)Math.PI, new Vector3(0, 0, 1));
            player.qTop = player.qTop * Quaternion.AngleAxis(-angleLeanMove * vecDir.x * 60 * 180 / (float)Math.PI, new Vector3(0, -1, 0));
            player.qBottom = Quaternion.AngleAxis(-angleLeanMove * vecDir.y * 225 * 180 / (float)Math.PI, new Vector3(0, 0, 1));
            player.qBottom = player.qBottom * Quaternion.AngleAxis(angleLeanMove * vecDir.x * 180 * 180 / (float)Math.PI, new Vector3(0, -1, 0));
            break;
        case 2:
            player.qTop = Quaternion.AngleAxis(-angleLeanMove * vecDir.y * 85 * 180 / (float)Math.PI, new Vector3(0, 0, 1));
            player.qTop = player.qTop * Quaternion.AngleAxis(-angleLeanMove * vecDir.x * 70 * 180 / (float)Math.PI, new Vector3(0, -1, 0));
            player.qBottom = Quaternion.AngleAxis(-angleLeanMove * vecDir.y * 240 * 180 / (float)Math.PI, new Vector3(0, 0, 1));
            player.qBottom = player.qBottom * Quaternion.AngleAxis(angleLeanMove * vecDir.x * 195 * 180 / (float)Math.PI, new Vector3(0, -1, 0));
            break;
        case 3:
            player.qTop = Quaternion.AngleAxis(-angleLeanMove * vecDir.y * 65 * 180 / (float)Math.PI, new Vector3(0, 0, 1));
            player.qTop = player.qTop * Quaternion.AngleAxis(-angleLeanMove * vecDir.x * 50 * 180 / (float)Math.PI, new Vector3(0, -1, 0));
            player.qBottom = Quaternion.AngleAxis(-angleLeanMove * vecDir.y * 195 * 180 / (float)Math.PI, new Vector3(0, 0, 1));
            player.qBottom = player.qBottom * Quaternion.AngleAxis(angleLeanMove * vecDir.x * 150 * 180 / (float)Math.PI, new Vector3(0, -1, 0));
            break;
        default:
            // For example, with angleLeanMove 0.01 and vecDir (0, 1), qTop turns about Z by 0.7
            // rad ≈ 40.1° and qBottom by 2.1 rad ≈ 120.3°, both negative.
            player.qTop = Quaternion.AngleAxis(-angleLeanMove * vecDir.y * 70 * 180 / (float)Math.PI, new Vector3(0, 0, 1));
            player.qTop = player.qTop * Quaternion.AngleAxis(-angleLeanMove * vecDir.x * 60 * 180 / (float)Math.PI, new Vector3(0, -1, 0));
            player.qBottom = Quaternion.AngleAxis(-angleLeanMove * vecDir.y * 210 * 180 / (float)Math.PI, new Vector3(0, 0, 1));
            player.qBottom = player.qBottom * Quaternion.AngleAxis(angleLeanMove * vecDir.x * 180 * 180 / (float)Math.PI, new Vector3(0, -1, 0));
            break;
        }

        // 이동 방향으로 머리/이동 방향으로 어깨
        if (!bStop) {
            // The base heading is along the movement while moving; a standing player uses the team
            // angleEye if the PASS sub-state is set, and otherwise faces the ball.
            angle = GetAngle(player.move);
        }
        else if (player.bStateSub_[(int)STATESUB.PASS]) {
            angle = m_team_[n].angleEye;
        }
        else {
            angle = GetAngle(player.pos, m_ball.pos);
        }

        // 모션 방향으로 허리 회전
        angleAnim = 0;
        // From timeAnimBegin to timeAnimKick, angleAnim grows linearly with elapsed time ×
        // angleAdjust. Until timeAnimEnd it then holds the value reached at the kick. Both ranges
        // include timeAnimKick, and at that exact time the first branch is taken.
        if (player.timeAnimBegin <= m_time && m_time <= player.timeAnimKick) {
            // Motions 13, 28, 15 and 30 face straight from posMoveTo toward posKickTo.
            if (player.nAnimMotion == 13 || player.nAnimMotion == 28 || player.nAnimMotion == 15 || player.nAnimMotion == 30) {
                angle = GetAngle(player.posMoveTo, player.posKickTo);
            }
            // These two groups keep the heading within π/2 of the kick direction, each on one
            // side. For example, in the first group a kick direction of 0 and a heading of 2.0
            // give a difference of -2.0, which is below -π/2, so the heading becomes π/2.
            if (player.nAnimMotion == 10 || player.nAnimMotion == 11 || player.nAnimMotion == 12 || player.nAnimMotion == 14) {
                angleEye = GetAngle(player.posMoveTo, player.posKickTo);
                if (GetCalcAngle(angleEye - angle) < -MathF.pihalf) {
                    angle = GetCalcAngle(angleEye + MathF.pihalf);
                }
            }
            if (player.nAnimMotion == 25 || player.nAnimMotion == 26 || player.nAnimMotion == 27 || player.nAnimMotion == 29) {
                angleEye = GetAngle(player.posMoveTo, player.posKickTo);
                if (GetCalcAngle(angleEye - angle) > MathF.pihalf) {
                    angle = GetCalcAngle(angleEye - MathF.pihalf);
                }
            }
            angleAnim = (m_time - player.timeAnimBegin) * player.angleAdjust;
        }
        else if (player.timeAnimKick <= m_time && m_time <= player.timeAnimEnd) {
            if (player.nAnimMotion == 13 || player.nAnimMotion == 28 || player.nAnimMotion == 15 || player.nAnimMotion == 30) {
                angle = GetAngle(player.posMoveTo, player.posKickTo);
            }
            angleAnim = (player.timeAnimKick - player.timeAnimBegin) * player.angleAdjust;
        }

        // qLean tilts the whole body by angleLean about a horizontal axis. The axis (y, 0, -x) is
        // vecLean turned a quarter turn in the ground plane.
        qLean = Quaternion.AngleAxis(player.angleLean * 180 / (float)Math.PI, new Vector3(player.vecLean.y, 0, -player.vecLean.x));

        // angleEye normally takes the full angleAnim and the qY1 heading 60% of it; motions 15 and
        // 30 swap the two shares. For example, with angle 1.0 and angleAnim 0.5, angleEye is 0.5
        // and angle 0.7 in the normal case, and 0.7 and 0.5 for 15 or 30.
        if (player.nAnimMotion == 15 || player.nAnimMotion == 30) {
            angleEye = angle - angleAnim * 0.6f;
        }
        else {
            angleEye = angle - angleAnim;
        }
        // Converts the 2D angle to a Y rotation of -(a - π/2) in degrees, so a = π/2 gives 0°.
        qEye = Quaternion.AngleAxis(-(angleEye - (float)Math.PI / 2) * 180 / (float)Math.PI, new Vector3(0, 1, 0));

        if (player.nAnimMotion == 15 || player.nAnimMotion == 30) {
            angle = angle - angleAnim;
        }
        else {
            angle = angle - angleAnim * 0.6f;
        }
        qY1 = Quaternion.AngleAxis(-(angle - (float)Math.PI / 2) * 180 / (float)Math.PI, new Vector3(0, 1, 0));

        // Tracks 10, 11, 14, 25, 26 and 29 orient the body by qY1, and every other track uses
        // qEye. In both cases qLean is applied after the yaw.
        if (player.nAnimTrack == 10 || player.nAnimTrack == 11 || player.nAnimTrack == 14) {
            player.qWorld = qLean * qY1;
        }
        else if (player.nAnimTrack == 25 || player.nAnimTrack == 26 || player.nAnimTrack == 29) {
            player.qWorld = qLean * qY1;
        }
        else {
            player.qWorld = qLean * qEye;
        }

        // The mesh is lowered 0.125 below the simulated height.
        if (m_nDispScore == 5) {
            m_meshPlayer_[n, i].transform.position = new Vector3(player.pos.x, player.pos.z - 0.125f - 100, player.pos.y);
        }
        else {
            m_meshPlayer_[n, i].transform.position = new Vector3(player.pos.x, player.pos.z - 0.125f, player.pos.y);
        }
        m_meshPlayer_[n, i].transform.rotation = player.qWorld;
        // The clip time is set directly rather than played. fAnimTime, which CalcPlayerAnim
        // reduces to its fractional part, is doubled here.
        m_meshPlayer_[n, i].animation[m_sAnimation_[n, i]].time = player.fAnimTime * 2;
        m_meshPlayer_[n, i].animation[m_sAnimation_[n, i]].wrapMode = WrapMode.Loop;

        // From here angle is reused as the absolute direction the head should look in. At the end
        // it becomes an offset from angleEye.
        switch (player.nState) {
        case (int)PLAYER_STATE.SOMEONEPASS:
            // Looks at GetGoalPos(n) when standing, or when m_nMode is KI_C0 for team 0 or KI_C1
            // for team 1; otherwise looks along the movement.
            if (bStop ||
                n == 0 && m_nMode == (int)MODE.KI_C0 ||
                n == 1 && m_nMode == (int)MODE.KI_C1) {
                angle = GetAngle(player.pos, GetGoalPos(n));
            }
            else {
                angle = GetAngle(player.move);
            }
            break;

        case (int)PLAYER_STATE.KICK:
            // Looks along the first queued next ball's velocity when nNext > 0 or PASS is set.
            // Otherwise it jumps to the NEXTBALL rule, which may jump on to CATCH.
            if (m_team_[n].nNext > 0 || player.bStateSub_[(int)STATESUB.PASS]) {
                angle = GetAngle(m_team_[n].ballNext_[0].vec);
            }
            else {
                goto case (int)PLAYER_STATE.NEXTBALL;
            }
            break;

        case (int)PLAYER_STATE.NEXTBALL:
            // A touch point below half the player's height looks along the team angleEye; a higher
            // touch uses the CATCH rule.
            if (player.vecTouch.z < player.param.height / 2) {
                angle = m_team_[n].angleEye;
            }
            else {
                goto case (int)PLAYER_STATE.CATCH;
            }
            break;

        case (int)PLAYER_STATE.PROTECT:
            // Only team 0, when g_.nOperation is not 2 and m_nClicking is 0, gets the pass, ball
            // or movement look; every other case uses the CATCH rule.
            if (g_.nOperation != 2 && n == 0 && m_nClicking == 0) {
                if (player.bStateSub_[(int)STATESUB.PASS]) {
                    angle = m_team_[n].angleEye;
                }
                else if (bStop) {
                    angle = GetAngle(player.pos, m_ball.pos);
                }
                else {
                    angle = GetAngle(player.move);
                }
            }
            else {
                goto case (int)PLAYER_STATE.CATCH;
            }
            break;

        case (int)PLAYER_STATE.CATCH:
        default:
            // The last-touching team's selected player, unless in the SHOOT state, looks along the
            // next ball or toward that team's input point (nX, nY). Every other player looks at
            // the ball. Players arriving by goto still have their own nState.
            if (m_nLastBallTouch == n && i == m_team_[n].nSel && player.nState != (int)PLAYER_STATE.SHOOT) {
                if (m_team_[n].nNext > 0) {
                    angle = GetAngle(m_team_[n].ballNext_[0].vec);
                }
                else {
                    angle = GetAngle(player.pos, new Vector2(m_input_[n].nX, m_input_[n].nY));
                }
            }
            else {
                angle = GetAngle(player.pos, m_ball.pos);
            }
            break;
        }

        // In MODE.NORMAL, position 3 players of the team that did not last touch the ball look at
        // m_posLastBallTouch, overriding the state rules above.
        if (m_nMode == (int)MODE.NORMAL && m_nLastBallTouch != n && player.nPosition == 3) {
            angle = GetAngle(player.pos, m_posLastBallTouch);
        }

        // 첫 킥인출프 시 TRY 골라인을 보도록
        if (m_nMode == (int)MODE.KI_C0 && player.angleLean < 0.5235988f) {
            if (n == 0) {
                angle = GetAngle(player.pos, GetGoalPos(n));
            }
            else {
                angle = GetAngle(player.pos, new Vector2());
            }
        }
        else if (m_nMode == (int)MODE.KI_C1 && player.angleLean < 0.5235988f) {
            if (n == 1) {
                angle = GetAngle(player.pos, GetGoalPos(n));
            }
            else {
                angle = GetAngle(player.pos, new Vector2());
            }
        }

        // The target becomes relative to angleEye. Running on tracks 2 or 3 pushes it out to at
        // least ±π/2: 0.3 becomes π/2, 0 becomes -π/2 and 2.0 stays 2.0. In every other case it is
        // clamped into [-π/2, π/2], so 2.0 becomes π/2.
        if (!bStop && (player.nAnimTrack == 2 || player.nAnimTrack == 3)) {
            angle = GetCalcAngle(angle - angleEye);
            if (angle > 0) {
                if (angle < MathF.pihalf) {
                    angle = MathF.pihalf;
                }
            }
            else if (angle > -MathF.pihalf) {
                angle = -MathF.pihalf;
            }
        }
        else {
            angle = Max(-MathF.pihalf, Min(MathF.pihalf, GetCalcAngle(angle - angleEye)));
        }
        player.angleLook = angle;
        // qLook turns the head about X; DrawPlayer2 applies it.
        player.qLook = Quaternion.AngleAxis(player.angleLook * 180 / (float)Math.PI, new Vector3(1, 0, 0));
    }

    private void DrawPlayer2(ref PLAYER player, int n, int i)
    {
        // 상체 / 하체
        m_boneHead_[n, i].transform.rotation = m_boneHead_[n, i].transform.rotation * player.qLook;
        // Each offset is multiplied onto the bone's current world rotation, so it acts in the
        // bone's own frame on top of the current pose. Applying it again without the bone being
        // posed again would stack the offset.
        m_boneSpine1_[n, i].transform.rotation = m_boneSpine1_[n, i].transform.rotation * player.qTop;
        m_bonePelvis_[n, i].transform.rotation = m_bonePelvis_[n, i].transform.rotation * player.qBottom;

        // 얼굴
        if (g_.player_[g_.nTeam_[n], i].nMesh != 0) {
            m_meshFace_[n, i].transform.position = m_boneHead_[n, i].transform.position;
            m_meshFace_[n, i].transform.rotation = m_boneHead_[n, i].transform.rotation * Quaternion.AngleAxis(90, new Vector3(0, 0, 1));
        }
    }

    private void CalcPlayerAnim(ref TEAM team, ref PLAYER player, int timeDelta)
    {
        bool bStop = GetLength(player.move) < g_base.speedRun / 5;

        // During wind-up for motions 23, 38, 24 and 39 while moving, the lean follows the
        // movement. angleLeanMove becomes the rate that reaches the target lean, min(π/2,
        // atan2(GetLength(vecTouch), vecTouch.z)), by timeAnimKick. Max(0, …) keeps the rate from
        // going negative, and Max(1, …) avoids a zero divisor at the kick. For example, target
        // 0.6, current 0.2 and 40 units left give 0.01 per unit.
        if (player.timeAnimBegin <= m_time && m_time <= player.timeAnimKick)
        {
            if (player.nAnimMotion == 23 || player.nAnimMotion == 38 || player.nAnimMotion == 24 || player.nAnimMotion == 39)
            {
                if (!bStop)
                {
                    player.vecLean = player.move;
                    float fAngleLean = Min(MathF.pihalf, Mathf.Atan2(GetLength(player.vecTouch), player.vecTouch.z));
                    player.angleLeanMove = Max(0, fAngleLean - player.angleLean) / Max(1, player.timeAnimKick - m_time);
                }
            }
        }
        else if (player.timeAnimKick <= m_time && m_time <= player.timeAnimEnd)
        {
            // After the kick, speedAdjustTrack resets to 1.
            player.speedAdjustTrack = 1f;
        }

        float animSpeed = GetLength(player.move);

        // Motions below 10 are chosen here from movement and ball direction. Higher motions keep
        // their track while their time window lasts and fall back to 0 after timeAnimEnd.
        if (player.nAnimMotion < 10)
        {
            if (player.timeAnimEnd < m_time)
            {
                // lengthAnim, the divisor of playback speed, changes only after timeAnimEnd. It is
                // 5 above half height or when leaning beyond MathF.pihalf/3. Otherwise it is
                // lengthAnim1 below 0.75×speedRun, lengthAnim2 up to speedRun (with 0.0001
                // tolerance) and lengthAnim3 above.
                if (player.pos.z > player.param.height / 2 || Mathf.Abs(player.angleLean) > MathF.pihalf / 3)
                {
                    player.lengthAnim = 5;
                }
                else if (animSpeed < g_base.speedRun * 0.75f)
                {
                    player.lengthAnim = player.param.lengthAnim1;
                }
                else if (animSpeed < g_base.speedRun + 0.0001f)
                {
                    player.lengthAnim = player.param.lengthAnim2;
                }
                else
                {
                    player.lengthAnim = player.param.lengthAnim3;
                }

            }
            if (player.nState == (int)PLAYER_STATE.CATCH)
            {
                // A catching player picks a motion again only on the first step at or past each
                // multiple of 500. For example, with a step of 16, m_time 1010 passes (1010 % 500
                // = 10) and 1020 does not (20).
                if (m_time % 500 <= m_timeDelta)
                {
                    float dirAnim = 0;

                    if (bStop)
                    {
                        dirAnim = GetAngle(player.pos, m_ball.pos);
                    }
                    else
                    {
                        dirAnim = GetAngle(player.move);
                    }
                    float dirBall = GetAngle(player.pos, m_ball.pos);
                    // Above 0.4×speedRun the motion is 0. A heading within π/4 of the ball gives
                    // 1, and more than 3π/4 away gives 3. Sideways headings give 7 or 8 by sign in
                    // MODE.NORMAL, and 0 in any other mode.
                    if (GetLength(player.move) > g_base.speedRun * 0.4f)
                    {
                        player.nAnimMotion = 0;
                    }
                    else if (Mathf.Abs(GetCalcAngle(dirAnim - dirBall)) < (float)Math.PI / 4)
                    {
                        player.nAnimMotion = 1;
                    }
                    else if (Mathf.Abs(GetCalcAngle(dirAnim - dirBall)) > (float)Math.PI * 3 / 4)
                    {
                        player.nAnimMotion = 3;
                    }
                    else
                    {
                        if (m_nMode != (int)MODE.NORMAL)
                        {
                            player.nAnimMotion = 0;
                        }
                        else
                        {
                            if (GetCalcAngle(dirAnim - dirBall) < 0)
                            {
                                player.nAnimMotion = 7;
                            }
                            else
                            {
                                player.nAnimMotion = 8;
                            }
                        }
                    }
                }
            }
            else if (GetLength(player.pos, m_ball.pos) < 6)
            {
                // Within 6 units of the ball, STOP and TACKLED players pick a motion from the
                // angle between heading and ball; any other state gets 0.
                if (player.nState == (int)PLAYER_STATE.STOP || player.nState == (int)PLAYER_STATE.TACKLED)
                {
                    float dirAnim = 0;

                    if (bStop)
                    {
                        dirAnim = GetAngle(player.pos, m_ball.pos);
                    }
                    else
                    {
                        dirAnim = GetAngle(player.move);
                    }
                    float dirBall;

                    // The bearing to the ball is taken from posMoveTo only when the team ball is
                    // at least speedRun/2, the player is not in STOP, and the two bearings differ
                    // by at most 3π/4.
                    if (team.ball.speed < g_base.speedRun / 2 || player.nState == (int)PLAYER_STATE.STOP || Mathf.Abs(GetCalcAngle(GetAngle(player.pos, m_ball.pos) - GetAngle(player.posMoveTo, m_ball.pos))) > (float)Math.PI * 3 / 4)
                    {
                        dirBall = GetAngle(player.pos, m_ball.pos);
                    }
                    else
                    {
                        dirBall = GetAngle(player.posMoveTo, m_ball.pos);
                    }
                    // A difference under π/4 gives 4 and over 5π/6 gives 2. Beyond -2π/5 gives 7
                    // and beyond 2π/5 gives 8. The band left over goes to 5 or 6 through a test
                    // shifted by a quarter turn.
                    if (Mathf.Abs(GetCalcAngle(dirAnim - dirBall)) < (float)Math.PI / 4)
                    {
                        player.nAnimMotion = 4;
                    }
                    else if (Mathf.Abs(GetCalcAngle(dirAnim - dirBall)) > (float)Math.PI * 5 / 6)
                    {
                        player.nAnimMotion = 2;
                    }
                    else if (GetCalcAngle(dirAnim - dirBall) < -(float)Math.PI * 2 / 5)
                    {
                        player.nAnimMotion = 7;
                    }
                    else if (GetCalcAngle(dirAnim - dirBall) > (float)Math.PI * 2 / 5)
                    {
                        player.nAnimMotion = 8;
                    }
                    else if (GetCalcAngle(dirAnim + (float)Math.PI / 2 - dirBall) < (float)Math.PI / 2)
                    {
                        player.nAnimMotion = 5;
                    }
                    else
                    {
                        player.nAnimMotion = 6;
                    }
                }
                else
                {
                    player.nAnimMotion = 0;
                }
            }
            else
            {
                player.nAnimMotion = 0;
            }
            // The motion chosen for a motion below 10 goes to SetAnimTrack on every call.
            SetAnimTrack(team.n, player.i, player.nAnimMotion);
        }
        else
        {
            // Action motions refresh their track from timeAnimBegin to timeAnimEnd. Motions 17,
            // 18, 19, 32, 33 and 34 with a touch at or above half height are the exception and get
            // the track only from the kick to the end. Motions 23, 38, 24 and 39 switch to
            // lengthAnim3.
            if (player.timeAnimBegin <= m_time && m_time <= player.timeAnimEnd &&
               (player.vecTouch.z < player.param.height / 2 ||
               player.nAnimMotion != 17 && player.nAnimMotion != 18 && player.nAnimMotion != 19 &&
               player.nAnimMotion != 32 && player.nAnimMotion != 33 && player.nAnimMotion != 34))
            {
                if (player.nAnimMotion == 23 || player.nAnimMotion == 38 || player.nAnimMotion == 24 || player.nAnimMotion == 39)
                {
                    player.lengthAnim = player.param.lengthAnim3;
                }
                SetAnimTrack(team.n, player.i, player.nAnimMotion);
            }
            else if (player.timeAnimKick <= m_time && m_time <= player.timeAnimEnd)
            {
                if (player.nAnimMotion == 23 || player.nAnimMotion == 38 || player.nAnimMotion == 24 || player.nAnimMotion == 39)
                {
                    player.lengthAnim = player.param.lengthAnim3;
                }
                SetAnimTrack(team.n, player.i, player.nAnimMotion);
            }
            else if (m_time > player.timeAnimEnd)
            {
                // Once the action's end time has passed, the player falls back to motion 0.
                player.nAnimMotion = 0;
                SetAnimTrack(team.n, player.i, player.nAnimMotion);
            }
            else if (GetLength(player.pos, m_ball.pos) < 6)
            {
                // This branch runs before timeAnimBegin, or before the kick for the high-touch
                // exceptions. Unless this team's selected player made the last touch, a player
                // near the ball gets a reaction track chosen by the same angle bands. Only the
                // track changes; nAnimMotion keeps its value.
                if (m_nLastBallTouch != team.n || m_nLastBallTouchPlayer != team.nSel)
                {
                    float dirAnim = 0;
                    int nMotion;

                    if (bStop)
                    {
                        dirAnim = GetAngle(player.pos, m_ball.pos);
                    }
                    else
                    {
                        dirAnim = GetAngle(player.move);
                    }
                    float dirBall = GetAngle(player.pos, m_ball.pos);

                    // Unlike the test for motions below 10, this test has no STOP condition.
                    if (team.ball.speed < g_base.speedRun / 2 || Mathf.Abs(GetCalcAngle(GetAngle(player.pos, m_ball.pos) - GetAngle(player.posMoveTo, m_ball.pos))) > 3 * (float)Math.PI / 4)
                    {
                        dirBall = GetAngle(player.pos, m_ball.pos);
                    }
                    else
                    {
                        dirBall = GetAngle(player.posMoveTo, m_ball.pos);
                    }
                    if (Mathf.Abs(GetCalcAngle(dirAnim - dirBall)) < (float)Math.PI / 4)
                    {
                        nMotion = 4;
                    }
                    else if (Mathf.Abs(GetCalcAngle(dirAnim - dirBall)) > (float)Math.PI * 5 / 6)
                    {
                        nMotion = 2;
                    }
                    else if (GetCalcAngle(dirAnim - dirBall) < -(float)Math.PI * 2 / 5)
                    {
                        nMotion = 7;
                    }
                    else if (GetCalcAngle(dirAnim - dirBall) > (float)Math.PI * 2 / 5)
                    {
                        nMotion = 8;
                    }
                    else if (GetCalcAngle(dirAnim + (float)Math.PI / 2 - dirBall) < (float)Math.PI / 2)
                    {
                        nMotion = 5;
                    }
                    else
                    {
                        nMotion = 6;
                    }
                    SetAnimTrack(team.n, player.i, nMotion);
                }
            }
        }

        // The playback rate is movement speed / lengthAnim × speedAdjustTrack. For example, speed
        // 0.02, lengthAnim 4 and adjust 1 give 0.005, so a step of 16 advances fAnimTime by 0.08.
        animSpeed /= player.lengthAnim;
        animSpeed *= player.speedAdjustTrack;

        if (player.nAnimMotion == 20 || player.nAnimMotion == 35)
        {
            // The sliding sound plays only on the step where m_time has passed timeAnimKick by
            // less than m_timeDelta, so it sounds once per slide.
            if (player.timeAnimKick < m_time && m_time - player.timeAnimKick < m_timeDelta)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("sliding", 1f);
            }
        }

        // In these cases the clip holds still: timeAnimEnd moves forward by the step instead of
        // fAnimTime advancing. They are CHANCLE or QUICKTHROWIN after the kick, position 3 leaning
        // beyond MathF.pihalf/3, and FINALKICK after the kick.
        if ((player.nState == (int)PLAYER_STATE.CHANCLE || player.nState == (int)PLAYER_STATE.QUICKTHROWIN) && player.timeAnimKick < m_time)
        {
            player.timeAnimEnd += timeDelta;
        }
        else if (player.nPosition == 3 && player.angleLean > MathF.pihalf / 3)
        {
            player.timeAnimEnd += timeDelta;
        }
        else if (player.nState == (int)PLAYER_STATE.FINALKICK && player.timeAnimKick < m_time)
        {
            player.timeAnimEnd += timeDelta;
        }
        else player.fAnimTime += animSpeed * timeDelta;

        // Only the fractional part of fAnimTime is kept, so 1.07 becomes 0.07.
        player.fAnimTime -= (int)player.fAnimTime;
    }
}
