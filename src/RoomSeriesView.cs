/*
 * Treats a touch as blocked when the base view or the room scene blocks it.
 */
using UnityEngine;

public class RoomSeriesView : SeriesView
{
	public override bool touchedActionButton ()
	{
		if(base.touchedActionButton()) return true;

		return !RoomSceneManager.instance.ButtonEnable;
	}
}
