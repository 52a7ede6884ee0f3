/**
 * グローバル定数クラス
*/

using System;

/// <summary>
/// Holds only public const strings, so nothing here needs an instance; each const value is compiled
/// into the code that reads it, so other assemblies see an edited text only after they are rebuilt.
/// </summary>
public class GlobalConstant
{

	//定数

	public const string SALES_DATE_FORMAT					= "Exchange Period: {0} Day(s) Left";				/// <summary>ショップ内の販売終了まで文字列（日）</summary>
	public const string SALES_HOUR_FORMAT					= "Exchange Period: {0} Hour(s) Left";				/// <summary>ショップ内の販売終了まで文字列（時間）</summary>
	public const string SALES_MINUTE_FORMAT				= "Exchange Period: {0} Minute(s) Left";				/// <summary>ショップ内の販売終了まで文字列（分）</summary>

	/// <summary>
	/// The discount countdown uses the same three units; 5 with the hour form gives "Discount
	/// Period: 5 Hour(s) Left".
	/// </summary>
	public const string DISCOUNT_DATE_FORMAT				= "Discount Period: {0} Day(s) Left";				/// <summary>ショップ内の割引終了まで文字列（日）</summary>
	public const string DISCOUNT_HOUR_FORMAT				= "Discount Period: {0} Hour(s) Left";				/// <summary>ショップ内の割引終了まで文字列（時間）</summary>
	public const string DISCOUNT_MINUTE_FORMAT				= "Discount Period: {0} Minute(s) Left";				/// <summary>ショップ内の割引終了まで文字列（分）</summary>

	/// <summary>
	/// DURATION and UNTIL have no placeholder, so any date shown beside them has to be joined on by
	/// concatenation rather than string.Format.
	/// </summary>
	public const string DURATION                            = "Duration:";      /// <summary>開催中</summary>
	public const string UNTIL                               = "Until";          /// <summary>XXまで</summary>

	public const string TEAM_FORMAT					= "Team {0}";						/// <summary>Teamのフォーマット</summary>
	/// <summary>
	/// Holds the same text as K_NOTHING_BONUS_TEXT and VOICE_NONE, yet each is its own constant and
	/// can be edited without touching the others.
	/// </summary>
	public const string NON                                 = "None";       	/// <summary>なし</summary>

	/// <summary>
	/// FORMAT_DATE, FORMAT_HOUR and FORMAT_MINUTE are generic durations without the "About" prefix;
	/// 12 with the hour form gives "12 Hour(s)".
	/// </summary>
	public const string FORMAT_DATE							= "{0} Day(s)";						/// <summary>N日（汎用）</summary>

	public const string FORMAT_HOUR							= "{0} Hour(s)";						/// <summary>N時間（汎用）</summary>


	public const string FORMAT_MINUTE						= "{0} Minute(s)";						/// <summary>N分（汎用）</summary>


	/// <summary>
	/// The numbered END_TIME forms run days, hours, minutes in that order, each prefixed by
	/// "About", so 2 with form 1 gives "About 2 Day(s)".
	/// </summary>
	public const string FORMAT_END_TIME_1					= "About {0} Day(s)";				/// <summary>残り：約N（汎用）日</summary>


	public const string FORMAT_END_TIME_2					= "About {0} Hour(s)";				/// <summary>残り：約N（汎用）時間</summary>


	public const string FORMAT_END_TIME_3					= "About {0} Minute(s)";				/// <summary>残り：約N（汎用）分</summary>

	/// <summary>
	/// Needs two arguments, count then limit: 8 and 100 give "Present Count: 8/100"; with only one
	/// argument string.Format throws FormatException because nothing fills {1}.
	/// </summary>
	public const string FORMAT_PRESENT_COUNT	= "Present Count: {0}/{1}";				/// <summary>プレゼント受取中数</summary>


	/// <summary>
	/// Verbatim string without escapes; only the item limit is a placeholder, while the 30-day
	/// period is fixed text, so changing that period means editing the sentence.
	/// </summary>
	public const string FORMAT_WARNING_PRESENT	= @"Warning: Items will be deleted when you go over {0} items, or if it's been over 30 days since you received them.";	/// <summary>プレゼント警告文」</summary>


