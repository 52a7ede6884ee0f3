/*
 * Stores each UI text slot as an enum member whose DescriptionAttribute holds its English string.
 * StringEnum.GetDescription finds the member by its ToString name and returns that attribute,
 * which is how LocalTextSetting fills its Text on Awake. An integer with no matching member, such
 * as 99, comes back as the digits "99".
 */
using System.ComponentModel;

/// <summary>
/// 翻訳データを管理する列挙体
/// AssetBundleName:textall
/// MA3_MR_m_localize.csv
/// </summary>
public enum TextID
{
    /// <summary>
    /// Unity saves a TextID field such as LocalTextSetting.ID as this integer, so renumbering a
    /// member makes components that are already set up show a different string. The rich text uses
    /// size=34 to enlarge the first line, and the color tag, an RGBA hex with full alpha, tints the
    /// four lines after it.
    /// </summary>
    [Description("<size=34>Diamonds x10</size>\n<color=#E60012FF>Matsuno Home Full Recovery\nAP Level Maintained\nAP Full\nMega NEET Gun Full</color>")]
    MODALBATTLELOSE_TEXTSTORECOIN = 0,

    /// <summary>
    /// Same layout as value 0, with one sized line and one tinted line; each opening tag needs its
    /// closing tag inside the same string.
    /// </summary>
    [Description("<size=34>Watch Video</size>\n<color=#E60012FF>Matsuno Home Full Recovery</color>")]
    MODALBATTLELOSE_TEXT_MOVIE = 1,

    /// <summary>
    /// Values run from 0 to 98 with no gaps or repeats; if two members shared a number, ToString
    /// would return one name for both, and the other description could not be reached through that
    /// value.
    /// </summary>
    [Description("Filter")]
    MODALCHARAFILTER_ARTICLE_1 = 2,

    [Description("Check All")]
    MODALCHARAFILTER_WINDOWIMAGE_FILTERALLCHECK_TEXT = 3,

    /// <summary>
    /// The three checkbox labels at values 4, 5 and 6 are independent strings; the combined label
    /// is written out in full and is not built from the other two.
    /// </summary>
    [Description("Surface")]
    MODALCHARAFILTER_ANCHORTYPE_CHECKBOX_NORMAL = 4,

    [Description("Air")]
    MODALCHARAFILTER_ANCHORTYPE_CHECKBOX_FLYING_TEXT = 5,

    [Description("Surface/Air")]
    MODALCHARAFILTER_ANCHORTYPE_CHECKBOX_ANTIAIN_TEXT = 6,

    [Description("Type")]
    MODALCHARAFILTER_ANCHORTYPE_TYPELABEL = 7,

    [Description("Rarity")]
    MODALCHARAFILTER_ANCHORRARE_RARELABEL = 8,

    /// <summary>
    /// The number in a member's name is unrelated to its value: CHECKBOX_6 has value 9 and
    /// CHECKBOX_12 has value 15, and Unity stores only the value.
    /// </summary>
    [Description("Osomatsu")]
    MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_6 = 9,

    [Description("Karamatsu")]
    MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_7 = 10,

    [Description("Choromatsu")]
    MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_8 = 11,

    [Description("Jyushimatsu")]
    MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_9 = 12,

    [Description("Todomatsu")]
    MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_10 = 13,

    [Description("Other")]
    MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_11 = 14,

    [Description("Ichimatsu")]
    MODALCHARAFILTER_ANCHORCHARA_CHECKBOX_12 = 15,

    [Description("Characters")]
    MODALCHARAFILTER_ANCHORCHARA_CHARA_LABEL = 16,

    [Description("List Order")]
    MODALCHARAFILTER_ARTICLE_1_TEXT = 17,

    [Description("Obtained")]
    MODALCHARAFILTER_CHECKBOX_13 = 18,

    [Description("Level")]
    MODALCHARAFILTER_CHECKBOX_14 = 19,

    [Description("Series")]
    MODALCHARAFILTER_CHECKBOX_15 = 20,

