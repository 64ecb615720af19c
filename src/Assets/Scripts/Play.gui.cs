/*
 * Drives the match screen's interface: it places arrow sprites on the field, switches canvases
 * between play, pause and result views, shows timed stage and start captions, and handles the
 * buttons. Progress lives in g_.nRondoScore, where every 10 points is a round, 3 rounds make a
 * substage and 4 substages make a stage, so score/120, (score/30)%4 and (score/10)%3 recur
 * throughout. Leaving a match records the score, then may show unlock or rating messages;
 * GetMsgNo, SetMsg and OnMessageClose chain these messages, measuring progress from
 * g_.nStartRondoScore. Most button handlers return early while the fade manager's isFading is set,
 * and coSetPopUpMsg sets it for three seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Xml;

public partial class Play : MonoBehaviour
{
	/// <summary>
	/// Converts two normalized points (0 to 1) to field coordinates, then stretches, turns and
	/// centres the shaft between them and shows the head. X is mirrored: pos.x 0 maps to +width/2
	/// and 1 to -width/2. Y 1 maps to -g_ct.height/2 and 0 to height - g_ct.height/2.
	/// </summary>
	void DrawArrow(float width, float height, Vector2 pos1, Vector2 pos2, ref GameObject ui, ref GameObject uiH)
	{
		Vector2 pos1_ = new Vector2(-width * (pos1.x - 0.5f), -g_ct.height / 2 + (1 - pos1.y) * height);
		Vector2 pos2_ = new Vector2(-width * (pos2.x - 0.5f), -g_ct.height / 2 + (1 - pos2.y) * height);

		float fLength = GetLength(pos1_, pos2_);
		// GetAngle result is shifted by a quarter turn and converted from radians to degrees for
		// Quaternion.AngleAxis.
		float fAngle = (GetAngle(pos2_, pos1_) + Mathf.PI / 2) * 180 / Mathf.PI;

		ui.GetComponent<Image>().enabled = true;
		ui.transform.localScale = new Vector3(1.25f, fLength/2, 1);
		// Multiplies into the current rotation instead of assigning it, so the result depends on
		// the rotation the object already has.
		ui.transform.rotation *= Quaternion.AngleAxis(fAngle, new Vector3(0, 0, 1));
		// The 2D field point goes into X and Z with a small fixed Y, so the arrow lies flat on the
		// ground plane.
		ui.transform.position = new Vector3((pos1_.x + pos2_.x) / 2, 0.05f, (pos1_.y + pos2_.y) / 2);

		uiH.GetComponent<Image>().enabled = true;
		// Head Y scale is the reciprocal of the shaft's: a length of 8 gives the shaft a Y scale
		// of 4 and the head 0.25.
		uiH.transform.localScale = new Vector3(1, 1 / ui.transform.localScale.y, 1);
	}

	/// <summary>
	/// Same placement as the two-object overload, plus a third image shown at 1.75 times size, with
	/// its Y also divided by the shaft's stretch.
	/// </summary>
	void DrawArrow(float width, float height, Vector2 pos1, Vector2 pos2, ref GameObject ui, ref GameObject uiH, ref GameObject uiC)
	{
		Vector2 pos1_ = new Vector2(-width * (pos1.x - 0.5f), -g_ct.height / 2 + (1 - pos1.y) * height);
		Vector2 pos2_ = new Vector2(-width * (pos2.x - 0.5f), -g_ct.height / 2 + (1 - pos2.y) * height);

		float fLength = GetLength(pos1_, pos2_);
		float fAngle = (GetAngle(pos2_, pos1_) + Mathf.PI / 2) * 180 / Mathf.PI;

		ui.GetComponent<Image>().enabled = true;
		ui.transform.localScale = new Vector3(1.25f, fLength/2, 1);
		ui.transform.rotation *= Quaternion.AngleAxis(fAngle, new Vector3(0, 0, 1));
		ui.transform.position = new Vector3((pos1_.x + pos2_.x) / 2, 0.05f, (pos1_.y + pos2_.y) / 2);

		uiH.GetComponent<Image>().enabled = true;
		uiH.transform.localScale = new Vector3(1, 1/ui.transform.localScale.y, 1);

		uiC.GetComponent<Image>().enabled = true;
		uiC.transform.localScale = new Vector3(1.75f, 1.75f/ui.transform.localScale.y, 1.75f);
	}

	/// <summary>
	/// Same geometry as DrawArrow, but the shaft image is disabled, so only the head is visible. It
	/// is still placed, scaled and rotated so the head's scale can be derived from it.
	/// </summary>
	void DrawArrowH(float width, float height, Vector2 pos1, Vector2 pos2, ref GameObject ui, ref GameObject uiH)
	{
		Vector2 pos1_ = new Vector2(-width * (pos1.x - 0.5f), -g_ct.height / 2 + (1 - pos1.y) * height);
		Vector2 pos2_ = new Vector2(-width * (pos2.x - 0.5f), -g_ct.height / 2 + (1 - pos2.y) * height);

		float fLength = GetLength(pos1_, pos2_);
		float fAngle = (GetAngle(pos2_, pos1_) + Mathf.PI / 2) * 180 / Mathf.PI;

		ui.GetComponent<Image>().enabled = false;
		ui.transform.localScale = new Vector3(1.25f, fLength/2, 1);
		ui.transform.rotation *= Quaternion.AngleAxis(fAngle, new Vector3(0, 0, 1));
		ui.transform.position = new Vector3((pos1_.x + pos2_.x) / 2, 0.05f, (pos1_.y + pos2_.y) / 2);

		uiH.GetComponent<Image>().enabled = true;
		uiH.transform.localScale = new Vector3(1, 1 / ui.transform.localScale.y, 1);
	}

	void DrawScore(int nType)
	{
		DrawRondoScore(nType);
	}

	/// <summary>
	/// nType selects the view. From the checks below, 4 shows the cvsScore_4 canvases, 5 shows
	/// cvsWarmup_2 and hides field lines and cones, and 0 to 3 keep the point and warm-up canvases.
	/// While paused, types below 3 are ignored.
	/// </summary>
	void DrawRondoScore(int nType)
	{
		if (g_.nPause != 0 && nType < 3) return;

		// m_nPopup counts consecutive changes into types 4 and higher, and any change to a lower
		// type resets it. Repeating the current type leaves it as is. OnButtonResume reads this
		// counter.
		if (m_nDispScore != nType)
		{
			if (nType >= 4)
				m_nPopup++;
			else
				m_nPopup = 0;
		}
		GameObject.Find("cvsScore_4").GetComponent<Canvas>().enabled = (nType == 4);
		GameObject.Find("cvsScore_4_1").GetComponent<Canvas>().enabled = (nType == 4);
		GameObject.Find("cvsScore_4_2").GetComponent<Canvas>().enabled = (nType == 4);

		GameObject.Find("cvsPoint").GetComponent<Canvas>().enabled = (nType != 4 && nType != 5);

		GameObject.Find("cvsWarmup").GetComponent<Canvas>().enabled = (nType != 4 && nType != 5);
		GameObject.Find("cvsWarmup_2").GetComponent<Canvas>().enabled = (nType == 5);

		// Index 0 of m_line_ is not touched here, while all four cones are.
		m_line_[1].renderer.enabled = (nType != 5);
		m_line_[2].renderer.enabled = (nType != 5);
		m_line_[3].renderer.enabled = (nType != 5);

		m_cone_[0].renderer.enabled = (nType != 5);
		m_cone_[1].renderer.enabled = (nType != 5);
		m_cone_[2].renderer.enabled = (nType != 5);
		m_cone_[3].renderer.enabled = (nType != 5);

		// The arrow canvas is only decided while g_play.nTime is 1, and only the listed early
		// stage, substage and round combinations show it. For example, score 30 (stage 0, substage
		// 1, round 0) shows it, and score 40 (round 1) hides it.
		if (g_play.nTime == 1)
		{
			int nStage = g_.nRondoScore / 120;
			int nSubStage = (g_.nRondoScore / 30) % 4;
			int nRound = (g_.nRondoScore / 10) % 3;

			Canvas cvsArrow = GameObject.Find("cvsArrow").GetComponent<Canvas>();
			cvsArrow.enabled = (nType != 5) && ((nStage == 0 && nSubStage == 0) || (nStage == 0 && nSubStage == 2) || (nStage == 1 && nSubStage == 0) || (nStage == 0 && nSubStage == 1 && nRound == 0) || (nStage == 1 && nSubStage == 1 && nRound == 0) || (nStage == 1 && nSubStage == 1 && nRound == 1) || (nStage == 1 && nSubStage == 2 && nRound == 0));
		}
		m_nDispScore = nType;

		// The cursor is changed only when g_.nOperation is 2. Types 0 and 1 hide and lock it, 2 to
		// 4 free it, and type 5 leaves it as it was.
		if (g_.nOperation == 2)
		{
			switch (nType)
			{
				case 0:
				case 1:
					Screen.showCursor = false;
					Screen.lockCursor = true;
					break;
				case 2:
				case 3:
				case 4:
					Screen.showCursor = true;
					Screen.lockCursor = false;
					break;
			}
		}

		GameObject.Find("cvsWarmup/txtScore").GetComponent<Text>().text = string.Empty + g_.nRondoScore;
		// Stars show the round within the substage: round 1 gets one star and round 2 two. Round 0
		// gets three only when nTime is 3 or 7, otherwise it is blank.
		switch ((g_.nRondoScore / 10) % 3)
		{
			case 0:
				if (g_play.nTime == 3 || g_play.nTime == 7)
					GameObject.Find("cvsWarmup/txtClear").GetComponent<Text>().text = "★★★";
				else
					GameObject.Find("cvsWarmup/txtClear").GetComponent<Text>().text = string.Empty;
				break;
			case 1:
				GameObject.Find("cvsWarmup/txtClear").GetComponent<Text>().text = "★";
				break;
			case 2:
				GameObject.Find("cvsWarmup/txtClear").GetComponent<Text>().text = "★★";
				break;
		}
		DrawWarmupSel();

		if (nType == 4)
		{
			// Runs after the type-4 enables above and overrides them, so the unpaused and paused
			// sub-panels are mutually exclusive.
			GameObject.Find("cvsScore_4_1").GetComponent<Canvas>().enabled = (g_.nPause == 0);
			GameObject.Find("cvsScore_4_2").GetComponent<Canvas>().enabled = (g_.nPause > 0);
			GameObject.Find("cvsScore_4/txtResult").GetComponent<Text>().text = string.Empty + (g_.nRondoScore);
			GameObject.Find("cvsScore_4/Image/txtResult1").GetComponent<Text>().text = string.Empty + g_.nTodayRondoScore_[0];
			GameObject.Find("cvsScore_4/Image/txtResult2").GetComponent<Text>().text = string.Empty + g_.nTodayRondoScore_[1];
			GameObject.Find("cvsScore_4/Image/txtResult3").GetComponent<Text>().text = string.Empty + g_.nTodayRondoScore_[2];
		}
	}

	/// <summary>
	/// Positions a legacy GUITexture in viewport units around the screen centre (0.5, 0.5). The
	/// offset is scaled by fScale2, and X also by fRatio. The pixel inset is a rectangle centred on
	/// that point, with the size scaled by fScale * fScale2.
	/// </summary>
	void MoveGui(ref GameObject go, float x, float y, float width, float height)
	{
		go.transform.position = new Vector3(0.5f + (x - 0.5f) * g_.fRatio * g_.fScale2, 0.5f + (y - 0.5f) * g_.fScale2, 0);
		go.guiTexture.pixelInset = new Rect(-width * g_.fScale * g_.fScale2 / 2, -height * g_.fScale * g_.fScale2 / 2, width * g_.fScale * g_.fScale2, height * g_.fScale * g_.fScale2);
	}

	/// <summary>
	/// Waits one frame, then plays the fire particles at m_posBallFire with its Y and Z swapped
	/// into Unity's axis order.
	/// </summary>
	IEnumerator coShowBallFire()
	{
		yield return null;

		ParticleSystem ps = m_particleBallFire.GetComponent<ParticleSystem>();
		ps.transform.position = new Vector3(m_posBallFire.x, m_posBallFire.z, m_posBallFire.y);
		ps.Play();
	}

	/// <summary>
	/// Shows the 1-based "stage-substage" caption for three seconds. For example, score 170 gives
	/// stage 1 and substage (170/30)%4 = 1, displayed as "2-2".
	/// </summary>
	IEnumerator coShowStageText()
	{
		yield return null;

		int nStage = g_.nRondoScore / 120;
		int nSubStage = (g_.nRondoScore / 30) % 4;

		m_uiWarmupMsg.GetComponent<Text>().enabled = true;
		GameObject.Find("cvsWarmup/txtStage").GetComponent<Text>().text = string.Empty + (nStage + 1) + "-" + (nSubStage + 1);
		GameObject.Find("cvsWarmup/txtStage").GetComponent<Text>().enabled = true;

		yield return new WaitForSeconds(3);

		m_uiWarmupMsg.GetComponent<Text>().enabled = false;

		GameObject.Find("cvsWarmup/txtStage").GetComponent<Text>().enabled = false;
	}

	/// <summary>
	/// Shows the remaining-tries label, then the start caption for the current round. With bQuick
	/// set, the waits before those steps are skipped. The try label is then hidden after two
	/// seconds under the final condition.
	/// </summary>
	IEnumerator coShowStartText(bool bQuick)
	{
		yield return null;

		int nRound = (g_.nRondoScore / 10) % 3;

		m_uiPointTry.GetComponent<Text>().text = "× " + g_.nTry;
		// Only the first round of a substage with a full five tries gets the extra two-second
		// lead-in.
		if (nRound == 0 && g_.nTry == 5)
		{
			if (!bQuick)
			{
				yield return new WaitForSeconds(2);
			}
			// && binds tighter than ||, so this reads: tries below or above 5, or score in [30,
			// 60) or at least 90.
			if (g_.nTry != 5 || g_.nRondoScore >= 30 && (g_.nRondoScore < 60 || g_.nRondoScore >= 90))
			{
				m_uiPointTry.GetComponent<Text>().enabled = true;
			}
			if (!bQuick)
			{
				yield return new WaitForSeconds(1);
			}
		}
		else
		{
			if (g_.nTry != 5 || g_.nRondoScore >= 30 && (g_.nRondoScore < 60 || g_.nRondoScore >= 90))
			{
				m_uiPointTry.GetComponent<Text>().enabled = true;
			}
			if (!bQuick)
			{
				yield return new WaitForSeconds(1);
			}
		}

		// True for the last round of each stage, such as scores 110 and 230, which get their own
		// caption instead of the per-round one.
		if ((g_.nRondoScore + 10) % (30 * 4) == 0)
		{
			m_uiPointStart4.GetComponent<Text>().enabled = true;
		}
		else
		{
			switch ((g_.nRondoScore / 10) % 3)
			{
				case 0:
					m_uiPointStart.GetComponent<Text>().enabled = true;
					break;
				case 1:
					m_uiPointStart2.GetComponent<Text>().enabled = true;
					break;
				case 2:
					m_uiPointStart3.GetComponent<Text>().enabled = true;
					break;
			}
		}

		if (g_.nTry == 5 || g_.nRondoScore < 30 || (g_.nRondoScore >= 60 && g_.nRondoScore < 90))
		{
			yield return new WaitForSeconds(2);

			m_uiPointTry.GetComponent<Text>().enabled = false;
		}
	}

	/// <summary>
	/// m_bClosing makes the config write, music fade and scene load happen once, even if the button
	/// is pressed again before the load finishes. m_bClicking_0 is set either way.
	/// </summary>
	private void OnButtonMenu()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading)
			return;

		m_bClicking_0 = true;
		if (!m_bClosing)
		{
			SingletonMonoBehaviour<GameManager>.Instance.WriteConfig();
			SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(1000);
			g_.bRecorded = false;
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("sceneShot", 0.25f, 1);
			m_bClosing = true;
		}
	}

	/// <summary>
	/// Returns 0 unless the stage index (score/120) has risen since g_.nStartRondoScore. It then
	/// picks the first unmet unlock in fixed priority, whose thresholds are 120, 240, 960, 1920 and
	/// 3840 points. The review request (3, at 360) is checked last, so it waits until no item is
	/// pending.
	/// </summary>
	int GetMsgNo()
	{
		int nNo = 0;
		if (g_.nStartRondoScore / (30 * 4) < g_.nRondoScore / (30 * 4))
		{
			if (g_.nItemRunToSpace == 0 && g_.nRondoScore >= 30 * 4 * 1)
			{
				nNo = 1;
			}
			else if (g_.nItemPowerKick == 0 && g_.nRondoScore >= 30 * 4 * 2)
			{
				nNo = 2;
			}
			else if (g_.nItemHighSpeedMode == 0 && g_.nRondoScore >= 30 * 4 * 8)
			{
				nNo = 4;
			}
			else if (g_.nItemPowerKick <= 1 && g_.nRondoScore >= 30 * 4 * 16)
			{
				nNo = 5;
			}
			else if (g_.nItemPowerKick <= 2 && g_.nRondoScore >= 30 * 4 * 32)
			{
				nNo = 6;
			}
			else if (g_.nReview == 0 && g_.nRondoScore >= 30 * 4 * 3)
			{
				// アプリレビュー依頼表示
				nNo = 3;
			}
		}
		return nNo;
	}

	/// <summary>
	/// Each unlock sets both the owned flag and the active setting and saves both configs. It then
	/// shows a message whose stage number is one less than the threshold's stage index (0, 1, 7,
	/// 15, 23), which displays as 1, 2, 8, 16 and 32.
	/// </summary>
	void SetMsg(int n)
	{
		switch (n)
		{
			case 1:
				g_.nItemRunToSpace = 1;
				g_.nRunToSpace = 1;
				SingletonMonoBehaviour<GameManager>.Instance.WriteWarmupConfig();
				SingletonMonoBehaviour<GameManager>.Instance.WriteConfig();
				StageClearMsg(0, "cvsMode1/btnRunToSpace/Text_");
				break;
			case 2:
				g_.nItemPowerKick = 1;
				g_.nPowerKick = 1;
				SingletonMonoBehaviour<GameManager>.Instance.WriteWarmupConfig();
				SingletonMonoBehaviour<GameManager>.Instance.WriteConfig();
				StageClearMsg(1, "cvsMode2/btnPowerKick/Text_");
				break;
			case 4:
				g_.nItemHighSpeedMode = 1;
				g_.nHighSpeedMode = 1;
				SingletonMonoBehaviour<GameManager>.Instance.WriteWarmupConfig();
				SingletonMonoBehaviour<GameManager>.Instance.WriteConfig();
				StageClearMsg(7, "cvsMode3/btnMode_2/Text1_");
				break;
			case 5:
				g_.nItemPowerKick = 2;
				g_.nPowerKick = 2;
				SingletonMonoBehaviour<GameManager>.Instance.WriteWarmupConfig();
				SingletonMonoBehaviour<GameManager>.Instance.WriteConfig();
				StageClearMsg(15, "cvsMode4/btnPowerKick2/Text_");
				break;
			case 6:
				g_.nItemPowerKick = 3;
				g_.nPowerKick = 3;
				SingletonMonoBehaviour<GameManager>.Instance.WriteWarmupConfig();
				SingletonMonoBehaviour<GameManager>.Instance.WriteConfig();
				StageClearMsg(23, "cvsMode5/btnPowerKick3/Text_");
				break;
			case 3:
				// アプリレビュー依頼表示
				RateUsMsg();
				break;
		}
		// && binds tighter than ||. GetMsgNo runs after the flags above changed, so the progress
		// mark only moves once nothing remains, or right after the review request. Otherwise
		// OnMessageClose can chain the next unlock.
		if (n > 0 && GetMsgNo() == 0 || n == 3)
		{
			g_.nStartRondoScore = g_.nRondoScore;
		}
	}

	/// <summary>
	/// m_bAborted records whether this came from the menu, so OnRatePopUpClose can return
	/// afterwards. On the non-menu path, isFading is held for three seconds, which makes the
	/// guarded button handlers ignore input during that delay.
	/// </summary>
	IEnumerator coSetPopUpMsg(bool bMenu)
	{
		yield return null;

		m_bAborted = bMenu;
		int nNo = 0;
		if (g_.nStartRondoScore / (30 * 4) < g_.nRondoScore / (30 * 4))
		{
			nNo = GetMsgNo();

			if (nNo > 0)
			{
				if (!bMenu)
				{
					SingletonMonoBehaviour<FadeManager>.Instance.isFading = true;
					yield return new WaitForSeconds(3);
					SingletonMonoBehaviour<FadeManager>.Instance.isFading = false;
				}

				SetMsg(nNo);
			}
			else if (bMenu)
			{
				OnButtonMenu();
			}
		}
		else if (bMenu)
		{
			OnButtonMenu();
		}
	}

	// アプリレビュー依頼表示
	void RateUsMsg()
	{
		string sTitle = string.Empty;
		string sMsg = string.Empty;
		string sBtn1 = string.Empty;
		string sBtn2 = string.Empty;
		string sBtn3 = string.Empty;

		// Localized strings are read from a Resources text asset per locale id. XmlResolver is
		// null, so no external entities or DTDs are fetched while parsing.
		TextAsset xml = Resources.Load("values" + g_.slocalId + "/strings") as TextAsset;
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(xml.text);
		XmlNodeList list = doc.GetElementsByTagName("msg");
		// Walks the children of the msg element whose id is RateUs, mapping each child's name
		// attribute to one dialog string. The counter caps the walk at 100 children, and any name
		// not found leaves its string empty.
		foreach (XmlNode nodeMsg in list)
		{
			XmlNode node = nodeMsg.FirstChild;
			int i = 0;
			while (nodeMsg.Attributes.GetNamedItem("id").Value == "RateUs")
			{
				if (++i > 100)
					break;

				switch (node.Attributes.GetNamedItem("name").Value)
				{
					case "title":
						sTitle = node.FirstChild.Value;
						break;
					case "msg":
						sMsg = node.FirstChild.Value;
						break;
					case "yes":
						sBtn1 = node.FirstChild.Value;
						break;
					case "later":
						sBtn2 = node.FirstChild.Value;
						break;
					case "close":
						sBtn3 = node.FirstChild.Value;
						break;
				}

				node = node.NextSibling;
				if (node == null)
					break;
			}
		}

		MobileNativeRateUs review = new MobileNativeRateUs(sTitle, sMsg, sBtn1, sBtn2, sBtn3);
		review.SetAppleId("YOUR_APPLE_ID");
		review.SetAndroidAppUrl("https://play.google.com/store/apps/details?id=com.example.app");
		// OnRatePopUpClose receives the user's choice when the native dialog closes.
		review.OnComplete += OnRatePopUpClose;
		review.Start();
	}

	/// <summary>
	/// Shows the next pending unlock if there is one, otherwise records the score and leaves
	/// through OnButtonBack.
	/// </summary>
	void OnMessageClose()
	{
		int nNo = GetMsgNo();
		if (nNo > 0)
			SetMsg(nNo);
		else
			OnButtonBack();
	}

	/// <summary>
	/// Rated and declined both set nReview, so GetMsgNo never offers rating again. Remind leaves it
	/// at 0, so the request can return after another stage rise.
	/// </summary>
	void OnRatePopUpClose(MNDialogResult result)
	{
		switch (result)
		{
			case MNDialogResult.RATED:
				g_.nReview = 1;
				break;
			case MNDialogResult.REMIND:
				break;
			case MNDialogResult.DECLINED:
				g_.nReview = 1;
				break;
		}

		if (m_bAborted)
			OnButtonBack();
	}

	/// <summary>
	/// nStage is the zero-based stage number put in the title. sText is the name attribute of a
	/// string under the sceneShot scene element, used as the bracketed name of the unlocked
	/// feature.
	/// </summary>
	void StageClearMsg(int nStage, string sText)
	{
		// メッセージの取得
		string sChStage = string.Empty;
		string sChTitle = string.Empty;
		string sChTitle2 = string.Empty;
		string sChMsg = string.Empty;
		string sChMsg2 = string.Empty;
		string sChBtn0 = string.Empty;
		TextAsset xml = Resources.Load("values" + g_.slocalId + "/strings") as TextAsset;
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(xml.text);
		XmlNodeList list = doc.GetElementsByTagName("scene");
		foreach (XmlNode nodeScene in list)
		{
			XmlNode node = nodeScene.FirstChild;
			int i = 0;
			// Stops at the first child whose name matches sText.
			while (nodeScene.Attributes.GetNamedItem("id").Value == "sceneShot")
			{
				if (++i > 100)
					break;
				if (node.Attributes.GetNamedItem("name").Value == sText)
				{
					sChStage = node.FirstChild.Value;
					break;
				}
				node = node.NextSibling;
				if (node == null)
					break;
			}
		}
		list = doc.GetElementsByTagName("msg");
		foreach (XmlNode nodeMsg in list)
		{
			XmlNode node = nodeMsg.FirstChild;
			int i = 0;
			while (nodeMsg.Attributes.GetNamedItem("id").Value == "StageClearMsg")
			{
				if (++i > 100)
					break;

				switch (node.Attributes.GetNamedItem("name").Value)
				{
					case "title":
						sChTitle = node.FirstChild.Value;
						break;
					case "title2":
						sChTitle2 = node.FirstChild.Value;
						break;
					case "msg":
						sChMsg = node.FirstChild.Value;
						break;
					case "msg2":
						sChMsg2 = node.FirstChild.Value;
						break;
					case "close":
						sChBtn0 = node.FirstChild.Value;
						break;
				}

				node = node.NextSibling;
				if (node == null)
					break;
			}
		}

		sChTitle = sChTitle + " " + (nStage + 1) + " " + sChTitle2;
		// For Japanese, a double space becomes one space and single spaces are removed, with "@"
		// as a temporary marker. Any "@" already in the text also ends up as a space.
		if (g_.sysLanguage == SystemLanguage.Japanese)
		{
			sChStage = sChStage.Replace("  ", "@");
			sChStage = sChStage.Replace(" ", string.Empty);
			sChStage = sChStage.Replace("@", " ");
		}
		sChStage = sChStage.Replace("\n", " ");
		sChMsg = sChMsg + " [" + sChStage + "] " + sChMsg2;

		MobileNativeMessage message = new MobileNativeMessage(sChTitle, sChMsg, sChBtn0);
		message.OnComplete += OnMessageClose;
	}

	/// <summary>
	/// A pause-counter value of 2 switches to the type-5 view with nPause set to 1. Any other value
	/// resumes play.
	/// </summary>
	private void OnButtonResume()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading)
			return;

		if (m_nPopup == 2)
		{
			m_nPopup = 0;
			g_.nPause = 1;
			DrawScore(5);
		}
		else
		{
			OnButtonPlay();
		}
	}

	/// <summary>
	/// The score is reported to the leaderboard only when it beats the stored top. Today's scores,
	/// the top and the last score are then updated before going to the menu.
	/// </summary>
	void OnButtonBack()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading)
			return;

		if (g_.nTopRondoScore < g_.nRondoScore)
		{
			Social.ReportScore((long)g_.nRondoScore, "YOUR_LEADERBOARD_ID", success =>
			{
			});
		}

		SetTodayRondoScore(g_.nRondoScore);
		SingletonMonoBehaviour<GameManager>.Instance.WriteRondoScore();
		g_.nTopRondoScore = Max(g_.nTopRondoScore, g_.nRondoScore);
		g_.nLastRondoScore = g_.nRondoScore;

		OnButtonMenu();
	}

	/// <summary>
	/// Same recording as OnButtonBack, but it leaves through coSetPopUpMsg, so an unlock or rating
	/// message can appear before returning to the menu.
	/// </summary>
	private void OnButtonAbort()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading)
			return;

		if (g_.nTopRondoScore < g_.nRondoScore)
		{
			Social.ReportScore((long)g_.nRondoScore, "YOUR_LEADERBOARD_ID", success =>
			{
			});
		}

		SetTodayRondoScore(g_.nRondoScore);
		SingletonMonoBehaviour<GameManager>.Instance.WriteRondoScore();
		g_.nTopRondoScore = Max(g_.nTopRondoScore, g_.nRondoScore);
		g_.nLastRondoScore = g_.nRondoScore;

		StartCoroutine("coSetPopUpMsg", true);
	}

	private void OnButtonPlay()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading)
			return;

		// Retry restarts at the first round of the last substage: last score 170 gives 150. Five
		// tries are restored, and track (150/10)%6+1 = 4 is played.
		if (g_play.nTime == 9)
		{
			g_.nRondoScore = (g_.nLastRondoScore / 30) * 30;
			g_play.nTime = 1;
			g_.nTry = 5;
			SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("BoxyKu Future City Loop " + ((g_.nRondoScore / 10) % 6 + 1), 1000, 1);
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("scenePlay" + (g_.nStadium + 1), 0.5f, -1);
		}
		else
		{
			// Skipped while paused with nTime 2. nStartRondoScore is moved only when nTime is not
			// 2.
			if ((g_.nPause != 0 && g_play.nTime == 2) == false)
			{
				if (g_play.nTime != 2)
				{
					g_.nStartRondoScore = g_.nRondoScore;
				}
				// A substage change since the last recorded score, outside mode 0, reloads the
				// stadium scene with nTime 7 instead of continuing in place.
				if (g_.nRondoScore / 30 != g_.nLastRondoScore / 30 && m_nMode != 0)
				{
					g_play.nTime = 7;
					SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("BoxyKu Future City Loop " + ((g_.nRondoScore / 10) % 6 + 1), 1000, 1);
					SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("scenePlay" + (g_.nStadium + 1), 0.5f, -1);
				}
				else
				{
					int nStage = g_.nRondoScore / (30 * 4);
					int nSubStage = (g_.nRondoScore / 30) % 4;
					int nRound = (g_.nRondoScore / 10) % 3;

					if (nRound == 0)
					{
						// Coroutines are started by name, such as "coMoveShotFinger2_", so
						// renaming those methods breaks these calls silently.
						StartCoroutine("coShowStageText");
					}
					if (nStage == 0 && nSubStage == 0)
					{
						StartCoroutine("coMoveShotFinger" + (nRound + 1));
						StartCoroutine("coDrawFinger");
					}
					else if (nStage == 0 && nSubStage == 2)
					{
						StartCoroutine("coMoveShotFinger" + (nRound + 1) + "_");
						StartCoroutine("coDrawFinger");
					}
					else if (g_.nRondoScore == (30))
					{
						StartCoroutine("coMoveShotFinger4");
						StartCoroutine("coDrawFinger");
					}
					else if (g_.nRunToSpace == 1 && g_.nRondoScore == (180))
					{
						StartCoroutine("coMoveShotFinger5");
						StartCoroutine("coDrawFinger");
					}
				}
			}
		}

		m_bClicking_0 = true;
		// m_bQuick is set only when play was not paused, and this check must come before nPause is
		// cleared.
		if (g_.nPause == 0)
		{
			m_bQuick = true;
		}
		g_.nPause = 0;
		DrawScore(0);
		m_timeCameraEnd = 0;
		m_timeLookEnd = 0;
	}

	private void OnButtonMusic()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading)
			return;

		// Only the value 2 counts as music on; any other value toggles to on. In mode 29 music is
		// enabled without being restarted.
		if (g_.nSound == 2)
		{
			g_.nSound = 1;
			GameObject.Find("cvsScore_4/btnMusic/Text").GetComponent<Text>().color = new Color32(0xbf, 0xbf, 0xbf, 0xff);
			GameObject.Find("cvsScore_4/btnMusic/txtMark").GetComponent<Text>().enabled = true;
			SingletonMonoBehaviour<AudioManager>.Instance.m_bBGMEnabled = false;
			SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(1000);
		}
		else
		{
			g_.nSound = 2;
			GameObject.Find("cvsScore_4/btnMusic/Text").GetComponent<Text>().color = new Color32(0xff, 0xff, 0xff, 0xff);
			GameObject.Find("cvsScore_4/btnMusic/txtMark").GetComponent<Text>().enabled = false;
			SingletonMonoBehaviour<AudioManager>.Instance.m_bBGMEnabled = true;
			if (m_nMode != 29)
			{
				SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("BoxyKu Future City Loop " + ((g_.nRondoScore / 10) % 6 + 1), 1000, 1);
			}
		}
	}

	/// <summary>
	/// Toggles the trace overlay and its button mark. Turning it on also hides both finger images.
	/// </summary>
	private void OnButtonTrace()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading)
			return;

		m_nClicking = 0;
		if (g_.nTrace == 1)
		{
			g_.nTrace = 0;
			GameObject.Find("cvsScore_4/btnTrace/imgTrace").GetComponent<Image>().enabled = false;
			GameObject.Find("cvsTrace").GetComponent<Canvas>().enabled = false;
		}
		else
		{
			g_.nTrace = 1;
			GameObject.Find("cvsScore_4/btnTrace/imgTrace").GetComponent<Image>().enabled = true;
			GameObject.Find("cvsTrace").GetComponent<Canvas>().enabled = true;
			m_uiTFinger.GetComponent<Image>().enabled = false;
			m_uiTFinger2.GetComponent<Image>().enabled = false;
		}
	}

	private void OnButtonRec()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading)
			return;

		m_nClicking = 0;
	}

	private void OnButtonPrev()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading)
			return;

		if (m_nWorldWarmup <= 0)
			return;

		m_nWorldWarmup--;
		DrawWarmupSel();
	}

	private void OnButtonNext()
	{
		if (SingletonMonoBehaviour<FadeManager>.Instance.isFading)
			return;

		// Prev and Next keep m_nWorldWarmup between 0 and the top score's stage index: a top score
		// of 250 allows 0 to 2.
		if (m_nWorldWarmup >= (g_.nTopRondoScore / (30 * 4)))
			return;

		m_nWorldWarmup++;
		DrawWarmupSel();
	}

	/// <summary>
	/// Mode 0 pauses with value 2 and other modes with 1. The pause view is drawn only if it is not
	/// already shown.
	/// </summary>
	void SetPause()
	{
		if (m_nMode == 0)
			g_.nPause = 2;
		else
			g_.nPause = 1;
		if (m_nDispScore != 4)
		{
			DrawScore(4);
		}
	}

	void Start()
	{
		// The type-2 view is drawn first, which shows the point and warm-up canvases and frees the
		// cursor, before the per-area Start_ methods run in order.
		DrawScore(2);

		m_timePlay = 0;
		m_timeAdditional = 0;
		m_nDispTime = 0;

		Start_input();
		Start_ai();
		Start_mode();
		Start_ball();
		Start_team();
		Start_player();
		Start_draw();
		Start_camera();
	}
}