	/// <summary>
	/// Same shape as the present warning but for the history log; 50 gives "...when you go over 50
	/// items, ...".
	/// </summary>
	public const string FORMAT_WARNING_HISTORY	= @"Warning: Items in the history log will be deleted when you go over {0} items, or if it's been over 30 days since you received them.";	/// <summary>履歴警告文」</summary>


	public const string FORMAT_CELL_DATE_PRESENT	= "Receipt Date: {0}";						/// <summary>プレゼントの受取日時</summary>


	public const string FORMAT_CELL_DATE_HISTORY	= "Date Obtained: {0}";						/// <summary>履歴の取得日時</summary>

	
	/// <summary>
	/// Result-screen bonus with the multiplier as {0}: 4 gives "1000 Damage x 4"; the 1000 is fixed
	/// text.
	/// </summary>
	public const string K_FORMAT_POSSESSION						= "1000 Damage x {0}";					/// <summary>所持キャラ数分の獲得報酬でリザルトに表示するフォーマット<summary>

	/// <summary>
	/// Only the day count fills {0}; a % outside a format item is literal to string.Format, so 3
	/// gives "Attack Power 40% x Day 3".
	/// </summary>
	public const string K_FORMAT_LOGIN_DAYS					= "Attack Power 40% x Day {0}";				/// <summary>連続ログイン報酬でリザルトに表示するフォーマット</summary>

	public const string K_NOTHING_BONUS_TEXT				= "None";						/// <summary>ボーナスなしを表す文言」</summary>	

	/// <summary>
	/// {0:#,0} groups thousands and rounds to a whole number: 1234567 gives "1,234,567" under a
	/// culture using comma separators, and 0 gives "0" because of the final 0 digit; the size tag
	/// is Unity rich text, parsed only where the text component has rich text enabled.
	/// </summary>
	public const string K_FORMAT_COIN_COUNT					= "{0:#,0} <size=36>Coin(s)</size>";				/// <summary>所持コイン表示</summary>

	/// <summary>
	/// Same grouping with a leading plus sign and a smaller size tag: 2500 gives "+2,500
	/// &lt;size=26&gt;Coin(s)&lt;/size&gt;".
	/// </summary>
	public const string K_FORMAT_COIN_DETAILS_COUNT			= "+{0:#,0} <size=26>Coin(s)</size>";				/// <summary>獲得コイン詳細表示</summary>

	public const string NO_TIME								= "--:--";						/// <summary>時間未定値用</summary>

	/// <summary>
	/// Each OFF text pairs with the ON text just after it; nothing here chooses between them, so
	/// the code showing them picks by state.
	/// </summary>
	public const string INFINITE_TEXT_OFF					= "Infinite Power Inactive";			/// <summary>みんなの食品泥棒OFF時のテキスト</summary>

	public const string INFINITE_TEXT_ON						= "Infinite Power Active";				/// <summary>みんなの食品泥棒ON時のテキスト</summary>

	public const string COIN_EP_DOUBLE_TEXT_OFF			= "Double Getter Inactive";				/// <summary>コイン泥棒OFF時のテキスト</summary>

	public const string COIN_EP_DOUBLE_TEXT_ON				= "Double Getter Active";					/// <summary>コイン泥棒ON時のテキスト</summary>

	/// <summary>
	/// Starts with a newline so it can be appended to a message: "Failed" + A_ERROR_ID + "42" shows
	/// "Failed" and then "Error ID: 42" on the next line.
	/// </summary>
	public const string A_ERROR_ID							= "\nError ID: ";					/// <summary>エラーID表記文言</summary>

	/// <summary>
	/// Title and body of the same download modal; the \n in the body breaks the line where the text
	/// is shown.
	/// </summary>
	public const string MODALMESSAGE_OPEN_RECOMMENDED_WIFI_TITLE				= "Data Download";				/// <summary>「推奨Wi-FiModalのTitle」</summary>
	public const string MODALMESSAGE_OPEN_RECOMMENDED_WIFI_MESSAGE				= "Starting Download... \nDue to the large file size, we recommend downloading over a Wi-Fi connection.";	/// <summary>「推奨Wi-FiModalのMessage」</summary>


	/// <summary>
	/// Begins with a newline, so shown alone its first line is empty, and appended to other text it
	/// starts a new line.
	/// </summary>
	public const string MODALSHUTDOWN_OPEN_COMMUNICATION_MESSAGE				= "\nUnstable connection \nPlease move to an area with a better connection and try again.";

