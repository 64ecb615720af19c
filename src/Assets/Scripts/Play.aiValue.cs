/*
 * Computer-side decision scoring for team n: each evaluator walks a fan of candidate targets (pass
 * spots around a teammate, dribble end points, or shot aim points), estimates how fast the
 * quickest opponent would have to move to cut the ball off or block a follow-up shot, turns that
 * into a score with GetPassSuccess, GetDribbleSuccess or GetShotSuccess, and keeps the best in the
 * shared m_ai record (fSuccess, nPlayer, nVAngle, pos). A candidate replaces the stored one only
 * when its score is strictly higher, so m_ai.fSuccess must hold a starting value before the first
 * evaluator call. The matching *End method then turns the stored winner into INPUTDATA and sets
 * m_team_[n].nComPlay, returning 0, or returns -1 when nothing qualified.
 */
using UnityEngine;

public partial class Play : MonoBehaviour
{
    /// <summary>
    /// Scores pass targets around teammate i. It works in 16 directions and at three radii each,
    /// starting from i's snapshot position. Targets within 10 to 25 height-scaled units of the ball
    /// take the short branch, and those at 25 or more take the long branch. Targets closer than 10
    /// fall through without a score.
    /// </summary>
    private void GetAiValueSetplay(int n, int i)
    {
        // A receiver whose sub-state flag 11 is set is not considered at all.
        if (m_player_[n, i].bStateSub_[11]) return;
        // Skips i when it is m_ai.player's index; m_ai.player's position and shot speed stand for
        // the passer in the angles and intercept checks below.
        if (m_ai.player.i == i) return;
        // In modes 17 and 18 no receiver is scored by this method.
        switch (m_nMode)
        {
            case 17:
            case 18:
                return;
        }
        float a;
        UnityEngine.Vector2 v2a, v2b, v2c;
        // オフサイドライン
        float fOffsideLine = GetOffsideLineAi(Inv(n));
        // For team 0 a receiver below the opponents' line, and for the other team one above it,
        // counts as beyond the line. Such a receiver is dropped only when both teams have more
        // than five players counted. For example, counts of 11 and 4 give Min 4, so the receiver
        // is still scored.
        if (n == 0 && fOffsideLine > m_ai.posPlayer_[n, i].y ||
            n != 0 && fOffsideLine < m_ai.posPlayer_[n, i].y)
        {
            if (Min(m_nPlayerCount2_[0], m_nPlayerCount2_[1]) > 5)
            {
                return;
            }
        }
        // The search radius computed next is speedRun * 0.751 times the ball-travel index for the
        // kicker-to-receiver distance, so receivers farther from the ball get a wider ring of
        // candidate spots.
        v2a = m_ai.posPlayer_[n, i];

        // 決め替え可能な長さ
        float length = g_base.speedRun * 0.751f * GetIndexBallMove(GetLength(m_ai.posKick, m_ai.posPlayer_[n, i]));

        // キックスピード
        float speedPass;
        // Kick power level is the kick distance divided by 2.5, truncated and capped at 15. A
        // 30-unit pass gives 12 and a 50-unit pass gives 15. speedPass is used only to time how
        // long the ball takes to reach each opponent.
        int len = (int)Min(15f, GetLength(m_ai.posKick, v2a) / 2.5f);
        speedPass = GetKickSpeed(len, 0, n);
        // angle1 is the absolute turn between the selected player's approach to the ball and the
        // ball-to-receiver direction. The nVAngle derived from it is used only by the lofted-ball
        // rescoring in the long branch.
        float angle1 = Mathf.Abs(GetCalcAngle(GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick) - GetAngle(m_ai.posKick, v2a)));
        int nVAngle = GetVAngle(GetLength(m_ai.posKick, v2a), true, false, angle1);
        // r picks one of 16 directions in PI/8 (22.5 degree) steps. k scales the radius to one
        // third, two thirds or the full a.
        for (int r = 0; r < 16; r++)
        {
            for (int k = 0; k < 3; k++)
            {
                a = length;
                // The cut applies only when the receiver is moving faster than speedRun/4 and the
                // candidate direction is more than 90 degrees away from his running direction.
                if (g_base.speedRun / 4 < GetLength(m_player_[n, i].move) &&
                    Mathf.Abs(GetCalcAngle(r * Mathf.PI / 8 - GetAngle(m_player_[n, i].move))) > Mathf.PI / 2)
                {	// 受け取り人が浮き球をじっとみている
                    // The penalty is a flat speedRun * 250 subtracted from the reach, so spots
                    // behind a running receiver are placed closer in.
                    a -= g_base.speedRun * 250;
                }
                // 決め替え先
                v2b = GetUnitVector(r * Mathf.PI / 8) * a * (k + 1) / 3;

                // エリアチェック
                if (!IsFieldArea(v2a + v2b)) continue;

                // ang1 is the passer's facing (passer to ball), ang2 the pass direction (ball to
                // target) and ang3 the direction from the ball to the goal of team (n+1)%2, the
                // goal GetAiValueReserveBegin aims shots at.
                float ang1 = GetAngle(m_ai.player.pos, m_ai.posKick);
                float ang2 = GetAngle(m_ai.posKick, v2a + v2b);
                float ang3 = GetAngle(m_ai.posKick, GetGoalPos((n + 1) % 2));
                float speed;
                // The 10 and 25 bounds scale with g_ct.height / 104. With a height of 104 they are
                // 10 and 25 units, and with 208 they become 20 and 50.
                if (GetLength(m_ai.posKick, v2a + v2b) > 10f * g_ct.height / 104 &&
                    GetLength(m_ai.posKick, v2a + v2b) < 25f * g_ct.height / 104)
                {		// 決め替え先が10～25ｍ（0.38m/Dotとして）
                    // A short target is accepted when it lies within 90 degrees of the passer's
                    // facing, or in any direction once 4000 time units have passed since the
                    // restart.
                    if (Mathf.Abs(GetCalcAngle(ang2 - ang1)) < Mathf.PI / 2 ||		// 送る人が受け取る人をいる
                        m_timeRestart + 4000 < m_time)	// 再開して4秒立っているか？（敵がOFSにいるのにこっちだけ狙うことの防止用）
                    {
                        // In modes 19 and 20 the short branch is skipped. Such a target is then
                        // also under the long branch's 25-unit minimum, so it gets no score.
                        if (m_nMode != 19 && m_nMode != 20)
                        {
                            // 敵選手の到達最速（6m/S）
                            float min1 = 9999, min2 = 9999;
                            // For each opponent, ballTime is the frame count for the pass to reach
                            // him, capped at 250. He is projected forward by his move vector times
                            // ballTime, and GetInterceptSpeed returns the speed he needs to reach
                            // the ball's path plus the meeting point v2c.
                            for (int j = 0; j < m_nPlayerCount2_[Inv(n)]; j++)
                            {
                                int ballTime = Min(250, GetIndexBallMove(GetLength(m_ai.posKick,
                                    m_ai.posPlayer_[(n + 1) % 2, j]), speedPass));
                                // 正確には、ボールの現在位置から計算すべきだけど、速い球を連続で受けようとしたらワープして受けるので、ゲームとして面白くない。
                                speed = GetInterceptSpeed(out v2c, m_ai.posPlayer_[(n + 1) % 2, j] +
                                    m_player_[(n + 1) % 2, j].move * ballTime, m_ai.posKick, v2a + v2b);
                                // When the receiver is nearer to the meeting point than the
                                // opponent is, the required speed is raised to at least speedRun,
                                // so such a cut never counts as easier than plain running.
                                if (GetLength(v2a, v2c) < GetLength(m_ai.posPlayer_[(n + 1) % 2, j], v2c))
                                {
                                    speed = Max(speed, g_base.speedRun);//ボールより前にいるということ
                                }

                                // min1 ends as the lowest required speed over all opponents,
                                // meaning the most dangerous interceptor; it stays 9999 when there
                                // are no opponents.
                                min1 = Min(min1, speed);

                                // The opposing goalkeeper is left out of min2. For every other
                                // opponent, min2 measures how fast he must move to block a shot
                                // from the target toward goal at m_ai.player's shot speed.
                                if (j != m_nPlayerGk_[Inv(n)])
                                {
                                    speed = GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, j], v2a + v2b,
                                        GetGoalPos((n + 1) % 2), m_ai.player.param.speedShot);

                                    min2 = Min(min2, speed);
                                }
                            }

                            // 確率
                            if (m_timeRestart + 4000 < m_time)
                            {	// 再開して4秒立っているか？（敵がOFSにいるのにこっちだけ狙うことの防止用）
                                float fSuccess;
                                // The boolean argument is true when the target's y lies past
                                // fOffsideLine in the positive direction.
                                fSuccess = GetPassSuccess(min1, min2, ang2, ang3, (fOffsideLine < (v2a + v2b).y),
                                    m_ai.posKick, v2a, v2b, GetGoalPos((n + 1) % 2), (n + 1) % 2, ref m_ai.posPlayer_, g_base.speedRun2);
                                // Because the comparison is strict, on equal scores the earliest
                                // direction and radius tried keeps its place.
                                if (m_ai.fSuccess < fSuccess)
                                {
                                    m_ai.fSuccess = fSuccess;
                                    m_ai.nPlayer = i;

                                    // 角度
                                    float angle = GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick) - GetAngle(m_ai.posKick, v2a + v2b);
                                    angle = Mathf.Abs(GetCalcAngle(angle));
                                    m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, v2a + v2b), false, false, angle);
                                    m_ai.pos = v2a + v2b;
                                }
                            }
                            // This continue is reached for every short target that entered the
                            // branch, scored or not.
                            continue;
                        }
                    }
                }
                // Targets at 25 or more height-scaled units take the long-ball path.
                if (GetLength(m_ai.posKick, v2a + v2b) >= 25f * g_ct.height / 104)
                {	// 25m（0.38m/Dotとして）より大きい
                    // Since && binds tighter than ||, a long target passes when it is within 60
                    // degrees of the goal direction and within 120 degrees of the passer's facing,
                    // or in any direction once 4000 time units have passed since the restart.
                    if (Mathf.Abs(GetCalcAngle(ang2 - ang3)) < Mathf.PI / 3 &&			// とても良いハイパスで
                        Mathf.Abs(GetCalcAngle(ang2 - ang1)) < Mathf.PI * 2 / 3 ||		// 送る人が受け取る人がいる|| X = OFSを超えている
                        m_timeRestart + 4000 < m_time)	// 再開して4秒立っているか？（敵がOFSにいるのにこっちだけ狙うことの防止用）
                    {
                        // 敵選手の到達最速（8m/S）
                        float min1 = 9999, min2 = 9999;
                        // The same opponent sweep as the short branch, projecting each opponent by
                        // his move over the ball's travel time.
                        for (int j = 0; j < m_nPlayerCount2_[Inv(n)]; j++)
                        {
                            int ballTime = Min(250, GetIndexBallMove(GetLength(m_ai.posKick,
                                m_ai.posPlayer_[(n + 1) % 2, j]), speedPass));
                            // 正確には、ボールの現在位置から計算すべきだけど、速い球を連続で受けようとしたらワープして受けるので、ゲームとして面白くない。
                            speed = GetInterceptSpeed(out v2c, m_ai.posPlayer_[(n + 1) % 2, j] +
                                m_player_[(n + 1) % 2, j].move * ballTime, m_ai.posKick, v2a + v2b);
                            if (GetLength(v2a, v2c) < GetLength(m_ai.posPlayer_[(n + 1) % 2, j], v2c))
                            {
                                speed = Max(speed, g_base.speedRun);//ボールより前にいるということ
                            }

                            min1 = Min(min1, speed);

                            if (j != m_nPlayerGk_[Inv(n)])
                            {
                                speed = GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, j], v2a + v2b,
                                    GetGoalPos((n + 1) % 2), m_ai.player.param.speedShot);

                                min2 = Min(min2, speed);
                            }
                        }

                        // 確率
                        float fSuccess;
                        // Unlike the short branch, the long branch scores without waiting for the
                        // restart delay.
                        fSuccess = GetPassSuccess(min1, min2, ang2, ang3, (fOffsideLine < (v2a + v2b).y),
                            m_ai.posKick, v2a, v2b, GetGoalPos((n + 1) % 2), (n + 1) % 2, ref m_ai.posPlayer_, g_base.speedRun2);
                        // When the plain pass does not beat the stored best, the else-if below may
                        // rescore the same target as a lofted ball.
                        if (m_ai.fSuccess < fSuccess)
                        {
                            m_ai.fSuccess = fSuccess;
                            m_ai.nPlayer = i;
                            // 角度
                            float angle = GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick) - GetAngle(m_ai.posKick, v2a + v2b);
                            angle = Mathf.Abs(GetCalcAngle(angle));
                            m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, v2a + v2b), false, false, angle);
                            m_ai.pos = v2a + v2b;
                        }
                        else if (m_ai.vecTouch.y > -0.25f &&
                            Mathf.Abs(GetCalcAngle(ang1 - ang2)) < Mathf.PI * 0.6f ||		// 送る人が受け取る人がいる||	X = OFSを超えている
                            m_timeRestart + 4000 < m_time)	// 再開して4秒立っているか？（敵がOFSにいるのにこっちだけ狙うことの防止用）
                        {
                            // 敵選手の到達最速（6m/S）
                            min1 = 9999; min2 = 9999;
                            // This sweep passes nVAngle into GetInterceptSpeed, so the required
                            // speeds are those for a ball at that vertical angle.
                            for (int j = 0; j < m_nPlayerCount2_[Inv(n)]; j++)
                            {
                                int ballTime = Min(250, GetIndexBallMove(GetLength(m_ai.posKick,
                                    m_ai.posPlayer_[(n + 1) % 2, j]), speedPass));
                                // 正確には、ボールの現在位置から計算すべきだけど、速い球を連続で受けようとしたらワープして受けるので、ゲームとして面白くない。
                                speed = GetInterceptSpeed(out v2c, m_ai.posPlayer_[(n + 1) % 2, j] +
                                    m_player_[(n + 1) % 2, j].move * ballTime, m_ai.posKick, v2a + v2b, 0, nVAngle);
                                if (GetLength(v2a, v2c) < GetLength(m_ai.posPlayer_[(n + 1) % 2, j], v2c))
                                {
                                    speed = Max(speed, g_base.speedRun);//ボールより前にいるということ
                                }

                                min1 = Min(min1, speed);

                                if (j != m_nPlayerGk_[Inv(n)])
                                {
                                    speed = GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, j], v2a + v2b,
                                        GetGoalPos((n + 1) % 2), m_ai.player.param.speedShot);

                                    min2 = Min(min2, speed);
                                }
                            }

                            // 確率
                            if (m_timeRestart + 4000 < m_time)
                            {	// 再開して4秒立っているか？（敵がOFSにいるのにこっちだけ狙うことの防止用）
                                // The trailing true marks this call as the lofted variant of
                                // GetPassSuccess.
                                fSuccess = GetPassSuccess(min1, min2, ang2, ang3, (fOffsideLine < (v2a + v2b).y),
                                    m_ai.posKick, v2a, v2b, GetGoalPos((n + 1) % 2), (n + 1) % 2, ref m_ai.posPlayer_, g_base.speedRun2, true);
                                if (m_ai.fSuccess < fSuccess)
                                {
                                    m_ai.fSuccess = fSuccess;
                                    m_ai.nPlayer = i;

                                    // 角度
                                    float angle = GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick) - GetAngle(m_ai.posKick, v2a + v2b);
                                    angle = Mathf.Abs(GetCalcAngle(angle));
                                    // GetVAngle's first flag is true here, matching the lofted
                                    // rescoring, whereas the plain pass uses false.
                                    m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, v2a + v2b), true, false, angle);
                                    m_ai.pos = v2a + v2b;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Turns the best set-play pass into input. It acts when the best score exceeds 2, a higher bar
    /// than the 0 used by the other End methods, or when 4000 time units have passed since the
    /// restart regardless of score.
    /// </summary>
    private int GetAiValueSetplayEnd(ref INPUTDATA input, int n)
    {
        if (m_ai.fSuccess > 2 ||
            m_timeRestart + 4000 < m_time)
        {	// 再開して4秒立っているか？（敵がOFSにいるのにこっちだけ狙うことの防止用）
            UnityEngine.Vector2 v2 = m_ai.pos;

            // Target coordinates are truncated to integers.
            input.nX = (int)v2.x;
            input.nY = (int)v2.y;

            // The angle is shifted by half a sector (PI/16), divided into PI/8 sectors and offset
            // by 8. A pass along angle 0 gives 0.5, truncated to 0, then 8. One at PI/2 gives 4.5,
            // then 4, then 12.
            float ang = GetAngle(m_ai.posKick, v2) + Mathf.PI / 16;
            int n1 = (int)(ang / (Mathf.PI / 8)) + 8;
            input.nIAngle = n1;
            input.nVAngle = m_ai.nVAngle;
            // When no receiver was stored (-1), input.nPlayer falls back to 0.
            if (m_ai.nPlayer == -1)
            {
                input.nPlayer = 0;
            }
            else
            {
                input.nPlayer = m_ai.nPlayer;
            }

            // Kick strength is the distance from m_ai.player to the target divided by 4, capped at
            // 12. A 30-unit pass gives 7, and 60 units gives 15, clipped to 12.
            input.nSpeed = Min(12, (int)(GetLength(m_ai.player.pos, new Vector2(input.nX, input.nY)) / 4));

            // nComPlay 2 marks a set-play pass; the dribble and receive paths store 1 and the
            // reserve path 0.
            m_team_[n].nComPlay = 2;
            return 0;
        }
        return -1;
    }
    /// <summary>
    /// Has no body, so the dribble pass needs no preparation before GetAiValueDribble.
    /// </summary>
    private void GetAiValueDribbleBegin(int n)
    {
    }
    /// <summary>
    /// Scores 16 dribble directions at step r. The judged end point lies 6 + 3r units from the ball
    /// (6 at r=0, 12 at r=2), and the stored target v2e one unit further out.
    /// </summary>
    private void GetAiValueDribble(int n, int r)
    {
        float ang;
        // In modes 13 and 14 only the first step (r == 0) is evaluated.
        if (m_nMode == 13 || m_nMode == 14)
        {	// キーパー持ってから4ｍ以上進んだらゴールエリアをdefending
            if (r > 0) return;
        }
        for (int p = 0; p < 16; p++)
        {
            if (m_nMode == 13 || m_nMode == 14)
            {	// キーパー持ってから4ｍ以上進んだらゴールエリアをdefending
                // In these modes only angle 7*PI/8 is kept when m_ai.player is at negative x, and
                // only PI/8 at positive x. At x exactly 0 neither filter applies and all 16
                // directions are scored.
                if (m_ai.player.pos.x < 0 && p != 7 ||
                    m_ai.player.pos.x > 0 && p != 1) continue;
            }
            // When the ball is moving faster than speedRun/4 and p points more than 135 degrees
            // away from its travel, the direction is dropped if an opponent stands within 2.5
            // units of the point 2.5 units from the ball toward GetGoalPos(Inv(n)).
            if (m_ball.speed > g_base.speedRun / 4)
            {
                if (Mathf.Abs(GetCalcAngle(GetAngle(m_ball.vec) - p * Mathf.PI / 8)) > Mathf.PI * 3 / 4)
                {// 逆ドリくない
                    UnityEngine.Vector2 posGoal = GetUnitVector(GetAngle(m_ai.posKick, GetGoalPos(Inv(n))));
                    // GetNearPlayer returning anything other than -1 means such an opponent was
                    // found.
                    if (GetNearPlayer(Inv(n), ref m_ai.posPlayer_, m_ai.posKick + posGoal * 2.5f, 2.5f) != -1) continue;
                }
            }

            // v2d is the judged reach and v2e the stored target one unit further along the same
            // direction.
            UnityEngine.Vector2 posKick = m_ai.posKick;
            UnityEngine.Vector2 v2b, v2c, v2d, v2e;
            // The four segments below are the field borders pulled in by 0.5. A direction whose
            // path from the ball crosses any of them is skipped, which keeps the target inside
            // that inset rectangle.
            v2d = GetUnitVector(p * Mathf.PI / 8) * (7 + r * 3 - 1);
            v2e = GetUnitVector(p * Mathf.PI / 8) * (7 + r * 3 - 1 + 1);

            // エリアチェック
            // エリア内か？（終点のエリアチック）
            if (GetCrossPoint(out v2b, posKick, posKick + v2d,
                new UnityEngine.Vector2(-g_ct.width / 2 + 0.5f, -g_ct.height / 2 + 0.5f),
                new UnityEngine.Vector2(-g_ct.width / 2 + 0.5f, g_ct.height / 2 - 0.5f)) ||
                GetCrossPoint(out v2b, posKick, posKick + v2d,
                new UnityEngine.Vector2(g_ct.width / 2 - 0.5f, -g_ct.height / 2 + 0.5f),
                new UnityEngine.Vector2(g_ct.width / 2 - 0.5f, g_ct.height / 2 - 0.5f)) ||
                GetCrossPoint(out v2b, posKick, posKick + v2d,
                new UnityEngine.Vector2(-g_ct.width / 2 + 0.5f, -g_ct.height / 2 + 0.5f),
                new UnityEngine.Vector2(g_ct.width / 2 - 0.5f, -g_ct.height / 2 + 0.5f)) ||
                GetCrossPoint(out v2b, posKick, posKick + v2d,
                new UnityEngine.Vector2(-g_ct.width / 2 + 0.5f, g_ct.height / 2 - 0.5f),
                new UnityEngine.Vector2(g_ct.width / 2 - 0.5f, g_ct.height / 2 - 0.5f))) continue;

            // キックスピード
            int len = Max(1, Min(15, (int)((7 + r * 3 - 1) / 2.51)));	// 2.5:1Dotの距離
            // len is (6 + 3r) / 2.51 truncated and clamped to 1..15, giving 2 at r=0 and 3 at r=1.
            // While a kick motion is in progress it is raised to at least 2.
            if (m_ball.nKick != 0)
            {	// キックモーション中
                len = Max(2, len);
            }
            // GetDribbleSpeed takes m_ai.player by ref, so it can read or change that shared
            // record.
            float speedKick = GetDribbleSpeed(len, ref m_ai.player);

            // v2c is the unit vector of direction p; every judged point below is posKick plus v2c
            // times length.
            ang = p * Mathf.PI / 8;
            v2c = GetUnitVector(ang);

            // 判定線終点
            float length = GetLengthBallMove(1501, speedKick, 0);
            float min1 = 9999, min2 = 9999;
            UnityEngine.Vector2 posCross;
            float speed, length1;
            // プレスからの距離
            for (int j = 0; j < m_nPlayerCount2_[Inv(n)]; j++)
            {
                // Each opponent's path runs from his live position to his snapshot position
                // advanced by move * 401. If that path crosses the judgement segment, his margin
                // is 0.
                if (GetCrossPoint(out posCross, posKick, posKick + v2c * length,
                (UnityEngine.Vector2)m_player_[(n + 1) % 2, j].pos, m_ai.posPlayer_[(n + 1) % 2, j] + m_player_[(n + 1) % 2, j].move * 401))
                {
                    length1 = 0;
                }
                else
                {
                    // Otherwise the margin is the distance GetLength reports between the segment's
                    // end point and his path.
                    length1 = GetLength(out posCross, posKick + v2c * length, (UnityEngine.Vector2)m_player_[(n + 1) % 2, j].pos,
                        m_ai.posPlayer_[(n + 1) % 2, j] + m_player_[(n + 1) % 2, j].move * 401, true);
                }
                {
                    // An opponent within 60 degrees of the dribble direction, seen from the ball,
                    // has his margin doubled.
                    if (Mathf.Abs(GetCalcAngle(GetAngle(posKick, m_ai.posPlayer_[(n + 1) % 2, j]) - GetAngle(v2c))) < Mathf.PI / 3)
                    {
                        length1 *= 2;
                    }
                }
                // min1 is the smallest margin scaled by 1/1501. It stays 9999 when there are no
                // opponents.
                min1 = Min(min1, length1 / 1501);	// gTemp.jiはこれ以上伸ばしたくない数値

                // プレスから逆ドリされる距離
                if (Mathf.Abs(GetCalcAngle(ang - GetAngle(posKick + v2c * length, GetGoalPos(Inv(n))))) < Mathf.PI / 2 && r > 0 &&
                    IsDefendingThird(Inv(n), posKick + v2c * length))
                {	// 前進OK && gTemp.jiは最初でなく前進している&& gTemp.jiはディフェンディングサード
                    speed = GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, j], posKick + v2c * length,
                        GetGoalPos((n + 1) % 2), m_ai.player.param.speedShot);
                    min2 = Min(min2, speed);
                }
                else
                {
                    min2 = 0;
                }
            }

            // ゴールまでround(m
            GetLength(out posCross, posKick + v2c * length, posKick, GetGoalPos((n + 1) % 2), true);
            length1 = GetLength(posKick, posCross);
            float fSuccess;

            // 確率
            fSuccess = GetDribbleSuccess(min1, min2, length1,
                (posKick + v2e).y > m_team_[Inv(n)].fOffsideLine && (posKick + v2e).y < g_ct.height / 2 - 10,
                g_base.speedRun2);
            // The winner is credited to the selected player with a ground ball (nVAngle 0), and
            // the stored target is the further point v2e.
            if (m_ai.fSuccess < fSuccess)
            {
                m_ai.fSuccess = fSuccess;
                m_ai.nPlayer = m_team_[n].nSel;
                m_ai.nVAngle = 0;
                m_ai.pos = posKick + v2e;
            }
        }
    }
    /// <summary>
    /// Turns a positive dribble score into input; a score of 0 or less returns -1 and leaves input
    /// unchanged.
    /// </summary>
    private int GetAiValueDribbleEnd(ref INPUTDATA input, int n)
    {
        if (m_ai.fSuccess > 0)
        {
            UnityEngine.Vector2 v2 = m_ai.pos;
            input.nX = (int)v2.x;
            input.nY = (int)v2.y;

            // nState 1 marks a dribble, as opposed to the 4 written by GetAiValueReserveEnd.
            input.nState = 1;
            // The direction is stored in units of PI/128: PI/2 becomes 64 and PI becomes 128.
            input.nDribbleAngle = (int)(GetAngle(m_ai.posKick, v2) * (128 / Mathf.PI));

            input.nVAngle = 0;

            // Touch strength is the distance from m_ai.player to the target divided by 2.5,
            // clamped to 1..15. A 7-unit target gives 2.
            input.nSpeed = Max(1, Min(15, (int)(GetLength(m_ai.player.pos, v2) / 2.5f)));
            // nPlayer -1 means no receiver. Clearing nCatchAuto and bDribbleAuto and setting
            // nComPlay to 1 hands the move to the computer dribble.
            input.nPlayer = -1;
            m_team_[n].nCatchAuto = -1;
            m_team_[n].bDribbleAuto = false;
            m_team_[n].nComPlay = 1;
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// Has no body, so receiving needs no preparation before GetAiValueReceive.
    /// </summary>
    private void GetAiValueReceiveBegin(int n) { }
    /// <summary>
    /// Scores directions exactly as GetAiValueDribble does, but without the mode 13/14 restrictions
    /// and the moving-ball filter.
    /// </summary>
    private void GetAiValueReceive(int n, int r)
    {
        float ang;
        // Each p is one of 16 headings PI/8 apart; v2d and v2e are its judged and stored
        // distances, 6 + 3r and 7 + 3r.
        for (int p = 0; p < 16; p++)
        {
            UnityEngine.Vector2 posKick = m_ai.posKick;
            UnityEngine.Vector2 v2b, v2c, v2d, v2e;
            v2d = GetUnitVector(p * Mathf.PI / 8) * (7 + r * 3 - 1);
            v2e = GetUnitVector(p * Mathf.PI / 8) * (7 + r * 3 - 1 + 1);

            // エリアチェック
            // エリア内か？（終点のエリアチック）
            if (GetCrossPoint(out v2b, posKick, posKick + v2d,
                new UnityEngine.Vector2(-g_ct.width / 2 + 0.5f, -g_ct.height / 2 + 0.5f),
                new UnityEngine.Vector2(-g_ct.width / 2 + 0.5f, g_ct.height / 2 - 0.5f)) ||
                GetCrossPoint(out v2b, posKick, posKick + v2d,
                new UnityEngine.Vector2(g_ct.width / 2 - 0.5f, -g_ct.height / 2 + 0.5f),
                new UnityEngine.Vector2(g_ct.width / 2 - 0.5f, g_ct.height / 2 - 0.5f)) ||
                GetCrossPoint(out v2b, posKick, posKick + v2d,
                new UnityEngine.Vector2(-g_ct.width / 2 + 0.5f, -g_ct.height / 2 + 0.5f),
                new UnityEngine.Vector2(g_ct.width / 2 - 0.5f, -g_ct.height / 2 + 0.5f)) ||
                GetCrossPoint(out v2b, posKick, posKick + v2d,
                new UnityEngine.Vector2(-g_ct.width / 2 + 0.5f, g_ct.height / 2 - 0.5f),
                new UnityEngine.Vector2(g_ct.width / 2 - 0.5f, g_ct.height / 2 - 0.5f))) continue;

            // キックスピード
            int len = Max(1, Min(15, (int)((7 + r * 3 - 1) / 2.51)));	// 2.5:1Dotの距離
            // Kick strength follows the same (6 + 3r) / 2.51 rule clamped to 1..15, with a floor
            // of 2 during a kick motion.
            if (m_ball.nKick != 0)
            {	// キックモーション中
                len = Max(2, len);
            }
            float speedKick = GetDribbleSpeed(len, ref m_ai.player);

            ang = p * Mathf.PI / 8;
            v2c = GetUnitVector(ang);

            // 判定線終点
            float length = GetLengthBallMove(1501, speedKick, 0);
            float min1 = 9999, min2 = 9999;
            UnityEngine.Vector2 posCross;
            float speed, length1;
            // プレスからの距離
            for (int j = 0; j < m_nPlayerCount2_[Inv(n)]; j++)
            {
                // A crossing of an opponent's predicted 401-unit path gives a margin of 0;
                // otherwise the end point's distance to that path is used.
                if (GetCrossPoint(out posCross, posKick, posKick + v2c * length,
                (UnityEngine.Vector2)m_player_[(n + 1) % 2, j].pos, m_ai.posPlayer_[(n + 1) % 2, j] + m_player_[(n + 1) % 2, j].move * 401))
                {
                    length1 = 0;
                }
                else
                {
                    length1 = GetLength(out posCross, posKick + v2c * length, (UnityEngine.Vector2)m_player_[(n + 1) % 2, j].pos,
                        m_ai.posPlayer_[(n + 1) % 2, j] + m_player_[(n + 1) % 2, j].move * 401, true);
                }
                {
                    // Opponents within 60 degrees of the direction have their margin doubled
                    // before the minimum is taken.
                    if (Mathf.Abs(GetCalcAngle(GetAngle(posKick, m_ai.posPlayer_[(n + 1) % 2, j]) - GetAngle(v2c))) < Mathf.PI / 3)
                    {
                        length1 *= 2;
                    }
                }
                min1 = Min(min1, length1 / 1501);	// gTemp.jiはこれ以上伸ばしたくない数値

                // プレスから逆ドリされる距離
                if (Mathf.Abs(GetCalcAngle(ang - GetAngle(posKick + v2c * length, GetGoalPos(Inv(n))))) < Mathf.PI / 2 && r > 0 &&
                    IsDefendingThird(Inv(n), posKick + v2c * length))
                {	// 前進OK && gTemp.jiは最初でなく前進している&& gTemp.jiはディフェンディングサード
                    speed = GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, j], posKick + v2c * length,
                        GetGoalPos((n + 1) % 2), m_ai.player.param.speedShot);
                    min2 = Min(min2, speed);
                }
                else
                {
                    min2 = 0;
                }
            }

            // ゴールまでround(m
            GetLength(out posCross, posKick + v2c * length, posKick, GetGoalPos((n + 1) % 2), true);
            length1 = GetLength(posKick, posCross);
            float fSuccess;

            // 確率
            fSuccess = GetDribbleSuccess(min1, min2, length1,
                (posKick + v2e).y > m_team_[Inv(n)].fOffsideLine && (posKick + v2e).y < g_ct.height / 2 - 10,
                g_base.speedRun2);
            // Strictly better scores overwrite m_ai with the selected player, a ground ball and
            // the target v2e.
            if (m_ai.fSuccess < fSuccess)
            {
                m_ai.fSuccess = fSuccess;
                m_ai.nPlayer = m_team_[n].nSel;
                m_ai.nVAngle = 0;
                m_ai.pos = posKick + v2e;
            }
        }
    }
    /// <summary>
    /// Builds the same dribble input as GetAiValueDribbleEnd: state 1, direction in PI/128 units,
    /// strength distance / 2.5 clamped to 1..15, no receiver, and nComPlay 1.
    /// </summary>
    private int GetAiValueReceiveEnd(ref INPUTDATA input, int n)
    {
        if (m_ai.fSuccess > 0)
        {
            UnityEngine.Vector2 v2 = m_ai.pos;
            input.nX = (int)v2.x;
            input.nY = (int)v2.y;

            input.nState = 1;
            input.nDribbleAngle = (int)(GetAngle(m_ai.posKick, v2) * (128 / Mathf.PI));

            input.nVAngle = 0;

            input.nSpeed = Max(1, Min(15, (int)(GetLength(m_ai.player.pos, v2) / 2.5f)));
            input.nPlayer = -1;
            m_team_[n].nCatchAuto = -1;
            m_team_[n].bDribbleAuto = false;
            m_team_[n].nComPlay = 1;
            return 0;
        }
        return -1;
    }
    /// <summary>
    /// Prepares shot candidates for the reserve decision. It runs only when the ball's y is 0 or
    /// more and the mode is 0 or 15 to 18.
    /// </summary>
    private void GetAiValueReserveBegin(int n)
    {
        // 四角くらいなら、判定しない。
        if (m_ai.posKick.y < 0) return;

        switch (m_nMode)
        {
            case 15:
            case 16:
            case 17:
            case 18:
            case 0: break;
            default: return;
        }

        float r;
        UnityEngine.Vector2 v2, v2b;
        float shotRate;
        // A touch vector with y at or below -0.25 cuts the assumed shot speed to 75 percent.
        if (m_ai.vecTouch.y > -0.25f)
        {
            shotRate = m_ai.player.param.speedShot;
        }
        else
        {
            shotRate = m_ai.player.param.speedShot * 0.75f;
        }
        v2 = GetGoalPos((n + 1) % 2);
        float angPlayer = GetAngle(m_ai.player.pos, m_ai.posKick);

        // Shots are tried only while m_ai.nPlayer is -1, so a stored pass receiver suppresses
        // them.
        if (m_ai.nPlayer == -1)
        {	// ボール持っている
            float angle, length;
            // Five random tries. Random.Range(0, 9) yields 0..8, so the aim point moves along x by
            // -3.5 to +3.5 in 0.875 steps around the goal position.
            for (int j = 0; j < 5; j++)
            {
                int n1 = UnityEngine.Random.Range(0, 8 + 1);
                v2b = new UnityEngine.Vector2((n1 - 4) * 0.875f, 0);
                r = GetAngle(m_ai.posKick, v2 + v2b);
                // An aim is judged only when it lies within 120 degrees of the player's facing, or
                // when IsShotedArea(Inv(n)) holds for the ball position.
                if (Mathf.Abs(GetCalcAngle(r - angPlayer)) < Mathf.PI * 2 / 3 || IsShotedArea(Inv(n), m_ai.posKick))
                {
                    float min = 9999, speed, rate;
                    for (int i = 0; i < m_nPlayerCount2_[Inv(n)]; i++)
                    {
                        // Halving every non-goalkeeper's required speed makes field players count
                        // as more dangerous blockers than the goalkeeper.
                        speed = GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, i], m_ai.posKick, v2 + v2b, shotRate);
                        if (i != m_nPlayerGk_[Inv(n)])
                        {	// キーパー以外
                            speed /= 2;
                        }
                        min = Min(min, speed);
                    }
                    // The smallest required speed is multiplied by 4 inside the area
                    // IsShotedArea((n + 1) % 2) reports, by 3 within 22.5 units of the goal, and
                    // by 2 otherwise. A minimum of 3 within 22.5 units passes 9 to GetShotSuccess.
                    if (IsShotedArea((n + 1) % 2, m_ai.posKick))
                    {	// ガードエリア内
                        rate = 4;
                    }
                    else if (GetLength(v2, m_ai.posKick) < 22.5f)
                    {
                        rate = 3;
                    }
                    else
                    {
                        rate = 2;
                    }
                    float fSuccess = GetShotSuccess(min * rate, g_base.speedRun2);
                    if (m_ai.fSuccess < fSuccess)
                    {
                        m_ai.fSuccess = fSuccess;
                        // nPlayer stays -1 so the End method and later reserve passes treat this
                        // as a shot.
                        m_ai.nPlayer = -1;
                        // 角度
                        float angle1 = GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick) - GetAngle(m_ai.posKick, v2 + v2b);
                        angle1 = Mathf.Abs(GetCalcAngle(angle1));
                        // GetVAngle's second flag is true only for shots.
                        m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, v2 + v2b), false, true, angle1);

                        // The stored target lies 5 units beyond the aim point along the shot line.
                        angle = GetAngle(m_ai.posKick, v2 + v2b); length = GetLength(m_ai.posKick, v2 + v2b);
                        m_ai.pos = m_ai.posKick + GetUnitVector(angle) * (length + 5);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Re-scores passes to the one receiver already stored in m_ai.nPlayer, using a single radius
    /// fraction (q + 1) / 3 over 16 directions. Nothing happens when no receiver is stored (-1).
    /// </summary>
    private void GetAiValueReserve(int n, int q)
    {
        // オフサイドライン
        float fOffsideLine = GetOffsideLineAi(Inv(n));
        // p is read once, so later updates to m_ai.nPlayer inside the loop keep the same receiver.
        int p = m_ai.nPlayer;
        if (p != -1)
        {
            UnityEngine.Vector2 v2a, v2b, v2c;
            v2a = m_ai.posPlayer_[n, p];

            // 決め替え可能な長さ
            float length = g_base.speedRun * 0.751f * GetIndexBallMove(GetLength(m_ai.posKick, m_ai.posPlayer_[n, p]));

            // キックスピード
            float speedPass;
            // Kick power is distance / 2.5 truncated and capped at 15, used for the opponents'
            // ball-time projection.
            int len = (int)Min(15f, GetLength(m_ai.posKick, v2a) / 2.5f);
            speedPass = GetKickSpeed(len, 0, n);
            int r;
            float a;
            float angle1 = Mathf.Abs(GetCalcAngle(GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick) - GetAngle(m_ai.posKick, v2a)));
            // This nVAngle feeds only the lofted rescoring in the long branch.
            int nVAngle = GetVAngle(GetLength(m_ai.posKick, v2a), true, false, angle1);
            // Unlike GetAiValueSetplay there is no receiver-side filter: one radius, 16
            // directions.
            for (r = 0; r < 16; r++)
            {
                a = length;
                // A receiver running faster than speedRun/4 loses speedRun * 250 of reach for
                // directions more than 90 degrees off his run.
                if (g_base.speedRun / 4 < GetLength(m_player_[n, p].move) &&
                    Mathf.Abs(GetCalcAngle(r * Mathf.PI / 8 - GetAngle(m_player_[n, p].move))) > Mathf.PI / 2)
                {	// 受け取り人が浮き球をじっとみている
                    a -= g_base.speedRun * 250;
                }
                // 決め替え先
                v2b = GetUnitVector(r * Mathf.PI / 8) * a * (q + 1) / 3;

                // エリアチェック
                if (!IsFieldArea(v2a + v2b)) continue;

                // ang1 is the passer's facing, ang2 the pass direction and ang3 the direction to
                // the goal shots are aimed at.
                float ang1 = GetAngle(m_ai.player.pos, m_ai.posKick);
                float ang2 = GetAngle(m_ai.posKick, v2a + v2b);
                float ang3 = GetAngle(m_ai.posKick, GetGoalPos((n + 1) % 2));
                float speed;
                // Short targets here have no lower bound: anything under 25 height-scaled units
                // qualifies.
                if (GetLength(m_ai.posKick, v2a + v2b) < 25f * g_ct.height / 104)
                {	// 25m（0.38m/Dotとして）より小さい
                    // Besides the facing test, a target also passes in mode 0 after
                    // m_timeComPlayDribble exceeds 6000, or in other modes 4000 time units after
                    // the restart.
                    if (Mathf.Abs(GetCalcAngle(ang2 - ang1)) < Mathf.PI / 2 ||		// 送る人が受け取る人をいる
                        (m_nMode == 0 && m_timeComPlayDribble > 6000) ||
                        (m_nMode != 0 && m_timeRestart + 4000 < m_time))	// 再開して4秒立っているか？（敵がOFSにいるのにこっちだけ狙うことの防止用）
                    {
                        // 敵選手の到達最速（6m/S）
                        float min1 = 9999, min2 = 9999;
                        // The opponent sweep matches the set-play one: project by move over the
                        // capped ball time, then raise the speed to speedRun when the receiver is
                        // nearer the meeting point.
                        for (int j = 0; j < m_nPlayerCount2_[Inv(n)]; j++)
                        {
                            int ballTime = Min(250, GetIndexBallMove(GetLength(m_ai.posKick,
                                m_ai.posPlayer_[(n + 1) % 2, j]), speedPass));
                            // 正確には、ボールの現在位置から計算すべきだけど、速い球を連続で受けようとしたらワープして受けるので、ゲームとして面白くない。
                            speed = GetInterceptSpeed(out v2c, m_ai.posPlayer_[(n + 1) % 2, j] +
                                m_player_[(n + 1) % 2, j].move * ballTime, m_ai.posKick, v2a + v2b);
                            if (GetLength(v2a, v2c) < GetLength(m_ai.posPlayer_[(n + 1) % 2, j], v2c))
                            {
                                speed = Max(speed, g_base.speedRun);//ボールより前にいるということ
                            }

                            min1 = Min(min1, speed);

                            if (j != m_nPlayerGk_[Inv(n)])
                            {
                                speed = GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, j], v2a + v2b,
                                    GetGoalPos((n + 1) % 2), m_ai.player.param.speedShot);

                                min2 = Min(min2, speed);
                            }
                        }

                        // 確率
                        float fSuccess;
                        // Short targets are scored at once; there is no restart delay on scoring
                        // here.
                        fSuccess = GetPassSuccess(min1, min2, ang2, ang3,
                            (fOffsideLine < (v2a + v2b).y), m_ai.posKick, v2a, v2b, GetGoalPos((n + 1) % 2),
                            (n + 1) % 2, ref m_ai.posPlayer_, g_base.speedRun2);
                        if (m_ai.fSuccess < fSuccess)
                        {
                            m_ai.fSuccess = fSuccess;
                            m_ai.nPlayer = p;

                            // 角度
                            float angle = GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick) - GetAngle(m_ai.posKick, v2a + v2b);
                            angle = Mathf.Abs(GetCalcAngle(angle));
                            m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, v2a + v2b), false, false, angle);
                            m_ai.pos = v2a + v2b;
                        }
                        // The continue keeps an accepted short target out of the long branch
                        // whether or not it won.
                        continue;
                    }
                }
                // Long targets are accepted with the same precedence as the set-play long branch,
                // with the mode-0 dribble timer as an extra way in.
                if (GetLength(m_ai.posKick, v2a + v2b) >= 25f * g_ct.height / 104)
                {	// 25m（0.38m/Dotとして）より大きい
                    if (Mathf.Abs(GetCalcAngle(ang2 - ang3)) < Mathf.PI / 3 &&			// とても良いハイパスで
                        Mathf.Abs(GetCalcAngle(ang2 - ang1)) < Mathf.PI * 2 / 3 ||		// 送る人が受け取る人がいる|| X = OFSを超えている
                        (m_nMode == 0 && m_timeComPlayDribble > 6000) ||
                        (m_nMode != 0 && m_timeRestart + 4000 < m_time))	// 再開して4秒立っているか？（敵がOFSにいるのにこっちだけ狙うことの防止用）
                    {
                        // 敵選手の到達最速（8m/S）
                        float min1 = 9999, min2 = 9999;
                        // Opponents are projected along their move over the pass's travel time
                        // before the intercept check.
                        for (int j = 0; j < m_nPlayerCount2_[Inv(n)]; j++)
                        {
                            int ballTime = Min(250, GetIndexBallMove(GetLength(m_ai.posKick,
                                m_ai.posPlayer_[(n + 1) % 2, j]), speedPass));
                            // 正確には、ボールの現在位置から計算すべきだけど、速い球を連続で受けようとしたらワープして受けるので、ゲームとして面白くない。
                            speed = GetInterceptSpeed(out v2c, m_ai.posPlayer_[(n + 1) % 2, j] +
                                m_player_[(n + 1) % 2, j].move * ballTime, m_ai.posKick, v2a + v2b);
                            if (GetLength(v2a, v2c) < GetLength(m_ai.posPlayer_[(n + 1) % 2, j], v2c))
                            {
                                speed = Max(speed, g_base.speedRun);//ボールより前にいるということ
                            }

                            min1 = Min(min1, speed);

                            if (j != m_nPlayerGk_[Inv(n)])
                            {
                                speed = GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, j], v2a + v2b,
                                    GetGoalPos((n + 1) % 2), m_ai.player.param.speedShot);

                                min2 = Min(min2, speed);
                            }
                        }

                        // 確率
                        float fSuccess;
                        fSuccess = GetPassSuccess(min1, min2, ang2, ang3, (fOffsideLine < (v2a + v2b).y),
                            m_ai.posKick, v2a, v2b, GetGoalPos((n + 1) % 2), (n + 1) % 2, ref m_ai.posPlayer_, g_base.speedRun2);
                        if (m_ai.fSuccess < fSuccess)
                        {
                            m_ai.fSuccess = fSuccess;
                            m_ai.nPlayer = p;
                            // 角度
                            float angle = GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick) - GetAngle(m_ai.posKick, v2a + v2b);
                            angle = Mathf.Abs(GetCalcAngle(angle));
                            m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, v2a + v2b), false, false, angle);
                            m_ai.pos = v2a + v2b;
                        }
                        else if (m_ai.vecTouch.y > -0.25f)
                        {
                            // 敵選手の到達最速（6m/S）
                            min1 = 9999; min2 = 9999;
                            for (int j = 0; j < m_nPlayerCount2_[Inv(n)]; j++)
                            {
                                // This sweep uses the opponents' snapshot positions without
                                // projecting them along their move, and passes nVAngle for the
                                // lofted ball.
                                speed = GetInterceptSpeed(out v2c, m_ai.posPlayer_[(n + 1) % 2, j], m_ai.posKick, v2a + v2b, 0, nVAngle);
                                if (GetLength(v2a, v2c) < GetLength(m_ai.posPlayer_[(n + 1) % 2, j], v2c))
                                {
                                    speed = Max(speed, g_base.speedRun);//ボールより前にいるということ
                                }

                                min1 = Min(min1, speed);

                                if (j != m_nPlayerGk_[Inv(n)])
                                {
                                    speed = GetInterceptSpeed(m_ai.posPlayer_[(n + 1) % 2, j], v2a + v2b,
                                        GetGoalPos((n + 1) % 2), m_ai.player.param.speedShot);

                                    min2 = Min(min2, speed);
                                }
                            }

                            // 確率
                            fSuccess = GetPassSuccess(min1, min2, ang2, ang3,
                                (fOffsideLine < (v2a + v2b).y), m_ai.posKick, v2a, v2b,
                                GetGoalPos((n + 1) % 2), (n + 1) % 2, ref m_ai.posPlayer_, g_base.speedRun2, true);
                            if (m_ai.fSuccess < fSuccess)
                            {
                                m_ai.fSuccess = fSuccess;
                                m_ai.nPlayer = p;

                                // 角度
                                float angle = GetAngle(m_player_[n, m_team_[n].nSel].pos, m_ai.posKick) - GetAngle(m_ai.posKick, v2a + v2b);
                                angle = Mathf.Abs(GetCalcAngle(angle));
                                // The first GetVAngle flag is true for the lofted result, as in
                                // GetAiValueSetplay.
                                m_ai.nVAngle = GetVAngle(GetLength(m_ai.posKick, v2a + v2b), true, false, angle);
                                m_ai.pos = v2a + v2b;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Turns a positive reserve score, pass or shot, into input with state 4.
    /// </summary>
    private int GetAiValueReserveEnd(ref INPUTDATA input, int n)
    {
        if (m_ai.fSuccess > 0)
        {
            UnityEngine.Vector2 v2 = m_ai.pos;

            float ang, length;
            ang = GetAngle(m_ai.posKick, v2);
            // Random.Range(0, 7) yields 0..6. After subtracting 3, each step turns the aim by
            // PI/576, so the jitter is at most about 0.94 degrees either way.
            ang += (UnityEngine.Random.Range(0, 7) - 3) * Mathf.PI / 72 / 8;
            length = GetLength(m_ai.posKick, v2);
            // The target is rebuilt at the original distance along the jittered angle.
            v2 = m_ai.posKick + GetUnitVector(ang) * length;
            input.nX = (int)v2.x;
            input.nY = (int)v2.y;

            input.nState = 4;
            input.nDribbleAngle = (int)(GetAngle(m_ai.posKick, v2) * (128 / Mathf.PI));

            int n1;
            // Kick strength is 0.17 per unit of distance, truncated, with no clamp; it is one
            // higher when nVAngle exceeds 1. A 40-unit kick gives 6, or 7 with the higher vertical
            // angle.
            int nSpeed = (int)(GetLength(m_ai.posKick, v2) * 0.17f);
            if (m_ai.nVAngle > 1) nSpeed++;
            input.nVAngle = m_ai.nVAngle;
            input.nSpeed = nSpeed;
            // Direction sector uses the same half-sector shift and offset of 8 as
            // GetAiValueSetplayEnd.
            ang = GetAngle(m_ai.posKick, v2) + Mathf.PI / 16;
            n1 = (int)(ang / (Mathf.PI / 8)) + 8;
            input.nIAngle = n1;
            // A shot (nPlayer -1) is reported as player 0.
            if (m_ai.nPlayer == -1)
            {
                input.nPlayer = 0;
            }
            else
            {
                input.nPlayer = m_ai.nPlayer;
            }

            m_team_[n].nComPlay = 0;

            // ChangeCamera is called with the current look mode and angle and a value of 1500
            // whenever a reserve action is issued.
            ChangeCamera(m_nLook, g_.nLookAngle, 1500);
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// Always reports true, whatever n is.
    /// </summary>
    private bool GetComInputDataKicked(int n)
    {
        return true;
    }

}
