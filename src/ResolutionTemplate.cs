/*
 * Holds two static lookup tables, one of store entries and one of UI and notification strings,
 * each built in code on first use and queried by key. Each class keeps its own msData dictionary
 * and msIsInit flag. Dic fills the dictionary once and returns it. Lis and Tem call Dic first, so
 * callers need no setup step and may call them in any order. Keys are colon-separated paths: Tem
 * joins its arguments with ':' for one exact lookup, while Lis turns them into a prefix and
 * returns every entry under it.
 */
using TORVILOR;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One store entry per instance, with all instances held in the shared static msData table keyed by
/// the key field.
/// </summary>
public class StoreTemplate
{

    /// <summary>
    /// Lookup key in msData; it must be unique, since Dictionary.Add throws on a repeated key.
    /// </summary>
    public string key;
    public string Icon;
    public string IapId;
    /// <summary>
    /// Empty for the entries that have no free path; set for the three entries whose
    /// GetFreeNeedCount is 20.
    /// </summary>
    public string GetFreeKey;
    /// <summary>
    /// Zero where GetFreeKey is empty, otherwise the count tied to that key (20 for every such
    /// entry in this table).
    /// </summary>
    public int GetFreeNeedCount;

    /// <summary>
    /// Shared by all calls for the life of the class; filled only by Dic and never cleared or
    /// rebuilt here.
    /// </summary>
    protected static Dictionary<string, StoreTemplate> msData = new Dictionary<string, StoreTemplate>();

    /// <summary>
    /// Guards the one-time fill in Dic; once true, Dic returns the existing msData without adding
    /// anything.
    /// </summary>
    protected static bool msIsInit = false;

    /// <summary>
    /// Returns every entry whose key starts with the given path segments, in dictionary enumeration
    /// order, as a new list; the entries themselves are shared with msData.
    /// </summary>
    static public List<StoreTemplate> Lis(params object[] keys)
    {
        // Ensures the table is filled before it is scanned.
        Dic();
        // With no arguments the prefix stays empty, so every key matches and the whole table is
        // returned.
        string lKey = string.Empty;
        foreach (var lItem in keys)
        {
            // Each segment is followed by ':', so Lis("Clean") builds the prefix "Clean:".
            lKey = lKey + lItem.ToString() + ":";
        }

        List<StoreTemplate> lRet = new List<StoreTemplate>();
        foreach (var lPair in msData)
        {
            // The key also gets a trailing ':' so that only whole segments match: "Clean:" starts
            // with "Clean:", but Lis("Cle") builds "Cle:", which matches nothing. Any null
            // argument in keys throws from ToString before this point.
            if ((lPair.Key.ToString() + ":").StartsWith(lKey)) lRet.Add(lPair.Value);
        }
        return lRet;
    }

    /// <summary>
    /// Builds the table on the first call and returns the same dictionary on every call; callers
    /// that change the returned dictionary change what Lis and Tem see.
    /// </summary>
    static public Dictionary<string, StoreTemplate> Dic()
    {
        if (!msIsInit)
        {
            // The flag is set before any Add, so the fill runs at most once even if an Add below
            // throws partway.
            msIsInit = true;
            // One local is reused for each entry: a new object is made, its fields set, and it is
            // added under its key before the next one is made.
            StoreTemplate lTem = null;
            lTem = new StoreTemplate();
            lTem.key = "GetAll";
            lTem.Icon = string.Empty;
            lTem.IapId = "lb20180518scunlockeverything2";
            lTem.GetFreeKey = string.Empty;
            lTem.GetFreeNeedCount = 0;
            // Entries keep the order they are added here unless the dictionary is later changed.
            msData.Add(lTem.key, lTem);
            lTem = new StoreTemplate();
            lTem.key = "Items";
            lTem.Icon = string.Empty;
            lTem.IapId = "lb20180518scunlockallitems2";
            lTem.GetFreeKey = string.Empty;
            lTem.GetFreeNeedCount = 0;
            msData.Add(lTem.key, lTem);
            lTem = new StoreTemplate();
            lTem.key = "NoAds";
            lTem.Icon = string.Empty;
            lTem.IapId = "lb20180518scremoveads2";
            lTem.GetFreeKey = string.Empty;
            lTem.GetFreeNeedCount = 0;
            msData.Add(lTem.key, lTem);
            lTem = new StoreTemplate();
            lTem.key = "Clean";
            lTem.Icon = string.Empty;
            lTem.IapId = "lb20180518sccleanpack2";
            // The three pack entries (Clean, Run, Bubble) each carry their own GetFreeKey and a
            // need count of 20, unlike the first three entries.
            lTem.GetFreeKey = "GetFreeKeyClean";
            lTem.GetFreeNeedCount = 20;
            msData.Add(lTem.key, lTem);
            lTem = new StoreTemplate();
            lTem.key = "Run";
            lTem.Icon = string.Empty;
            lTem.IapId = "lb20180518scrunpack2";
            lTem.GetFreeKey = "GetFreeKeyRun";
            lTem.GetFreeNeedCount = 20;
            msData.Add(lTem.key, lTem);
            lTem = new StoreTemplate();
            lTem.key = "Bubble";
            lTem.Icon = string.Empty;
            lTem.IapId = "lb20180518scbubblepack2";
            lTem.GetFreeKey = "GetFreeKeyBubble";
            lTem.GetFreeNeedCount = 20;
            msData.Add(lTem.key, lTem);
        }
        return msData;
    }