	/// <summary>
	/// Both recovery labels end with a space so a time can follow directly, e.g. "Next Recovery: "
	/// + "04:59".
	/// </summary>
	public const string HEALTEXT_RECOVERY						= "Full Recovery: ";

	public const string HEALTEXT_NEXT_RECOVERY					= "Next Recovery: ";

	public const string MODALSHUTDOWN_OPEN_COMMUNICATION_UNSTABLE				= "Unstable signal.\nPlease wait a moment and try again.";

	public const string MODALSHUTDOWN_OPEN_UPDATE				= "The latest version is available. \nPlease update and restart the app.";

	public const string MODALMESSAGE_OPEN_CONNECT_ERROR_TITLE					= "Unstable connection.";

	public const string MODALMESSAGE_OPEN_CONNECT_ERROR_MESSAGE				= "Reloading... \nIf you see this error again, please check your connection and restart the app.";

	public const string VOICE_NONE								= "None";

	/// <summary>
	/// MAINTENANCE_MESSAGE, HOUR, MINUTE, SECOND and ERROR_PRE_DATA are fragments without
	/// placeholders or edge spaces, so any spacing between them must come from the code that joins
	/// them.
	/// </summary>
	public const string MAINTENANCE_MESSAGE					= "It is";

	public const string HOUR									= "Hours";
	
	public const string MINUTE								= "Minutes";

	public const string SECOND								= "Seconds";

	public const string ERROR_PRE_DATA						= "until the next maintenance. Previous play data may have an error.";

	/// <summary>
	/// Large-number unit words; TRILLION, BILLION and TEN_THOUSAND are padded with a space on each
	/// side to sit between digit groups, so "3" + TRILLION + "500" gives "3 Trillion 500", while
	/// CAPITAL has no padding.
	/// </summary>
	public const string CAPITAL								= "Quadrillion";

	public const string TRILLION								=" Trillion ";

	public const string BILLION								=" Billion ";

	public const string TEN_THOUSAND							=" Ten Thousand ";

	public const string AFTER_TEXT							= "Remaining";

	/// <summary>
	/// A bare lowercase x with no spacing: "x" + 3 gives "x3".
	/// </summary>
	public const string TIMES								= "x";

	public const string SOULD_OUT								= "Sold Out";

	public const string BONUS_ENDING							= "End of Bonus";

	public const string ADDITIONAL_BONUS						= "Additional Bonus";

	public const string DUMMY_TEXT							= "Dummy Text";

	// 追加
	/*===========================================================================================
	 *
	 * ModalMessage.cs sp/scripts/MenuScripts/Common/ModalMessage
	 *	ModalMessageCategoryとModalMessagekindが一緒だった場合
	 * 	上部に表示するタイトルが表示されない部分　ここから
	 * 
	 *===========================================================================================
	 */


	//追加　2015 12/15 サーバから取得出来なかった部分を追加しました

	public const string MODALMESSAGE_OPEN_CANNOT_PLAY_TITLE				= "Can't play this yet!";

	/// <summary>
	/// The stage number in this message is fixed text, not a placeholder, so it does not follow any
	/// stage setting.
	/// </summary>
	public const string MODALMESSAGE_OPEN_CANNOT_PLAY_MESSAGE				="You can play this as a special bonus once you clear Main Stage 3.";

	public const string MODALMESSAGECENTEROPEN_READ_ALL_NOTICE				= "Marked all as read.";

	public const string NAME_DEFAULT							= "Nonamematsu";

	/// <summary>
	/// Unity rich text: the size tag enlarges the first line and the color tag, an RRGGBBAA hex
	/// value, tints every line after the first break; tags must stay balanced for the markup to be
	/// parsed.
	/// </summary>
	public const string MODALBATTLELOSE_TEXTSTORECOIN			= "<size=34>Diamonds x10</size>\n<color=#E60012FF>Matsuno Home Full Recovery\nAP Level Maintained\nAP Full\nMega NEET Gun Full</color>";

	public const string MODALBATTLELOSE_TEXT_MOVIE				= "<size=34>Watch Video</size>\n<color=#E60012FF>Matsuno Home Full Recovery</color>";

