/*
 * Runs the per-frame match loop of Play and a set of looping tutorial coroutines that show touch
 * gestures on screen. Each coMoveShotFinger coroutine moves m_uiShade through fixed GetShotPos
 * points and switches the m_uiFinger, m_uiFinger2 and shade images on and off, dragging a slide
 * particle effect during swipes and pulsing m_planeCursorPoint2 at swipe ends. coDrawFinger must
 * run alongside them, because it is what keeps m_uiFinger on the shade's screen position each
 * frame. Update clamps the frame time, advances the clocks, runs the input, AI, team, player, ball
 * and mode steps in that order, refreshes the minute label, and reloads the play scene some time
 * after a successful shot. LateUpdate then draws and aims the camera, and the warmup buttons pick
 * a starting rondo score.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class Play : MonoBehaviour
{
	/// <summary>
	/// Loops forever through a swipe from (0.8,0.325) to (0.525,0.4) with a cursor pulse, a tap at
	/// (0.375,0.675), and a swipe from (0.475,0.6) to (0.5,1.05) with a second pulse, then shows
	/// the start text and waits 3 s before repeating; all three images start hidden for the first 2
	/// s.
	/// </summary>
	IEnumerator coMoveShotFinger2_()
	{
		m_uiShade.GetComponent<Image>().enabled = false;
		m_uiFinger.GetComponent<Image>().enabled = false;
		m_uiFinger2.GetComponent<Image>().enabled = false;
		yield return new WaitForSeconds(2f);
		while (true) {
			int span = 500;
			Vector3 pos;
			pos = GetShotPos(new Vector2(0.8f, 0.325f), 0.35f);
			m_uiShade.transform.position = pos;
			// Waiting one frame after moving the shade gives coDrawFinger time to move the finger
			// there before it is shown.
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			// The same point is used with 0.35 before the touch and 0.05 during it; the swipe and
			// the pulse below also use the 0.05 form.
			pos = GetShotPos(new Vector2(0.8f, 0.325f), 0.05f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = true;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.05f);
			Vector3 pos1 = m_uiShade.transform.position;
			Vector3 pos2 = GetShotPos(new Vector2(0.525f, 0.4f), 0.05f);
			// Timing uses integer milliseconds from Time.time, so the swipe lasts span ms of
			// scaled game time.
			int time = (int)(Time.time * 1000) + span;
			while ((int)(Time.time * 1000) < time) {
				// f falls from 1 to 0 over the span, so the shade moves from pos1 to pos2; with
				// span 500 and 250 ms gone, f is 0.5 and the shade sits halfway.
				float f = (float)(time - (int)(Time.time * 1000)) / (float)span;
				m_uiShade.transform.position = pos1 * f + pos2 * (1f - f);
				// The particle system is moved to the shade and Play is called on every frame of
				// the swipe, so the effect trails the moving point.
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			yield return new WaitForSeconds(0.05f);
			pos = GetShotPos(new Vector2(0.525f, 0.4f), 0.35f);
			m_uiShade.transform.position = pos;
			yield return null;

			m_uiShade.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			m_uiFinger.GetComponent<Image>().enabled = true;
			m_planeCursorPoint2.renderer.enabled = true;

			pos1 = m_uiShade.transform.position;

			pos2 = GetShotPos(new Vector2(0.525f, 0.4f), 0.05f);

			span = 400;
			time = (int)(Time.time * 1000) + span;
			while ((int)(Time.time * 1000) < time) {
				float f = (float)(time - (int)(Time.time * 1000)) / (float)span;
				// w comes from GetSinMovePos2 over the same time window, and the plane's x and y
				// scale is (0.75 + w*0.5)*2, so w of 0 gives 1.5 and w of 1 gives 2.5.
				float w = GetSinMovePos2(0f, 1.75f, time - span, time);
				m_planeCursorPoint2.transform.localScale = new Vector3(0.75f + w * 0.5f, 0.75f + w * 0.5f, 1f) * 2;
				// The pulse is fixed at pos2's x and z with a height of 0.5, so it stays at the
				// end of the swipe while it scales.
				m_planeCursorPoint2.transform.position = new Vector3(pos2.x, 0.5f, pos2.z);
				yield return null;
			}
			m_planeCursorPoint2.renderer.enabled = false;
			yield return new WaitForSeconds(0.1f);
			m_uiFinger.GetComponent<Image>().enabled = false;
			yield return new WaitForSeconds(0.75f);
			pos = GetShotPos(new Vector2(0.375f, 0.675f), 0.35f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			yield return new WaitForSeconds(0.35f);
			pos = GetShotPos(new Vector2(0.375f, 0.675f), 0.05f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			m_uiShade.GetComponent<Image>().enabled = true;
			// The tap holds the shade still for 250 ms and keeps firing particles there, with no
			// interpolation.
			time = (int)(Time.time * 1000) + 250;
			while ((int)(Time.time * 1000) < time) {
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			m_uiShade.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.35f);
			m_uiFinger.GetComponent<Image>().enabled = false;
			yield return new WaitForSeconds(0.5f);
			span = 350;
			pos = GetShotPos(new Vector2(0.475f, 0.6f), 0.35f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			pos = GetShotPos(new Vector2(0.475f, 0.6f), 0.05f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = true;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.05f);
			pos1 = m_uiShade.transform.position;
			pos2 = GetShotPos(new Vector2(0.5f, 1.05f), 0.05f);
			time = (int)(Time.time * 1000) + span;
			while ((int)(Time.time * 1000) < time) {
				float f = (float)(time - (int)(Time.time * 1000)) / (float)span;
				m_uiShade.transform.position = pos1 * f + pos2 * (1f - f);
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			yield return new WaitForSeconds(0.05f);
			pos = GetShotPos(new Vector2(0.5f, 1.05f), 0.35f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			m_uiFinger.GetComponent<Image>().enabled = true;
			m_planeCursorPoint2.renderer.enabled = true;
			pos1 = m_uiShade.transform.position;
			pos2 = GetShotPos(new Vector2(0.5f, 1.05f), 0.05f);
			span = 400;
			time = (int)(Time.time * 1000) + span;
			while ((int)(Time.time * 1000) < time) {
				float f = (float)(time - (int)(Time.time * 1000)) / (float)span;
				float w = GetSinMovePos2(0f, 1.75f, time - span, time);
				m_planeCursorPoint2.transform.localScale = new Vector3(0.75f + w * 0.5f, 0.75f + w * 0.5f, 1f) * 2;
				m_planeCursorPoint2.transform.position = new Vector3(pos2.x, 0.5f, pos2.z);
				yield return null;
			}
			m_planeCursorPoint2.renderer.enabled = false;
			yield return new WaitForSeconds(0.1f);
			m_uiFinger.GetComponent<Image>().enabled = false;
			// The coroutine is started by name, so it can also be stopped by name with
			// StopCoroutine.
			StartCoroutine("coShowStartText", true);
			yield return new WaitForSeconds(3f);
		}
	}
	/// <summary>
	/// Same pattern with different points and a 700 ms first swipe: swipe (1,0.3) to (0.45,0.4)
	/// with a pulse, then swipe (0.45,0.6) to (0.5,1.05) with a pulse, and no tap between them.
	/// </summary>
	IEnumerator coMoveShotFinger3_()
	{
		m_uiShade.GetComponent<Image>().enabled = false;
		m_uiFinger.GetComponent<Image>().enabled = false;
		m_uiFinger2.GetComponent<Image>().enabled = false;
		yield return new WaitForSeconds(2f);
		while (true) {
			int span = 700;
			Vector3 pos;
			pos = GetShotPos(new Vector2(1f, 0.3f), 0.35f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			pos = GetShotPos(new Vector2(1f, 0.3f), 0.05f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = true;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.05f);
			Vector3 pos1 = m_uiShade.transform.position;
			Vector3 pos2 = GetShotPos(new Vector2(0.45f, 0.4f), 0.05f);
			int time = (int)(Time.time * 1000) + span;
			while ((int)(Time.time * 1000) < time) {
				float f = (float)(time - (int)(Time.time * 1000)) / (float)span;
				m_uiShade.transform.position = pos1 * f + pos2 * (1f - f);
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			yield return new WaitForSeconds(0.05f);
			pos = GetShotPos(new Vector2(0.45f, 0.4f), 0.35f);
			m_uiShade.transform.position = pos;
			yield return null;
			
			m_uiShade.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			m_uiFinger.GetComponent<Image>().enabled = true;
			m_planeCursorPoint2.renderer.enabled = true;
			
			pos1 = m_uiShade.transform.position;
			
			pos2 = GetShotPos(new Vector2(0.45f, 0.4f), 0.05f);
			
			span = 400;
			time = (int)(Time.time * 1000) + span;
			while ((int)(Time.time * 1000) < time) {
				float f = (float)(time - (int)(Time.time * 1000)) / (float)span;
				float w = GetSinMovePos2(0f, 1.75f, time - span, time);
				m_planeCursorPoint2.transform.localScale = new Vector3(0.75f + w * 0.5f, 0.75f + w * 0.5f, 1f) * 2;
				m_planeCursorPoint2.transform.position = new Vector3(pos2.x, 0.5f, pos2.z);
				yield return null;
			}
			m_planeCursorPoint2.renderer.enabled = false;
			yield return new WaitForSeconds(0.1f);
			m_uiFinger.GetComponent<Image>().enabled = false;
			yield return new WaitForSeconds(0.75f);
			span = 350;
			pos = GetShotPos(new Vector2(0.45f, 0.6f), 0.35f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			pos = GetShotPos(new Vector2(0.45f, 0.6f), 0.05f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = true;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.05f);
			pos1 = m_uiShade.transform.position;
			pos2 = GetShotPos(new Vector2(0.5f, 1.05f), 0.05f);
			time = (int)(Time.time * 1000) + span;
			while ((int)(Time.time * 1000) < time) {
				float f = (float)(time - (int)(Time.time * 1000)) / (float)span;
				m_uiShade.transform.position = pos1 * f + pos2 * (1f - f);
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			yield return new WaitForSeconds(0.05f);
			pos = GetShotPos(new Vector2(0.5f, 1.05f), 0.35f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			m_uiFinger.GetComponent<Image>().enabled = true;
			m_planeCursorPoint2.renderer.enabled = true;
			pos1 = m_uiShade.transform.position;
			pos2 = GetShotPos(new Vector2(0.5f, 1.05f), 0.05f);
			span = 400;
			time = (int)(Time.time * 1000) + span;
			while ((int)(Time.time * 1000) < time) {
				float f = (float)(time - (int)(Time.time * 1000)) / (float)span;
				float w = GetSinMovePos2(0f, 1.75f, time - span, time);
				m_planeCursorPoint2.transform.localScale = new Vector3(0.75f + w * 0.5f, 0.75f + w * 0.5f, 1f) * 2;
				m_planeCursorPoint2.transform.position = new Vector3(pos2.x, 0.5f, pos2.z);
				yield return null;
			}
			m_planeCursorPoint2.renderer.enabled = false;
			yield return new WaitForSeconds(0.1f);
			m_uiFinger.GetComponent<Image>().enabled = false;
			StartCoroutine("coShowStartText", true);
			yield return new WaitForSeconds(3f);
		}
	}
	/// <summary>
	/// A single 400 ms swipe from (0.4,0.125) to (0.75,0.25) followed by one cursor pulse; the
	/// first pass waits 4 s instead of 2 s.
	/// </summary>
	IEnumerator coMoveShotFinger4()
	{
		m_uiShade.GetComponent<Image>().enabled = false;
		m_uiFinger.GetComponent<Image>().enabled = false;
		m_uiFinger2.GetComponent<Image>().enabled = false;
		yield return new WaitForSeconds(4f);
		while (true) {
			int span = 400;
			Vector3 pos;
			pos = GetShotPos(new Vector2(0.4f, 0.125f), 0.35f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			pos = GetShotPos(new Vector2(0.4f, 0.125f), 0.05f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = true;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.05f);
			Vector3 pos1 = m_uiShade.transform.position;
			Vector3 pos2 = GetShotPos(new Vector2(0.75f, 0.25f), 0.05f);
			int time = (int)(Time.time * 1000) + span;
			while ((int)(Time.time * 1000) < time) {
				float f = (float)(time - (int)(Time.time * 1000)) / (float)span;
				m_uiShade.transform.position = pos1 * f + pos2 * (1f - f);
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			yield return new WaitForSeconds(0.05f);
			pos = GetShotPos(new Vector2(0.75f, 0.25f), 0.35f);
			m_uiShade.transform.position = pos;
			yield return null;
			
			m_uiShade.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			m_uiFinger.GetComponent<Image>().enabled = true;
			m_planeCursorPoint2.renderer.enabled = true;
			
			pos1 = m_uiShade.transform.position;
			
			pos2 = GetShotPos(new Vector2(0.75f, 0.25f), 0.05f);
			
			span = 400;
			time = (int)(Time.time * 1000) + span;
			while ((int)(Time.time * 1000) < time) {
				float f = (float)(time - (int)(Time.time * 1000)) / (float)span;
				float w = GetSinMovePos2(0f, 1.75f, time - span, time);
				m_planeCursorPoint2.transform.localScale = new Vector3(0.75f + w * 0.5f, 0.75f + w * 0.5f, 1f) * 2;
				m_planeCursorPoint2.transform.position = new Vector3(pos2.x, 0.5f, pos2.z);
				yield return null;
			}
			m_planeCursorPoint2.renderer.enabled = false;
			yield return new WaitForSeconds(0.1f);
			m_uiFinger.GetComponent<Image>().enabled = false;
			StartCoroutine("coShowStartText", true);
			yield return new WaitForSeconds(3f);
		}
	}
	/// <summary>
	/// A single 400 ms swipe from (0.5,0.25) to (0.35,0.45) with no cursor pulse; the finger stays
	/// visible for 0.5 s before the start text.
	/// </summary>
	IEnumerator coMoveShotFinger5()
	{
		m_uiShade.GetComponent<Image>().enabled = false;
		m_uiFinger.GetComponent<Image>().enabled = false;
		m_uiFinger2.GetComponent<Image>().enabled = false;
		yield return new WaitForSeconds(4f);
		while (true) {
			int span = 400;
			Vector3 pos;
			pos = GetShotPos(new Vector2(0.5f, 0.25f), 0.35f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			pos = GetShotPos(new Vector2(0.5f, 0.25f), 0.05f);
			m_uiShade.transform.position = pos;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = true;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.05f);
			Vector3 pos1 = m_uiShade.transform.position;
			Vector3 pos2 = GetShotPos(new Vector2(0.35f, 0.45f), 0.05f);
			int time = (int)(Time.time * 1000) + span;
			while ((int)(Time.time * 1000) < time) {
				float f = (float)(time - (int)(Time.time * 1000)) / (float)span;
				m_uiShade.transform.position = pos1 * f + pos2 * (1f - f);
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			yield return new WaitForSeconds(0.05f);
			pos = GetShotPos(new Vector2(0.35f, 0.45f), 0.35f);
			m_uiShade.transform.position = pos;
			yield return null;
			
			m_uiShade.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			
			m_uiFinger.GetComponent<Image>().enabled = false;
			StartCoroutine("coShowStartText", true);
			yield return new WaitForSeconds(3f);
		}
	}
	/// <summary>
	/// Projects the shade's world position to screen space each frame and puts the finger image
	/// there, scaled for screen size and density.
	/// </summary>
	IEnumerator coDrawFinger()
	{
		yield return null;
		while (true) {
			Vector3 pos = Camera.main.WorldToScreenPoint(m_uiShade.transform.position);
			float f;
			if (Screen.height < Screen.width) {
				// The base scale is the shorter screen side over 768, so a 1920x1080 screen gives
				// 1080/768 = 1.406.
				f = (float)Screen.height / (768.0f);
			} else {
				f = (float)Screen.width / (768.0f);
			}
			m_uiFinger.transform.position = new Vector3(pos.x, pos.y, 0f);
			// Unity reports a dpi of 0 when it cannot determine it, so the physical correction is
			// applied only when a value is known.
			if (Screen.dpi != 0f)
				f = (240f / (25.4f * Screen.height / Screen.dpi)) * f;
			if (Screen.width >= 1920 || Screen.height >= 1920) {
				// Screens with either side at 1920 or more are scaled down by a further 1.5, so
				// the example above ends near 3.28.
				f /= 1.5f;
			}
			m_uiFinger.transform.localScale = new Vector3(f, f, f);
			yield return null;
		}
	}

	void FixedUpdate()
	{
	}

	void Update()
	{
		// Escape opens the menu when m_nDispScore is 3 or 5 and aborts when it is 4; the early
		// return skips the whole frame, including drawing and the camera.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (m_nDispScore == 3 || m_nDispScore == 5) {
				OnButtonMenu();
				return;
			} else if (m_nDispScore == 4) {
				OnButtonAbort();
				return;
			}
		}
		// At pause level 0 or 1 the clocks still advance; from level 2 up the frame delta is 0.
		if (g_.nPause <= 1) {
			// The delta is clamped to 1 to 48 ms, so a 100 ms stall counts as only 48 ms and the
			// simulation slows down instead of jumping.
			m_timeDelta = Max(1, Min(48, (int)(Time.deltaTime * 1000)));
			m_time += m_timeDelta;
			m_index++;
		} else {
			m_timeDelta = 0;
		}

		// While paused at any level, or when no time passed, only GetInputData_0 runs and all
		// simulation steps are skipped.
		if (g_.nPause > 0 || m_timeDelta == 0) {
			GetInputData_0();
		} else {
			Update_input();
			Update_ai();
			// Only the listed modes advance the play clock; any other mode, such as kickoff,
			// leaves m_timePlay unchanged.
			switch (m_nMode) {
				case (int)Enum.EPlayMode.E_PLAYMODE_WARMUP:
					m_timePlay += m_timeDelta;
					// In warmup, elapsed time is also credited to the timeBp_ entry of whichever
					// side last touched the ball.
					g_play.timeBp_[m_nLastBallTouch] += m_timeDelta;
					break;
				case (int)Enum.EPlayMode.E_PLAYMODE_PLAY:
				case (int)Enum.EPlayMode.E_PLAYMODE_BALLPLAY:
				case (int)Enum.EPlayMode.E_PLAYMODE_GOAL:
				case (int)Enum.EPlayMode.E_PLAYMODE_YELLOWCARD:
				case (int)Enum.EPlayMode.E_PLAYMODE_REDCARD:
				case (int)Enum.EPlayMode.E_PLAYMODE_FREEKICK:
				case (int)Enum.EPlayMode.E_PLAYMODE_GOALKICK:
				case (int)Enum.EPlayMode.E_PLAYMODE_CORNERKICK:
				case (int)Enum.EPlayMode.E_PLAYMODE_LINEOUT:
				case (int)Enum.EPlayMode.E_PLAYMODE_PENALTYSHOT:
				case (int)Enum.EPlayMode.E_PLAYMODE_THROWIN:
				case (int)Enum.EPlayMode.E_PLAYMODE_OFFSIDE:
				case (int)Enum.EPlayMode.E_PLAYMODE_FOUL:
				case (int)Enum.EPlayMode.E_PLAYMODE_ADDITIONALTIME:
				case (int)Enum.EPlayMode.E_PLAYMODE_BALLLESS:
				case (int)Enum.EPlayMode.E_PLAYMODE_TIMEUP:
				case (int)Enum.EPlayMode.E_PLAYMODE_SUCCESS:
				case (int)Enum.EPlayMode.E_PLAYMODE_MISS:
					m_timePlay += m_timeDelta;
					// Additional time only accumulates once more than 6000 ms have passed since
					// m_timeRestart.
					if (m_timeRestart + 6000 < m_time) {
						m_timeAdditional += m_timeDelta;
					}
					break;

			}

			// nPlayTime minutes of play map onto 90 match minutes; with nPlayTime 3 and m_timePlay
			// 60000, n is 60*90/180 = 30, and the increment below makes it 31.
			int n = (int)((((float)m_timePlay / 1000f) * 90f / (60f * g_.nPlayTime)));
			// Any nonzero play time adds one, so the label reads 1 during the opening minute
			// rather than 0.
			if (m_timePlay != 0) {
				n++;
			}
			// The label is looked up and rewritten only when the minute changes, not every frame.
			if (n != m_nDispTime) {
				m_nDispTime = n;
				string str;
				// Periods 1 to 3 are labelled as the first half and 4 and 9 as the second; any
				// other value clears the label.
				switch (g_play.nTime) {
					case 1: str = "1st " + m_nDispTime + "'"; break;
					case 2: str = "1st " + m_nDispTime + "'"; break;
					case 3: str = "1st " + m_nDispTime + "'"; break;
					case 4: str = "2nd " + m_nDispTime + "'"; break;
					case 9: str = "2nd " + m_nDispTime + "'"; break;
					default: str = string.Empty; break;
				}
				GameObject.Find("cvsLT/txtTime").GetComponent<Text>().text = str;
			}

			Update_team();
			Update_player();

			// Quick mode runs Update_player a second time in the same frame to hurry players into
			// position.
			if (m_bQuick) {
				if ((g_play.nTime == 3 && m_nMode != (int)Enum.EPlayMode.E_PLAYMODE_KICKOFF) || g_play.nTime == 9 || m_nMode != (int)Enum.EPlayMode.E_PLAYMODE_WARMUP) {
					Update_player();
					if (m_nMode != (int)Enum.EPlayMode.E_PLAYMODE_WARMUP) {
						// Team 0's kicker is checked first and team 1's only when team 0 has none
						// (-1); quick mode ends once that kicker is within 10 units of posMoveTo.
						if (m_team_[0].nKickerPlayer != -1) {
							if (GetLength(m_player_[0,m_team_[0].nKickerPlayer].pos, m_player_[0,m_team_[0].nKickerPlayer].posMoveTo) < 10) {
								m_bQuick = false;
							}
						} else if (m_team_[1].nKickerPlayer != -1) {
							if (GetLength(m_player_[1,m_team_[1].nKickerPlayer].pos, m_player_[1,m_team_[1].nKickerPlayer].posMoveTo) < 10) {
								m_bQuick = false;
							}
						}
					}
				} else {
					// When none of the conditions hold, quick mode is switched off at once.
					m_bQuick = false;
				}
			}

			// The ball and mode steps run after the players, so they see this frame's player
			// positions.
			Update_ball();
			Update_mode();
		}
		// Drawing and the camera update run even while paused.
		Update_draw();
		Update_camera();
		// m_timeSuccess acts as a flag, where 0 means no success is pending; the reload fires once
		// 2500 ms have passed and clearing it stops it firing again.
		if (m_timeSuccess != 0 && m_timeSuccess + 1500 < m_time) {
			if (g_play.nTime == 3) {
				// ｼｭｰﾄ成功
				if (m_timeSuccess + 2500 < m_time) {
					m_timeSuccess = 0;
					// Every rondo score divisible by 30 resets nTry to 5.
					if ((g_.nRondoScore % 30) == 0) {
						g_.nTry = 5;
					}
					g_play.nTime = 3;
					// The BGM loop number is score/10 mod 6 plus 1, so a score of 70 picks loop 2
					// and nonnegative scores cycle through 1 to 6.
					SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("BoxyKu Future City Loop " + (g_.nRondoScore / 10 % 6 + 1), 1000, 1f);
					// The scene name uses a one-based stadium number, so nStadium 0 loads
					// scenePlay1.
					SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("scenePlay" + (g_.nStadium + 1), 0.5f, -1);
				}
			}
		}
	}

	void LateUpdate()
	{
		// Drawing runs first, and the camera is aimed afterwards so it looks at the target set in
		// this frame's Update_camera.
		LateUpdate_draw();
		// The target's y and z are swapped when passed to LookAt, so m_posCameraTo's z becomes
		// Unity's vertical axis.
		m_cameraMain.transform.LookAt(new Vector3(m_posCameraTo.x, m_posCameraTo.z, m_posCameraTo.y));
	}

	/// <summary>
	/// Each warmup button is ignored while a fade is running; the world's base score is
	/// m_nWorldWarmup*120, and the first level is always selectable.
	/// </summary>
	void OnButtonWarmup1_1()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading) {
			return;
		}
		int n = m_nWorldWarmup * 120;
		g_.nRondoScore = n;
		DrawWarmupSel();
	}
	void OnButtonWarmup1_2()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading) {
			return;
		}
		// Levels 2 to 4 sit at base+30, +60 and +90 and unlock only when the top rondo score
		// reaches them; in world 2, level 3 needs a top score of at least 300.
		int n = m_nWorldWarmup * 120;
		if (g_.nTopRondoScore >= n + 30) {
			g_.nRondoScore = n + 30;
			DrawWarmupSel();
		}
	}
	void OnButtonWarmup1_3()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading) {
			return;
		}
		int n = m_nWorldWarmup * 120;
		if (g_.nTopRondoScore >= n + 60) {
			g_.nRondoScore = n + 60;
			DrawWarmupSel();
		}
	}
	void OnButtonWarmup1_4()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading) {
			return;
		}
		int n = m_nWorldWarmup * 120;
		if (g_.nTopRondoScore >= n + 90) {
			g_.nRondoScore = n + 90;
			DrawWarmupSel();
		}
	}

	/// <summary>
	/// The warmup selection is drawn by DrawWarmup2Sel.
	/// </summary>
	void DrawWarmupSel()
	{
		DrawWarmup2Sel();
	}
}