    [Description("Coins Needed")]
    MODALCHARALEVELUP_BUTTONLEVELUP_TEXTNEEDCOINLABEL = 21,

    [Description("Hits")]
    MODALDAILYMINIGAMERESULT_HITTEXT = 22,

    [Description("Extra Income")]
    MODALDAILYMINIGAMERESULT_BONUSTEXT = 23,

    [Description("Hit Bonus")]
    MODALDAILYMINIGAMERESULT_HITBONUSLABEL = 24,

    [Description("Series Name")]
    MODALDAILYMINIGAMERESULT_MINIMODALFRAME_SERIESTEXT = 25,

    [Description("Character Bonus")]
    MODALDAILYMINIGAMERESULT_MINIMODALFRAME_POSSESSIONTEXT = 26,

    [Description("Login Bonus")]
    MODALDAILYMINIGAMERESULT_MINIMODALFRAME_LOGINDAYSTEXT = 27,

    [Description("Base Rewards")]
    MODALDISPATCHRESULT_MAINGROUP_IMAGEREWARDTEXT = 28,

    [Description("Obtained Rewards")]
    MODALDISPATCHRESULT_MAINGROUP_IMAGEREWARDTOTAL = 29,

    /// <summary>
    /// The same "Difficulty:" string also appears at values 69, 71 and 83; editing one member
    /// changes only the slots bound to that member.
    /// </summary>
    [Description("Difficulty:")]
    MODALDISPATCHSTART_HEADERGROUP_TEXTDIFFICULTY = 30,

    [Description("Time Remaining:")]
    MODALDISPATCHSTART_HEADERGROUP_TEXT = 31,

    [Description("Base Rewards")]
    MODALDISPATCHSTART_MAINGROUP_IMAGEREWARD_TEXT = 32,

    [Description("Obtainable Characters")]
    MODALGACHADETAIL_TEXTLOSETIPS = 33,

    [Description("Data Transfer")]
    MODALMODELCHENGE_TEXTTITLE = 34,

    /// <summary>
    /// The \n splits the prompt into two lines, and the space after the final period is part of the
    /// returned string.
    /// </summary>
    [Description("Please enter your User ID and password\nused on the last device you played this game. ")]
    MODALMODELCHENGE_TEXT_2 = 35,

    [Description("Please enter your User ID.")]
    MODALMODELCHENGE_INPUTUSERIDFIELD_PLACEHOLDER = 36,

    [Description("User ID")]
    MODALMODELCHENGE_INPUTUSERIDFIELD_TEXT_1 = 37,

    [Description("Please enter your password.")]
    MODALMODELCHENGE_INPUTPASSWORDFIELD_PLACEHOLDER = 38,

    [Description("Password")]
    MODALMODELCHENGE_INPUTPASSWORDFIELD_TEXT_1 = 39,

    /// <summary>
    /// This string also ends with a space after the period, as do values 35 and 42.
    /// </summary>
    [Description("Make sure the information entered is correct,\nand tap the button below to start the data transfer. ")]
    MODALMODELCHENGE_TEXT = 40,

    [Description("Data Transfer")]
    MODALMODELCHENGESELECT_TEXTTITLE = 41,

    [Description("To generate a password for the data transfer,\nplease tap the button below. ")]
    MODALMODELCHENGESELECT_TEXT_2 = 42,

    [Description("Tap the button below to proceed with the data transfer.")]
    MODALMODELCHENGESELECT_TEXT = 43,

    [Description("SFX")]
    MODALOPTION_SLIDERSE_TEXTSE = 44,

    [Description("Voices")]
    MODALOPTION_SLIDERVOICE_TEXTVOICE = 45,

    [Description("Performance Priority")]
    MODALOPTION_BUTTONEFFECTONOFF_TEXT = 46,

    [Description("Max Stamina Notifications")]
    MODALOPTION_BUTTONPUSHONOFF_TEXT = 47,

    [Description("Display Battle Progression")]
    MODALOPTION_BUTTONPROGRESSONOFF_TEXT = 48,