	/// <summary>
	/// The filter modal labels carry no placeholders or markup, so they can be assigned to a text
	/// component as they are.
	/// </summary>
	public const string MODALCHARAFILTER_ARTICLE_1				= "Filter";

	public const string MODALCHARAFILTER_WINDOWIMAGE_FILTERALLCHECK_TEXT	= "Check All";

	public const string MODALCHARAFILTER_ANCHORTYPE_CHECKBOX_NORMAL		= "Surface";

	public const string MODALCHARAFILTER_ANCHORTYPE_CHECKBOX_FLYING_TEXT	= "Air";

	public const string MODALCHARAFILTER_ANCHORTYPE_CHECKBOX_ANTIAIN_TEXT	= "Surface/Air";

	public const string MODALCHARAFILTER_ANCHORTYPE_TYPELABEL		= "Type";

	public const string MODALCHARAFILTER_ANCHORRARE_RARELABEL		= "Rarity";

	public const string MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_6		= "Osomatsu";

	public const string MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_7		= "Karamatsu";

	public const string MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_8		= "Choromatsu";

	public const string MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_9		= "Jyushimatsu";

	public const string MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_10		= "Todomatsu";

	public const string MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_11		= "Other";

	public const string MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_12		= "Ichimatsu";

	public const string MODALCHARAFILTER_ANCHORCHARA_CHARA_LABEL		= "Characters";

	public const string MODALCHARAFILTER_ARTICLE_1_TEXT			= "List Order";

	public const string MODALCHARAFILTER_CHECKBOX_13			= "Obtained";

	public const string MODALCHARAFILTER_CHECKBOX_14			= "Level";

	public const string MODALCHARAFILTER_CHECKBOX_15			= "Series";

	/// <summary>
	/// MODALCHARALEVELUP and MODALBASELEVELUP both read "Coins Needed" but are separate constants,
	/// so editing one leaves the other unchanged.
	/// </summary>
	public const string MODALCHARALEVELUP_BUTTONLEVELUP_TEXTNEEDCOINLABEL	= "Coins Needed";

	public const string MODALDAILYMINIGAMERESULT_HITTEXT			= "Hits";

	public const string MODALDAILYMINIGAMERESULT_BONUSTEXT			= "Extra Income";

	public const string MODALDAILYMINIGAMERESULT_HITBONUSLABEL		= "Hit Bonus";

	public const string MODALDAILYMINIGAMERESULT_MINIMODALFRAME_SERIESTEXT	= "Series Name";

	public const string MODALDAILYMINIGAMERESULT_MINIMODALFRAME_POSSESSIONTEXT	= "Character Bonus";

	public const string MODALDAILYMINIGAMERESULT_MINIMODALFRAME_LOGINDAYSTEXT	= "Login Bonus";

	public const string MODALDISPATCHRESULT_MAINGROUP_IMAGEREWARDTEXT	= "Base Rewards";

	public const string MODALDISPATCHRESULT_MAINGROUP_IMAGEREWARDTOTAL	= "Obtained Rewards";

	/// <summary>
	/// The Difficulty labels here and below end in a colon with no space, so any spacing before the
	/// value comes from the caller.
	/// </summary>
	public const string MODALDISPATCHSTART_HEADERGROUP_TEXTDIFFICULTY	= "Difficulty:";

	public const string MODALDISPATCHSTART_HEADERGROUP_TEXT		= "Time Remaining:";

	public const string MODALDISPATCHSTART_MAINGROUP_IMAGEREWARD_TEXT	= "Base Rewards";

	public const string MODALGACHADETAIL_TEXTLOSETIPS			= "Obtainable Characters";

	public const string MODALMODELCHENGE_TEXTTITLE				= "Data Transfer";

	/// <summary>
	/// The \n puts the sentence on two lines, and the text ends with a space after the period, as
	/// do MODALMODELCHENGE_TEXT and MODALMODELCHENGESELECT_TEXT_2.
	/// </summary>
	public const string MODALMODELCHENGE_TEXT_2				= "Please enter your User ID and password\nused on the last device you played this game. ";

	public const string MODALMODELCHENGE_INPUTUSERIDFIELD_PLACEHOLDER	= "Please enter your User ID.";

	public const string MODALMODELCHENGE_INPUTUSERIDFIELD_TEXT_1		= "User ID";

