/*
 * Runs a short scene on the map that offers a reward video behind a diamond button. After the
 * server's daily reward count is checked, an enemy unit walks in from the right and drops the
 * button, then a player unit walks in from the left to collect it unless OpenSelectModal has run
 * first. SetAction stores one step method in mUpdate, Update calls it every frame, and each step
 * passes control to the next once its timer or position check is met, ending with null. Init must
 * run first, since every step reads the button, its transform and its sprite animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class MapMovieButtonManager : MonoBehaviour {

	/// <summary>
	/// Anchored positions in the parent: enemies spawn at POS_X_MAX and players at POS_X_MIN, both
	/// at POS_Y, and each unit is destroyed once it passes the opposite edge.
	/// </summary>
	private const float POS_X_MIN				= -100.0f;
	private const float POS_X_MAX				= 1250.0f;
	private const float POS_Y					= 450.0f;

	/// <summary>
	/// Trigger point to the left of the button: with the button at x 600, the enemy reveals it and
	/// the player stops at x 540.
	/// </summary>
	private const float POS_DIAMOND_SUB			= 60.0f;

	private Transform mParentTransform = null;

	private GameObject mMovieButton = null;
	private RectTransform mMovieTrans = null;

	private UnitBaseSimple mUnit = null;
	private RectTransform mUnitTrans = null;
	private RectTransform mUnitImageTrans = null;

	/// <summary>
	/// Current per-frame step; null means the scene is idle, which StartAction needs before it will
	/// start.
	/// </summary>
	private System.Action mUpdate = null;
	/// <summary>
	/// One timer shared by every wait step; each startTime call restarts it, so only one wait is
	/// ever pending.
	/// </summary>
	private WaitGameTimeObject mWait = new WaitGameTimeObject();

	private AutoSpriteAnimation mAutoSprite = null;

	/// <summary>
	/// Set once the yes/no modal opens, so the find and pickup steps skip the pickup tween and show
	/// a bad emotion instead.
	/// </summary>
	private bool mbOpenModal = false;
	private bool mbPlayMovie = false;
	/// <summary>
	/// Guards AddStoreCoin so the reward is requested once per Init, even if more than one callback
	/// reports success.
	/// </summary>
	private bool mbPlayEnd = false;

	/// <summary>
	/// Reuses the scene object of this name and its component when present, else creates them; Init
	/// runs on every call, so a second Create resets the flags and restarts the check on the same
	/// instance.
	/// </summary>
	public static MapMovieButtonManager Create( Transform parentTrans, GameObject movieButton ){

		string objectName = "MapMovieButtonManager";
		GameObject obj = GameObject.Find( objectName );

		if( obj == null ){
			obj = new GameObject( objectName );
		}

		MapMovieButtonManager manager = obj.GetComponent<MapMovieButtonManager>();

		if( manager == null ){
			manager = obj.AddComponent<MapMovieButtonManager>();
		}

		manager.Init(parentTrans, movieButton);

		return( manager );
	}

	public void Init( Transform parentTrans, GameObject movieButton ){

		mParentTransform = parentTrans;
		mbOpenModal = false;
		mbPlayMovie = false;
		mbPlayEnd = false;

		mMovieButton = movieButton;
		mMovieTrans = movieButton.transform as RectTransform;

		{
			// Shown after the eight-frame sequence.
			Sprite lastSprite = SpriteManager.GetSprite( SpriteManager.Atlas.None, "diamond_anime_09", "common_effect" );

			Sprite[] sprites = new Sprite[]{
				SpriteManager.GetSprite( SpriteManager.Atlas.None, "diamond_anime_01", "common_effect" ),
				SpriteManager.GetSprite( SpriteManager.Atlas.None, "diamond_anime_02", "common_effect" ),
				SpriteManager.GetSprite( SpriteManager.Atlas.None, "diamond_anime_03", "common_effect" ),
				SpriteManager.GetSprite( SpriteManager.Atlas.None, "diamond_anime_04", "common_effect" ),
				SpriteManager.GetSprite( SpriteManager.Atlas.None, "diamond_anime_05", "common_effect" ),
				SpriteManager.GetSprite( SpriteManager.Atlas.None, "diamond_anime_06", "common_effect" ),
				SpriteManager.GetSprite( SpriteManager.Atlas.None, "diamond_anime_07", "common_effect" ),
				SpriteManager.GetSprite( SpriteManager.Atlas.None, "diamond_anime_08", "common_effect" ),
			};

			// Parallel to sprites: seven frames of 0.1 s, then the eighth is held 1.2 s, 1.9 s in
			// all.
			float[] times = new float[]{
				0.1f,
				0.1f,
				0.1f,
				0.1f,
				0.1f,
				0.1f,
				0.1f,
				1.2f,
			};

			// The button's first child must carry the sprite animation that PlayerFindUpdate later
			// stops.
			mAutoSprite = mMovieButton.transform.GetChild( 0 ).gameObject.SafeGetComponent<AutoSpriteAnimation>();

			mAutoSprite.SetData( lastSprite, sprites, times, false, true );
		}

		StartCoroutine( _MovieInit() );
	}

	/// <summary>
	/// Polls isWait each frame until the server callback runs; the JSON is not read, and the counts
	/// come from GlobalData afterwards. With count 5 and limit 5 the whole manager object is
	/// destroyed and no scene plays.
	/// </summary>
	IEnumerator _MovieInit() {

		bool isWait = true;

		MovieReward.GetMovieRewardData(
			(string json) => {

				isWait = false;
			}
		);

		while ( isWait ) {
			yield return null;
		}

		GlobalData gd = GlobalData.Get();

		if ( gd.movie_reward_user_count >= gd.movie_reward_day_limit ) {

			GameObject.Destroy( this.gameObject );
			
			yield break;
		}

		StartAction();
	}

	/// <summary>
	/// The flag is set before the modal opens, so steps already running react at once. Yes starts
	/// the ad and no only hides the button, leaving any walking unit to finish its path.
	/// </summary>
	public void OpenSelectModal(){

		mbOpenModal = true;

		var strings = GameStrings.GetInstance();

		var modal = ModalSelectYesNo.Open( strings.GetString( "MOVIE_REWARD_STORECOIN_TITLE" ), strings.GetString( "MOVIE_REWARD_STORECOIN_MESSAGE" ),
			() => {

				StartMovie();
			},
			() => {

				EndAction();
			}
		);

		// Added on top of the yes callback so the modal also plays its closing animation.
		modal.yesAct += () => {

			modal.CloseAnimation();
		};
	}

	/// <summary>
	/// Ignored while a step is running; otherwise the enemy appears after one second.
	/// </summary>
	void StartAction(){

		if( mUpdate != null ){
			return;
		}

		mWait.startTime( 1.0f );
		SetAction( EnemyWaitUpdate );
	}

	/// <summary>
	/// Always hides the button; for the ad path it also stops the steps and destroys the current
	/// unit, clearing the references so no step can touch a destroyed object.
	/// </summary>
	void EndAction( bool isMovie = false ){

		if( isMovie ){
			SetAction( null );

			if( mUnit != null ){

				GameObject.Destroy( mUnit.gameObject );
			}

			mUnit = null;
			mUnitTrans = null;
			mUnitImageTrans = null;
		}

		mMovieButton.SetActive( false );
	}

	void StartMovie(){
		// At most one ad is shown per Init.
		if( mbPlayMovie ){
			return;
		}

		mbPlayMovie = true;
		EndAction( true );


		// BGM is stopped before the ad. It is resumed with track 2 when the ad ends or fails.
		SingletonMonoBehaviour<SoundManager>.Instance.stopBgm();

		// Callbacks in order: load result, reward result, play start.
		AppLovinHelper.ShowAd(
			
			LoadAdCallback,
			MovieRewardCallback,
			MovieAdStarts
		);

		if( com.adjust.sdk.Adjust.isEnabled() ) {

			var adjustEvent = new com.adjust.sdk.AdjustEvent( "6jg9rb" );
			com.adjust.sdk.Adjust.trackEvent( adjustEvent );
		}

		if( GlobalData.Get().gaObj != null ) {

			GlobalData.Get().gaObj.LogEvent("MovieAd", "GetDiamond", "", 1);
		}

		BindingMetaps.sendEvent("MovieAdPlayStart", "GetDiamond", 1);
	}

	/// <summary>
	/// Runs when the ad actually starts playing: stops BGM again and sends the same start events as
	/// StartMovie.
	/// </summary>
	void MovieAdStarts() {

		SingletonMonoBehaviour<SoundManager>.Instance.stopBgm();

		if( com.adjust.sdk.Adjust.isEnabled() ) {

			var adjustEvent = new com.adjust.sdk.AdjustEvent( "6jg9rb" );
			com.adjust.sdk.Adjust.trackEvent( adjustEvent );
		}

		if( GlobalData.Get().gaObj != null ) {

			GlobalData.Get().gaObj.LogEvent("MovieAd", "GetDiamond", "", 1);
		}

		BindingMetaps.sendEvent("MovieAdPlayStart", "GetDiamond", 1);
	}

	/// <summary>
	/// Only a successful play grants the reward; BGM resumes in either case.
	/// </summary>
	void MovieRewardCallback( bool success ) {

		Debug.Log( "Movie callback. Success: " + success );
		if ( success  ) {

			Debug.Log( "FinishedPlaying" );

			AddStoreCoin();
		}
		SingletonMonoBehaviour<SoundManager>.Instance.playBgm( 2, 0.0f );
	}
	/// <summary>
	/// A successful load needs no action here, since reward handling waits for MovieRewardCallback.
	/// </summary>
	void LoadAdCallback( bool success ) {

		Debug.Log( "Load Ad callback. Success: " + success );
		if ( success  ) {

		} else {

			Debug.Log( "FailedPlaying" );
			// No reward follows a failed load: the play ends as an unrewarded one does.
			MovieRewardCallback( false );

			var strings = GameStrings.GetInstance();
			ModalMessage.Open(
				strings.GetString( "ERROR_DEFAULT_TITLE" ),
				strings.GetString( "DEBUG_MOVIE_AD_FAIL_TITLE" )
			);

			if( GlobalData.Get().gaObj != null ) {

				GlobalData.Get().gaObj.LogEvent("MovieAd", "FailedPlaying", GlobalData.Get().user_id, 1);
			}

			if( com.adjust.sdk.Adjust.isEnabled() ) {

				var adjustEvent = new com.adjust.sdk.AdjustEvent( "xd7kb7" );
				com.adjust.sdk.Adjust.trackEvent( adjustEvent );
			}
		}
	}

	/// <summary>
	/// Reads the status from the first element as an int. Only FINISHED_PLAYING grants the reward
	/// and resumes BGM; FAILED_PLAYING also shows the error modal, while NOT_PREPARED only logs
	/// events.
	/// </summary>
	void MovieRewardCallback( System.Collections.ArrayList iVars  ) {
		
		AdfurikunMovieRewardUtility.ADF_MovieStatus mvStatus = (AdfurikunMovieRewardUtility.ADF_MovieStatus)(int)iVars[0];
		
		switch(mvStatus){
			case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE_SUCCESS:
				Debug.Log("PrepareSuccess");
				break;
			case AdfurikunMovieRewardUtility.ADF_MovieStatus.START_PLAYING:
				Debug.Log("StartPlaying");
				break;
			case AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISHED_PLAYING:
				Debug.Log("FinishedPlaying");

				AddStoreCoin();
				SingletonMonoBehaviour<SoundManager>.Instance.playBgm( 2, 0.0f );
				break;
			case AdfurikunMovieRewardUtility.ADF_MovieStatus.FAILED_PLAYING:
				Debug.Log("FailedPlaying");

			var strings = GameStrings.GetInstance();
			ModalMessage.Open(
				strings.GetString( "ERROR_DEFAULT_TITLE" ),
				strings.GetString( "DEBUG_MOVIE_AD_FAIL_TITLE" )
			);

				if( GlobalData.Get().gaObj != null ) {

					GlobalData.Get().gaObj.LogEvent("MovieAd", "FailedPlaying", GlobalData.Get().user_id, 1);
				}

				if( com.adjust.sdk.Adjust.isEnabled() ) {

					var adjustEvent = new com.adjust.sdk.AdjustEvent( "xd7kb7" );
					com.adjust.sdk.Adjust.trackEvent( adjustEvent );
				}
				
				break;
			case AdfurikunMovieRewardUtility.ADF_MovieStatus.NOT_PREPARED:
				
				if( GlobalData.Get().gaObj != null ) {

					GlobalData.Get().gaObj.LogEvent("MovieAd", "NotPrepared", "GetDiamond", 1);
				}

				if( com.adjust.sdk.Adjust.isEnabled() ) {

					var adjustEvent = new com.adjust.sdk.AdjustEvent( "xd7kb7" );
					com.adjust.sdk.Adjust.trackEvent( adjustEvent );
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Requests the reward from the server and shows it. A missing "amount" yields 0. Remaining
	/// plays are the limit minus the count held in GlobalData when the callback runs: limit 5 and
	/// count 3 give 2 left, while count 5 gives 0 and selects the limit-reached message.
	/// </summary>
	void AddStoreCoin() {

		if ( mbPlayEnd ) {

			return;
		}

		mbPlayEnd = true;

		MovieReward.GetMovieReward(
			(string json) => {

				var jsonOutput = new JSONObject( json );

				// 報酬
				int rewardCoin = 0;
				if( jsonOutput.HasField( "amount" ) ){

					rewardCoin = jsonOutput.GetFieldAsInt( "amount" );
				}

				// 上限
				GlobalData gd = GlobalData.Get();
				int remainingCount = gd.movie_reward_day_limit - gd.movie_reward_user_count;

				var strings = GameStrings.GetInstance();
				string title = strings.GetString( "MOVIE_REWARD_STORECOIN_SUCCESS_TITLE", rewardCoin );
				string msg;

				if ( remainingCount <= 0 ) {

					msg = strings.GetString(
						"MOVIE_REWARD_STORECOIN_SUCCESS_MAX_MESSAGE",
						gd.movie_reward_day_limit
					);
				}
				else {


					msg = strings.GetString(
						"MOVIE_REWARD_STORECOIN_SUCCESS_MESSAGE",
						gd.movie_reward_day_limit,
						remainingCount
					);
				}

				ModalMessage.Open( title, msg );

			}
		);

	}


	private void SetAction( System.Action action ){

		mUpdate = action;

	}

	/// <summary>
	/// Unity calls this each frame; the stored step does all the work.
	/// </summary>
	private void Update(){

		if( mUpdate != null ){
			mUpdate();
		}

	}

	/// <summary>
	/// After the wait, Random.Range with int bounds excludes the upper bound, so the index is 0 to
	/// 4 and one of the five ids is picked. The unit spawns on the right, walks at speed 110 and is
	/// scaled to 0.57.
	/// </summary>
	private void EnemyWaitUpdate(){

		if( mWait.checkWaitTime() ){

			int[] unitId = new int[]{
				0,
				1,
				6,
				7,
				9,
			};

			int randomUnit = UnityEngine.Random.Range( 0, unitId.Length );

			UnitData data = GlobalData.Get().GetUnitData( unitId[randomUnit], 2 );

			mUnit = UnitBaseSimple.CreateObjectInit( new Vector2( POS_X_MAX, POS_Y ), mParentTransform, data, false );
			mUnit.SetState( (int)UNIT_ACTION_STATUS.MOVE );

			mUnitTrans = mUnit.transform as RectTransform;
			mUnitImageTrans = mUnit.animeSprite.transform as RectTransform;
			mUnit.unitData.walk_speed.Set( 110.0f, true );
			mUnit.SetScaleRate( 0.57f );
			SetAction( EnemyWalkUpdate );
		}
	}

	/// <summary>
	/// The unit's Update is called here by hand, so it moves only while a walk step is active. Once
	/// it reaches the trigger point, the button's child Animation plays and the button appears.
	/// </summary>
	private void EnemyWalkUpdate(){

		mUnit.Update();

		Vector2 pos = mUnitTrans.anchoredPosition;

		if( pos.x <= mMovieTrans.anchoredPosition.x - POS_DIAMOND_SUB ){

			{
				Animation anim = mMovieButton.GetComponentInChildren<Animation>();

				if( anim != null ){
					anim.enabled = true;
					anim.Play();

				}
			}

			mMovieButton.SetActive( true );
			SetAction( EnemyWalk2Update );
		}
	}

	/// <summary>
	/// Past the left edge the enemy is destroyed; the player follows after 5 s only if the button
	/// is still shown and was not hidden by the modal's no choice.
	/// </summary>
	private void EnemyWalk2Update(){

		mUnit.Update();

		if( mUnitTrans.anchoredPosition.x <= POS_X_MIN ){

			GameObject.Destroy( mUnit.gameObject );

			mUnit = null;
			mUnitTrans = null;
			mUnitImageTrans = null;

			if( mMovieButton.activeSelf ){

				mWait.startTime( 5.0f );
				SetAction( PlayerWaitUpdate );
			}
			else{

				SetAction( null );
			}
		}
	}

	/// <summary>
	/// The button is checked again after the wait, since it may have been hidden in the meantime.
	/// The player unit is one of six ids and spawns on the left edge.
	/// </summary>
	private void PlayerWaitUpdate(){

		if( mWait.checkWaitTime() ){

			if( mMovieButton.activeSelf ){

				int[] unitId = new int[]{
					0,
					1,
					2,
					3,
					4,
					5,
				};

				int randomUnit = UnityEngine.Random.Range( 0, unitId.Length );

				UnitData data = GlobalData.Get().GetUnitData( unitId[randomUnit], 0 );

				mUnit = UnitBaseSimple.CreateObjectInit( new Vector2( POS_X_MIN, POS_Y ), mParentTransform, data, false );
				mUnit.SetState( (int)UNIT_ACTION_STATUS.MOVE );

				mUnitTrans = mUnit.transform as RectTransform;
				mUnitImageTrans = mUnit.animeSprite.transform as RectTransform;
				mUnit.SetScaleRate( 0.57f );
				SetAction( PlayerWalkUpdate );
			}else{
				SetAction( null );
			}
		}
	}

	/// <summary>
	/// Stops at the trigger point only if the button is still there; otherwise it keeps walking off
	/// to the right.
	/// </summary>
	private void PlayerWalkUpdate(){

		mUnit.Update();

		Vector2 pos = mUnitTrans.anchoredPosition;

		if( pos.x >= mMovieTrans.anchoredPosition.x - POS_DIAMOND_SUB ){
			if(mMovieButton.activeSelf){
				mUnit.SetState( (int)UNIT_ACTION_STATUS.IDLE );
				mUnit.SetEmotion( Emotion.eType.EXCLAMATION_2, 1.0f );

				mWait.startTime( 1.5f );
				SetAction( PlayerFindUpdate );
			}
			else{
				SetAction( PlayerWalk2Update );
			}
		}
	}

	/// <summary>
	/// After the 1.5 s exclamation, if no modal has opened, switches the button to the MovieButton3
	/// clip and stops the diamond sprite loop.
	/// </summary>
	private void PlayerFindUpdate(){

		if( mWait.checkWaitTime() ){
			if( mbOpenModal == false ){
				Animation anim = mMovieButton.GetComponentInChildren<Animation>();

				if( anim != null ){

					anim.enabled = true;
					anim.clip = anim.GetClip( "MovieButton3" );
					anim.Play();

					mAutoSprite.StopAnimation();
				}
			}

			mWait.startTime( 0.75f );
			SetAction( PlayerFindUpdate2 );
		}
	}

	/// <summary>
	/// Tweens the button over 1 s to the unit's head, at its y plus half the image height (450 and
	/// 200 give 550), shrinking it to zero, then hides it.
	/// </summary>
	private void PlayerFindUpdate2(){

		if( mWait.checkWaitTime() ){

			if( mbOpenModal == false ){
				float height = (mUnitTrans.anchoredPosition.y + mUnitImageTrans.sizeDelta.y * 0.5f);
				Vector2 pos = new Vector2( mUnitTrans.anchoredPosition.x, height );
				var tw = MyTween.Add(
					mMovieButton,
					1.0f,
					0,
					MyTween.Loop.ONCE
				)
				.Move2D( pos )
				.Scale( Vector3.zero );
				tw.OnFinish = () => {

					mMovieButton.SetActive( false );
				};
			}

			mWait.startTime( 1.0f );
			SetAction( PlayerPickupUpdate );
		}
	}

	/// <summary>
	/// The button is searched with inactive objects included because the tween may already have
	/// hidden it; disabling it stops a late tap. The unit then walks on, looking pleased if it took
	/// the button and disappointed if the modal had opened.
	/// </summary>
	private void PlayerPickupUpdate(){

		if( mWait.checkWaitTime() ){

			var button = mMovieButton.GetComponentInChildren<UnityEngine.UI.Button>( true );
			button.interactable = false;

			mUnit.SetState( (int)UNIT_ACTION_STATUS.MOVE );
			if( mbOpenModal == false ){
				mUnit.SetEmotion( Emotion.eType.GOOD_2, 1.0f );
			}
			else{
				mUnit.SetEmotion( Emotion.eType.BAD_2, 1.0f );
			}
			
			SetAction( PlayerWalk2Update );
		}
	}

	/// <summary>
	/// Past the right edge the player is destroyed and the steps stop, leaving the scene idle.
	/// </summary>
	private void PlayerWalk2Update(){

		mUnit.Update();

		if( mUnitTrans.anchoredPosition.x >= POS_X_MAX ){

			GameObject.Destroy( mUnit.gameObject );

			mUnit = null;
			mUnitTrans = null;
			mUnitImageTrans = null;

			SetAction( null );
		}
	}

}