    /// <summary>
    /// Returns the single entry whose key is the arguments joined by ':', or null when there is no
    /// such key.
    /// </summary>
    static public StoreTemplate Tem(params object[] keys)
    {
        Dic();
        // keys[0] is read without a length check, so calling with no arguments throws
        // IndexOutOfRangeException, and a null argument throws from ToString.
        StringBuilder lKey = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; ++i)
            {
                // Tem("a", "b") builds "a:b" with no trailing ':', unlike the prefix Lis builds,
                // so this is an exact-match key.
                lKey.Append(":").Append(keys[i].ToString());
            }
        }
        StoreTemplate val = null;
        // TryGetValue leaves val null on a miss, so an unknown key returns null rather than
        // throwing.
        if (msData.TryGetValue(lKey.ToString(), out val)) return val;
        return null;
    }

}

/// <summary>
/// Localized text table: one instance per key, with the text for the language chosen at first use.
/// </summary>
public class StringsTemplate
{

    public string key;
    public string text;

    /// <summary>
    /// Holds only one language at a time; the language is fixed by the first Dic call and stays
    /// fixed for the life of the class.
    /// </summary>
    protected static Dictionary<string, StringsTemplate> msData = new Dictionary<string, StringsTemplate>();

    /// <summary>
    /// Separate from the flag in StoreTemplate, so each table is filled independently on its own
    /// first access.
    /// </summary>
    protected static bool msIsInit = false;

    static public List<StringsTemplate> Lis(params object[] keys)
    {
        Dic();
        string lKey = string.Empty;
        foreach (var lItem in keys)
        {
            lKey = lKey + lItem.ToString() + ":";
        }

        List<StringsTemplate> lRet = new List<StringsTemplate>();
        foreach (var lPair in msData)
        {
            // Lis("@store") builds "@store:" and returns every store string in both languages,
            // since both branches below add the same set of keys.
            if ((lPair.Key.ToString() + ":").StartsWith(lKey)) lRet.Add(lPair.Value);
        }
        return lRet;
    }