	public const string MODALMODELCHENGE_INPUTPASSWORDFIELD_PLACEHOLDER	= "Please enter your password.";

	public const string MODALMODELCHENGE_INPUTPASSWORDFIELD_TEXT_1		= "Password";

	public const string MODALMODELCHENGE_TEXT				= "Make sure the information entered is correct,\nand tap the button below to start the data transfer. ";

	public const string MODALMODELCHENGESELECT_TEXTTITLE			= "Data Transfer";

	public const string MODALMODELCHENGESELECT_TEXT_2			= "To generate a password for the data transfer,\nplease tap the button below. ";

	public const string MODALMODELCHENGESELECT_TEXT			= "Tap the button below to proceed with the data transfer.";

	public const string MODALOPTION_SLIDERSE_TEXTSE			= "SFX";

	public const string MODALOPTION_SLIDERVOICE_TEXTVOICE			= "Voices";

	public const string MODALOPTION_BUTTONEFFECTONOFF_TEXT			= "Performance Priority";

	public const string MODALOPTION_BUTTONPUSHONOFF_TEXT			= "Max Stamina Notifications";

	public const string MODALOPTION_BUTTONPROGRESSONOFF_TEXT		= "Display Battle Progression";

	public const string MODALPRESENTBOX_NOTHINGDISPLAYPRESENT_IMAGENOTHING_TEXTNOTHING	= "Nothing to display.";

	public const string MODALPRESENTBOXGET_TEXT				= "Present Accepted.";

	/// <summary>
	/// Two asterisk notes on separate lines; the 12-character limit is only text, and nothing here
	/// enforces it.
	/// </summary>
	public const string MODALRESUMEDATACHANGE_INPUTFIELDUSERNAME_TEXTLABEL	= "*You can enter up to 12 characters\n*You cannot enter emoticons";

	public const string MODALSTAGESELECTFIRST_TARGETANCHOR_LABELTARGET	= "Target(s)";

	public const string MODALSTAGESELECTFIRST_MAXCLEARTIME_TEXTCLEARTIMELABEL	= "Best Completion Time";

	public const string MODALSTAGESELECTSECOND_BTNM2_TEXTCOSTLABEL		= "Stamina Needed:";

	public const string MODALSTAGESELECTSECOND_TEXT			= "Item Selection";

	public const string MODALSTAGESELECTSECOND_TARGETANCHOR_LABELTARGET	= "Target(s)";

	public const string MODALSTAGESELECTSECOND_MAXCLEARTIME_TEXTCLEARTIMELABEL	= "Best Time";

	public const string MODALSTAGESELECTSECOND_TOGGLEITEMSAVE_LABEL	= "Use Items";

	public const string MODALSTAGESELECTSECOND_TOGGLEAUTOBTNSAVE_LABEL	= "Auto Mode";

	public const string MODALSTORECOINSHOP_TEXT				= "Purchase Diamonds";

	public const string MODALMODELCHENGEPRE_TEXTTITLE			= "Data Transfer Password";

	public const string MODALMODELCHENGEPRE_USERIDFIELD_TEXT		= "User ID";

	public const string MODALMODELCHENGEPRE_USERPASSWORDFIELD_TEXT		= "Password";

	/// <summary>
	/// The red color tag, #FF0000 in RRGGBB form, wraps only the word Warning; each rule after it
	/// starts on its own line after a \n.
	/// </summary>
	public const string MODALMODELCHENGEPRE_TEXT				= "<color=#FF0000>Warning</color>\n-Do not share your User ID and password with others.\n- Once a data transfer is performed, it cannot be executed again for five days.\n- If you switch to a device with a different OS, Diamonds cannot be transferred.";

	public const string NOWLOADINGPANEL_TEXT				= "Loading...";

	public const string TITLELOADINGPANEL_TEXT				= "Please wait a moment.";

	public const string MODALWEBVIEW_TOGGLE_LABEL				= "Don't show again today";

	public const string MODALSTAGESELECTFIRST_BASETITLEBG_TEXTSTAGENAME	= "Yomogi Park";

	public const string MODALDISPATCHCONTINUE_HEADERGROUP_DIFFICULTY_TEXTDIFFICULTY	= "Difficulty:";

