/// <summary>
/// 解放条件タイプ
/// </summary> 
public enum ConditionType
{         
    /// <summary>
    /// Codes are grouped by ten-thousands per category; the base and bomb level codes share the
    /// 30000 block.
    /// </summary>
    NONE                        = 0,      // なし
    /// <summary>
    /// LOCK sits far above every other code and above MAX.
    /// </summary>
    LOCK                        = 99999,  // 条件未決定
    
    // イベント関連
    GET_EVENT_POINT             = 10001,  // イベントポイントを特定の値以上獲得

    // メインストーリー関連
    CLEAR_MAIN_STAGE            = 20001,  // メインステージをクリアする

    // ベース関連
    LEVEL_UP_BASE_ENDURANCE     = 30004,  // ベースレベルをXに上げる
    LEVEL_UP_BASE_COOL_DOWN     = 30005,  // ハウスのクールダウンレベルをXにする
    LEVEL_UP_BASE_AP_SPEED      = 30006,  // ハウスのAP回復レベルをXにする
    LEVEL_UP_BASE_AP_LIMIT      = 30007,  // ハウスのAP上限レベルをXにする

    // 爆弾関連
    LEVEL_UP_BOM_POWER          = 30001,  // 爆弾の威力レベルをXにする
    LEVEL_UP_BOM_RANGE          = 30002,  // 爆弾の爆発範囲レベルをXにする
    LEVEL_UP_BOM_COOLDOWN       = 30003,  // 爆弾のクールタイムレベルをXにする

    // ガチャ関連
    PLAY_NORMAL_GACHA           = 40001,  // ノーマルガチャをN回プレイする
    PLAY_RARE_GACHA             = 40002,  // レアガチャを（N）回プレイする
    PLAY_EVENT_GACHA            = 40003,  // イベントガチャを（N）回プレイする

    // キャラ関連
    LEVEL_UP_UNIT               = 50001,  // 全キャラのうち任意のキャラXを1体以上のレベルをYにする
    OVER_LIMIT_UNIT             = 51001,  // 全キャラ中いずれかの突破レベルをN以上にする

    // アイテム関連
    USE_ITEM                    = 60001,  // キャラアップグレードアイテムをN個消費する

    // 通算獲得コイン
    TOTAL_GET_COIN              = 70001,

    // 通算獲得おでん
    TOTAL_GET_ODEN              = 80001,

    // メインステージクリア回数
    TOTAL_CLEAR_STAGE           = 21001,

    // キャラ獲得条件

    // おそ松さんシリーズ
    GET_OSOMATSU_KIND           = 52001,  // おそ松さんシリーズのキャラを全て入手する
    GET_KARAMATSU_KIND          = 52002,  // カラ松さんシリーズのキャラを全て入手する
    GET_CHOROMATSU_KIND         = 52003,  // チョロ松さんシリーズのキャラを全て入手する
    GET_ICHIMATSU_KIND          = 52004,  // 一松さんシリーズのキャラを全て入手する
    GET_JUSHIMATSU_KIND         = 52005,  // 十四松さんシリーズのキャラを全て入手する
    GET_TODOMATSU_KIND          = 52006,  // トド松さんシリーズのキャラを全て入手する
    GET_MATSUZOU_KIND           = 52007,  // 松造シリーズのキャラを全て入手する
    GET_MATSUYO_KIND            = 52008,  // 松代シリーズのキャラを全て入手する

    // ねこタウンシリーズ
    GET_SHONOSUKE_KIND          = 52009,  // しょう之助のキャラを全て入手する
    GET_CHIBITA_KIND            = 52010,  // ちび太のキャラを全て入手する
    GET_ESPER_NYANKO_KIND       = 52011,  // エスパーニャンコのキャラを全て入手する
    GET_DEKAPAN_KIND            = 52012,  // デカパン博士のキャラを全て入手する

    // チビ太のおでんやシリーズ
    GET_HATABOU_KIND            = 52013,  // はた坊のキャラを全て入手する
    GET_DAYON_KIND              = 52014,  // ダヨーンのキャラを全て入手する

    // うちでこシリーズ
    GET_TOTOKO_KIND             = 52015,  // トト子のキャラを全て入手する

    // 痛いさんシリーズ
    GET_IYAMI_KIND              = 52016,  // 痛い松さんのキャラを全て入手する

    // 最大値

    MAX = GET_IYAMI_KIND+1,
};
