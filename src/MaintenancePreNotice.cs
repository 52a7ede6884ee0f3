using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// メンテナンスの事前告知。次のメンテナンス開始時刻が PlayerPrefs にあり、その30分前を過ぎたら
/// 告知ダイアログを1度だけ出す。
/// </summary>
public class MaintenancePreNotice
{
	/// <summary>
	/// PlayerPrefs key of the next maintenance start, local time as "yyyy-MM-dd HH:mm"; empty when
	/// none is scheduled.
	/// </summary>
	private const string START_TIME_KEY = "MAINTENANCE_START_TIME";

	private const string START_TIME_FORMAT = "yyyy-MM-dd HH:mm";

	private const double NOTICE_MINUTES = 30;

	private static MaintenancePreNotice sInstance;

	/// <summary>
	/// Start time already announced, so each maintenance is announced once.
	/// </summary>
	private string noticedStartTime = string.Empty;

	public static MaintenancePreNotice GetInstance()
	{
		if (sInstance == null)
		{
			sInstance = new MaintenancePreNotice();
		}
		return sInstance;
	}

	/// <summary>
	/// Called every frame. From 30 minutes before the start until the start, shows the notice with
	/// the minutes left, e.g. 12 minutes before a 15:00 start gives {0} = 12.
	/// </summary>
	public void MaintenancePreNoticeUpdate()
	{
		string start = PlayerPrefs.GetString(START_TIME_KEY, string.Empty);
		if (start == string.Empty || start == noticedStartTime)
		{
			return;
		}
		DateTime startTime = DateTime.ParseExact(start, START_TIME_FORMAT, CultureInfo.InvariantCulture);
		double minutesLeft = (startTime - DateTime.Now).TotalMinutes;
		if (minutesLeft > NOTICE_MINUTES || minutesLeft < 0)
		{
			return;
		}
		noticedStartTime = start;
		GameStrings gs = GameStrings.GetInstance();
		ModalMessage.Open(gs.GetString("MAINTENANCE_PRE_NOTICE_TITLE"), gs.GetString("MAINTENANCE_PRE_NOTICE_MESSAGE", (int)Math.Ceiling(minutesLeft)));
	}
}