	public const string MODALDISPATCHCONTINUE_HEADERGROUP_TEXT		= "Time Remaining:";

	public const string MODALDISPATCHRESULT_DIFFICULTY_TEXTDIFFICULTY	= "Difficulty:";

	public const string MODALBATTLELOSE_TEXTDISCRIPTION			= "Let's get back to it and win this!";

	public const string MODALSTORECOINSHOP_TEXT1				= "Not enough diamonds. Purchase them here.";

	public const string MODALSHOPMESSAGE_TEXTMESSAGE			= "Steal everyone's secret stash in battles, or exchange Diamonds for Coins at Chibita's Shop.";

	public const string MODALPRESENTGET_TEXT				= "You got a present!";

	public const string MODALPRESENTGET_TEXTWARNING			= "Get it from your Present Box.";

	public const string MODALPRESENTBOX_GROUPHISTORY_NOTHINGTODISPLAYHISTORY_IMAGENOTHING_TEXTNOTHING	= "No history here.";

	public const string MODALDAILYMINIGAMERESULT_REWARD_REWARDARTICLE_ITEMTEXT	= "Huge Success";

	public const string SHOP_ODENSHOP_IMAGENAVI_IMAGEBALLOON_TEXT		= "Fine, I'll show you the good stuff! Ya idjit!";

	public const string BATTLE_TEXTAUTOMODE				= "Auto Mode Enabled";

	public const string ROOM_SERIESVIEW_RAREODENBG_TEXTUSERRAREODEN	= "Give Rare\nOden";

	public const string ROOM_SERIESVIEW_RAREODENBG_TEXTERROR		= "Not enough Rare Oden.";

	public const string DISPATCHCELL_DIFFICULTY_TEXTDIFFICULTY		= "Difficulty:";

	/// <summary>
	/// Ends with a space so an amount can follow directly, e.g. "Ill-Gotten Gains: " + 300 gives
	/// "Ill-Gotten Gains: 300".
	/// </summary>
	public const string MODALBATTLERESULT_TEXTGETCOINLABEL			= "Ill-Gotten Gains: ";

	public const string MODALBASELEVELUP_BUTTONLEVELUP_TEXTNEEDCOINLABEL	= "Coins Needed";

	public const string MAP_CANVAS_SCROLLVIEW_CONTENT_NAVI_TEXTCOSTLABEL	= "Stamina Needed:";

	public const string MODALDAILYMINIGAMERESULT_REWARD_BALLOON1_TEXT	= "Onlookers";

	/// <summary>
	/// Begins with a space so it can follow a count: 5 + RESUMEDATA_CLEARSTAGECOUNT gives "5
	/// Times".
	/// </summary>
	public const string RESUMEDATA_CLEARSTAGECOUNT				= " Times";

	/// <summary>
	/// Holds a culture name rather than display text; as a CultureInfo name it selects month-first
	/// short dates.
	/// </summary>
	public const string RESUMEDATA_FORMATDATE				= "en-US";

	public const string MODALRESUMEDATACHANGE_EMBLEMMODE_SELECTEDLABEL	= "Selection";

	public const string MODALDISPATCHCONTINUE_MAINGROUP_IMAGEREWARD_TEXT	= "Basic Compensation";

	public const string WAITINGBORD_TEXTRETRY				= "Re-fetching downloading failed data ...";

	public const string MAP_REMAINING_TIME					= "Remaining Time";

	public const string TEAM_FORMATIONSCROLLVIEW_CAUTIONCELLSISEMPTY	= "No characters to display!";

	public const string MODALSHOPMESSAGE_TEXTTITTLE			= "Not enough Coins";

	public const string MODALMAINTENANCE_IMAGEINFOPANEL_TEXTTITLE		= "Thank you for playing!";

	public const string MODALMAINTENANCE_IMAGEINFOPANEL_LABEL		= "Maintenance period:";

	public const string MODALMAINTENANCE_IMAGEINFOPANEL_TEXTCAUTION	= "*The maintenance period may be extended in some cases.";

	public const string MODALMAINTENANCE_IMAGEINFOPANEL_TEXTCAUTION2	= "We apologize for the inconvenience, and ask for your patience and understanding.";

	public const string BATTLE_TEXTSORTIELIMIT				= "Reached Max Attack Limit";
}
