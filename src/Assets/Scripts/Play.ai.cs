/*
 * Chooses computer actions by predicting when and where a player can next touch the moving ball.
 * GetInterceptPosAndIndex steps a copy of the ball forward with CalcBall until the player could
 * run to it. The kick and touch helpers then call SetAiKickPos, which stores in the shared m_ai a
 * snapshot of the kicker and every player's position projected to that moment. The wrappers differ
 * only in the player state (32 or 34) or touch check they use.
 */
using UnityEngine;

public partial class Play : MonoBehaviour
{
    // 判定の元：蹴る選手・ボールに触れる時刻と位置・その時の全選手の位置
    private void SetAiKickPos(int n, int i, int time, Vector2 pos, Vector3 vecTouch)
    {
        m_ai.player = new PLAYER();
        m_ai.player.Clone(ref m_player_[n, i]);
        m_ai.timeKick = time;
        m_ai.posKick = pos;
        m_ai.vecTouch = vecTouch;
        m_ai.posPlayer_ = new Vector2[2, m_player_.GetLength(1)];
        for (int t = 0; t < 2; t++)
        {
            for (int j = 0; j < m_nPlayerCount2_[t]; j++)
            {
                // Linear projection with the current velocity: a player at (10, 0) moving (0.01,
                // 0) per ms is placed at (15, 0) when the kick is 500 ms away. Slots past
                // m_nPlayerCount2_ keep a zero vector.
                m_ai.posPlayer_[t, j] = (Vector2)m_player_[t, j].pos + m_player_[t, j].move * (time - m_time);
            }
        }
    }

    // 選手が状態nStateから蹴れるか（蹴れるならその位置で判定する）
    private bool GetComInputDataKickPos(ref INPUTDATA input, int n, int i, int nState)
    {
        int time;
        Vector2 pos;
        Vector3 vecTouch;
        if (!GetKickPosAndIndex(out time, out pos, out vecTouch, ref input, ref m_team_[n], ref m_player_[n, i], n, i, nState))
        {
            return false;
        }
        SetAiKickPos(n, i, time, pos, vecTouch);
        return true;
    }

    // 選手が次にボールに触れる位置（追いつけるならその位置で判定する）
    private bool GetComInputDataTouchPos(int n, int i)
    {
        int time;
        Vector2 pos;
        if (m_player_[n, i].bStateSub_[11]) return false;
        if (!GetInterceptPosAndIndex(out time, out pos, ref m_ball, n, m_player_[n, i].pos, m_player_[n, i].param.speed2, m_player_[n, i].move, 0))
        {
            return false;
        }
        SetAiKickPos(n, i, time, pos, m_player_[n, i].vecTouch);
        return true;
    }

    // シュート・パス
    private bool GetComInputDataKick(int n)
    {
        return GetComInputDataKickPos(ref m_input_[n], n, m_team_[n].nSel, 32);	// shootable_to
    }

    // ダイレクトシュート・ダイレクトパス
    private bool GetComInputDataDirectKick(int n)
    {
        return GetComInputDataKickPos(ref m_input_[n], n, m_team_[n].nSel, 34);	// ボールを待って蹴る
    }

    // 決めておいたパス先・シュートを、今蹴れるか
    private bool GetComInputDataReserve(int n)
    {
        return GetComInputDataKickPos(ref m_input_[n], n, m_team_[n].nSel, 32);	// shootable_to
    }

    // 決めておいたダイレクトのパス先・シュートを、今蹴れるか
    private bool GetComInputDataReserve2(int n)
    {
        return GetComInputDataKickPos(ref m_input_[n], n, m_team_[n].nSel, 34);	// ボールを待って蹴る
    }

    // セットプレー
    private bool GetComInputDataSetplay(ref INPUTDATA input, int n)
    {
        return GetComInputDataKickPos(ref input, n, m_team_[n].nSel, 32);	// shootable_to
    }

    // ドリブル
    private bool GetComInputDataDribble(int n)
    {
        return GetComInputDataTouchPos(n, m_team_[n].nSel);
    }

    // トラップ
    private bool GetComInputDataReceive(int n)
    {
        return GetComInputDataTouchPos(n, m_team_[n].nSel);
    }