    /// <summary>
    /// Fills the table from one of two branches that add the same keys with different text, so
    /// lookups by key behave the same whichever language was picked.
    /// </summary>
    static public Dictionary<string, StringsTemplate> Dic()
    {
        if (!msIsInit)
        {
            // Set before reading the language, so a later change to the language setting does not
            // rebuild the table; the first call decides the language.
            msIsInit = true;
            StringsTemplate lTem = null;
            // The setting's enum name is lowercased, so only a name that lowercases to exactly
            // "chinese" selects the Chinese branch; every other value falls through to the English
            // texts.
            string lLanguage = SettingReader.ScriptableObject.Language.ToString().ToLower();
            if (lLanguage == "chinese")

            {
                lTem = new StringsTemplate();
                lTem.key = "@info:contact_us";
                lTem.text = @"联系我们";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@info:like_us";
                lTem.text = @"关注我们";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@info:rate_us";
                lTem.text = @"为我们点赞";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@info:gift_code";
                lTem.text = @"兑换码";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@info:title";
                lTem.text = @"信息";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@snapshot:email";
                lTem.text = @"邮件";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@snapshot:share";
                lTem.text = @"分享";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@snapshot:photos";
                // Literals that contain \n are written without @ so the escape becomes a real line
                // break; the @ literals keep their text verbatim.
                lTem.text = "保存到\n设备";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@snapshot:album";
                lTem.text = "保存到\n报纸";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@snapshot:show";
                lTem.text = @"秀";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@getfree:seemovie";
                lTem.text = @"需要累计观看完视频：";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@getfree:get";
                lTem.text = @"兑换";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@getfree:connect";
                lTem.text = @"连接中…";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@getfree:watch";
                lTem.text = @"继续观看";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@ui:forParent";
                lTem.text = @"家长指引";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@ui:getdaily";
                lTem.text = @"领取";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "survey:ageHint";
                lTem.text = @"请输入年龄";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:ok";
                lTem.text = @"好的";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:age";
                lTem.text = @"年纪:";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:agetitle";
                lTem.text = @"你几岁了？";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:agecontent";
                lTem.text = @"请告诉我们你的年纪以便我们提供适当的游戏内容。";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:gendertitle";
                lTem.text = @"男孩还是女孩？";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:gendercontent";
                lTem.text = @"请告诉我们你是男孩还是女孩， 以便我们为你提供更好的游戏体验。";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:boy";
                lTem.text = @"男孩";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:girl";
                lTem.text = @"女孩";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "notifi:nextday";
                // Holds several alternative messages in one string, separated by "|||"; this table
                // stores the string whole and nothing here splits it.
                lTem.text = @"啊呀😱，爸爸的房间被弄得乱成一团，快去看看是谁在捣鬼！😤😤😤|||妈妈的水管堵住了😣，用我们的缩小超能力去看看吧！😁😁😁|||暴走猿猴又来小镇捣乱了😢，我们快去制止它吧！😠😠😠";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "notifi:thirdday";
                lTem.text = @"小镇新闻发布啦，上面有提到你哦，快来看看吧！😎😎😎|||嘿！小镇发生了新事件快来帮忙吧！😇😇😇";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "notifi:fourthday";
                lTem.text = @"大家都非常想念你帅气的英姿，快回来看看吧。😟";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:restore";
                lTem.text = @"恢复";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:unlockall";
                lTem.text = @"解锁全部游戏内容";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:buy";
                lTem.text = @"购买";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:getfree";
                lTem.text = @"免费获得";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:getfree2";
                lTem.text = @"观看视频来解锁游戏";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:bubble";
                lTem.text = "细菌怪\n游戏包";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:clean";
                lTem.text = "垃圾怪蛇\n游戏包";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:run";
                lTem.text = "暴走猴王\n游戏包";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:deco";
                lTem.text = @"服装和装饰";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:noads";
                lTem.text = @"移除广告";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:noads2";
                lTem.text = @"移除广告";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:buyone";
                lTem.text = @"购买这个小游戏";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:novideo";
                lTem.text = @"还没有获取到广告，请稍后再试…";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@fly1:tips1";
                // The bracketed tags are stored verbatim as part of the text; this table does not
                // parse or strip them.
                lTem.text = "[00FFDEFF]拖动[FF56A6FF]糖糖[-]\n可以控制她移动哦~[-]";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@fly1:tips2";
                lTem.text = "[00FFDEFF]控制[FF56A6FF]糖糖[-]\n躲避空中的障碍物吧！[-]";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "tips:needlevel";
                lTem.text = @"需要提升等级来解锁哦";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "tips:needheart";
                lTem.text = @"需要更多的爱心";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@level:now";
                lTem.text = @"当前等级";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@level:next";
                lTem.text = @"下级解锁";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@level:max";
                lTem.text = "恭喜！\n当前已经是最高等级了！";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@gamep011:hint";
                lTem.text = @"按住瞄准，松开发射！";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@gamep002:hint";
                lTem.text = @"躲避炸弹，让它自食其果！";
                msData.Add(lTem.key, lTem);
            }
            else
            {
                // Same keys as the Chinese branch, in the same order, so code that looks up any
                // key gets a value in either language.
                lTem = new StringsTemplate();
                lTem.key = "@info:contact_us";
                lTem.text = @"Contact Us";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@info:like_us";
                lTem.text = @"Like Us";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@info:rate_us";
                lTem.text = @"Rate Us";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@info:gift_code";
                lTem.text = @"Gift Code";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@info:title";
                lTem.text = @"Info";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@snapshot:email";
                lTem.text = @"E-mail";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@snapshot:share";
                lTem.text = @"Share";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@snapshot:photos";
                lTem.text = "Save to\nDevice";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@snapshot:album";
                lTem.text = "Save to\nNewspaper";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@snapshot:show";
                lTem.text = @"Show";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@getfree:seemovie";
                lTem.text = @"You need to watch the videos:";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@getfree:get";
                lTem.text = @"Get";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@getfree:connect";
                lTem.text = @"Connecting...";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@getfree:watch";
                lTem.text = @"Watch Now!";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@ui:forParent";
                lTem.text = @"For Parents";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@ui:getdaily";
                lTem.text = @"Get";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "survey:ageHint";
                lTem.text = @"Please enter your age";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:ok";
                lTem.text = @"OK";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:age";
                lTem.text = @"Age:";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:agetitle";
                lTem.text = @"How old are you？";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:agecontent";
                lTem.text = @"Please let us know your age so that we can tailor this game appropritely.";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:gendertitle";
                lTem.text = @"Are you a boy or girl?";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:gendercontent";
                lTem.text = @"Please tell us you're a Boy or a Girl so that you can have a better game experience";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:boy";
                lTem.text = @"Boy";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@survey:girl";
                lTem.text = @"Girl";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "notifi:nextday";
                lTem.text = @"Oh, daddy's room is a total mess.😱 What happened? Check it out!😤😤😤|||The pipe got clogged. 😣We need to fix it.😁😁😁|||Angry Monkey is back in town.😢 Let's teach him a lesson.😠😠😠";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "notifi:thirdday";
                lTem.text = @"Check the news today. You made your mark.😎😎😎|||Hey, something happened. Come help the people in town!😇😇😇";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "notifi:fourthday";
                lTem.text = @"Everybody in town misses you. Please come back! 😟";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:restore";
                lTem.text = @"Restore ";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:unlockall";
                lTem.text = @"Unlock All + No Ads";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:buy";
                lTem.text = @"Buy";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:getfree";
                lTem.text = @"Get Free";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:getfree2";
                lTem.text = @"Watch video to unlock it";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:bubble";
                lTem.text = @"Monster Bacteria Minigames";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:clean";
                lTem.text = @"Garbage Snake Minigames";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:run";
                lTem.text = @"Angry Monkey Minigames";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:deco";
                lTem.text = @"Clothes & Decorations";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:noads";
                lTem.text = @"No Ads";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:noads2";
                lTem.text = @"No Ads";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:buyone";
                lTem.text = @"Purchase it";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@store:novideo";
                lTem.text = @"Unable to load video ads, please try again later…";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@fly1:tips1";
                lTem.text = @"[00FFDEFF]Drag [FF56A6FF]Candy[-] to move her.[-]";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@fly1:tips2";
                lTem.text = "[00FFDEFF]Move [FF56A6FF]Candy[-] to\navoid the blocks![-]";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "tips:needlevel";
                lTem.text = @"Need to upgrade level to unlock!";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "tips:needheart";
                lTem.text = @"Need more hearts!";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@level:now";
                lTem.text = @"Current Level";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@level:next";
                lTem.text = @"Next Level Unlock";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@level:max";
                lTem.text = "Congratulations!\nYou've reached the highest level.";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@gamep011:hint";
                lTem.text = "Hold to aim，\nrelease to shoot！";
                msData.Add(lTem.key, lTem);
                lTem = new StringsTemplate();
                lTem.key = "@gamep002:hint";
                lTem.text = "Be careful!\nWatch out the bomb!";
                msData.Add(lTem.key, lTem);
            }
        }
        // Returns the same dictionary instance on every call, filled in only one of the two
        // languages.
        return msData;
    }

    static public StringsTemplate Tem(params object[] keys)
    {
        Dic();
        // Calling with no arguments throws here, because keys[0] is read before any length check.
        StringBuilder lKey = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; ++i)
            {
                lKey.Append(":").Append(keys[i].ToString());
            }
        }
        StringsTemplate val = null;
        // A miss returns null, so callers that read text directly from the result must handle an
        // unknown key.
        if (msData.TryGetValue(lKey.ToString(), out val)) return val;
        return null;
    }

}
