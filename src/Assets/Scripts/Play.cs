/*
 * Awake builds the play scene in one pass. It hides the HUD canvases and picks each team's player
 * count for the current half. It fixes the input mode for the platform, then creates every ground
 * cursor, player mesh and face and caches their bones. It also chooses a ground set, sets the ball
 * and run constants and the pitch size in g_ct, places the warm-up rectangle, fills UI text from
 * the localized XML and caches UI and particle objects. The order matters: player counts must
 * exist before the arrays are sized, and g_ct and the warm-up size must be set before the lines
 * and cones are placed. DrawArrow then uses g_ct.height to lay a UI image between two normalized
 * points on the pitch.
 */
using UnityEngine;
using System.Xml;

#pragma warning disable 618

public partial class Play : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
		m_nDispScore = -1;
		// Only the Canvas component is switched off, not the GameObject, so the children of these
		// canvases can still be reached by GameObject.Find below, which cannot see inactive
		// objects.
		GameObject.Find("cvsLT").GetComponent<Canvas>().enabled = false;
		GameObject.Find("cvsScore_1").GetComponent<Canvas>().enabled = false;
		GameObject.Find("cvsScore_3").GetComponent<Canvas>().enabled = false;
		GameObject.Find("cvsPoint").GetComponent<Canvas>().enabled = false;
		GameObject.Find("cvsWarmup").GetComponent<Canvas>().enabled = false;
		GameObject.Find("cvsScore_4").GetComponent<Canvas>().enabled = false;
		GameObject.Find("cvsScore_4_1").GetComponent<Canvas>().enabled = false;
		GameObject.Find("cvsScore_4_2").GetComponent<Canvas>().enabled = false;
		GameObject.Find("cvsWarmup_2").GetComponent<Canvas>().enabled = false;
		
		// Integer division, so the result is always in 0..31; for example, nRondoScore 95 gives
		// 95/30 = 3, and 3 % 32 = 3, so team 1 uses team index 3.
		g_.nTeam_[1] = g_.nRondoScore / (30 * 1) % 32;
		
		// Each of these arrays has one slot per side, index 0 and index 1.
		m_nPlayerCount_ = new int[2];
		m_nPlayerCount2_ = new int[2];
		m_nPlayerGk_ = new int[2];
		
		// Half 1 takes the first-half counts and any other nTime value takes the second-half
		// counts. The goalkeeper is the last slot, so a count of 5 makes index 4 the goalkeeper.
		if( g_play.nTime == 1 )
		{
			m_nPlayerCount_[0] = g_play.nPlayerCount1st_[0];
			m_nPlayerCount_[1] = g_play.nPlayerCount1st_[1];
			m_nPlayerGk_[0] = m_nPlayerCount_[0]-1;
			m_nPlayerGk_[1] = m_nPlayerCount_[1]-1;
		}
		else
		{
			m_nPlayerCount_[0] = g_play.nPlayerCount2nd_[0];
			m_nPlayerCount_[1] = g_play.nPlayerCount2nd_[1];
			m_nPlayerGk_[0] = m_nPlayerCount_[0]-1;
			m_nPlayerGk_[1] = m_nPlayerCount_[1]-1;
		}
		
		// A second copy of the starting counts is kept, so m_nPlayerCount_ can change later while
		// this one still holds the value set here.
		m_nPlayerCount2_[0] = m_nPlayerCount_[0];
		m_nPlayerCount2_[1] = m_nPlayerCount_[1];
		
		m_time = 0;
		m_timeDelta = 0;
		m_index = 0;
		m_bLookReverse = true;
		
		Start_header();
		
		// Only nOs values 3 and 1 get the 60 fps cap; other platforms keep the engine default.
		if( g_.nOs == 3 || g_.nOs == 1 )
		{
			Application.targetFrameRate = 60;
		}
		
		// Operation mode 2 is forced on for nOs 0 and 2, and taken away from nOs 1 and 3, which
		// fall back to 0 while keeping any other value. An unknown nOs always resets to 0.
		switch(g_.nOs)
		{
		case 1:	// I,Pad
			if( g_.nOperation == 2 ) g_.nOperation = 0;
			break;
		case 2:	// &
			if( g_.nOperation != 2 ) g_.nOperation = 2;
			break;
		case 0:	// i,phone
			if( g_.nOperation != 2 ) g_.nOperation = 2;
			break;
		case 3:	// i,pod
			if( g_.nOperation == 2 ) g_.nOperation = 0;
			break;
		default:
			g_.nOperation = 0;
			break;
		}
		
		// Only non-debug builds take SPEED1 from the saved setting, so in a debug build SPEED1
		// keeps the value it already had.
		if( !Debug.isDebugBuild )
			SPEED1 = g_.nPlaySpeed;
		
		m_nInputTeam = 0;
		
		// PCêÍópÇÃÉ}ÉEÉXê›íË.
		if( g_.nOperation == 2 )
		{
			Screen.showCursor = false;	// É}ÉEÉXå©Ç¶Ç»Ç≠Ç∑ÇÈ.
			Screen.lockCursor = true;	// É}ÉEÉXå≈íË.
		}
		
		// These empty objects only fill the fields until GameObject.Find results replace most of
		// them further down, for example the camera, the ball and the particles.
		m_cameraMain = new GameObject();
		m_meshCursorRun = new GameObject();
		// Sized by the larger team so one length serves both sides. With counts 5 and 7 the array
		// has 7 slots, but the loop below fills only team 0's 5, leaving the rest null.
		m_planeCursorRun_ = new GameObject[Max(m_nPlayerCount_[0], m_nPlayerCount_[1])];
		m_planeCursorRun2_ = new GameObject[Max(m_nPlayerCount_[0], m_nPlayerCount_[1])];
		m_planeCursorDribbleRv_ = new GameObject[4];
		m_meshBall = new GameObject();
		m_meshBallSd = new GameObject();
		m_particleBallAir = new GameObject();
		m_particleBallAirSd = new GameObject();
		m_particleCollide = new GameObject();
		// Indexed [team, slot] and sized by the larger team, so for the smaller team the slots
		// past its count stay null.
		m_meshPlayer_ = new GameObject[2,Max(m_nPlayerCount_[0],m_nPlayerCount_[1])];
		m_meshPlayer2_ = new GameObject[2,Max(m_nPlayerCount_[0],m_nPlayerCount_[1])];
		m_boneRoot_ = new GameObject[2,Max(m_nPlayerCount_[0],m_nPlayerCount_[1])];
		m_boneSpine1_ = new GameObject[2,Max(m_nPlayerCount_[0],m_nPlayerCount_[1])];
		m_bonePelvis_ = new GameObject[2,Max(m_nPlayerCount_[0],m_nPlayerCount_[1])];
		m_boneHead_ = new GameObject[2,Max(m_nPlayerCount_[0],m_nPlayerCount_[1])];
		m_boneHand_ = new GameObject[2,Max(m_nPlayerCount_[0],m_nPlayerCount_[1])];
		m_meshFace_ = new GameObject[2,Max(m_nPlayerCount_[0],m_nPlayerCount_[1])];
		
		m_lightDirect = GameObject.Find( "Directional light" );
		
		if( g_.nGraphics == 0 )	// í·âÊéø.
		{
			// In low graphics mode the directional light is turned off and ambient light is set to
			// full white, so objects stay visible without it.
			m_lightDirect.light.enabled = false;
			RenderSettings.ambientLight = new Color(1f,1f,1f,1f);
		}
		
		m_cameraMain = GameObject.Find("Main Camera");
		
		// Every cursor plane below is made the same way: the plane3 prefab at height 0.1, turned
		// -90 degrees about X to lie flat. The cursors differ only in the two vectors passed to
		// SetTextureUv and in whether their renderer starts off.
		m_planeCursorArrow = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_planeCursorArrow.SetActive(true);
		SetTextureUv(ref m_planeCursorArrow, new Vector2(0.125f,0.125f),new Vector2(0.25f,0.25f) );
		
		m_planeCursorMove = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_planeCursorMove.SetActive(true);
		SetTextureUv(ref m_planeCursorMove, new Vector2(0.125f,0.125f),new Vector2(0.25f,0.25f) );
		
		m_planeCursorMove2 = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_planeCursorMove2.SetActive(true);
		SetTextureUv(ref m_planeCursorMove2, new Vector2(0.125f,0.25f),new Vector2(0.875f,0.25f) );
		
		m_planeCursorDribbleAuto = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_planeCursorDribbleAuto.SetActive(true);
		SetTextureUv(ref m_planeCursorDribbleAuto, new Vector2(0.125f,0.125f),new Vector2(0.625f,0.375f) );
		
		m_planeCursorDribbleAuto2 = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_planeCursorDribbleAuto2.SetActive(true);
		SetTextureUv(ref m_planeCursorDribbleAuto2, new Vector2(0.125f,0.25f),new Vector2(0.875f,0.25f) );
		
		m_planeCursorTrace = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_planeCursorTrace.SetActive(true);
		SetTextureUv(ref m_planeCursorTrace, new Vector2(0.125f,0.125f),new Vector2(0.875f,0.25f) );
		// The object stays active but is not drawn, so it can be shown later without being created
		// again.
		m_planeCursorTrace.renderer.enabled = false;
		
		// Run cursors are made only for team 0, the side whose index m_nInputTeam holds.
		for( int i=0; i<m_nPlayerCount_[0]; i++ )
		{
			m_planeCursorRun_[i] = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
			m_planeCursorRun2_[i] = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
			m_planeCursorRun_[i].SetActive(true);
			m_planeCursorRun2_[i].SetActive(true);
			SetTextureUv(ref m_planeCursorRun_[i], new Vector2(0.125f,0.125f),new Vector2(0.25f,0.25f) );
			SetTextureUv(ref m_planeCursorRun2_[i], new Vector2(0.125f,0.25f),new Vector2(0.875f,0.25f) );
		}
		
		m_planeCursorDribble = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_planeCursorDribble.SetActive(true);
		SetTextureUv(ref m_planeCursorDribble, new Vector2(0.125f,0.125f),new Vector2(0.25f,0.25f) );
		
		m_planeCursorDribble2 = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_planeCursorDribble2.SetActive(true);
		SetTextureUv(ref m_planeCursorDribble2, new Vector2(0.125f,0.125f),new Vector2(0.625f,0.375f) );
		
		for( int i=0; i<4; i++ )
		{
			m_planeCursorDribbleRv_[i] = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
			m_planeCursorDribbleRv_[i].SetActive(true);
			SetTextureUv(ref m_planeCursorDribbleRv_[i], new Vector2(0.125f,0.125f),new Vector2(0.625f,0.25f) );
		}
		
		m_planeCursorPoint = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_planeCursorPoint.SetActive(true);
		SetTextureUv(ref m_planeCursorPoint, new Vector2(0.125f,0.125f),new Vector2(0.50f,0.25f) );
		
		m_planeCursorPoint2 = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_planeCursorPoint2.SetActive(true);
		SetTextureUv(ref m_planeCursorPoint2, new Vector2(0.125f,0.125f),new Vector2(0.75f,0.25f) );
		// Like the trace cursor, this one starts hidden but active.
		m_planeCursorPoint2.renderer.enabled = false;

		m_planeCursorPointSd = (GameObject)Instantiate( Resources.Load("plane3"), new Vector3(0.0f,0.1f,0.0f), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_planeCursorPointSd.SetActive(true);
		SetTextureUv(ref m_planeCursorPointSd, new Vector2(0.125f,0.125f),new Vector2(0.75f,0.25f) );
		
		m_uiTrace = GameObject.Find("cvsTrace/imgTrace");
		m_uiTFinger = GameObject.Find("cvsPoint/imgTFinger");
		m_uiTFinger2 = GameObject.Find("cvsPoint/imgTFinger/imgTFinger2");
		m_meshBall = GameObject.Find("meshBall");
		m_meshBallSd = GameObject.Find("meshBallSd");
		int n;
		// The result is always 0..3 and picks the ground set. For example, nRondoScore 250 gives
		// 250/120 = 2, and 2 % 4 = 2, so n = 2.
		switch( g_.nRondoScore / (30 * 4) % 4 )
		{
		default:	n = 0;	break;
		case 0:		n = 0;	break;
		case 1:		n = 1;	break;
		case 2:		n = 2;	break;
		case 3:		n = 3;	break;
		case 4:		n = 0;	break;
		case 5:		n = 2;	break;
		case 6:		n = 0;	break;
		}
		
		for( int i=0; i<4; i++ )
		{
			// All four planes of the chosen set are made visible, while the nested loop
			// deactivates every plane of the other three sets.
			GameObject.Find("meshGround/Plane" + n + "_" + i).renderer.enabled = true;
		}
		for( int i=0; i<4; i++ )
		{
			for( int j=0; j<4; j++ )
			{
				if( i == n ) continue;
				GameObject.Find("meshGround/Plane" + i + "_" + j).SetActive(false);
			}
		}

		for( int i=0; i<2; i++ )
		{
			for( int j=0; j<m_nPlayerCount_[i]; j++ )
			{
				// The mesh choice comes from the roster of the team mapped to this side by nTeam_:
				// 0 loads meshPlayerLt, and any other value loads meshBody plus a matching
				// meshFace_ prefab.
				int nMesh = g_.player_[g_.nTeam_[i],j].nMesh;
				
				if( nMesh == 0 )
					m_meshPlayer_[i,j] = (GameObject)Instantiate( Resources.Load("meshPlayerLt"), new Vector3(0.0f,0.85f,0.0f), Quaternion.identity );
				else
					m_meshPlayer_[i,j] = (GameObject)Instantiate( Resources.Load("meshBody"), new Vector3(0.0f,0.85f,0.0f), Quaternion.identity );
				// The clone is renamed to a name unique to its team and slot before the path
				// lookups below. Without this, every instance would share the prefab's "(Clone)"
				// name, and Find could return the bones of a different player.
				m_meshPlayer_[i,j].name = "meshPlayer_" + i + "_" + j + "(Clone)";
				
				// These paths assume the Armature hierarchy exists in both prefabs; a missing node
				// leaves null in that slot.
				m_meshPlayer2_[i,j] = GameObject.Find("meshPlayer_" + i + "_" + j + "(Clone)/Player");
				m_boneRoot_[i,j] = GameObject.Find("meshPlayer_" + i + "_" + j + "(Clone)/Armature/BodyRoot");
				m_boneSpine1_[i,j] = GameObject.Find("meshPlayer_" + i + "_" + j + "(Clone)/Armature/BodyRoot/Spine1");
				m_bonePelvis_[i,j] = GameObject.Find("meshPlayer_" + i + "_" + j + "(Clone)/Armature/BodyRoot/Pelvis");
				m_boneHead_[i,j] = GameObject.Find("meshPlayer_" + i + "_" + j + "(Clone)/Armature/BodyRoot/Spine1/Spine2/Neck/Head");
				m_boneHand_[i,j] = GameObject.Find("meshPlayer_" + i + "_" + j + "(Clone)/Armature/BodyRoot/Spine1/Spine2/Clavicle_L/UpArm_L/LowArm_L/Hand_L");

				if( nMesh != 0 )
				{
					m_meshFace_[i,j] = (GameObject)Instantiate( Resources.Load("meshFace_"+nMesh), new Vector3(0.0f,0.85f,0.0f), Quaternion.identity );
					m_meshFace_[i,j].name = "meshFace_" + i + "_" + j + "(Clone)";
				}
			}
		}
		
		// Å¶É{Å[Éãî≠éÀÇÃíeÇ›ï‚ê≥(´êØ).
		g_base.speedBallDownAir = 0.0107421875f;
		// These constants are rewritten each time the scene wakes, so values from an earlier scene
		// never carry over.
		g_base.speedBallDownGrass = 3.2806397e-06f;
		g_base.fBallSkidRatio = 0.4f;
		g_base.speedBallFall = 7.6171873e-06f;
		g_base.speedRun = 0.004375f;
		g_base.speedRun2 = 0.0046875f;
		
		// This raises both run speeds by 2.5%: 0.004375 becomes 0.004484375 and 0.0046875 becomes
		// 0.0048046875.
		g_base.speedRun *= 1.025f;
		g_base.speedRun2 *= 1.025f;
		
		g_base.fBallBoundRatio = 0.75f;
		g_base.fBallSize = 0.26f;
		// Case 4 holds the full-size markings. Cases 3, 2, 1, 0 and -1 scale the pitch markings by
		// 0.9, 0.6, 0.5, 0.375 and 0.35, for example width 70 becomes 35 in case 1, while the goal
		// size stays 7.32 by 2.44 in all of them. Any other nStadium value leaves g_ct as it was.
		switch( g_.nStadium )
		{
		case -1:
			g_ct.width					= 24.5f;
			g_ct.height					= 36.399998f;
			g_ct.lengthFreeKick			= 3.2024999f;
			g_ct.radiusCircle			= 3.2024999f;
			g_ct.widthPenaltyArea		= 14.1119995f;
			g_ct.heightPenaltyArea		= 5.775f;
			g_ct.widthGoalArea			= 6.4119997f;
			g_ct.heightGoalArea			= 1.925f;
			g_ct.lengthPenaltySpot		= 3.85f;
			g_ct.widthWallArea			= 24.5f;
			g_ct.heightWallArea			= 46.199997f;
			g_ct.lengthWallArea			= 150f;
			g_ct.widthGoal				= 7.32f;
			g_ct.heightGoal				= 2.44f;
			g_ct.lengthGoal				= 2.44f;
			break;
		case 0:
			g_ct.width					= 26.25f;
			g_ct.height					= 39f;
			g_ct.lengthFreeKick			= 3.4312499f;
			g_ct.radiusCircle			= 3.4312499f;
			g_ct.widthPenaltyArea		= 15.12f;
			g_ct.heightPenaltyArea		= 6.1875f;
			g_ct.widthGoalArea			= 6.87f;
			g_ct.heightGoalArea			= 2.0625f;
			g_ct.lengthPenaltySpot		= 4.125f;
			g_ct.widthWallArea			= 30f;
			g_ct.heightWallArea			= 49.2f;
			g_ct.lengthWallArea 			= 0.615f;
			g_ct.widthGoal				= 7.32f;
			g_ct.heightGoal				= 2.44f;
			g_ct.lengthGoal				= 2.44f;
			break;
		case 1:
			g_ct.width					= 35f;
			g_ct.height					= 52f;
			g_ct.lengthFreeKick			= 4.575f;
			g_ct.radiusCircle			= 4.575f;
			g_ct.widthPenaltyArea		= 20.16f;
			g_ct.heightPenaltyArea		= 8.25f;
			g_ct.widthGoalArea			= 9.16f;
			g_ct.heightGoalArea			= 2.75f;
			g_ct.lengthPenaltySpot		= 5.5f;
			g_ct.widthWallArea			= 40f;
			g_ct.heightWallArea			= 60f;
			g_ct.lengthWallArea 			= 0.75f;
			g_ct.widthGoal				= 7.32f;
			g_ct.heightGoal				= 2.44f;
			g_ct.lengthGoal				= 2.44f;
			break;
		case 2:
			g_ct.width					= 42f;
			g_ct.height					= 62.4f;
			g_ct.lengthFreeKick			= 5.49f;
			g_ct.radiusCircle			= 5.49f;
			g_ct.widthPenaltyArea		= 24.192001f;
			g_ct.heightPenaltyArea		= 9.900001f;
			g_ct.widthGoalArea			= 10.992001f;
			g_ct.heightGoalArea			= 3.3000002f;
			g_ct.lengthPenaltySpot		= 6.6000004f;
			g_ct.widthWallArea			= 48f;
			g_ct.heightWallArea			= 72f;
			g_ct.lengthWallArea 			= 0.90000004f;
			g_ct.widthGoal				= 7.32f;
			g_ct.heightGoal				= 2.44f;
			g_ct.lengthGoal				= 2.44f;
			break;
		case 3:
			g_ct.width					= 63f;
			g_ct.height					= 93.6f;
			g_ct.lengthFreeKick			= 8.235f;
			g_ct.radiusCircle			= 8.235f;
			g_ct.widthPenaltyArea		= 36.288f;
			g_ct.heightPenaltyArea		= 14.849999f;
			g_ct.widthGoalArea			= 16.487999f;
			g_ct.heightGoalArea			= 4.95f;
			g_ct.lengthPenaltySpot		= 9.9f;
			g_ct.widthWallArea			= 72f;
			g_ct.heightWallArea			= 108f;
			g_ct.lengthWallArea 			= 1.3499999f;
			g_ct.widthGoal				= 7.32f;
			g_ct.heightGoal				= 2.44f;
			g_ct.lengthGoal				= 2.44f;
			break;
		case 4:
			g_ct.width					= 70f;
			g_ct.height					= 104f;
			g_ct.lengthFreeKick			= 9.15f;
			g_ct.radiusCircle			= 9.15f;
			g_ct.widthPenaltyArea		= 40.32f;
			g_ct.heightPenaltyArea		= 16.5f;
			g_ct.widthGoalArea			= 18.32f;
			g_ct.heightGoalArea			= 5.5f;
			g_ct.lengthPenaltySpot		= 11f;
			g_ct.widthWallArea			= 80f;
			g_ct.heightWallArea			= 120f;
			g_ct.lengthWallArea 			= 1.5f;
			g_ct.widthGoal				= 7.32f;
			g_ct.heightGoal				= 2.44f;
			g_ct.lengthGoal				= 2.44f;
			break;
		}
		
		if( g_play.nTime == 1 )
		{
			// This is set only in the first half, so in the second half m_nWorldWarmup keeps
			// whatever value it already held.
			m_nWorldWarmup = g_.nRondoScore / (30 * 4);
		}
		// The run-to-space item unlocks once the score reaches 180: 179 does nothing, while 180
		// sets both flags to 1. After that the outer check skips this block.
		if( g_.nItemRunToSpace == 0 )
		{
			if( g_.nRondoScore >= 30 * 6 )
			{
				g_.nItemRunToSpace = 1;
				g_.nRunToSpace = 1;
			}
		}
		
		// Fills the warm-up width and height by ref; the lines and cones below are placed from
		// these values, so this call must come first.
		GetShotStageField( ref m_widthWarmup, ref m_heightWarmup );
		
		// Warmup.
		m_line_ = new GameObject[4];
		// The four lines outline a rectangle that starts at the goal line z = -height/2. For
		// height 104 and a warm-up height of 20, it runs from z = -52 to -32, and the side lines
		// are centred at (-104+20)/2 = -42.
		m_line_[0] = (GameObject)Instantiate( Resources.Load("line"), new Vector3(0.0f,0.05f,-g_ct.height/2), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_line_[1] = (GameObject)Instantiate( Resources.Load("line"), new Vector3(0.0f,0.05f,-g_ct.height/2+m_heightWarmup), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_line_[2] = (GameObject)Instantiate( Resources.Load("line"), new Vector3(-m_widthWarmup/2,0.05f,(-g_ct.height+m_heightWarmup)/2), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		m_line_[3] = (GameObject)Instantiate( Resources.Load("line"), new Vector3(m_widthWarmup/2,0.05f,(-g_ct.height+m_heightWarmup)/2), Quaternion.AngleAxis(-90.0f,new Vector3(1.0f,0.0f,0.0f)) );
		// The scale gives each line its length along one axis and a fixed 0.11 thickness; the
		// lines start hidden.
		m_line_[0].transform.localScale = new Vector3(m_widthWarmup,0.11f,1f);
		m_line_[1].transform.localScale = new Vector3(m_widthWarmup,0.11f,1f);
		m_line_[2].transform.localScale = new Vector3(0.11f,m_heightWarmup,1f);
		m_line_[3].transform.localScale = new Vector3(0.11f,m_heightWarmup,1f);
		m_line_[0].renderer.enabled = false;
		m_line_[1].renderer.enabled = false;
		m_line_[2].renderer.enabled = false;
		m_line_[3].renderer.enabled = false;
		
		m_cone_ = new GameObject[4];
		m_cone_[0] = GameObject.Find("meshCone_0");
		m_cone_[1] = GameObject.Find("meshCone_1");
		m_cone_[2] = GameObject.Find("meshCone_2");
		m_cone_[3] = GameObject.Find("meshCone_3");
		// The four cones sit on the corners of the same rectangle and start hidden too.
		m_cone_[0].transform.position = new Vector3(-m_widthWarmup/2,0.0f,-g_ct.height/2);
		m_cone_[1].transform.position = new Vector3(m_widthWarmup/2,0.0f,-g_ct.height/2);
		m_cone_[2].transform.position = new Vector3(-m_widthWarmup/2,0.0f,-g_ct.height/2+m_heightWarmup);
		m_cone_[3].transform.position = new Vector3(m_widthWarmup/2,0.0f,-g_ct.height/2+m_heightWarmup);
		m_cone_[0].renderer.enabled = false;
		m_cone_[1].renderer.enabled = false;
		m_cone_[2].renderer.enabled = false;
		m_cone_[3].renderer.enabled = false;
		
		// Only scene elements whose id is scenePlay are used; any other scene breaks out on its
		// first pass. Each child's name attribute names a GameObject, and its Text is set to the
		// child's inner text.
		TextAsset asset = (TextAsset)Resources.Load("values" + g_.slocalId + "/strings");
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(asset.text);
		XmlNodeList nodesScene = xml.GetElementsByTagName("scene");
		foreach( XmlNode nodeScene in nodesScene )
		{
			var node = nodeScene.FirstChild;
			
			int nCounter = 0;
			do
			{
				if( nodeScene.Attributes.GetNamedItem("id").Value != "scenePlay" )	break;
				// At most 100 children are applied for each scene element.
				if( ++nCounter > 100 )	break;
				
				GameObject.Find( node.Attributes.GetNamedItem("name").Value ).GetComponent<UnityEngine.UI.Text>().text = node.FirstChild.Value;
			}
			while( (node=node.NextSibling) != null );
		}
		SingletonMonoBehaviour<GameManager>.Instance.SetLocalize("cvsWarmup_2/txtMission_");
		SingletonMonoBehaviour<GameManager>.Instance.SetLocalize("cvsWarmup_2/txtMission2_");
		
		m_uiPoint = GameObject.Find("cvsPoint/txtPoint");
		m_uiPointStart = GameObject.Find("cvsPoint/txtPointStart_");
		m_uiPointStart2 = GameObject.Find("cvsPoint/txtPointStart2_");
		m_uiPointStart3 = GameObject.Find("cvsPoint/txtPointStart3_");
		m_uiPointStart4 = GameObject.Find("cvsPoint/txtPointStart4_");
		m_uiPointTry = GameObject.Find("cvsPoint/txtPointTry");
		m_uiPointClear = GameObject.Find("cvsPoint/txtPointClear_");
		m_uiPointClear2 = GameObject.Find("cvsPoint/txtPointClear2_");
		m_uiPointClear3 = GameObject.Find("cvsPoint/txtPointClear3_");
		m_uiPointClear4 = GameObject.Find("cvsPoint/txtPointClear4_");
		m_uiPointMiss = GameObject.Find("cvsPoint/txtPointMiss_");
		m_uiPointThrough = GameObject.Find("cvsPoint/txtPointThrough_");
		m_uiWarmupMsg = GameObject.Find("cvsWarmup/txtMsg_");
		
		// These lookups replace the empty placeholder objects created near the start of Awake.
		m_particleBallAir = GameObject.Find("meshBall/airBall");
		m_particleBallAirSd = GameObject.Find("meshBallSd/airBall");
		m_particleCollide = GameObject.Find("airBall2");
		m_particleBallFire = GameObject.Find("airBall4");
		m_particleSlide = GameObject.Find("airSlide");
	}
	
	/// <summary>
	/// pos1 and pos2 are normalized 0..1 points, and width and height give the area they map onto.
	/// x is mirrored around the centre: with width 20, x = 0.25 maps to 5. y = 1 maps to the goal
	/// line -g_ct.height/2: with g_ct.height 104 and height 30, y = 0.5 maps to -52 + 15 = -37.
	/// </summary>
	void DrawArrow( float width, float height, Vector2 pos1, Vector2 pos2, ref GameObject ui )
	{
		Vector2 worldPos1 = new Vector2(-width*(pos1.x-0.5f),			-g_ct.height/2 + (1f-pos1.y)*height);
		Vector2 worldPos2 = new Vector2(-width*(pos2.x-0.5f),			-g_ct.height/2 + (1f-pos2.y)*height);
		Vector2 trimPos1 = worldPos1;
		Vector2 trimPos2 = worldPos2;
		// The angle from GetAngle is turned a quarter turn and converted from radians to degrees
		// for Quaternion.AngleAxis.
		float rot = (GetAngle(trimPos2,trimPos1)+Mathf.PI/2) * 180.0f / Mathf.PI;
		
		ui.GetComponent<UnityEngine.UI.Image>().enabled = true;
		// The rotation is multiplied onto ui's current rotation rather than replacing it, so the
		// result depends on the rotation ui had before the call.
		ui.transform.rotation = ui.transform.rotation * Quaternion.AngleAxis(rot,new Vector3(0.0f,0.0f,1.0f));
		// The image is placed at the midpoint of the two mapped points, just above the ground at y
		// 0.05.
		ui.transform.position = new Vector3( (trimPos1.x+trimPos2.x)/2, 0.05f, (trimPos1.y+trimPos2.y)/2 );
	}
}