    // 相手のドリブル：一番早くボールに追いつける選手が奪いに行く
    private void GetComInputDataDribbled(ref INPUTDATA input, int n)
    {
        int nPlayer = -1;
        int time, timeMin = 0;
        Vector2 pos, posMin = new Vector2();
        for (int i = 0; i < m_nPlayerCount2_[n]; i++)
        {
            if (m_player_[n, i].bStateSub_[11] || m_player_[n, i].bStateSub_[8]) continue;
            if (m_player_[n, i].nPosition == 3 && !IsPenaltyArea(n, (Vector2)m_ball.pos, 0f)) continue;	// GKはペナルティエリアの中だけ
            // The result flag is ignored, so a player who can't reach the ball still competes with
            // the estimated time he is given.
            GetInterceptPosAndIndex(out time, out pos, ref m_ball, n, m_player_[n, i].pos, m_player_[n, i].param.speed2, m_player_[n, i].move, 0);
            if (nPlayer == -1 || time < timeMin)
            {
                nPlayer = i;
                timeMin = time;
                posMin = pos;
            }
        }
        // With no eligible player the input and the three team fields are left as they were.
        if (nPlayer == -1) return;
        Vector2 posPlayer = (Vector2)m_player_[n, nPlayer].pos;
        input.nX = (int)posMin.x;
        input.nY = (int)posMin.y;
        input.nState = 1;
        // Converts radians to the 256-step dribble angle (128/π per radian), so π/2 becomes 64.
        input.nDribbleAngle = (int)(GetAngle(posPlayer, posMin) * 40.743664f);
        input.nVAngle = 0;
        // Strength is the distance over 2.5, clamped to 1..15: 20 units gives 8, 50 gives 15, and
        // anything under 5 gives 1.
        input.nSpeed = Max(1, Min(15, (int)(GetLength(posPlayer, posMin) / 2.5f)));
        input.nPlayer = nPlayer;
        m_team_[n].nCatchAuto = -1;
        m_team_[n].bDribbleAuto = false;
        m_team_[n].nComPlay = 1;
    }

    // ボールに追いつく位置と時刻（追いつけなければ、止まるかフィールドを出る位置）
    private bool GetInterceptPosAndIndex(out int time, out Vector2 pos, ref BALL ballIn, int n, Vector3 posPlayer, float speed, Vector2 move, int timeWait)
    {
        // Works on a copy, so the prediction leaves the caller's ball untouched; CALC_RANGE caps
        // how far ahead it looks.
        BALL ball = new BALL();
        ball.Clone(ref ballIn);
        Vector2 posStart = (Vector2)posPlayer + move * timeWait;	// 動き出すまでは今の動きのまま
        int timeElapsed = 0;
        pos = (Vector2)ball.pos;
        while (timeElapsed < CALC_RANGE)
        {
            CalcBall(ref ball, CALC_TIME, false);
            timeElapsed += CALC_TIME;
            // When the ball leaves the field, the search ends false with the exit time, and pos
            // keeps the last point inside.
            if (!IsFieldArea((Vector2)ball.pos))
            {
                time = m_time + timeElapsed;
                return false;
            }
            pos = (Vector2)ball.pos;
            // The point is reachable once the straight distance is within what the player covers
            // after the wait: at 0.01 per ms with no wait, a point 6 units away counts at 600 ms.
            if (GetLength(posStart, pos) <= speed * Max(0, timeElapsed - timeWait))
            {
                time = m_time + timeElapsed;
                return true;
            }
            if (ball.speed == 0f)
            {
                break;
            }
        }
        // After the ball stops or the range runs out, the time is the later of the simulated time
        // and the wait plus distance over speed; speed is floored at 0.001 so it never divides by
        // zero. The result is true only for a stopped ball.
        time = m_time + Max(timeElapsed, timeWait + (int)(GetLength(posStart, pos) / Max(0.001f, speed)));
        return ball.speed == 0f;
    }

    // 入力の方向へボールを運べる、ボールに近い選手
    private int GetNearAnglePlayer(ref INPUTDATA input, int n)
    {
        Vector2 posBall = (Vector2)m_ball.pos;
        float angleInput = GetAngle(posBall, new Vector2(input.nX, input.nY));
        int nPlayer = m_team_[n].nSel;
        float fMin = 9999f;
        for (int i = 0; i < m_nPlayerCount2_[n]; i++)
        {
            if (m_player_[n, i].bStateSub_[11]) continue;
            float length = GetLength((Vector2)m_player_[n, i].pos, posBall);
            float angle = Mathf.Abs(GetCalcAngle(GetAngle((Vector2)m_player_[n, i].pos, posBall) - angleInput));
            // A player lined up behind the ball facing the input direction scores his plain
            // distance, and one on the far side scores up to twice it, e.g. 10 versus 20 at 10
            // units. If every player is flagged with sub-state 11, nSel is returned.
            float f = length * (1f + angle / Mathf.PI);	// 逆向きなら2倍の距離
            if (f < fMin)
            {
                fMin = f;
                nPlayer = i;
            }
        }
        return nPlayer;
    }
}
