using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoomSceneManager : MonoBehaviour
{
	static public RoomSceneManager instance;

	public SeriesView seriesView;

	public GameObject mUIParent;

	public GameObject mUIMother;
	public GameObject mUIMotherEmotion;

	public GameObject mUICamera;
	public CanvasRenderer mCameraFade;

	public PocketMoney mPocketMoney;
	public GiftRareOden mGiftRareOden;


    public GameObject mMovieButtonObj;

	private int mNowOdenNum;

	/// <summary>左側壁</summary>
	private Vector4 mLeftPos;
	/// <summary>右側壁</summary>
	private Vector4 mRightPos;
	/// <summary>床</summary>
	private Vector4 mBottomPos;
	/// <summary>天井</summary>
	private Vector4 mTopPos;
	/// <summary>天井(浮島自船以外).</summary>
	private Vector4 mTopPosFloating;

	private bool mbButtonEnable;
	private bool mbGaze;
	private bool mbConnect;

	/// <summary>動画広告ボタン.</summary>
	private RoomMovieButtonManager mMovieButtonManager;

	public Vector4 LeftPos { get{ return mLeftPos; } }
	public Vector4 RightPos { get{ return mRightPos; } }
	public Vector4 BottomPos { get{ return mBottomPos; } }
	public Vector4 TopPos { get{ return mTopPos; } }
	public Vector4 TopPosFloating { get { return mTopPosFloating; } }

	public bool ButtonEnable
	{
		get
		{
			if(mMovieButtonManager != null
				&& mMovieButtonManager.IsPlaying)
			{
				return false;
			}

			return mbButtonEnable && !mbGaze;
		}
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Vector2[] aSlotPosList = new Vector2[] 
		{
			new Vector2(140, 130),  new Vector2(300, 130),  new Vector2(460, 130),
			new Vector2(620, 130),  new Vector2(780, 130),  new Vector2(940, 130),
			new Vector2(380, 160),  new Vector2(700, 160)
		};

		GlobalData gd = GlobalData.Get();

		SortieDeck sortieDeck = gd.GetRoomDeckData();
		List<SeriesData.UnitData> unitList = new List<SeriesData.UnitData>();


		for(int i=0; i<gd.room_slot_max; i++)
		{
			int unitId = sortieDeck.sortie_unit_id[i];
			int kind = sortieDeck.sortie_unit_kind[i];
			if(unitId == -1 || kind == -1)
			{
				continue;
			}

			Vector2 pos = i >= aSlotPosList.Length ? aSlotPosList[0] : aSlotPosList[i];

			SeriesData.UnitData newData = new SeriesData.UnitData();
			newData.unit_id = unitId;
			newData.kind = kind;
			newData.pos = pos;

			unitList.Add(newData);
		}


		string bgName = RoomBackImageData.GetDataName();

		Sprite bgSprite = null;
		if (!string.IsNullOrEmpty(bgName))
		{
			bgSprite = SpriteManager.GetSprite
			(
				SpriteManager.Atlas.RoomBG,
				"room_bg_" + bgName,
				bgName
			);
		}

		if (bgSprite == null)
		{
			bgSprite = SpriteManager.GetSprite(
				SpriteManager.Atlas.RoomBG,
				"room_bg_01",
				"01"
			);
		}

		seriesView.SetView(bgSprite, 15, unitList.ToArray());

		mLeftPos = new Vector4(54, 0, 245, 300);
		mRightPos = new Vector4(1090, 0, 800, 260);
		mBottomPos = new Vector4(0, 50, 1100, 50);
		mTopPos = new Vector4(0, 250, 1100, 250);
		mTopPosFloating = new Vector4(0, 160, 1100, 160);


		mUIMother.SetActive(gd.is_receive_pocket_money);


		SetPocketMoney();

		mCameraFade.gameObject.SetActive(false);

		mNowOdenNum = gd.getOden();
		mbConnect = false;

		StartCoroutine(_WaitFading());
		if( GlobalData.Get().getOden() < GlobalData.Get().ODEN_MAX ) {
			mMovieButtonManager = RoomMovieButtonManager.Create(mMovieButtonObj);
		}

	}



    void Update() {
        MaintenancePreNotice.GetInstance().MaintenancePreNoticeUpdate();
    }


	void SetPocketMoney()
	{
		GlobalData gd = GlobalData.Get();

		mPocketMoney.SetText(gd.pocket_money_lv);

		mPocketMoney.SetTextNeedLvUp(GetGiftOdenData(gd.pocket_money_lv + 1).GetOverNeedOden(gd.pocket_money_exp));
	}

	/// <summary>
	/// 多種レアおでんを与えられるか.
	/// </summary>
	public bool IsEnoughRareOden()
	{
		if(!mbButtonEnable) return false;

		return GlobalData.Get().getOden() >= GetNeedRareOden();
	}

	/// <summary>
	/// 何個レアおでんを与えられるか.
	/// </summary>
	public int GetNeedRareOden()
	{
		int nowLv = GlobalData.Get().pocket_money_lv;

		return GetGiftOdenData(nowLv).cost_oden;
	}

	/// <summary>
	/// おでんデータ取得.
	/// </summary>
	RoomGiftOdenData.Data GetGiftOdenData(int lv)
	{
		return RoomGiftOdenData.GetDataByLevel(lv);
	}

	/// <summary>
	/// おでんを与える準備中.
	/// </summary>
	public void StartGaze(Vector2 pos)
	{
		mbGaze = true;

		if(IsEnoughRareOden())
		{
			//向かって来る.
			List<SeriesUnit> unitList = seriesView.SeriesUnits;
			for(int i=0; i<unitList.Count; i++)
			{
				(unitList[i] as RoomUnit).StartGaze(pos);
			}
		}


		mGiftRareOden.StartNeedRareOden(GetNeedRareOden());
	}

	public void UpdateGaze(Vector2 pos)
	{
		if(IsEnoughRareOden())
		{
			//向かって来る.
			List<SeriesUnit> unitList = seriesView.SeriesUnits;
			for(int i=0; i<unitList.Count; i++)
			{
				(unitList[i] as RoomUnit).StartGaze(pos);
			}
		}
	}

	/// <summary>
	/// おでんを与え終わり.
	/// </summary>
	public void EndGaze()
	{
		bool bGift = false;

		List<SeriesUnit> unitList = seriesView.SeriesUnits;
		for(int i=0; i<unitList.Count; i++)
		{
			System.Action act = null;

			RoomUnit roomUnit = unitList[i] as RoomUnit;
			if(roomUnit.IsInnerRareOden && IsEnoughRareOden())
			{
				bGift = true;

				act = () =>
				{
					GiftRareOden(roomUnit.GroupId);
					mGiftRareOden.EndNeedRareOden();
					mGiftRareOden.SetRaycastTarget(true);

					mbGaze = false;
				};
			}


			roomUnit.EndGaze(act);
		}

		//多種おでん時は、ゲージをマイナス前提で押す処理なので、マイナスはマイナスとして消す.
		if(!bGift)
		{
			mGiftRareOden.EndNeedRareOden();

			mbGaze = false;
		}
		else
		{
			//最後にあげちゃった場合は、余韻が無くなってしまうのでタッチ無効に.
			mGiftRareOden.SetRaycastTarget(false);
		}
	}

	List< int >  mGroupIdList = new List<int>();

	/// <summary>
	/// おでんを与える.
	/// </summary>
	void GiftRareOden(int groupId)
	{
		GlobalData gd = GlobalData.Get();

		bool bShowMessage = false;
		bool bIsLvUp = false;


		int needOden = GetNeedRareOden();
		if(needOden > 0)
		{
			mGroupIdList.Add(groupId);
		}

		gd.addOden(-needOden);
		gd.pocket_money_exp += needOden;

		RoomGiftOdenData.Data nextData = GetGiftOdenData(gd.pocket_money_lv + 1);
		if(nextData.IsOverNeedOden(gd.pocket_money_exp))
		{
			gd.pocket_money_lv++;
			ConnectGiftRareOden();

			//レベルアップストーリー有りがあるかどうか.
			if(RoomLvUpStoryData.HasData(gd.pocket_money_lv))
			{
				bShowMessage = true;
			}
			bIsLvUp = true;
		}

		mPocketMoney.SetTextNeedLvUp(GetGiftOdenData(gd.pocket_money_lv + 1).GetOverNeedOden(gd.pocket_money_exp));


		if(bShowMessage)
		{
			List<RoomLvUpStoryData.Data> dataAll = RoomLvUpStoryData.GetDataAll(gd.pocket_money_lv);
			List<ModalRoomStory.Data> dataList = new List<ModalRoomStory.Data>();
			for(int i=0; i<dataAll.Count; i++)
			{
				dataList.Add(new ModalRoomStory.Data(dataAll[i].group_id, dataAll[i].word));
			}
			ModalRoomStory.Open(dataList, bIsLvUp);

			gd.DeleteRoomPlayedWords();
		}
		else
		{
			RoomLvUpWordData.Data data = RoomLvUpWordData.GetData(gd.pocket_money_lv, groupId);
			ModalRoomStory.Open(new ModalRoomStory.Data(data.group_id, data.word), bIsLvUp);

			gd.AddRoomPlayedWords(groupId, data.id);
			if(bIsLvUp) gd.SaveRoomPlayedWords();
		}


		// MissionUserLocalData ルーム会話ミッションのカウント
		GlobalData.Get().mission_user_local_data.AddCount(103000 + groupId);
	}

	void ConnectGiftRareOden()
	{
		if(mNowOdenNum == GlobalData.Get().getOden()) return;
		if(mGroupIdList.Count <= 0) return;
		if(SingletonMonoBehaviour<APIConnector>.Instance.nowConnecting || SingletonMonoBehaviour<APIConnector>.Instance.waitConnectCount > 0) return;

		Dictionary< string, string > query = new Dictionary<string, string> ();

		string jsonText = "[";
		for(int i=0; i<mGroupIdList.Count; i++)
		{
			jsonText += mGroupIdList[i] + ",";
		}
		//最後についてくる「,」取り除いて後ろに「]」
		jsonText = jsonText.Remove(jsonText.Length-1) + "]";

		query.Add("group_ids", jsonText);
		// Only what was sent counts as synced; gifts given while the request is out go next time.
		int sentCount = mGroupIdList.Count;
		int sentOden = GlobalData.Get().getOden();

		SingletonMonoBehaviour<APIConnector>.Instance.WWW(UrlDefine.Get(UrlDefine.Kind.USER_ROOM_GIFT_ODEN), query, (strJson)=>
		{
			mGroupIdList.RemoveRange(0, sentCount);

			GlobalData gd = GlobalData.Get();

			JSONObject jsonObj = new JSONObject(strJson);

			bool bLevelUp = bool.Parse( jsonObj.GetField("level_up").ToString() );
			gd.pocket_money_lv = jsonObj.GetFieldAsInt("money_lv");
			gd.pocket_money_exp = jsonObj.GetFieldAsInt("total_gift");
			SetPocketMoney();

			mGiftRareOden.EndNeedRareOden();

			mNowOdenNum = sentOden;
		},
		null);
	}



	public void TouchMother()
	{
		if(seriesView.touchedActionButton()) return;

		if(SingletonMonoBehaviour<APIConnector>.Instance.nowConnecting || SingletonMonoBehaviour<APIConnector>.Instance.waitConnectCount > 0)
		{
			return;
		}

		if(!GlobalData.Get().is_receive_pocket_money)
		{
			return;
		}

		SingletonMonoBehaviour<APIConnector>.Instance.WWW(UrlDefine.Get(UrlDefine.Kind.USER_ROOM_POCKET_MONEY), null, (strJson)=>
		{
			JSONObject jsonObj = new JSONObject(strJson);


			#if UNITY_EDITOR
			Debug.Log(jsonObj);
			#endif

			JSONObject reward = jsonObj.GetField("reward");

			if(reward != null)
			{
				GlobalData gd = GlobalData.Get();

				gd.is_receive_pocket_money = false;


				mUIMotherEmotion.SetActive(true);
				MyTween.Add(mUIMotherEmotion, 0.5f, 0.2f, MyTween.Loop.ONCE)
					.FadeOut();

				MyTween tween = MyTween.Add(mUIMother, 0.5f, 0.2f, MyTween.Loop.ONCE)
					.FadeOut();
				tween.OnFinish = () =>
				{
					mUIMother.SetActive(false);
				};


				int itemType = reward.GetFieldAsInt("item_type");
				int amount = reward.GetFieldAsInt("amount");
				// The server's item type is the kind plus one (1 = coins).
				ModalBonusGet.Give((ItemData.Kind)(itemType - 1), amount);


				GameStrings gs = GameStrings.GetInstance();
				ModalItemGet.Open
				(
					gs.GetString("TODAY_POCKET_MONEY_TITLE"),
					string.Format(gs.GetString("TODAY_POCKET_MONEY_MESSAGE"), amount.ToString("#,0"), ItemData.GetNameByCategory(itemType)),
					itemType,
					amount
				);
			}
		},
		null);
	}

	public void TouchRoomTeam()
	{
		if(!ButtonEnable || mbConnect) return;
		mbConnect = true;

		ConnectGiftRareOden();

		GlobalData.Get().SaveRoomPlayedWords();

		SingletonMonoBehaviour<SoundManager>.Instance.playSe(SoundManager.SE.BUTTON_OK);
		SingletonMonoBehaviour<SceneTransition>.Instance.LoadLevel("RoomTeam");
	}

    /// <summary>
    /// 広告動画ボタン.
    /// </summary>
    public void ToucheButtonMovie()
    {
		if(!ButtonEnable || mbConnect) return;
		
		if(mMovieButtonManager != null)
		{
			mMovieButtonManager.OpenSelectModal
			(
				() =>
				{
					mGiftRareOden.EndNeedRareOden();
					mNowOdenNum = GlobalData.Get().getOden();
				}
			);
		}
    }
	public void TouchBack()
	{
		if(!ButtonEnable || mbConnect) return;
		mbConnect = true;

		ConnectGiftRareOden();

		GlobalData.Get().SaveRoomPlayedWords();

		SingletonMonoBehaviour<SoundManager>.Instance.playSe(SoundManager.SE.BUTTON_CANCEL);
		SingletonMonoBehaviour<SceneTransition>.Instance.LoadLevel("Map");
	}


	IEnumerator _WaitFading()
	{
		yield return null;

		mUICamera.SetActive(true);

		GameObject obj = GameObject.Find("FadeCanvas/ImageZoom");
		if(obj != null)
		{
			while(obj.activeSelf)
			{
				yield return null;
			}
		}
		if(GlobalData.Get().room_tutorial_flag == 1)
		{
			mbButtonEnable = true;
		}
		else
		{
			List<Sprite> spriteList = new List<Sprite>();
			spriteList.Add(SpriteManager.GetSprite(SpriteManager.Atlas.Room, "room_tutorial_01", "/room_tutorial"));

			ModalCommonTutorial.OpenWithCallback(spriteList, null,
				() =>
				{
					mbButtonEnable = true;
					GlobalData.Get().room_tutorial_flag = 1;
					GlobalData.Get().RoomTutorialSave();
				}
			);
		}
	}


	public void TouchCamera()
	{
		if(seriesView.touchedActionButton()) return;

		seriesView.SetPauseUnitAll(true);

		mUIParent.SetActive(false);

		CaptureScreenShot.Create(()=>
		{
			seriesView.SetPauseUnitAll(false);

			mUIParent.SetActive(true);

			mCameraFade.gameObject.SetActive(true);
			mCameraFade.SetAlpha(1.0f);

			MyTween tween = MyTween.Add(mCameraFade.gameObject, 1.0f, 0f, MyTween.Loop.ONCE)
				.FadeOut();

			tween.OnFinish = () =>
			{
				mCameraFade.gameObject.SetActive(false);
			};


			SingletonMonoBehaviour<SoundManager>.Instance.playSe(SoundManager.SE.CAMERA);
		});
	}
}
