using System.Collections.Generic;

/// <summary>
/// ステージの配置データ。
/// </summary>
public class StageSet
{
    /// <summary>
    /// A struct, so a failed List.FindLast returns an entry whose enemy_id is null.
    /// </summary>
    public struct EnemyData
    {
        /** 敵ユニットID(0オリジン) */
        public HackProofInt enemy_id;
    }

    public List<StageSet.EnemyData> enemyData = new List<StageSet.EnemyData>();
}
