/*
 * Static helpers for a Unity game: store and ad settings as constants, in-app purchase checks and
 * price lookups, banner and interstitial ad control, UI layout shifts around the banner, and sound
 * playback driven by the SoundTemplate table. All state is static and shared across scenes: the
 * last banner position, the interstitial counter, the sound id per key, the last variant index per
 * key, the last play time per key and a cached localized audio folder. ShowAds stores the position
 * that SetUIAnchorOffsetByAds later reads. PlaySoundEffect records the ids and timestamps that the
 * key-based stop, pause, resume, playing and mutex checks look up afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TORVILOR;

public class Common
{
	 public	const string		URL_LIKE_US				= "http://studio.example/t+wxhp"; 

	// 家长中心地址
	public	const string		URL_FOR_PARENTS			= "http://studio.example/for_parents.html";
	
	// FACEBOOK  APP ID
	public	const string		FACEBOOK_APPID			= "YOUR_FACEBOOK_APP_ID";
	
	// ShareFeature
	public	const string		FACEBOOK_SHARE			= "";

	// 保存照片的文件夹名
	public	const string		SAVETO_ALBUM_FOLDER		= "SuperheroCandy";

	// PackgeName
	 public	const string		PACKAGE_NAME			= "com.example.incrediblecandy.huawei";

	// 应用宝描述名字
	public	const string		DESCRIPTION_NAME		= "超能小特工糖糖";

	// App Id
	 public	const string		THIS_APP_ID			    = "YOUR_APP_ID";
	// App Store URL
	 public	const string		THIS_APP_STORE_URL		= "market://details?id=com.example.incrediblecandy.huawei";
	 public	const string		THIS_APP_STORE_URL_LONG		= "http://appstore.huawei.com/app/CYOUR_APP_ID";
	// Google广告ID
	public	const string		GOOGLE_ADS_ID			= "YOUR_ADMOB_BANNER_ID"; // 糖广告

	public	const string		GOODLE_ADS_ID_INTERSTITIAL					= "YOUR_ADMOB_INTERSTITIAL_ID";


	//反馈界面邮箱
	public	const string		EMAIL_FEEDBACK					= "contact@studio.example|关于超能小特工糖糖!(安卓)的反馈 V";
	//分享界面邮箱
	public	const string		     EMAIL_SHARE						= "|超能小特工糖糖!|找到一个很好玩的儿童游戏，赶快下载下来玩玩吧!\n\n 这是下载地址: http://appstore.huawei.com/app/CYOUR_APP_ID|";

	//release rate content
	public	const string		RATE_TITLE				    = "";
	
	public	const string		RATE_MESSAGE			    = "If you like this game please rate it to keep free updates coming. Thanks!";
	 public	const string		RATE_URL				    = "http://appstore.huawei.com/app/CYOUR_APP_ID";

	//new Version Rate Again
	public  const bool         RATE_NEW_VERSION_RATE_AGAIN  = false;


	// 更多游戏URL
	public const string URL_MOREGAME_DEF = "market://search?q=examplestudio&c=apps";

	public static bool IsInAppPurchased()
	{
		// Starts true so that the loop can AND in each item; if the table holds only GetAll and
		// NoAds, the result stays true.
		bool result = true;

		Dictionary< string, StoreTemplate> d = StoreTemplate.Dic ();
		foreach ( KeyValuePair< string, StoreTemplate> kp in d )
		{
			// GetAll and NoAds are skipped, so the result means every other item was bought one by
			// one.
			if ( kp.Key == "GetAll" || kp.Key == "NoAds")	continue;
			result &= WJUtils.IsInAppPurchased( kp.Value.IapId, null );
		}
		
		// Owning GetAll alone is enough; otherwise all the individual items must be owned.
		return WJUtils.IsInAppPurchased( StoreTemplate.Tem( "GetAll" ).IapId, null ) || result ;
	}

	public static bool IsPurchased( string key )
	{
		// The GetAll id is passed as the second argument, so owning the bundle can also count for
		// the single item.
		return WJUtils.IsInAppPurchased
		(
			StoreTemplate.Tem( key ).IapId, StoreTemplate.Tem( "GetAll" ).IapId
		);
	}

	/// <summary>
	/// Set only by SetGetFreeType1 and read by IsGetFreeType1; it stays false until SetGetFreeType1
	/// runs.
	/// </summary>
	static private bool sIsGetFreeType1 = false;

	public static string GetIapGetAllPrice()
	{
		return GetProductPriceByIapId( StoreTemplate.Tem( "GetAll" ).IapId );
	}

	public static string GetIapPrice( string key )
	{
		return GetProductPriceByIapId( StoreTemplate.Tem( key ).IapId );
	}

    public static bool IsEnableVideoGetFree()
    {
            return false;
    }

	public static bool IsGetFreeType1()
	{
		return sIsGetFreeType1;
	}
	
	public static void SetGetFreeType1()
	{
		// On Android the flag is always cleared without reading any store data.
		if ( Application.platform == RuntimePlatform.Android )
		{
			sIsGetFreeType1 = false;
			return;
		}

		// The flag is the character right after the last comma in the GetAll product description:
		// "x,0" gives false and "x,1" gives true. A description with no comma (for example
		// "unknown" when the product is not listed) or with its comma at index 0 leaves the flag
		// true.
		String desc = GetProductDescription( StoreTemplate.Tem( "GetAll" ).IapId );
		int comma = desc.LastIndexOf( "," );
		if ( 0 < comma )
		{
			String flag = desc.Substring( comma + 1, 1 );
			if ( "0" == flag )
			{
				sIsGetFreeType1 = false;
				return;
			}
		}

		sIsGetFreeType1 = true;
	}

	// Google刊登
	public enum AdsPosition
	{
		Top = 0,
		Bottom = 1,
	}
	
	/// <summary>
	/// Remembered so that ShowAdsLastPos and SetUIAnchorOffsetByAds can reuse the side last
	/// requested.
	/// </summary>
	private static AdsPosition	s_lastAdPos	= AdsPosition.Bottom;
	
	public static void ShowAds (Common.AdsPosition adPos)
	{
		// When ads are removed this returns before storing adPos, so the remembered position keeps
		// its old value.
		if (IsAdsRemoved ()) {
			return;
		}
		s_lastAdPos = adPos;
		// Top and Bottom map to the two values passed as the last ShowAds argument.
		int p = (adPos == AdsPosition.Top) ? -1 : -2;
		// The character argument is the same expression that GetAdsRealSize passes, so the size
		// query refers to this banner.
		WJUtils.ShowAds (GOOGLE_ADS_ID, (char)('1' + (char)4), -2, p);
	}

	public static AdsPosition GetAdsLastPos ()
	{
		return s_lastAdPos;
	}

	public static void ShowAdsLastPos ()
	{
		Common.ShowAds (s_lastAdPos);
	}

	public static Vector2 GetAdsRealSize ()
	{
		// Gives zero size once ads are removed, so callers compute no offset.
		if (IsAdsRemoved ())
			return Vector2.zero;
		return WJUtils.GetAdsRealSize ((char)('1' + (char)4));
	}

	public static Vector2 GetAdsRealSizeNgui ()
	{
		// Converts the pixel size into NGUI units for sizing NGUI widgets.
		return WJUtils.Pixel2Ngui (GetAdsRealSize ());
	}
	
	public static bool IsAdsRemoved ()
	{
		return WJUtils.IsAdsRemoved ();
	}
	
	public static  bool IsAdsReallyVisible ()
	{
		return WJUtils.IsAdsReallyVisible ();
	}

	public static void SetUIAnchorOffsetByAds (string[] anchorGoPaths)
	{
		// Shifts the named NGUI anchors away from a visible banner and sizes a mask behind it. The
		// mask is found under "UI Root" by name, so it is created only once.
		bool avai = IsAdsReallyVisible();
		
		GameObject uiRoot = GameObject.Find( "UI Root" );
		Transform uiRootTran	  = uiRoot.transform ;

		// 记录遮罩
		GameObject		adsMask	= null;
		{
			Transform tstAdsMask = uiRootTran.Find("AdsMask");
			if ( tstAdsMask ) adsMask = tstAdsMask.gameObject;				
		}
		
		// Stays 0 when no banner shows, so the anchors ease back toward their unshifted place.
		float dy = 0.0f;
		// 显示广告
		if ( avai )
		{
			AdsPosition pos = GetAdsLastPos();
			Vector2 adsReal = GetAdsRealSizeNgui();
			if( null == adsMask )
			{
	    		// Loaded from Resources, parented to the UI root, pushed 400 units back on z and
	    		// renamed so that the Find above locates it on later calls.
	    		adsMask =  (GameObject)Resources.Load("UI/GeneralUI/Prefabs/AdsMask");
	    		adsMask = NGUITools.AddChild( uiRoot, adsMask );
	    		adsMask.transform.localPosition -= new Vector3( 0.0f, 0.0f, 400.0f );
	    		adsMask.name = "AdsMask";
			}

			UIAnchor 		maskAnchor 	= adsMask.GetComponent<UIAnchor>();
			UISprite 		maskSprite 	= adsMask.GetComponent<UISprite>();
			// Eases the height 40% toward the banner height each call: from 0 with a banner of 90
			// units it goes to 36, then to ceil(21.6 + 36) = 58. The width is always 1536.
			maskSprite.SetDimensions( 1536, Mathf.CeilToInt( maskSprite.height*0.6f + 0.4f*adsReal.y ) );

			if ( pos == AdsPosition.Bottom )
			{
				maskAnchor.side = UIAnchor.Side.Bottom;
				maskSprite.pivot = UIWidget.Pivot.Bottom;
			}
			else
			{
				maskAnchor.side = UIAnchor.Side.Top;
				maskSprite.pivot = UIWidget.Pivot.Top;
			}

			adsMask.SetActive( true );
			maskAnchor.enabled = true;

			// 记录偏移
			dy -= GetAdsRealSize().y;
			// A top banner gives a negative offset, moving anchors down; a bottom banner gives a
			// positive one, moving them up.
			if ( AdsPosition.Bottom == pos ) dy = -dy;
		}
		// 关闭广告
		else if( adsMask )
		{
			UISprite 		maskSprite 	= adsMask.GetComponent<UISprite>();
			UIAnchor 		maskAnchor 	= adsMask.GetComponent<UIAnchor>();
			// With no banner, the mask keeps 60% of its height on each call, shrinking toward zero
			// while still active.
			maskSprite.SetDimensions( 1536, Mathf.CeilToInt( maskSprite.height*0.6f ) );
			maskAnchor.enabled = true;
		}

		// 仅调整指定UIAnchor
		foreach ( string subStr in anchorGoPaths )
		{
			// Paths missing under the UI root are skipped silently.
			if ( ( uiRootTran.Find(subStr) == null ) )
				continue;
			
			UIAnchor subUIModel 			= uiRootTran.Find(subStr).GetComponent<UIAnchor>();
			if ( subUIModel.pixelOffset.y != dy )
			{
				// The same 60/40 easing as the mask: old 0 and dy 100 give 40 and then 64.
				// Repeated calls converge on dy.
				subUIModel.pixelOffset.y		= subUIModel.pixelOffset.y*0.6f + 0.4f*dy;
				subUIModel.enabled		= true;
			}
		}
	}

	private static int s_chartBoostCount = 0;
	
	/// <summary>
	/// Counts one event and shows the interstitial when the count reaches 3 or when forced.
	/// </summary>
	public static void ShowChartBoost (bool forceCount = false, bool forceShow = false, WJUtils.ChartboostLocation location = WJUtils.ChartboostLocation.LevelComplete)
	{
		Common.ChartBoostAddCounter ();
		Common.ChartBoostCheckCounterAndShow (forceCount, forceShow, location);
	}

	public static void ChartBoostAddCounter ()
	{
		Common.s_chartBoostCount++;
	}

	public static void ChartBoostCheckCounterAndShow (bool forceCount = false, bool forceShow = false, WJUtils.ChartboostLocation location = WJUtils.ChartboostLocation.LevelComplete)
	{
		// Removed ads block the interstitial unless forceShow is set. forceCount alone does not
		// bypass this.
		if (WJUtils.IsAdsRemoved () && forceShow == false) {
			return;
		}

		// The count must equal 3 exactly. After a show it resets to 0, so without forcing every
		// third call shows one.
		if (s_chartBoostCount == 3 || forceCount == true || forceShow == true) {
			Debug.Log ("show chart boost integration.");
			WJUtils.CallAction_Void (Utils.EAction.ShowChartboost, string.Empty);
			s_chartBoostCount = 0;
		}
	}

	/// <summary>
	/// Each entry must be a Dictionary&lt;string, object&gt; with a string "productID". The price
	/// comes from "productPrice", and "unknown" is returned when no id matches.
	/// </summary>
	public static string GetProductPriceByIapId( List<object> productInfoList, string iapId)
	{
		foreach( object o in productInfoList )
		{
			Dictionary< string, object > d = ( Dictionary< string, object > )o;
			if( (string)d[ "productID" ] == iapId )
			{
				return (string)d[ "productPrice" ];
			}
		}
		return "unknown";
	}

	public static string GetProductPriceByIapId(string iapId)
	{
		return Common.GetProductPriceByIapId( WJUtils.GetProductInfoList(), iapId );
	}

	/// <summary>
	/// Returns the empty string for a matching product without "productDescription" and "unknown"
	/// when no id matches. SetGetFreeType1 depends on this difference.
	/// </summary>
	public static string GetProductDescription( List<object> productInfoList, string iapId )
	{
		foreach ( object o in productInfoList )
		{
			Dictionary< string, object > d = ( Dictionary< string, object > )o;
			if( (string)d[ "productID" ] == iapId )
			{
				if ( d.ContainsKey("productDescription" ) )
					return (string)d[ "productDescription" ];
				return string.Empty;
			}
		}
		return "unknown";
	}

	public static string GetProductDescription(string iapId)
	{
		return Common.GetProductDescription( WJUtils.GetProductInfoList(), iapId );
	}
	
	public static void PlaySoundEffect3D( GameObject go, string soundKey, bool isloop, float minDis, float maxDis, float volume, float delay, int audioSourceIndex = 0 )
	{
		AudioSource source;
		// Reuses the AudioSource at audioSourceIndex, or adds a new silent-on-awake source when
		// the object has too few. The source is added before the key is checked, so it stays even
		// if the key is missing.
		AudioSource[] sources = go.GetComponents<AudioSource>();
		if( sources.Length <= audioSourceIndex )
    	{
    		source = go.AddComponent<AudioSource>();
    		source.playOnAwake = false;
    	}
    	else
    	{
    		source = sources[audioSourceIndex];
    	}

		SoundTemplate st;
		if( !SoundTemplate.Dic().TryGetValue( soundKey, out st ) )
		{
			Debug.Log( "not found SoundEffect key:" + soundKey );
			return;
		}

		// Name may list several clips separated by ':'; one is picked at random on each call.
		string[] soundNameArray = st.Name.Split(':');
		source.clip = Resources.Load<AudioClip>( soundNameArray[WJUtils.RandomInt(soundNameArray.Length)] );

    	source.loop = isloop;
    	source.volume = volume;
    	source.rolloffMode = AudioRolloffMode.Linear;
    	source.minDistance = minDis;
    	source.maxDistance = maxDis;
		source.PlayDelayed( delay );
	}

	public static void PlaySoundEffect3D( GameObject go, string soundKey, int audioSourceIndex = 0 )
	{
		SoundTemplate st;
		if( !SoundTemplate.Dic().TryGetValue( soundKey, out st ) )
		{
			Debug.Log( "not found SoundEffect key:" + soundKey );
			return;
		}
		PlaySoundEffect3D( go, soundKey, audioSourceIndex );
	}
	
	public static void StopSoundEffect3D( GameObject go, int audioSourceIndex = -1 )
	{
		AudioSource[] sources = go.GetComponents<AudioSource>();
		// -1 stops every AudioSource on the object; an index beyond the array is ignored.
		if( audioSourceIndex == -1 )
		{
			foreach( AudioSource source in sources )
    		{
    			source.Stop();
    		}
		}
		else
		{
			if( audioSourceIndex < sources.Length )
				sources[ audioSourceIndex ].Stop();
		}

	}

	/// <summary>
	/// Fallback folder used when a clip is not found under the language folder.
	/// </summary>
	private static string s_default_audio_path = "Audio/";
	/// <summary>
	/// Filled lazily from the configured language on the first play, then cached for the rest of
	/// the run.
	/// </summary>
	private static string s_localization_audio_path = null;
	/// <summary>
	/// Holds the chosen variant name, not the key, so a key with several variants can switch tracks
	/// when a different one is drawn.
	/// </summary>
	private static string s_lastPlayingBgMusicName = string.Empty;

	public static void PlayBackground( string key )
	{
		SoundTemplate st = SoundTemplate.Tem( key );
		if( st == null ) return;
		string soundName = SoundTemplate.Tem(key).Name;
		string[] soundNameArray = soundName.Split(':');
		// Picks one ':'-separated variant at random. If it equals the track already playing, the
		// music is not restarted.
		soundName = soundNameArray[UnityEngine.Random.Range( 0, soundNameArray.Length )];

		if( soundName == s_lastPlayingBgMusicName )
			return;

		if( s_localization_audio_path == null )
		{
			s_localization_audio_path = "Audio/"+SettingReader.ScriptableObject.Language.ToString()+"/";
		}

        // Tries Audio/<language>/ first, then Audio/, and logs both paths if neither holds the
        // clip.
        AudioClip bgClip = Resources.Load<AudioClip>(s_localization_audio_path + soundName);

        if ( bgClip == null )
            bgClip = Resources.Load<AudioClip>(s_default_audio_path + soundName);

        if (bgClip == null)
        {
            Debug.LogWarning(string.Format("未找到  Audio Clip :{0} 和 {1}",(s_localization_audio_path + soundName),(s_default_audio_path + soundName)) );
            return;
        }

        if ( bgClip != null)
		{
			s_lastPlayingBgMusicName = soundName;
			WJSound2D.PlayBackgroundMusic( bgClip, 1.0f );
		}
		else
		{
			Debug.Log( "WJSound2D: not found audio clip " + soundName );
		}
	}

	/// <summary>
	/// Maps a sound key to the realtime at which it last started, as written by SetEffectDuration.
	/// </summary>
	private static Dictionary<string,float> s_soundDurationMap = new Dictionary<string,float>();

	public static bool CheckEffectDuration(string soundKey)
	{
		float now = Time.realtimeSinceStartup;

		float lastPlayTime = 0.0f;
		// A key with no recorded start is treated as finished.
		if ( false == s_soundDurationMap.TryGetValue( soundKey, out lastPlayTime ) )
		{
			return true;
		}
		
		// Compares elapsed real time with the template Duration. If started at 10.0 with Duration
		// 1.5, a check at 11.0 gives false and one at 11.6 gives true and drops the record.
		if ( now-lastPlayTime > SoundTemplate.Tem( soundKey ).Duration )
		{
			s_soundDurationMap.Remove( soundKey );
			return true;
		}
		else
		{
			return false;
		}
	}

	public static void SetEffectDuration(string soundKey, float duration = 0.0f)
	{
		// The value of duration only decides whether a timestamp is stored; the window length is
		// read from the template in CheckEffectDuration.
		if ( duration == 0.0f )
			return;
		
		float now = Time.realtimeSinceStartup;

		if ( false == s_soundDurationMap.ContainsKey( soundKey ) )
		{
			s_soundDurationMap.Add( soundKey, now );
		}
		else
		{
			s_soundDurationMap[soundKey] = now;
		}
	}

	/// <summary>
	/// Last variant index per key, shared by the NoRepetitionRandom and sequential modes.
	/// </summary>
	public static Dictionary<string, int> mSoundPlayedDic = new Dictionary<string, int>();

	public static int PlaySoundEffect( string soundKey, float delay = -1 )
	{
		SoundTemplate st;
		if( !SoundTemplate.Dic().TryGetValue( soundKey, out st ) )
		{
			Debug.LogWarning( "not found SoundEffect key:" + soundKey );
			return -1;
		}
		// A negative delay, the default, means the template's own Delay is used.
		return PlaySoundEffect(soundKey, delay < 0 ? st.Delay : delay, st.IsLoop, st.Volume, false, st);
	}

	/// <summary>
	/// Latest WJSound2D id per key. A new play of the same key overwrites it, so key-based stop,
	/// pause and resume reach only the newest instance.
	/// </summary>
	private static Dictionary<string,int> s_soundIds = new Dictionary<string,int>();

	public static int PlaySoundEffect( string soundKey, float delay, bool isLoop, float volume, bool bOneShot = false, SoundTemplate st = null )
	{
		int soundId = -1;

		if ( st == null )
		{
			if( !SoundTemplate.Dic().TryGetValue( soundKey, out st ) )
			{
				Debug.LogWarning( "not found SoundEffect key:" + soundKey );
				return -1;
			}
		}

		string[] soundNameArray = st.Name.Split(':');
		// An empty Name still splits into one empty entry; that case is caught by the empty-name
		// check further down.
		if( soundNameArray.Length == 0 )
		{
			Debug.LogWarning( "没有指定的音效资源-播放失败:" + soundKey );
			return -1;
		}
		
		string soundName;
		if( soundNameArray.Length == 1 )
		{
			soundName = soundNameArray[0];
		}
		else
		{
			// NoRepetitionRandom draws from every index except the last one played, so the same
			// variant never plays twice in a row.
			if( st.PlayMode == "NoRepetitionRandom" )
			{
				int lastPlayIndex = -1;
				bool bhas = mSoundPlayedDic.TryGetValue( soundKey, out lastPlayIndex );
				if( !bhas )
				{
					int randomIdx = UnityEngine.Random.Range( 0, soundNameArray.Length );
					mSoundPlayedDic.Add( soundKey, randomIdx );
					soundName = soundNameArray[randomIdx];
				}
				else
				{
					List<int> randomList = new List<int>();
					for( int i=0; i<soundNameArray.Length; i++ )
					{
						if( i != lastPlayIndex )
						{
							randomList.Add( i );
						}
					}
					int randomIndex = CandyUtils.RandomList( randomList );
					mSoundPlayedDic[soundKey] = randomIndex;
					soundName = soundNameArray[randomIndex];
				}
			}
			else if( st.PlayMode == "NormalRandom")
			{
				soundName = soundNameArray[UnityEngine.Random.Range( 0, soundNameArray.Length )];
			}
			else
			{
				// Any other mode cycles in order from index 0: with three variants the indices go
				// 0, 1, 2, 0.
				int lastPlayIndex = -1;
				bool bhas = mSoundPlayedDic.TryGetValue( soundKey, out lastPlayIndex );
				if( !bhas )
				{
					int firstIdx = 0;
					mSoundPlayedDic.Add( soundKey, firstIdx );
					soundName = soundNameArray[firstIdx];
				}
				else
				{
					int randomIndex = lastPlayIndex+1;
					if( randomIndex >= soundNameArray.Length )
					{
						randomIndex = 0;
					}
					mSoundPlayedDic[soundKey] = randomIndex;
					soundName = soundNameArray[randomIndex];
				}
			}
		}

		if( soundName == string.Empty )
		{
			Debug.LogWarning( "没有指定的音效资源-播放失败:" + soundKey );
			return -1;
		}

		// The play is refused if any key listed in MutexSoundID is still playing or is still
		// inside its Duration window.
		if( st.MutexSoundID != string.Empty )
		{
			soundNameArray = st.MutexSoundID.Split(',');
			for( int i=0; i<soundNameArray.Length; i++ )
			{
				if( IsPlaySoundEffect( soundNameArray[i] ) )
				{
					Debug.Log( "播放声音失败[被互斥掉了!]: " + soundKey );
					return -1;
				}
				
				if( !CheckEffectDuration( soundNameArray[i] ) )
				{
					Debug.Log( "播放声音失败[被互斥掉了(上一个声音的Duration还没完)!]: " + soundKey );
					return -1;
				}
			}
		}

		// Keys in MutexAndStopSoundID are stopped before this sound starts, so they do not block
		// it.
		if( st.MutexAndStopSoundID != string.Empty )
		{
			soundNameArray = st.MutexAndStopSoundID.Split(',');
			for( int i=0; i<soundNameArray.Length; i++ )
			{
				StopSoundEffect( soundNameArray[i] );
			}
		}

		if( s_localization_audio_path == null )
		{
			s_localization_audio_path = "Audio/"+SettingReader.ScriptableObject.Language.ToString()+"/";
		}

		AudioClip effect = Resources.Load<AudioClip>( s_localization_audio_path + soundName );
		if ( effect == null )
			effect = Resources.Load<AudioClip>( s_default_audio_path + soundName);

        if ( effect == null)
        {
            Debug.LogWarning(string.Format("未找到  Audio Clip :{0} 和 {1}",(s_localization_audio_path + soundName),(s_default_audio_path + soundName)) );
            return -1;
        }


        // One-shot plays record neither a timestamp nor an id, so they cannot be stopped by key or
        // block other sounds through the mutex checks.
        if ( bOneShot )
        {
            WJSound2D.PlayEffectOneShot( effect, volume );
        }
        else
        {
            // The start time is stored before playing, so mutex checks by other keys see this
            // sound at once.
            Common.SetEffectDuration( soundKey, st.Duration );
            soundId = WJSound2D.PlayEffect( effect, isLoop, volume, delay );
            // Only a successful id is stored; -1 is also what this method returns on every
            // failure.
            if ( soundId != -1 )
            {
                if ( s_soundIds.ContainsKey( soundKey ) )
                {
                    s_soundIds[soundKey] = soundId;
                }
                else
                {
                    s_soundIds.Add( soundKey, soundId );
                }
            }
        }
		
		return soundId;
	}

	public static void PlaySoundEffectOneShot( string soundKey )
	{
		SoundTemplate st;
		if( !SoundTemplate.Dic().TryGetValue( soundKey, out st ) )
		{
			Debug.LogWarning( "not found SoundEffect key:" + soundKey );
			return;
		}
	
		// Uses the template's volume and the one-shot path, so no id is returned or recorded.
		Common.PlaySoundEffect( soundKey, st.Delay, st.IsLoop, st.Volume, true, st );
	}
	
	public static void StopSoundEffect( string soundKey )
	{
		// Unknown keys are ignored. A key played only as a one-shot has no id and is not stopped
		// here.
		if ( s_soundIds.ContainsKey( soundKey ) )
		{
			StopSoundEffect( s_soundIds[soundKey] );
		}
	}

	public static void StopSoundEffect( int soundId )
	{
		WJSound2D.StopEffect( soundId );
	}

	public static bool IsPlaySoundEffect( string soundKey )
	{
		bool bret = false;
		// Gives false for keys never played with an id; otherwise it asks WJSound2D about the
		// latest recorded id.
		if ( s_soundIds.ContainsKey( soundKey ) )
		{
			bret = Common.IsPlaySoundEffect( s_soundIds[soundKey] );
		}
		return bret;
	}

	public static bool IsPlaySoundEffect( int soundId )
	{
		return WJSound2D.IsPlaying( soundId );
	}

	public static void PauseEffect( int soundId )
	{
		WJSound2D.PauseEffect( soundId );
	}

	public static void PauseEffect( string soundKey )
	{
		if ( s_soundIds.ContainsKey( soundKey ) )
		{
			Common.PauseEffect( s_soundIds[soundKey] );
		}
	}

	public static void ResumeEffect( int soundId )
	{
		WJSound2D.ResumeEffect( soundId );
	}

	public static void ResumeEffect( string soundKey )
	{
		if ( s_soundIds.ContainsKey( soundKey ) )
		{
			Common.ResumeEffect( s_soundIds[soundKey] );
		}
	}

	public static GameObject InstantiateDump( string prefabFullpath )
	{
		// Labels whose GameObject name starts with "@" get their text from StringsTemplate, looked
		// up by the full name including "@". A missing key only logs a warning and leaves the
		// prefab's text.
		GameObject go = GameObject.Instantiate( Resources.Load( prefabFullpath ) ) as GameObject;
		UILabel[] uiLabs = go.GetComponentsInChildren<UILabel>();
		foreach( UILabel uiLab in uiLabs )
		if( uiLab.name.StartsWith( "@" ) )
		{
			StringsTemplate st = StringsTemplate.Tem( uiLab.name );
			if( st != null )
			{
				uiLab.text = st.text;
			}
			else
			{
				Debug.LogWarning( "the key " + uiLab.name + " is missing" );
			}
		}
		return go;
	}

	public static GameObject InstantiateDump( string prefabFullpath, GameObject parent, bool layerFollowParent = true )
	{
		GameObject go = Common.InstantiateDump( prefabFullpath );
		// Same localization pass, then WJUtils.AddChild parents the object, optionally giving it
		// the parent's layer.
		return WJUtils.AddChild( parent, go, layerFollowParent );
	}

	public static void ShowFirstTimeRate ()
	{
		// The PlayerPrefs flag limits this prompt to once per install, since it is set and saved
		// right after showing.
		if( PlayerPrefs.GetInt("first_rate_show", 0) == 0 )
		{
			WJUtils.FirstTimeRating(RATE_TITLE, RATE_MESSAGE, RATE_URL);
			PlayerPrefs.SetInt("first_rate_show", 1);
			PlayerPrefs.Save();
		}
	}
}
