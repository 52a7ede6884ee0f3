/*
 * Runs the room's rewarded-video button. Create finds or makes one named GameObject holding this
 * manager and calls Init, which resets the three flags, gives the button a two-frame sprite
 * animation and starts a coroutine that fetches today's reward data. If the user has reached the
 * day limit, the manager's object is destroyed; otherwise the button is shown. Accepting the modal
 * from OpenSelectModal calls StartMovie, which hides the button and shows an ad whose callbacks
 * lead to AddRareOden on success. mbOpenModal, mbPlayMovie and mbPlayEnd drive IsPlaying, which
 * RoomSceneManager reads to block its other buttons.
 */
using UnityEngine;
using System.Collections;
using com.adjust.sdk;


public class RoomMovieButtonManager : MonoBehaviour
{
	/// <summary>
	/// The button that StartAction shows and that EndAction and AddRareOden hide; Init takes its
	/// AutoSpriteAnimation from it.
	/// </summary>
	private GameObject mMovieButton;

	/// <summary>
	/// Update runs this every frame while it is set, and StartAction does nothing while it is set;
	/// EndAction(true) clears it.
	/// </summary>
	private System.Action mUpdate;
	/// <summary>
	/// Stored only when the user accepts the modal; AddRareOden runs it once and then clears it.
	/// </summary>
	private System.Action mEndAction;

	//ボタンを押したときにtrue
	private bool mbOpenModal;
	//広告を再生したときにtrue
	private bool mbPlayMovie;
	//再生が終了したタイミングでtrue
	private bool mbPlayEnd;
	

	private AutoSpriteAnimation mAutoSprite;


	/// <summary>
	/// 動画処理中か取得.
	/// </summary>
	public bool IsPlaying
	{
		get
		{
			// Once a reward has been granted, the ad has failed or the modal was declined, the
			// button no longer blocks room input, even though the other flags stay set.
			if(mbPlayEnd) return false;

			return mbOpenModal || mbPlayMovie;
		}
	}