    [Description("Nothing to display.")]
    MODALPRESENTBOX_NOTHINGDISPLAYPRESENT_IMAGENOTHING_TEXTNOTHING = 49,

    [Description("Present Accepted.")]
    MODALPRESENTBOXGET_TEXT = 50,

    /// <summary>
    /// The \n starts the second asterisk line; the twelve-character limit is only wording, since
    /// this enum holds no length rule.
    /// </summary>
    [Description("*You can enter up to 12 characters\n*You cannot enter emoticons")]
    MODALRESUMEDATACHANGE_INPUTFIELDUSERNAME_TEXTLABEL = 51,

    [Description("Target(s)")]
    MODALSTAGESELECTFIRST_TARGETANCHOR_LABELTARGET = 52,

    [Description("Best Completion Time")]
    MODALSTAGESELECTFIRST_MAXCLEARTIME_TEXTCLEARTIMELABEL = 53,

    [Description("Stamina Needed:")]
    MODALSTAGESELECTSECOND_BTNM2_TEXTCOSTLABEL = 54,

    [Description("Item Selection")]
    MODALSTAGESELECTSECOND_TEXT = 55,

    [Description("Target(s)")]
    MODALSTAGESELECTSECOND_TARGETANCHOR_LABELTARGET = 56,

    [Description("Best Time")]
    MODALSTAGESELECTSECOND_MAXCLEARTIME_TEXTCLEARTIMELABEL = 57,

    [Description("Use Items")]
    MODALSTAGESELECTSECOND_TOGGLEITEMSAVE_LABEL = 58,

    [Description("Auto Mode")]
    MODALSTAGESELECTSECOND_TOGGLEAUTOBTNSAVE_LABEL = 59,

    [Description("Purchase Diamonds")]
    MODALSTORECOINSHOP_TEXT = 60,

    [Description("Data Transfer Password")]
    MODALMODELCHENGEPRE_TEXTTITLE = 61,

    [Description("User ID")]
    MODALMODELCHENGEPRE_USERIDFIELD_TEXT = 62,

    [Description("Password")]
    MODALMODELCHENGEPRE_USERPASSWORDFIELD_TEXT = 63,

    /// <summary>
    /// Only "Warning" sits inside the color tag, which uses six-digit hex without alpha; the lines
    /// after it keep the Text component's own color.
    /// </summary>
    [Description("<color=#FF0000>Warning</color>\n-Do not share your User ID and password with others.\n- Once a data transfer is performed, it cannot be executed again for five days.\n- If you switch to a device with a different OS, Diamonds cannot be transferred.")]
    MODALMODELCHENGEPRE_TEXT = 64,

    [Description("Loading...")]
    NOWLOADINGPANEL_TEXT = 65,

    [Description("Please wait a moment.")]
    TITLELOADINGPANEL_TEXT = 66,

    [Description("Don't show again today")]
    MODALWEBVIEW_TOGGLE_LABEL = 67,

    [Description("Yomogi Park")]
    MODALSTAGESELECTFIRST_BASETITLEBG_TEXTSTAGENAME = 68,

    [Description("Difficulty:")]
    MODALDISPATCHCONTINUE_HEADERGROUP_DIFFICULTY_TEXTDIFFICULTY = 69,

    [Description("Time Remaining:")]
    MODALDISPATCHCONTINUE_HEADERGROUP_TEXT = 70,

    [Description("Difficulty:")]
    MODALDISPATCHRESULT_DIFFICULTY_TEXTDIFFICULTY = 71,

    [Description("Let's get back to it and win this!")]
    MODALBATTLELOSE_TEXTDISCRIPTION = 72,

    [Description("Not enough diamonds. Purchase them here.")]
    MODALSTORECOINSHOP_TEXT1 = 73,

    [Description("Steal everyone's secret stash in battles, or exchange Diamonds for Coins at Chibita's Shop.")]
    MODALSHOPMESSAGE_TEXTMESSAGE = 74,

