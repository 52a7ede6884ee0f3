/*
 * Parallel lists: index i holds slot i's unit ID and its kind.
 */
using System.Collections.Generic;


/// <summary>
/// 編成デッキ。スロットごとのユニットIDと種別(どちらも0オリジン、空きスロットは-1)。
/// </summary>
public class SortieDeck {
	public List<int> sortie_unit_id = new List<int>();
	public List<int> sortie_unit_kind = new List<int>();
}