	/// <summary>
	/// 生成してManagerを返す.
	/// </summary>
	public static RoomMovieButtonManager Create(GameObject movieButton)
	{
		string goName = "RoomMovieButtonManager";

		// An object already found under this name is reused along with its component, and Init
		// then resets its flags for the new button.
		GameObject go = GameObject.Find(goName);
		if(go == null)
		{
			go = new GameObject(goName);
		}

		RoomMovieButtonManager manager = go.GetComponent<RoomMovieButtonManager>();
		if(manager == null)
		{
			manager = go.AddComponent<RoomMovieButtonManager>();
		}

		manager.Init(movieButton);

		return manager;
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init(GameObject movieButton)
	{
		mMovieButton = movieButton;
		mbOpenModal = false;
		mbPlayMovie = false;
		mbPlayEnd = false;

		string atlasName = SpriteManager.GetAtlasName
		(
			SpriteManager.Atlas.Room,
			"/room_common"
		)
		.ToLower();
		Sprite firstSprite = SpriteLoader.getSpriteFromAB(atlasName, "tv_01");
		Sprite[] aSpriteList = new Sprite[] 
		{
			SpriteLoader.getSpriteFromAB(atlasName, "tv_01"),
			SpriteLoader.getSpriteFromAB(atlasName, "tv_02")
		};

		// Each of the two frames gets 0.5, so the button alternates between tv_01 and tv_02.
		float[] afFrameTimeList = new float[] {0.5f, 0.5f};

		mAutoSprite = ExtensionMethodUtil.SafeGetComponent<AutoSpriteAnimation>(mMovieButton);
		mAutoSprite.SetData(firstSprite, aSpriteList, afFrameTimeList, false, true);

		// The button is not started here; it waits until the coroutine has checked the day limit.
		StartCoroutine(_MovieInit());
	}

	/// <summary>
	/// 動画広告機能初期化.
	/// </summary>
	IEnumerator _MovieInit()
	{

        // isWait stays true until the server answers, so the limit check reads the answered
        // room_movie_data.
        bool isWait = true;
		RoomMovieReward.GetRoomMovieRewardData((string json) =>
		{
			isWait = false;
		});

		while(isWait)
		{
			yield return null;
		}

		GlobalData gd = GlobalData.Get();
		// With day_limit 3, a user_count of 3 destroys the manager's object and ends the
		// coroutine, so StartAction never runs; a count of 2 goes on to StartAction.
		if(gd.room_movie_data.user_count >= gd.room_movie_data.day_limit){
			Destroy(this.gameObject);
			yield break;
		}


		StartAction();
	}

	/// <summary>
	/// オープン時確認モーダル.
	/// </summary>
	public void OpenSelectModal(System.Action endAction)
	{
		// Set before the modal opens, so IsPlaying is already true and the room's buttons stay
		// blocked while the modal is up.
		mbOpenModal = true;

		GameStrings gs = GameStrings.GetInstance();
		ModalSelectYesNo modal = ModalSelectYesNo.Open
		(
			gs.GetString("ROOM_MOVIE_REWARD_STORECOIN_TITLE"),
			gs.GetString("ROOM_MOVIE_REWARD_STORECOIN_MESSAGE"),
			()=>
			{
				mEndAction = endAction;
				StartMovie();
			},
			()=>
			{
				// Declining sets mbPlayEnd, so IsPlaying turns false and AddRareOden will return
				// early until Init runs again.
				mbPlayEnd = true;
				EndAction();
			},
			false,
			null
		);
		// The accept handler is extended after Open so that the modal also plays its close
		// animation.
		modal.yesAct += () =>
		{
			modal.CloseAnimation();
		};

	}

	/// <summary>
	/// アクション開始.
	/// </summary>
	void StartAction()
	{
		// StartAction skips showing and animating while a per-frame action is set.
		if(mUpdate != null) return;

		mMovieButton.SetActive(true);
		mAutoSprite.StartAnimation();
	}

	/// <summary>
	/// アクション終了.
	/// </summary>
	void EndAction(bool isMovie = false)
	{
		// Only the movie path clears the per-frame action; a declined modal only hides the button.
		if(isMovie) SetAction(null);

		mMovieButton.SetActive(false);
	}

	/// <summary>
	/// ムービー再生.
	/// </summary>
	void StartMovie()
	{
		// Guards against a second ad start from repeated taps; mbPlayMovie is reset only by Init, so
		// only one ad per Init.
		if(mbPlayMovie) return;
		mbPlayMovie = true;

        // Hiding the button first keeps it from reopening the modal while the ad is pending.
        EndAction(true);
        SingletonMonoBehaviour<SoundManager>.Instance.stopBgm();
        // The three callbacks report the load result, the reward result and the start of playback.
        AppLovinHelper.ShowAd(LoadAdCallback, MovieRewardCallback, MovieAdStarts);
        if( Adjust.isEnabled() ) {
            AdjustEvent adjustEvent = new AdjustEvent("cc4jja");
            Adjust.trackEvent(adjustEvent);
        }

        // ログを書く
        // 陣がいるか分からなかったのでチェック入れてる
        if(GlobalData.Get().gaObj != null) {
            GlobalData.Get().gaObj.LogEvent("RoomMovieAd", "GetOden", string.Empty, 1);
        }
        BindingMetaps.sendEvent("MovieAdPlayStart", "RoomMovieAd", 1);
    }



    /// <summary>
    /// 動画広告再生開始時.
    /// </summary>
    private void MovieAdStarts()
    {
        // Runs when the ad begins playing: it stops the BGM and sends the same Adjust, analytics
        // and Metaps events that StartMovie sends.
        SingletonMonoBehaviour<SoundManager>.Instance.stopBgm();
        if (Adjust.isEnabled())
        {
            AdjustEvent adjustEvent = new AdjustEvent("cc4jja");
            Adjust.trackEvent(adjustEvent);
        }

        // ログを書く
        // 陣がいるか分からなかったのでチェック入れてる
        if (GlobalData.Get().gaObj != null)
        {
            GlobalData.Get().gaObj.LogEvent("RoomMovieAd", "GetOden", string.Empty, 1);
        }
        BindingMetaps.sendEvent("MovieAdPlayStart", "RoomMovieAd", 1);
    }

    /// <summary>
    /// 動画広告リワード確定時.
    /// </summary>
    /// <param name="success"></param>
    private void MovieRewardCallback(bool success)
    {
        // Only a confirmed reward grants currency; a failure ends the play without it. Either way
        // the BGM restarts.
        Debug.Log("Movie callback. Success: " + success);

        // 動画再生終了
        if (success)
        {
            Debug.Log("FinishedPlaying");
            AddRareOden();
        }
        else
        {
            mbPlayEnd = true;
        }
        // BGM track 2 resumes after both a reward and a failure.
        SingletonMonoBehaviour<SoundManager>.Instance.playBgm(2);
    }

    /// <summary>
    /// 動画広告ロード時.
    /// </summary>
    /// <param name="success"></param>
    private void LoadAdCallback(bool success)
    {
        Debug.Log("Load Ad callback. Success: " + success);

        
        if (success)
        {

        }
        else
        {
            // A load failure shows an error modal and ends the play, so room input and the BGM
            // come back; the button stays hidden.
            Debug.Log("FailedPlaying");
            // The failure path runs first, so mbPlayEnd is set and the BGM restarts before the
            // error modal opens.
            MovieRewardCallback(false);

            GameStrings gs = GameStrings.GetInstance();
            ModalMessage.Open(
                gs.GetString("ERROR_DEFAULT_TITLE"),
                gs.GetString("DEBUG_MOVIE_AD_FAIL_TITLE"),
                null, null, null);


            // ログを書く
            // 陣がいるか分からなかったのでチェック入れてる
            if (GlobalData.Get().gaObj != null)
            {
                GlobalData.Get().gaObj.LogEvent("RoomMovieAd", "FailedPlaying", GlobalData.Get().user_id, 1);
            }
            if (Adjust.isEnabled())
            {
                AdjustEvent e = new AdjustEvent("xd7kb7");
                Adjust.trackEvent(e);
            }
        }
    }

    /// <summary>
    /// 動画終了待ち.
    /// </summary>
    void MovieRewardCallback(ArrayList iVars)
	{
        // The first element carries the status as an int; only FINISHED_PLAYING grants the reward
        // and restarts the BGM, while FAILED_PLAYING shows the error modal and logs the failure.
        switch ((AdfurikunMovieRewardUtility.ADF_MovieStatus)(int)iVars[0])
        {
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE_SUCCESS:
                Debug.Log("PrepareSuccess");
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.START_PLAYING:
                Debug.Log("StartPlaying");
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISHED_PLAYING:
                Debug.Log("FinishedPlaying");
                AddRareOden();

                //BGM再開
                SingletonMonoBehaviour<SoundManager>.Instance.playBgm(2);
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FAILED_PLAYING:
                Debug.Log("FailedPlaying");

                GameStrings gs = GameStrings.GetInstance();
                ModalMessage.Open(
                        gs.GetString("ERROR_DEFAULT_TITLE"),
                        gs.GetString("DEBUG_MOVIE_AD_FAIL_TITLE"),
                        null, null, null);


                // ログを書く
                // 陣がいるか分からなかったのでチェック入れてる
                if (GlobalData.Get().gaObj != null)
                    GlobalData.Get().gaObj.LogEvent("RoomMovieAd", "FailedPlaying", GlobalData.Get().user_id, 1);
                if (Adjust.isEnabled())
                {
                    AdjustEvent e = new AdjustEvent("xd7kb7");
                    Adjust.trackEvent(e);
                }
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.NOT_PREPARED:
                if (GlobalData.Get().gaObj != null)
                    GlobalData.Get().gaObj.LogEvent("RoomMovieAd", "NotPrepared", "GetOden", 1);
                if (Adjust.isEnabled())
                {
                    AdjustEvent e = new AdjustEvent("xd7kb7");
                    Adjust.trackEvent(e);
                }
                break;
        } // end switch
    }

	/// <summary>
	/// レアおでん付与.
	/// </summary>
	void AddRareOden()
	{
		// mbPlayEnd lets this grant run once per Init, and blocks it after a decline or an earlier
		// failure.
		if(mbPlayEnd) return;

		mbPlayEnd = true;

		mMovieButton.SetActive(false);


		// The reward amount is read from the first element of the response and stays 0 if that
		// element has no amount field.
		RoomMovieReward.GetRoomMovieReward((string json) =>
		{
			JSONObject jsonObj = new JSONObject(json);

			int amount = 0;
            if(jsonObj[0].HasField("amount")){
                amount = jsonObj[0].GetFieldAsInt("amount");
            }

			GlobalData gd = GlobalData.Get();
			// Uses the counts in GlobalData as they stand when the response arrives: with
			// day_limit 5 and user_count 5 the remaining count is 0, so the MAX message shows 5;
			// with user_count 3 the remaining count is 2, so the normal message shows 5 and 2.
			int remainingCount = gd.room_movie_data.day_limit - gd.room_movie_data.user_count;

			GameStrings gs = GameStrings.GetInstance();
			string title = gs.GetString("ROOM_MOVIE_REWARD_STORECOIN_SUCCESS_TITLE", amount);
			string text;
			if(remainingCount <= 0)
			{
				text = gs.GetString
				(
					"ROOM_MOVIE_REWARD_STORECOIN_SUCCESS_MAX_MESSAGE",
					gd.room_movie_data.day_limit
				);
			}
			else
			{
				text = gs.GetString
				(
					"ROOM_MOVIE_REWARD_STORECOIN_SUCCESS_MESSAGE",
					gd.room_movie_data.day_limit,
					remainingCount
				);
			}
			ModalMessage.Open(title, text);

			// In the room scene, this action ends the gift gauge and records the current oden
			// count.
			if(mEndAction != null)
			{
				mEndAction();
				mEndAction = null;
			}
		});
	}

	/// <summary>
	/// The only call shown is EndAction(true), which passes null.
	/// </summary>
	void SetAction( System.Action action)
	{
		mUpdate = action;
	}

	void Update()
	{
		if(mUpdate != null)
		{
			mUpdate();
		}
	}
}