    [Description("You got a present!")]
    MODALPRESENTGET_TEXT = 75,

    [Description("Get it from your Present Box.")]
    MODALPRESENTGET_TEXTWARNING = 76,

    [Description("No history here.")]
    MODALPRESENTBOX_GROUPHISTORY_NOTHINGTODISPLAYHISTORY_IMAGENOTHING_TEXTNOTHING = 77,

    [Description("Huge Success")]
    MODALDAILYMINIGAMERESULT_REWARD_REWARDARTICLE_ITEMTEXT = 78,

    /// <summary>
    /// Apostrophes need no escaping inside a C# string literal, but a double quote in a description
    /// would have to be written as \".
    /// </summary>
    [Description("Fine, I'll show you the good stuff! Ya idjit!")]
    SHOP_ODENSHOP_IMAGENAVI_IMAGEBALLOON_TEXT = 79,

    [Description("Auto Mode Enabled")]
    BATTLE_TEXTAUTOMODE = 80,

    /// <summary>
    /// The \n puts "Oden" on a second line.
    /// </summary>
    [Description("Give Rare\nOden")]
    ROOM_SERIESVIEW_RAREODENBG_TEXTUSERRAREODEN = 81,

    [Description("Not enough Rare Oden.")]
    ROOM_SERIESVIEW_RAREODENBG_TEXTERROR = 82,

    [Description("Difficulty:")]
    DISPATCHCELL_DIFFICULTY_TEXTDIFFICULTY = 83,

    /// <summary>
    /// The space after the colon is kept in the returned string.
    /// </summary>
    [Description("Ill-Gotten Gains: ")]
    MODALBATTLERESULT_TEXTGETCOINLABEL = 84,

    /// <summary>
    /// Same wording as value 21 but a separate member, so the two level-up labels can be changed
    /// independently.
    /// </summary>
    [Description("Coins Needed")]
    MODALBASELEVELUP_BUTTONLEVELUP_TEXTNEEDCOINLABEL = 85,

    [Description("Stamina Needed:")]
    MAP_CANVAS_SCROLLVIEW_CONTENT_NAVI_TEXTCOSTLABEL = 86,

    [Description("Onlookers")]
    MODALDAILYMINIGAMERESULT_REWARD_BALLOON1_TEXT = 87,

    [Description("Selection")]
    MODALRESUMEDATACHANGE_EMBLEMMODE_SELECTEDLABEL = 88,

    [Description("Basic Compensation")]
    MODALDISPATCHCONTINUE_MAINGROUP_IMAGEREWARD_TEXT = 89,

    [Description("Re-fetching downloading failed data ...")]
    WAITINGBORD_TEXTRETRY = 90,

    [Description("Remaining Time")]
    MAP_REMAINING_TIME = 91,

    [Description("No characters to display!")]
    TEAM_FORMATIONSCROLLVIEW_CAUTIONCELLSISEMPTY = 92,

    [Description("Not enough Coins")]
    MODALSHOPMESSAGE_TEXTTITTLE = 93,

    /// <summary>
    /// Values 94 to 97 are separate members, so each maintenance line can be reworded on its own.
    /// </summary>
    [Description("Thank you for playing!")]
    MODALMAINTENANCE_IMAGEINFOPANEL_TEXTTITLE = 94,

    [Description("*The maintenance period may be extended in some cases.")]
    MODALMAINTENANCE_IMAGEINFOPANEL_TEXTCAUTION = 95,

    [Description("We apologize for the inconvenience, and ask for your patience and understanding.")]
    MODALMAINTENANCE_IMAGEINFOPANEL_TEXTCAUTION2 = 96,

    [Description("Maintenance period:")]
    MODALMAINTENANCE_IMAGEINFOPANEL_LABEL = 97,

    /// <summary>
    /// This is the highest value in use, so a new member would take 99.
    /// </summary>
    [Description("Reached Max Attack Limit")]
    BATTLE_TEXTSORTIELIMIT = 98,
}
