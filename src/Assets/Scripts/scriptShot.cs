/*
 * Drives a screen of mode and item buttons, reading and writing fields on g_ throughout. Start
 * runs one-time SDK setup guarded by g_.bInitialize, then on every entry calls GameManager's
 * config reads, grants items by top-score thresholds, shows the cvsMode canvases and fills UI text
 * from an XML resource. Purchases take two steps: a button stores a product id in m_sItem and
 * queries inventory, then queryInventorySucceededEvent either buys that product or, with m_sItem
 * empty, rebuilds the owned-item flags from the returned purchases. Toggle buttons flip a g_ flag
 * and call the matching Set method, which shows or hides panelSel images. Info buttons read title,
 * message and close text from the same XML into a native message.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine.Advertisements;

using UnityEngine.UI;
using System.Xml;


public class scriptShot : MonoBehaviour {
	/// <summary>
	/// Values count up from zero in declaration order, so _OPENING is 1 when OnButtonStart casts it
	/// to int for g_play.nTime.
	/// </summary>
	private enum ID_TIME {
		_NULL = 0,
		_OPENING,
		_FIRST_HALF,
		_HALFTIME,
		_SECOND_HALF,
		_OVERTIME,
		_FIRST_HALF_EX,
		_HALFTIME_EX,
		_SECOND_HALF_EX,
		_ENDING
	}

	/// <summary>
	/// Public, so Unity serializes it and its value is set outside this script. OnDialogClose opens
	/// it only on a YES result.
	/// </summary>
	public string		m_sUrl;
	/// <summary>
	/// Product id to buy once the next inventory query succeeds. The buy buttons set it to a
	/// product id. OnButtonRestore sets it to empty, so the same callback restores owned items
	/// instead of buying.
	/// </summary>
	public string		m_sItem;

	/// <summary>
	/// The billing manager's events are static, so subscribing here and unsubscribing in OnDisable
	/// matters. It keeps a disabled component from receiving callbacks and avoids duplicate
	/// handlers when the object is enabled again.
	/// </summary>
	void OnEnable()
	{
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent				+= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent			+= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent		+= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent			+= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent				+= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent				+= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent		+= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent			+= consumePurchaseFailedEvent;
	}
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent 				-= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent			-= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent		-= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent			-= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent				-= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent				-= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent		-= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent			-= consumePurchaseFailedEvent;
	}

	private void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
	}
	private void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	/// <summary>
	/// Takes one of two roles chosen by m_sItem. With a product id set, it starts that purchase and
	/// ignores the inventory. Otherwise it re-derives the item flags from purchases, applies the
	/// score ladder, and refreshes the canvases and panels.
	/// </summary>
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		if ( m_sItem != string.Empty )
		{
			GoogleIAB.purchaseProduct( m_sItem );
			return;
		}
		else
		{
			int i;

			// Clearing these three flags first means any product missing from purchases ends up
			// off. nItemRunToSpace is not cleared because no product id here sets it.
			g_.nItemHighSpeedMode	= 0;
			g_.nItemRemoveAds		= 0;
			g_.nItemPowerKick		= 0;
			for ( i=0; i<purchases.Count; i++ )
			{
				if ( purchases[i].productId == "high_speed_mode" )
				{
					g_.nItemHighSpeedMode	= 1;
					g_.nHighSpeedMode		= 1;
					// Owning high-speed mode also lifts the top score to at least 480. That is
					// enough to open cvsMode1 to cvsMode3 below.
					g_.nTopRondoScore		= Max( 480, g_.nTopRondoScore );
				}
				else if ( purchases[i].productId == "remove_ads" )
				{
					g_.nItemRemoveAds	= 1;
					g_.nRemoveAds		= 1;
				}
				else if ( purchases[i].productId == "power_kick_2" )
				{
					// Max keeps a higher level regardless of list order. If power_kick_3 comes
					// first and sets 3, power_kick_2 then gives Max(2, 3) = 3. The 840 score floor
					// passes the 120 and 240 thresholds below.
					g_.nItemPowerKick	= Max( 2, g_.nItemPowerKick );
					g_.nPowerKick		= Max( 2, g_.nPowerKick );
					g_.nTopRondoScore	= Max( 840, g_.nTopRondoScore );
				}
				else if ( purchases[i].productId == "power_kick_3" )
				{
					g_.nItemPowerKick	= Max( 3, g_.nItemPowerKick );
					g_.nPowerKick		= Max( 3, g_.nPowerKick );
					g_.nTopRondoScore	= Max( 1800, g_.nTopRondoScore );
				}
			}
			// Score thresholds then grant items on top of purchases. A top score of 2000 gives
			// run-to-space (120), power kick 1 (240), high speed (960) and power kick 2 (1920),
			// but not level 3, which needs 3840. Start applies the same ladder.
			if ( g_.nTopRondoScore >= 120 && g_.nItemRunToSpace == 0 )
			{
				g_.nItemRunToSpace	= 1;
				g_.nRunToSpace		= 1;
			}
			if ( g_.nTopRondoScore >= 240 && g_.nItemPowerKick == 0 )
			{
				g_.nItemPowerKick	= 1;
				g_.nPowerKick		= 1;
			}
			if ( g_.nItemHighSpeedMode == 0 && g_.nTopRondoScore >= 960 )
			{
				g_.nItemHighSpeedMode	= 1;
				g_.nHighSpeedMode		= 1;
			}
			if ( g_.nItemPowerKick <= 1 && g_.nTopRondoScore >= 1920 )
			{
				g_.nItemPowerKick	= 2;
				g_.nPowerKick		= 2;
			}
			if ( g_.nItemPowerKick <= 2 && g_.nTopRondoScore >= 3840 )
			{
				g_.nItemPowerKick	= 3;
				g_.nPowerKick		= 3;
			}
			DrawTopScore();
			// Visibility follows the possibly raised score: 120, 240, 480, 1440 and 2400 open
			// cvsMode1 to cvsMode5. A score of 840 from power_kick_2 opens the first three.
			GameObject.Find( "cvsMode1" ).GetComponent<Canvas>().enabled	= g_.nTopRondoScore >= 120	? true : false;
			GameObject.Find( "cvsMode2" ).GetComponent<Canvas>().enabled	= g_.nTopRondoScore >= 240	? true : false;
			GameObject.Find( "cvsMode3" ).GetComponent<Canvas>().enabled	= g_.nTopRondoScore >= 480	? true : false;
			GameObject.Find( "cvsMode4" ).GetComponent<Canvas>().enabled	= g_.nTopRondoScore >= 1440	? true : false;
			GameObject.Find( "cvsMode5" ).GetComponent<Canvas>().enabled	= g_.nTopRondoScore >= 2400	? true : false;
			SetHighSpeedMode();
			SetRemoveAds();
			SetRunToSpace();
			SetPowerKick();
			// Called on every restore, whereas Start writes only when a threshold granted
			// something.
			GameManager.Instance.WriteWarmupConfig();
		}
	}
	private void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}
	private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	/// <summary>
	/// Power-kick levels never drop here. Buying power_kick_2 while holding level 3 fails the &lt;
	/// 2 check and changes nothing. No score floors or canvas updates happen on this path.
	/// </summary>
	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		if (purchase.productId == "high_speed_mode")
        {
			g_.nItemHighSpeedMode = 1;
			g_.nHighSpeedMode = 1;
			SetHighSpeedMode();
		}
        else if (purchase.productId == "remove_ads")
        {
			g_.nItemRemoveAds = 1;
			g_.nRemoveAds = 1;
			SetRemoveAds();
		}
        else if (purchase.productId == "power_kick_2")
        {
			if (g_.nItemPowerKick < 2)
            {
				g_.nItemPowerKick = 2;
				g_.nPowerKick = 2;
				SetPowerKick();
			}
		}
        else if (purchase.productId == "power_kick_3")
        {
			if (g_.nItemPowerKick < 3)
            {
				g_.nItemPowerKick = 3;
				g_.nPowerKick = 3;
				SetPowerKick();
			}
		}
		// Runs for any product id, including one that matches no branch above.
		GameManager.Instance.WriteWarmupConfig();
	}
	private void purchaseFailedEvent( string error, int response )
	{
		Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
	}
	private void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	private void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
	/// <summary>
	/// Grants run-to-space after a five-second wait in scaled game time. It must be started as a
	/// coroutine to wait at all.
	/// </summary>
	private IEnumerator coSetRunToSpace()
	{
		yield return	new WaitForSeconds (5.0f);
		g_.nItemRunToSpace		= 1;
		g_.nRunToSpace			= 1;
		SetRunToSpace();
	}
	/// <summary>
	/// Only YES acts, opening m_sUrl through Application.OpenURL. NO only logs, and any other
	/// result is ignored.
	/// </summary>
	void OnDialogClose( MNDialogResult result ) {
		switch ( result )
		{
			case MNDialogResult.YES:
				Debug.Log( "Yes button pressed" );
				Application.OpenURL( m_sUrl );
				break;
			case MNDialogResult.NO:
				Debug.Log( "No button pressed" );
				break;
		}
	}

	private string GetlocalId()
	{
		return	string.Empty;
	}

	// Use this for initialization
	void Start () {
		bool	bFlag;

		bFlag	= false;
		// The flag is set before the SDK calls. A later Start that finds it true skips billing,
		// sign-in and ads setup and goes straight to the config work below.
		if ( ! g_.bInitialize )
		{
			g_.bInitialize	= true;
			
			string sBase64EncodedPublicKey = "your public key from the Android developer portal here";
			sBase64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			// init the plugin
			GoogleIAB.init( sBase64EncodedPublicKey );

			// Enables automatic signature verification in the Unity Plugin.
			GoogleIAB.setAutoVerifySignatures( true );

			GooglePlayGames.PlayGamesPlatform.Activate();

			Social.localUser.Authenticate((bool success) => {
				if (success)
				{
				}
			});


			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
			Debug.Log("Initialize_android");

			// Initialize AppLovin SDK
			AppLovin.InitializeSdk();

			AppLovin.SetUnityAdListener("Play");

			// Load the first rewarded interstitial to have it ready when player clicks on the button
			AppLovin.LoadRewardedInterstitial();

			string version   = "1.0";
			string teamToken = "YOUR_TEAM_TOKEN";
			GameManager.Instance.Initialize();
			// Set only on this first pass; later entries leave g_.nStage unchanged.
			g_.nStage		= -1;
		}
		else
		{
			if ( g_.secCheckMsg < (int)Time.realtimeSinceStartup )
			{
			}
		}

		// These run on every Start and before the unlock checks below, which read
		// g_.nTopRondoScore and the item flags.
		GameManager.Instance.ReadConfig();
		GameManager.Instance.ReadWarmupConfig();
		GameManager.Instance.SetPlayer();
		GameManager.Instance.SetTeam();

		// Background music is enabled only when g_.nSound equals 2; every other value leaves it
		// off.
		AudioManager.Instance.m_bBGMEnabled		= g_.nSound == 2;
		AudioManager.Instance.StopBGM( 1000 );

		// bFlag records whether any threshold granted an item, so the two Write calls run only
		// when something changed. With a top score of 300 and no items, this step and the next
		// grant run-to-space and power kick 1 and set bFlag.
		if ( g_.nItemRunToSpace == 0 && g_.nTopRondoScore >= 120 )
		{
			g_.nItemRunToSpace	= 1;
			g_.nRunToSpace		= 1;
			bFlag				= true;
		}
		if ( g_.nItemPowerKick == 0 && g_.nTopRondoScore >= 240 )
		{
			g_.nItemPowerKick	= 1;
			g_.nPowerKick		= 1;
			bFlag				= true;
		}
		if ( g_.nItemHighSpeedMode == 0 && g_.nTopRondoScore >= 960 )
		{
			g_.nItemHighSpeedMode	= 1;
			g_.nHighSpeedMode		= 1;
			bFlag					= true;
		}
		// The <= checks let a higher level replace a lower one, and the steps chain. At a score of
		// 4000 with level 0, the 240 step sets 1, this step sets 2, and the 3840 step sets 3.
		if ( g_.nItemPowerKick <= 1 && g_.nTopRondoScore >= 1920 )
		{
			g_.nItemPowerKick	= 2;
			g_.nPowerKick		= 2;
			bFlag					= true;
		}
		if ( g_.nItemPowerKick <= 2 && g_.nTopRondoScore >= 3840 )
		{
			g_.nItemPowerKick	= 3;
			g_.nPowerKick		= 3;
			bFlag					= true;
		}
		if ( bFlag )
		{
			GameManager.Instance.WriteWarmupConfig();
			GameManager.Instance.WriteConfig();
		}

		// Same score-to-canvas mapping as the restore path. It uses the score as loaded, since
		// Start applies no purchase floors.
		GameObject.Find( "cvsMode1" ).GetComponent<Canvas>().enabled	= g_.nTopRondoScore >= 120	? true : false;
		GameObject.Find( "cvsMode2" ).GetComponent<Canvas>().enabled	= g_.nTopRondoScore >= 240	? true : false;
		GameObject.Find( "cvsMode3" ).GetComponent<Canvas>().enabled	= g_.nTopRondoScore >= 480	? true : false;
		GameObject.Find( "cvsMode4" ).GetComponent<Canvas>().enabled	= g_.nTopRondoScore >= 1440	? true : false;
		GameObject.Find( "cvsMode5" ).GetComponent<Canvas>().enabled	= g_.nTopRondoScore >= 2400	? true : false;
		// Panels are synced only after every flag above is final.
		SetHighSpeedMode();
		SetRemoveAds();
		SetPowerKick();
		SetRunToSpace();


		Debug.Log( "sLanguage = [" + g_.sysLanguage + "]" );
		string ui;
		{
			// Loads a TextAsset from a Resources path built as values, then g_.slocalId, then
			// /strings. A missing resource leaves text null and the next line throws.
			TextAsset text = (TextAsset)Resources.Load( "values"+g_.slocalId+"/strings" );
			{
				XmlDocument		doc	= new XmlDocument();
				{
					doc.LoadXml( text.text );
				}
				XmlNodeList scenes	= doc.GetElementsByTagName( "scene" );
				foreach ( XmlNode scene in scenes )
				{
					Debug.Log( "id : " + scene.Attributes.GetNamedItem("id").Value );

					// スレッド（sceneのスレッド終端まで
					XmlNode	t	= scene.FirstChild;
					int		k	= 0;
					// Walks the children of the scene element whose id is sceneShot. Any other
					// scene exits on the first check. k caps the walk at 100 children.
					for ( ; ; )
					{
						if ( scene.Attributes.GetNamedItem("id").Value != "sceneShot" )
						{
							break;
						}
						if ( ++k > 100 )
						{
							break;
						}

						// Each child's name attribute is a scene-object path, and its first
						// child's value becomes that object's Text. A child without a name, a
						// matching object, a Text component or a child node makes this line throw.
						GameObject.Find(t.Attributes.GetNamedItem("name").Value).GetComponent<Text>().text	= t.FirstChild.Value;

						XmlNode	s	= t.NextSibling;	// 次のスレッドがあれば取得。無ければ終了に入る
						if ( s == null )
						{
							break;
						}
						t	= s;
					}
				}
			}
		}
		GameManager.Instance.SetLocalize( "cvsTitle/txtTop_" );
		GameManager.Instance.SetLocalize( "cvsTitle/txtMain_" );
		GameManager.Instance.SetLocalize( "Canvas/btnPrivacyPolicy/Text_" );
		GameManager.Instance.SetLocalize( "Canvas/btnRestore/Text_" );
		GameManager.Instance.SetLocalize( "cvsMode1/btnRemoveAds/Text_" );
		GameManager.Instance.SetLocalize( "cvsMode1/btnRunToSpace/Text_" );
		GameManager.Instance.SetLocalize( "cvsMode2/btnPowerKick/Text_" );
		GameManager.Instance.SetLocalize( "cvsMode4/btnPowerKick2/Text_" );
		GameManager.Instance.SetLocalize( "cvsMode5/btnPowerKick3/Text_" );
		// Drawn last, after the ladder above may have changed the flags. The score itself is not
		// altered in Start.
		DrawTopScore();
	}

	// Update is called once per frame
	void Update () {
		// In Unity, the Android back key reports as Escape. Billing is unbound and WriteConfig is
		// called before the app quits.
		if ( Input.GetKeyDown( KeyCode.Escape ) )
		{
			GoogleIAB.unbindService();
			GameManager.Instance.WriteConfig();
			Application.Quit();
		}
	}
	
	// This procedure is called if ads are displayed and even when we return from ads
	public void OnVideoFinished( bool ad_was_shown )
	{
		// The track number cycles 1 to 6 from nRondoScore. For 250: 250 / 10 = 25, 25 % 6 = 1,
		// plus 1 gives loop 2.
		AudioManager.Instance.PlayBGM( "BoxyKu Future City Loop " + ( g_.nRondoScore / 10 % 6 + 1 ), 1000, 1.0f );
		// Stored in whole seconds since startup; the cast drops the fraction.
		g_.secStartInput	= (int)Time.realtimeSinceStartup;
	}


	// ========================================================
	private void OnButtonStart()
	{
		g_.nHome		= 0;
		// プレイ時間
		g_.nPlayTime	= 3;
		// スタジアム
		g_.nStadium		= 1;
		// 操作
		g_.nOperation	= 0;
		g_play.Initialize();
		// Rounds the last score down to a multiple of 30. For 95, integer division gives 3, and
		// times 30 gives 90.
		g_.nRondoScore	= ( g_.nLastRondoScore / 30 ) * 30;
		g_play.nPlayerCount1st_[0]	= 6;
		g_play.nPlayerCount1st_[1]	= 6;
		g_play.nPlayerCount2nd_[0]	= 6;
		g_play.nPlayerCount2nd_[1]	= 6;
		g_play.nTime	= (int)ID_TIME._OPENING;
		g_.nTry			= 5;

		// The scene name uses nStadium + 1, so with nStadium set to 1 above, this loads
		// scenePlay2.
		FadeManager.Instance.LoadLevel( "scenePlay" + (g_.nStadium + 1), 0.5f, -1 );
	}

	private void OnButtonRestart()
	{
		GameManager.Instance.WriteConfig();
		AudioManager.Instance.PlayBGM( "BoxyKu Future City Loop 11", 1000, 1.0f );
		FadeManager.Instance.LoadLevel( "sceneTeam", 0.5f, 0 );
	}

	// ========================================================
	private void OnButtonRank()
	{
		((PlayGamesPlatform) Social.Active).ShowLeaderboardUI( "YOUR_LEADERBOARD_ID" );
	}

	private void OnMessageClose()
	{
		((PlayGamesPlatform) Social.Active).ShowLeaderboardUI( "YOUR_LEADERBOARD_ID" );
	}

    /// <summary>
    /// Needs an object at Canvas/txtTop with a Text component, or the lookup throws.
    /// </summary>
    void DrawTopScore()
	{
		GameObject.Find( "Canvas/txtTop" ).GetComponent<Text>().text = "TOP : " + g_.nTopRondoScore;
	}

	// ========================================================
	private void OnButtonPrivacyPolicy()
	{
		if ( g_.sysLanguage == SystemLanguage.Japanese )
		{
			Application.OpenURL( "http://policy.example/privacypolicy_jp/" );
		}
		else
		{
			Application.OpenURL( "http://policy.example/privacypolicy/" );
		}
	}

	// ========================================================
	private void OnButtonRestore()
	{
		// Same four products as the buy buttons. Clearing m_sItem sends the result down the
		// restore branch of queryInventorySucceededEvent instead of starting a purchase.
		string[]	skus = new string[]
		{
			"high_speed_mode",
			"remove_ads",
			"power_kick_2",
			"power_kick_3",
		};
		m_sItem	= string.Empty;
		GoogleIAB.queryInventory( skus );
	}

	private void OnButtonMode_1()
	{
		// Selects mode 0. Does nothing when mode 0 is already selected.
		if ( g_.nHighSpeedMode == 0 )
		{
			return;
		}
		g_.nHighSpeedMode	= 0;
		SetHighSpeedMode();
	}

	private void OnButtonMode_2()
	{
		if ( g_.nHighSpeedMode == 1 )
		{
			return;
		}
		// When not owned, the purchase starts only after the inventory query succeeds, and
		// purchaseSucceededEvent sets the flags. When owned, mode 1 is selected at once.
		if ( g_.nItemHighSpeedMode == 0 )
		{
			string[]	skus = new string[]
			{
				"high_speed_mode",
				"remove_ads",
				"power_kick_2",
				"power_kick_3",
			};
			m_sItem	= "high_speed_mode";
			GoogleIAB.queryInventory( skus );
		}
		else
		{
			g_.nHighSpeedMode	= 1;
			SetHighSpeedMode();
		}
	}

	/// <summary>
	/// Takes title, msg and close text from the msg element whose id is ModeInfo. Children with
	/// other names are skipped, and the strings stay empty if no such element exists.
	/// </summary>
	private void OnButtonModeInfo()
	{
		string	title	= string.Empty;
		string	msg		= string.Empty;
		string	btnstr	= string.Empty;

		Debug.Log( "sLanguage = [" + g_.sysLanguage + "]" );
		string ui;
		{
			TextAsset text = (TextAsset)Resources.Load( "values"+g_.slocalId+"/strings" );
			{
				XmlDocument		doc	= new XmlDocument();
				{
					doc.LoadXml( text.text );
				}
				XmlNodeList messages	= doc.GetElementsByTagName( "msg" );
				foreach ( XmlNode message in messages )
				{
					Debug.Log( "id : " + message.Attributes.GetNamedItem("id").Value );

					// スレッド（messageのスレッド終端まで
					XmlNode	t	= message.FirstChild;
					int		k	= 0;
					for ( ; ; )
					{
						if ( message.Attributes.GetNamedItem("id").Value != "ModeInfo" )
						{
							break;
						}
						if ( ++k > 100 )
						{
							break;
						}

						switch ( t.Attributes.GetNamedItem("name").Value )
						{
							case "title":	title	= t.FirstChild.Value;	break;
							case "msg":		msg		= t.FirstChild.Value;	break;
							case "close":	btnstr	= t.FirstChild.Value;	break;
						}
						XmlNode	s	= t.NextSibling;	// 次のスレッドがあれば取得。無ければ終了に入る
						if ( s == null )
						{
							break;
						}
						t	= s;
					}
				}
			}
		}
		MobileNativeMessage msgBox = new MobileNativeMessage( title, msg, btnstr );
	}

	private void OnButtonRemoveAds()
	{
		if ( g_.nItemRemoveAds == 0 )
		{
			string[]	skus = new string[]
			{
				"high_speed_mode",
				"remove_ads",
				"power_kick_2",
				"power_kick_3",
			};
			m_sItem	= "remove_ads";
			GoogleIAB.queryInventory( skus );
		}
		else
		{
			// Once owned, the button toggles nRemoveAds between 0 and 1 with no purchase involved.
			if ( g_.nRemoveAds == 0 )
			{
				g_.nRemoveAds	= 1;
			}
			else
			{
				g_.nRemoveAds	= 0;
			}
			SetRemoveAds();
		}
	}

	/// <summary>
	/// Same XML lookup as OnButtonModeInfo, keyed by the id RemoveAdsInfo.
	/// </summary>
	private void OnButtonRemoveAdsInfo()
	{
		string	title	= string.Empty;
		string	msg		= string.Empty;
		string	btnstr	= string.Empty;

		Debug.Log( "sLanguage = [" + g_.sysLanguage + "]" );
		string ui;
		{
			TextAsset text = (TextAsset)Resources.Load( "values"+g_.slocalId+"/strings" );
			{
				XmlDocument		doc	= new XmlDocument();
				{
					doc.LoadXml( text.text );
				}
				XmlNodeList messages	= doc.GetElementsByTagName( "msg" );
				foreach ( XmlNode message in messages )
				{
					Debug.Log( "id : " + message.Attributes.GetNamedItem("id").Value );

					// スレッド（messageのスレッド終端まで
					XmlNode	t	= message.FirstChild;
					int		k	= 0;
					for ( ; ; )
					{
						if ( message.Attributes.GetNamedItem("id").Value != "RemoveAdsInfo" )
						{
							break;
						}
						if ( ++k > 100 )
						{
							break;
						}

						switch ( t.Attributes.GetNamedItem("name").Value )
						{
							case "title":	title	= t.FirstChild.Value;	break;
							case "msg":		msg		= t.FirstChild.Value;	break;
							case "close":	btnstr	= t.FirstChild.Value;	break;
						}
						XmlNode	s	= t.NextSibling;	// 次のスレッドがあれば取得。無ければ終了に入る
						if ( s == null )
						{
							break;
						}
						t	= s;
					}
				}
			}
		}
		MobileNativeMessage msgBox = new MobileNativeMessage( title, msg, btnstr );
	}

	private void OnButtonPowerKick()
	{
		// With any level owned, this toggles between 1 and 0. If level 2 or 3 was selected, a
		// press lowers the selection to 1. At level 0 the button does nothing.
		if ( g_.nItemPowerKick >= 1 )
		{
			if ( g_.nPowerKick != 1 )
			{
				g_.nPowerKick	= 1;
			}
			else
			{
				g_.nPowerKick	= 0;
			}
			SetPowerKick();
		}
	}

	/// <summary>
	/// Same XML lookup as OnButtonModeInfo, keyed by the id PowerKickInfo.
	/// </summary>
	private void OnButtonPowerKickInfo()
	{
		string	title	= string.Empty;
		string	msg		= string.Empty;
		string	btnstr	= string.Empty;

		Debug.Log( "sLanguage = [" + g_.sysLanguage + "]" );
		string ui;
		{
			TextAsset text = (TextAsset)Resources.Load( "values"+g_.slocalId+"/strings" );
			{
				XmlDocument		doc	= new XmlDocument();
				{
					doc.LoadXml( text.text );
				}
				XmlNodeList messages	= doc.GetElementsByTagName( "msg" );
				foreach ( XmlNode message in messages )
				{
					Debug.Log( "id : " + message.Attributes.GetNamedItem("id").Value );

					// スレッド（messageのスレッド終端まで
					XmlNode	t	= message.FirstChild;
					int		k	= 0;
					for ( ; ; )
					{
						if ( message.Attributes.GetNamedItem("id").Value != "PowerKickInfo" )
						{
							break;
						}
						if ( ++k > 100 )
						{
							break;
						}

						switch ( t.Attributes.GetNamedItem("name").Value )
						{
							case "title":	title	= t.FirstChild.Value;	break;
							case "msg":		msg		= t.FirstChild.Value;	break;
							case "close":	btnstr	= t.FirstChild.Value;	break;
						}
						XmlNode	s	= t.NextSibling;	// 次のスレッドがあれば取得。無ければ終了に入る
						if ( s == null )
						{
							break;
						}
						t	= s;
					}
				}
			}
		}
		MobileNativeMessage msgBox = new MobileNativeMessage( title, msg, btnstr );
	}

	private void OnButtonPowerKick2()
	{
		// Buying is offered only when exactly level 1 is owned, so at level 0 this button does
		// nothing. From level 2 up, it toggles the selection between 2 and 1.
		if ( g_.nItemPowerKick == 1 )
		{
			string[]	skus = new string[]
			{
				"high_speed_mode",
				"remove_ads",
				"power_kick_2",
				"power_kick_3",
			};
			m_sItem	= "power_kick_2";
			GoogleIAB.queryInventory( skus );
		}
		else if ( g_.nItemPowerKick >= 2 )
		{
			if ( g_.nPowerKick != 2 )
			{
				g_.nPowerKick	= 2;
			}
			else
			{
				g_.nPowerKick	= 1;
			}
			SetPowerKick();
		}
	}

	/// <summary>
	/// Same XML lookup as OnButtonModeInfo, keyed by the id PowerKick2Info.
	/// </summary>
	private void OnButtonPowerKick2Info()
	{
		string	title	= string.Empty;
		string	msg		= string.Empty;
		string	btnstr	= string.Empty;

		Debug.Log( "sLanguage = [" + g_.sysLanguage + "]" );
		string ui;
		{
			TextAsset text = (TextAsset)Resources.Load( "values"+g_.slocalId+"/strings" );
			{
				XmlDocument		doc	= new XmlDocument();
				{
					doc.LoadXml( text.text );
				}
				XmlNodeList messages	= doc.GetElementsByTagName( "msg" );
				foreach ( XmlNode message in messages )
				{
					Debug.Log( "id : " + message.Attributes.GetNamedItem("id").Value );

					// スレッド（messageのスレッド終端まで
					XmlNode	t	= message.FirstChild;
					int		k	= 0;
					for ( ; ; )
					{
						if ( message.Attributes.GetNamedItem("id").Value != "PowerKick2Info" )
						{
							break;
						}
						if ( ++k > 100 )
						{
							break;
						}

						switch ( t.Attributes.GetNamedItem("name").Value )
						{
							case "title":	title	= t.FirstChild.Value;	break;
							case "msg":		msg		= t.FirstChild.Value;	break;
							case "close":	btnstr	= t.FirstChild.Value;	break;
						}
						XmlNode	s	= t.NextSibling;	// 次のスレッドがあれば取得。無ければ終了に入る
						if ( s == null )
						{
							break;
						}
						t	= s;
					}
				}
			}
		}
		MobileNativeMessage msgBox = new MobileNativeMessage( title, msg, btnstr );
	}

	private void OnButtonPowerKick3()
	{
		// Buying is offered only when exactly level 2 is owned; levels 0 and 1 do nothing here. At
		// level 3 it toggles the selection between 3 and 2.
		if ( g_.nItemPowerKick == 2 )
		{
			string[]	skus = new string[]
			{
				"high_speed_mode",
				"remove_ads",
				"power_kick_2",
				"power_kick_3",
			};
			m_sItem	= "power_kick_3";
			GoogleIAB.queryInventory( skus );
		}
		else if ( g_.nItemPowerKick >= 3 )
		{
			if ( g_.nPowerKick != 3 )
			{
				g_.nPowerKick	= 3;
			}
			else
			{
				g_.nPowerKick	= 2;
			}
			SetPowerKick();
		}
	}

	/// <summary>
	/// Same XML lookup as OnButtonModeInfo, keyed by the id PowerKick3Info.
	/// </summary>
	private void OnButtonPowerKick3Info()
	{
		string	title	= string.Empty;
		string	msg		= string.Empty;
		string	btnstr	= string.Empty;

		Debug.Log( "sLanguage = [" + g_.sysLanguage + "]" );
		string ui;
		{
			TextAsset text = (TextAsset)Resources.Load( "values"+g_.slocalId+"/strings" );
			{
				XmlDocument		doc	= new XmlDocument();
				{
					doc.LoadXml( text.text );
				}
				XmlNodeList messages	= doc.GetElementsByTagName( "msg" );
				foreach ( XmlNode message in messages )
				{
					Debug.Log( "id : " + message.Attributes.GetNamedItem("id").Value );

					// スレッド（messageのスレッド終端まで
					XmlNode	t	= message.FirstChild;
					int		k	= 0;
					for ( ; ; )
					{
						if ( message.Attributes.GetNamedItem("id").Value != "PowerKick3Info" )
						{
							break;
						}
						if ( ++k > 100 )
						{
							break;
						}

						switch ( t.Attributes.GetNamedItem("name").Value )
						{
							case "title":	title	= t.FirstChild.Value;	break;
							case "msg":		msg		= t.FirstChild.Value;	break;
							case "close":	btnstr	= t.FirstChild.Value;	break;
						}
						XmlNode	s	= t.NextSibling;	// 次のスレッドがあれば取得。無ければ終了に入る
						if ( s == null )
						{
							break;
						}
						t	= s;
					}
				}
			}
		}
		MobileNativeMessage msgBox = new MobileNativeMessage( title, msg, btnstr );
	}

	private void OnButtonRunToSpace()
	{
		// Toggles between 0 and 1 without checking nItemRunToSpace.
		if ( g_.nRunToSpace == 0 )
		{
			g_.nRunToSpace	= 1;
		}
		else
		{
			g_.nRunToSpace	= 0;
		}
		SetRunToSpace();
	}

	/// <summary>
	/// Same XML lookup as OnButtonModeInfo, keyed by the id RunToSpaceInfo.
	/// </summary>
	private void OnButtonRunToSpaceInfo()
	{
		string	title	= string.Empty;
		string	msg		= string.Empty;
		string	btnstr	= string.Empty;

		Debug.Log( "sLanguage = [" + g_.sysLanguage + "]" );
		string ui;
		{
			TextAsset text = (TextAsset)Resources.Load( "values"+g_.slocalId+"/strings" );
			{
				XmlDocument		doc	= new XmlDocument();
				{
					doc.LoadXml( text.text );
				}
				XmlNodeList messages	= doc.GetElementsByTagName( "msg" );
				foreach ( XmlNode message in messages )
				{
					Debug.Log( "id : " + message.Attributes.GetNamedItem("id").Value );

					// スレッド（messageのスレッド終端まで
					XmlNode	t	= message.FirstChild;
					int		k	= 0;
					for ( ; ; )
					{
						if ( message.Attributes.GetNamedItem("id").Value != "RunToSpaceInfo" )
						{
							break;
						}
						if ( ++k > 100 )
						{
							break;
						}

						switch ( t.Attributes.GetNamedItem("name").Value )
						{
							case "title":	title	= t.FirstChild.Value;	break;
							case "msg":		msg		= t.FirstChild.Value;	break;
							case "close":	btnstr	= t.FirstChild.Value;	break;
						}
						XmlNode	s	= t.NextSibling;	// 次のスレッドがあれば取得。無ければ終了に入る
						if ( s == null )
						{
							break;
						}
						t	= s;
					}
				}
			}
		}
		MobileNativeMessage msgBox = new MobileNativeMessage( title, msg, btnstr );	
	}

	private void SetHighSpeedMode()
	{
		// Exactly one of the two panels lights for values 0 and 1; any other value lights neither.
		GameObject.Find( "cvsMode3/btnMode_1/panelSel" ).GetComponent<Image>().enabled	= g_.nHighSpeedMode == 0;
		GameObject.Find( "cvsMode3/btnMode_2/panelSel" ).GetComponent<Image>().enabled	= g_.nHighSpeedMode == 1;
	}

	private void SetRemoveAds()
	{
		// Any nonzero nRemoveAds lights the panel.
		GameObject.Find( "cvsMode1/btnRemoveAds/panelSel" ).GetComponent<Image>().enabled	= g_.nRemoveAds != 0;
	}

	private void SetRunToSpace()
	{
		GameObject.Find( "cvsMode1/btnRunToSpace/panelSel" ).GetComponent<Image>().enabled	= g_.nRunToSpace != 0;
	}

	/// <summary>
	/// Levels display cumulatively: nPowerKick 2 lights the level 1 and 2 panels, 3 lights all
	/// three, and 0 lights none.
	/// </summary>
	private void SetPowerKick()
	{
		GameObject.Find( "cvsMode2/btnPowerKick/panelSel"     ).GetComponent<Image>().enabled	= g_.nPowerKick >= 1 ? true : false;
		GameObject.Find( "cvsMode4/btnPowerKick2/panelSel"    ).GetComponent<Image>().enabled	= g_.nPowerKick >= 2 ? true : false;
		GameObject.Find( "cvsMode5/btnPowerKick3/panelSel"    ).GetComponent<Image>().enabled	= g_.nPowerKick >= 3 ? true : false;
	}

	/// <summary>
	/// On a tie, the second argument is returned, which equals the first.
	/// </summary>
	int Min( int n1, int n2 )
	{
		if ( n1 < n2 )
		{
			return	n1;
		}
		return	n2;
	}

	int Max( int n1, int n2 )
	{
		if ( n1 > n2 )
		{
			return	n1;
		}
		return	n2;
	}

	float Min( float f1, float f2 )
	{
		if ( f1 < f2 )
		{
			return	f1;
		}
		return	f2;
	}

	/// <summary>
	/// Comparisons with NaN are false, so a NaN first argument makes this return f2.
	/// </summary>
	float Max( float f1, float f2 )
	{
		if ( f1 > f2 )
		{
			return	f1;
		}
		return	f2;
	}
}
