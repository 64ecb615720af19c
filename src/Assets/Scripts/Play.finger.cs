/*
 * Plays looping tutorial animations that show a finger swiping or tapping: each coroutine moves a
 * shade image and two finger images, switches their visibility, slides the shade between points,
 * and keeps a particle system on the shade. GetShotPos turns normalized screen-style coordinates
 * plus a height into the world positions that every step uses. Some variants then pulse the scale
 * of a cursor plane. Each variant starts coShowStartText, waits three seconds and repeats. The
 * loops never end on their own, and all variants write the same objects, so two running together
 * would interleave their changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class Play : MonoBehaviour {

	/// <summary>
	/// X is centred and mirrored: pos.x 0.5 gives 0, and larger pos.x moves toward negative X. Z
	/// starts at -g_ct.height/2 when pos.y is 1 and grows by m_heightWarmup as pos.y falls to 0.
	/// The z argument becomes world Y, and callers use 0.35 for a raised finger and 0.05 for a
	/// pressed one. For example, (0.5, 1.05) gives X 0 and Z equal to -height/2 -
	/// 0.05*m_heightWarmup, just past that edge.
	/// </summary>
	private Vector3 GetShotPos(Vector2 pos,float z){
		return new Vector3(-m_widthWarmup*(pos.x-0.5f),z,-g_ct.height/2f+(1-pos.y)*m_heightWarmup);
	}

	/// <summary>
	/// Single stroke: the finger hovers at the centre, presses, swipes to just past the bottom edge
	/// (pos.y 1.05), lifts, and a cursor pulse follows. Only the first run waits 4 seconds.
	/// </summary>
	IEnumerator coMoveShotFinger1(){	//第一种
		// Hides all three images before the first cycle, so nothing shows during the initial wait.
		m_uiShade.GetComponent<Image>().enabled = false;
		m_uiFinger.GetComponent<Image>().enabled = false;
		m_uiFinger2.GetComponent<Image>().enabled = false;
		
		yield return new WaitForSeconds(4);
		while(true){
		// The if(true) blocks only give pos1 and the other locals their own scope, so later blocks
		// can declare the same names again.
		if(true){		//瞄准
			Vector3 pos1 = GetShotPos(new Vector2(0.5f,0.5f),0.35f);	//起始位置
			m_uiShade.transform.position = pos1;
			// Waits one frame between moving the shade and showing the finger at the new spot.
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			pos1 = GetShotPos(new Vector2(0.5f,0.5f),0.05f);	//准备击打
			m_uiShade.transform.position = pos1;
			yield return null;
			// Swapping from m_uiFinger to m_uiFinger2 and showing the shade marks the pressed
			// state; the shade is the image that is then dragged.
			m_uiShade.GetComponent<Image>().enabled = true;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.05f);
		}
		if(true){		//击打
			Vector3 pos1 = m_uiShade.transform.position;
			Vector3 pos2 = GetShotPos(new Vector2(0.5f,1.05f),0.05f);	//结束位置
			// span is in milliseconds, and time is the integer-millisecond deadline taken from
			// Time.time.
			int span = 500;
			int time = (int)(Time.time*1000)+span;
			float f;
			while((int)(Time.time*1000)<time){
				// f runs from 1 down toward 0 as the deadline nears, so the next line blends from
				// pos1 to pos2. For example, 200 ms into a 500 ms span gives f = 300/500 = 0.6,
				// which places the shade 60% at pos1 and 40% at pos2. The loop stops before f
				// reaches 0, so the last frame can fall slightly short of pos2.
				f = (float)(time-(int)(Time.time*1000))/(float)span;
				m_uiShade.transform.position = pos1*f+pos2*(1-f);
				// The particle system is moved onto the shade and Play is called on every frame of
				// the drag, so it trails the moving shade.
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			yield return new WaitForSeconds(0.05f);
			// Raising to height 0.35 above the end point, rather than at the starting point, shows
			// the finger lifting where the swipe finished.
			pos1 = GetShotPos(new Vector2(0.5f,1.05f),0.35f);	//回到起始位置
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			m_uiFinger.GetComponent<Image>().enabled = true;
			m_planeCursorPoint2.renderer.enabled = true;
			
			pos1 = m_uiShade.transform.position;
			pos2 = GetShotPos(new Vector2(0.5f,1.05f),0.05f);
			span = 400;
			time = (int)(Time.time*1000)+span;
			while((int)(Time.time*1000)<time){
				f = (float)(time-(int)(Time.time*1000))/(float)span;
				// The scale is driven by whatever GetSinMovePos2 returns for the current time
				// between the start (time-span) and the deadline. The scale formula gives 1.5 when
				// length is 0 and (0.75+0.875)*2 = 3.25 when length is 1.75, and Z is always 2.
				float length = GetSinMovePos2(0,1.75f,time-span,time);
				m_planeCursorPoint2.transform.localScale = new Vector3(0.75f+length*0.5f,0.75f+length*0.5f,1)*2;
				// The plane stays at the swipe end's X and Z, at a fixed height of 0.5.
				m_planeCursorPoint2.transform.position = new Vector3(pos2.x,0.5f,pos2.z);
				yield return null;
			}
			m_planeCursorPoint2.renderer.enabled = false;
			yield return new WaitForSeconds(0.1f);
			m_uiFinger.GetComponent<Image>().enabled = false;
			// Starts coShowStartText by name with the argument true, and it runs alongside this
			// coroutine during the 3-second wait that follows.
			StartCoroutine("coShowStartText",true);
			yield return new WaitForSeconds(3);
		}
		}
	}
	/// <summary>
	/// Two strokes: a short drag from (0.25, 0.325) to (0.45, 0.4) that then stays put, followed by
	/// a swipe from (0.5, 0.55) past the bottom edge. This variant has no cursor pulse.
	/// </summary>
	IEnumerator coMoveShotFinger2(){	//第二种
		m_uiShade.GetComponent<Image>().enabled = false;
		m_uiFinger.GetComponent<Image>().enabled = false;
		m_uiFinger2.GetComponent<Image>().enabled = false;
		
		yield return new WaitForSeconds(2);
		while(true){
		// span is declared inside the loop because the second stroke sets it to 400, so each cycle
		// starts again at 500.
		int span = 500;
		if(true){		//瞄准1
			Vector3 pos1 = GetShotPos(new Vector2(0.25f,0.325f),0.35f);	//起始位置
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			pos1 = GetShotPos(new Vector2(0.25f,0.325f),0.05f);	//准备击打
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			m_uiShade.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.05f);
		}
		if(true){		//击打1
			Vector3 pos1 = m_uiShade.transform.position;
			Vector3 pos2 = GetShotPos(new Vector2(0.45f,0.4f),0.05f);	//结束位置
			int time = (int)(Time.time*1000)+span;
			float f;
			while((int)(Time.time*1000)<time){
				f = (float)(time-(int)(Time.time*1000))/(float)span;
				m_uiShade.transform.position = pos1*f+pos2*(1-f);
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			// Keeps the particle system playing on the resting shade for another 750 ms after the
			// drag ends.
			time = (int)(Time.time*1000)+750;
			while((int)(Time.time*1000)<time){
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			pos1 = GetShotPos(new Vector2(0.45f,0.4f),0.35f);	//回到起始位置
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			m_uiFinger.GetComponent<Image>().enabled = false;
			// The shorter 400 ms span makes the second swipe faster than the first.
			yield return new WaitForSeconds(0.75f);span = 400;
			pos1 = GetShotPos(new Vector2(0.5f,0.55f),0.35f);	//起始位置
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			pos1 = GetShotPos(new Vector2(0.5f,0.55f),0.05f);	//准备击打
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = true;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.05f);

			pos1 = m_uiShade.transform.position;
			// Both swipe variants end at (0.5, 1.05), the same exit point that coMoveShotFinger1
			// uses.
			pos2 = GetShotPos(new Vector2(0.5f,1.05f),0.05f);	//结束位置
			time = (int)(Time.time*1000)+span;
			while((int)(Time.time*1000)<time){
				f = (float)(time-(int)(Time.time*1000))/(float)span;
				m_uiShade.transform.position = pos1*f+pos2*(1-f);
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			yield return new WaitForSeconds(0.075f);
			pos1 = GetShotPos(new Vector2(0.5f,1.05f),0.35f);	//回到起始位置
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			m_uiFinger.GetComponent<Image>().enabled = false;
			StartCoroutine("coShowStartText",true);

			yield return new WaitForSeconds(3);
		}
		}
	}
	/// <summary>
	/// A tap at (0.45, 0.4) with no drag, followed by a swipe from (0.5, 0.55) past the bottom edge
	/// and a cursor pulse.
	/// </summary>
	IEnumerator coMoveShotFinger3(){	//第三种
		m_uiShade.GetComponent<Image>().enabled = false;
		m_uiFinger.GetComponent<Image>().enabled = false;
		m_uiFinger2.GetComponent<Image>().enabled = false;
		
		yield return new WaitForSeconds(2);
		while(true){
		if(true){		//瞄准
			Vector3 pos1 = GetShotPos(new Vector2(0.45f,0.4f),0.35f);	//起始位置
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			// The pressed-finger image is switched off explicitly, so it is hidden at the start of
			// every cycle.
			m_uiFinger2.GetComponent<Image>().enabled = false;
			yield return new WaitForSeconds(0.35f);
			pos1 = GetShotPos(new Vector2(0.45f,0.4f),0.05f);	//准备击打
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			m_uiShade.GetComponent<Image>().enabled = true;
			//击打
			int time = (int)(Time.time*1000)+200;
			while((int)(Time.time*1000)<time){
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
			yield return new WaitForSeconds(0.05f);
			int span = 400;
			pos1 = GetShotPos(new Vector2(0.5f,0.55f),0.35f);	//起始位置
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			// The finger hovers for a full second before the swipe, twice as long as the 0.5 s
			// used elsewhere.
			yield return new WaitForSeconds(1f);
			pos1 = GetShotPos(new Vector2(0.5f,0.55f),0.05f);	//准备击打
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = true;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.05f);

			pos1 = m_uiShade.transform.position;
			Vector3 pos2 = GetShotPos(new Vector2(0.5f,1.05f),0.05f);	//结束位置
			time = (int)(Time.time*1000)+span;
			float f;
			while((int)(Time.time*1000)<time){
				f = (float)(time-(int)(Time.time*1000))/(float)span;
				m_uiShade.transform.position = pos1*f+pos2*(1-f);
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			yield return new WaitForSeconds(0.05f);
			pos1 = GetShotPos(new Vector2(0.5f,1.05f),0.35f);	//回到起始位置
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			m_uiFinger.GetComponent<Image>().enabled = true;
			m_planeCursorPoint2.renderer.enabled = true;
			
			pos1 = m_uiShade.transform.position;
			pos2 = GetShotPos(new Vector2(0.5f,1.05f),0.05f);
			span = 400;
			time = (int)(Time.time*1000)+span;
			while((int)(Time.time*1000)<time){
				f = (float)(time-(int)(Time.time*1000))/(float)span;
				// Uses the same pulse as coMoveShotFinger1: 400 ms at the swipe end's X and Z.
				float length = GetSinMovePos2(0,1.75f,time-span,time);
				m_planeCursorPoint2.transform.localScale = new Vector3(0.75f+length*0.5f,0.75f+length*0.5f,1)*2;
				m_planeCursorPoint2.transform.position = new Vector3(pos2.x,0.5f,pos2.z);
				yield return null;
			}
			m_planeCursorPoint2.renderer.enabled = false;
			yield return new WaitForSeconds(0.1f);
			m_uiFinger.GetComponent<Image>().enabled = false;
			StartCoroutine("coShowStartText",true);

			yield return new WaitForSeconds(3);
		}
		}
	}
	/// <summary>
	/// Two strokes: a short drag from (0.835, 0.33) to (0.615, 0.37) with a pulse where it ends,
	/// then a swipe from (0.58625, 0.54) past the bottom edge with a second pulse.
	/// </summary>
	IEnumerator coMoveShotFinger1_(){	//横轴
		m_uiShade.GetComponent<Image>().enabled = false;
		m_uiFinger.GetComponent<Image>().enabled = false;
		m_uiFinger2.GetComponent<Image>().enabled = false;
		
		yield return new WaitForSeconds(2);
		while(true){
		// This starts at 450 and is reset on each cycle, because the pulses (400) and the second
		// swipe (350) overwrite span.
		int span = 450;
		if(true){		//瞄准1
			Vector3 pos1 = GetShotPos(new Vector2(0.835f,0.33f),0.35f);	//起始位置
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			pos1 = GetShotPos(new Vector2(0.835f,0.33f),0.05f);	//准备击打1
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = true;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.05f);
		}
		if(true){		//击打1
			Vector3 pos1 = m_uiShade.transform.position;
			Vector3 pos2 = GetShotPos(new Vector2(0.615f,0.37f),0.05f);	//结束位置
			int time = (int)(Time.time*1000)+span;
			float f;
			while((int)(Time.time*1000)<time){
				f = (float)(time-(int)(Time.time*1000))/(float)span;
				m_uiShade.transform.position = pos1*f+pos2*(1-f);
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			yield return new WaitForSeconds(0.05f);
			pos1 = GetShotPos(new Vector2(0.615f,0.37f),0.35f);	//回到起始位置
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			m_uiFinger.GetComponent<Image>().enabled = true;
			m_planeCursorPoint2.renderer.enabled = true;
			
			pos1 = m_uiShade.transform.position;
			// The first pulse sits at the end of the short drag, not at the bottom edge.
			pos2 = GetShotPos(new Vector2(0.615f,0.37f),0.05f);
			span = 400;
			time = (int)(Time.time*1000)+span;
			while((int)(Time.time*1000)<time){
				f = (float)(time-(int)(Time.time*1000))/(float)span;
				float length = GetSinMovePos2(0,1.75f,time-span,time);
				m_planeCursorPoint2.transform.localScale = new Vector3(0.75f+length*0.5f,0.75f+length*0.5f,1)*2;
				m_planeCursorPoint2.transform.position = new Vector3(pos2.x,0.5f,pos2.z);
				yield return null;
			}
			m_planeCursorPoint2.renderer.enabled = false;
			yield return new WaitForSeconds(0.1f);
			m_uiFinger.GetComponent<Image>().enabled = false;
			yield return new WaitForSeconds(0.75f);
			// A 350 ms span makes the second swipe the fastest drag in this variant.
			span = 350;
			pos1 = GetShotPos(new Vector2(0.58625f,0.54f),0.35f);	//起始位置
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiFinger.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.5f);
			pos1 = GetShotPos(new Vector2(0.58625f,0.54f),0.05f);	//准备击打21
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = true;
			m_uiFinger.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = true;
			yield return new WaitForSeconds(0.05f);

			pos1 = m_uiShade.transform.position;
			pos2 = GetShotPos(new Vector2(0.5f,1.05f),0.05f);	//结束位置
			time = (int)(Time.time*1000)+span;
			while((int)(Time.time*1000)<time){
				f = (float)(time-(int)(Time.time*1000))/(float)span;
				m_uiShade.transform.position = pos1*f+pos2*(1-f);
				ParticleSystem ps = m_particleSlide.GetComponent<ParticleSystem>();
				ps.transform.position = m_uiShade.transform.position;
				ps.Play();
				yield return null;
			}
			yield return new WaitForSeconds(0.05f);
			pos1 = GetShotPos(new Vector2(0.5f,1.05f),0.35f);	//回到起始位置
			m_uiShade.transform.position = pos1;
			yield return null;
			m_uiShade.GetComponent<Image>().enabled = false;
			m_uiFinger2.GetComponent<Image>().enabled = false;
			m_uiFinger.GetComponent<Image>().enabled = true;
			m_planeCursorPoint2.renderer.enabled = true;
			
			pos1 = m_uiShade.transform.position;
			pos2 = GetShotPos(new Vector2(0.5f,1.05f),0.05f);
			span = 400;
			time = (int)(Time.time*1000)+span;
			while((int)(Time.time*1000)<time){
				f = (float)(time-(int)(Time.time*1000))/(float)span;
				float length = GetSinMovePos2(0,1.75f,time-span,time);
				m_planeCursorPoint2.transform.localScale = new Vector3(0.75f+length*0.5f,0.75f+length*0.5f,1)*2;
				m_planeCursorPoint2.transform.position = new Vector3(pos2.x,0.5f,pos2.z);
				yield return null;
			}
			m_planeCursorPoint2.renderer.enabled = false;
			yield return new WaitForSeconds(0.1f);
			m_uiFinger.GetComponent<Image>().enabled = false;
			// Each cycle ends with coShowStartText and a 3-second wait before the first stroke
			// repeats.
			StartCoroutine("coShowStartText",true);

			yield return new WaitForSeconds(3);
		}
		}
	}
}
