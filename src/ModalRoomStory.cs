using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ルームのキャラクターのセリフを1つずつ表示するダイアログ。タップで次へ進み、最後のセリフの後に閉じる。
/// </summary>
public class ModalRoomStory : ModalBase
{
	/// <summary>
	/// One line: who says it (unit group) and the words.
	/// </summary>
	public class Data
	{
		public int group_id;
		public string word;

		public Data(int groupId, string word)
		{
			group_id = groupId;
			this.word = word;
		}
	}

	public Text speakerName;

	public Text word;

	/// <summary>
	/// Shown when the lines come with a pocket-money level up.
	/// </summary>
	public GameObject lvUpTitle;

	private List<Data> dataList;

	private int index;

	public static ModalRoomStory Open(List<Data> dataList, bool isLvUp)
	{
		ModalRoomStory modal = Open<ModalRoomStory>("ModalRoomStory");
		modal.dataList = dataList;
		modal.lvUpTitle.SetActive(isLvUp);
		modal.ShowLine(0);
		return modal;
	}

	public static ModalRoomStory Open(Data data, bool isLvUp)
	{
		return Open(new List<Data> { data }, isLvUp);
	}

	/// <summary>
	/// Shows the next line, or closes the dialog after the last one.
	/// </summary>
	public void TouchNext()
	{
		if (index + 1 < dataList.Count)
		{
			ShowLine(index + 1);
		}
		else
		{
			closeSe = SoundManager.SE.BUTTON_OK;
			Close();
		}
	}

	private void ShowLine(int i)
	{
		index = i;
		speakerName.text = UnitGroupData.GetByGroupId(dataList[i].group_id).name;
		word.text = dataList[i].word;
	}
}
