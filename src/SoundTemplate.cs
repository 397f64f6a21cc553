/*
 * Builds a static table of sound definitions once, keyed by "Category:event" strings, and answers
 * lookups against it. Dic fills the shared dictionary msData on its first call, guarded by
 * msIsInit. Both lookup methods call Dic first, so callers never need a setup step. Tem joins its
 * arguments with colons into one exact key and returns that row or null. Lis joins them into a
 * colon-terminated prefix and returns every row whose key, with a colon appended, starts with it.
 * All callers share the same dictionary and the same SoundTemplate objects, so changing a returned
 * object changes what every later lookup sees.
 */
using System;
using System.Collections.Generic;
using NorraDorCsv;
/// <summary>
/// Each instance is one row of the table: the key it is stored under, a clip name string, a play
/// mode, timing values, a loop flag, a volume, and two comma-separated lists of other keys. Every
/// row in this table is created inside Dic, and the fields are public and unvalidated, so readers
/// get exactly what each row sets.
/// </summary>
public class SoundTemplate
{
    /// <summary>
    /// Shared for the life of the process: Dic adds to it, Lis scans it and Tem indexes it. It is
    /// created with the default string comparer, so keys match exactly and case-sensitively. For
    /// example, "candy:tone" does not find the row stored as "Candy:tone".
    /// </summary>
    protected static Dictionary<String, SoundTemplate> msData = new Dictionary<String, SoundTemplate>();
    /// <summary>
    /// Stays false until the first call to Dic, which sets it to true before adding any row.
    /// Nothing resets it, so the table is built at most once per run. If msData were cleared later,
    /// Dic would not refill it and every lookup would come back empty.
    /// </summary>
    protected static bool msIsInit = false;

    /// <summary>
    /// 动态类型，支持任意key类型
    /// </summary>
    public static List<SoundTemplate> Lis(params object[] keys)
    {
        // Lis matches its prefix against whole colon-separated segments of each key rather than
        // against raw characters. Calling Dic first means the table exists even when Lis is the
        // first lookup made in the run.
        Dic();
        // The prefix starts empty. A call with no arguments therefore keeps an empty prefix that
        // every key passes, so Lis() returns all rows, including the one stored under the bare key
        // ":".
        string key = string.Empty;
        foreach (var v in keys)
        {
            // Each argument is turned into text with ToString and followed by a colon, so
            // Lis("Candy", "p101_vo01") builds "Candy:p101_vo01:". Numbers are formatted by
            // ToString, so Lis("P009", 1) builds "P009:1:" and misses the row stored as "P009:01".
            // A null argument makes the ToString call throw NullReferenceException before any row
            // is examined.
            key += v.ToString() + ":";
        }

        // Each call builds a new list, so callers can add or remove items without touching msData.
        // The SoundTemplate objects placed in the list are still the same instances held in the
        // table.
        List<SoundTemplate> list = new List<SoundTemplate>();
        // Every row is visited on every call, so the cost grows with the size of the table, not
        // with the number of matches. Items come back in the dictionary's enumeration order, which
        // Dictionary does not promise to keep.
        foreach (var kv in msData)
        {
            // Appending a colon to the stored key makes the match stop at segment boundaries. With
            // the prefix "Candy:p101:", the key "Candy:p101_vo01" becomes "Candy:p101_vo01:" and
            // fails, because its eleventh character is an underscore where the prefix has a colon.
            // With the prefix "Candy:", every Candy row passes. A complete key such as ("BGM",
            // "bgm1") gives "BGM:bgm1:", which only that row matches. String.StartsWith(string)
            // compares by the current culture and is case-sensitive.
            if ((kv.Key + ":").StartsWith(key))
            {
                // The shared row itself is added, not a copy. Lis("P001") collects the nine rows
                // whose first segment is "P001". Lis("P0") collects none, because no key has "P0"
                // as a whole first segment.
                list.Add(kv.Value);
            }
        }
        // When nothing matches, the result is an empty list, never null, so callers can test Count
        // without a null check.
        return list;
    }

    /// <summary>
    /// Returns the shared table and builds it on the first call only. Later calls skip the build
    /// and return the same dictionary object. Code that adds, removes or replaces entries through
    /// this return value therefore changes the table seen by Tem, Lis and every other caller.
    /// </summary>
    public static Dictionary<String, SoundTemplate> Dic()
    {
        // This one comparison decides whether the long block below runs. After the first call, Dic
        // does nothing but this check and the return.
        if (msIsInit == false)
        {
            // The flag is set before any row is added. If an Add throws, for example because two
            // rows share a key, Dic is left with a partly filled table. Later calls then return
            // that partial table without retrying, because the flag is already true.
            msIsInit = true;
            // One local variable is reused for every row. Each row gets its own object from a new
            // SoundTemplate() call before its fields are set, so no two rows share an instance and
            // editing one row leaves the others untouched.
            SoundTemplate data = new SoundTemplate();
            // Keys follow "Category:event", with the category before the first colon. Lis selects
            // on these segments, so a row stored under a different first segment is not returned
            // when this category is listed, even if its event name looks related.
            data.key = "Vampire:happy";
            // The clip name is kept separate from the key. Renaming the audio asset only means
            // editing this string, while callers that look up "Vampire:happy" keep working
            // unchanged.
            data.Name = "voice_vampire_laugh1";
            // Every row except the one stored under ":" uses the play mode string
            // "NoRepetitionRandom". That includes rows whose Name holds a single clip as well as
            // rows that list several.
            data.PlayMode = "NoRepetitionRandom";
            // Duration is 0 in every row. The field's own comment defines 0 as taking the length
            // automatically rather than cutting playback at a fixed time.
            data.Duration = 0f;
        // Delay is 0 here and in every row except "Effect:p004_bossDie" and "P006:p006_trashin",
        // which both set 0.3 seconds.
        data.Delay = 0f;
            // IsLoop is false for all character voice rows. Only bgm1 to bgm7 and a few game
            // sounds, such as "P010:p010_motor" and "P013:p013_signin", set it to true.
            data.IsLoop = false;
            // This row names its own key in MutexSoundID, and each character's "happy" row does
            // the same, so a list may contain the row it belongs to. Keys are written in full
            // "Category:event" form and Dic does not check them against the table. Renaming a key
            // therefore means editing every list that mentions it.
            data.MutexSoundID = "Vampire:happy";
            // Both mutex fields use an empty string, not null, to mean no keys. This holds in
            // every row of the table, so reading these fields from a table row never yields null.
            data.MutexAndStopSoundID = "";
            // Volume is 1 in every row except the one stored under ":", which sets 0.
            data.Volume = 1f;
            // Dictionary.Add throws ArgumentException if the key is already present. Each key
            // string must therefore appear only once in this method; a repeated key stops the
            // build at that row.
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Each character's unhappy and thanks rows leave both mutex lists empty. This differs
            // from the happy row, which names itself, and the help row, which names two Candy
            // keys.
            data.key = "Vampire:unhappy";
            data.Name = "voice_vampire_unhappy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Vampire:thanks";
            data.Name = "voice_vampire_thank";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The six help rows for Vampire, Boy, Primitive, Zombie, Dragon and Alien follow one
            // pattern. Each names "Candy:p101_vo02" in MutexSoundID and "Candy:p101_vo01" in
            // MutexAndStopSoundID. "Candy:candy_openning2" names all six in its own MutexSoundID,
            // so changing the pattern means editing seven rows to keep them consistent.
            data.key = "Vampire:help";
            // Help rows use clip names written as category, underscore, "help", instead of the
            // "voice_..." form used by the character's other rows.
            data.Name = "Vampire_help";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            // This points at a key in the Candy category, whose rows are added further down. The
            // reference is only a string, so the order in which rows are added does not affect it.
            data.MutexSoundID = "Candy:p101_vo02";
            // Unlike MutexSoundID, this field names a different Candy key, "Candy:p101_vo01". The
            // two lists on a help row are independent and need not overlap.
            data.MutexAndStopSoundID = "Candy:p101_vo01";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The Boy rows repeat the Vampire rows' structure. Happy names itself in MutexSoundID,
            // unhappy and thanks name nothing, and help points at the Candy p101 voice rows.
            data.key = "Boy:happy";
            data.Name = "voice_boy_laugh";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Boy:happy";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Character rows are stored and found only by their exact key. Lis("Boy") returns
            // these four Boy rows and nothing from the categories around them.
            data.key = "Boy:unhappy";
            data.Name = "voice_boy_unhappy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Thanks rows take their clip from the "voice_<character>_thank" pattern. The key says
            // "thanks" while the clip name says "thank", so each side must be spelled as it
            // stands.
            data.key = "Boy:thanks";
            data.Name = "voice_boy_thank";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Every help row is spelled with the same event "help", which lets callers build the
            // key from a category name alone, for example Tem(category, "help") with category set
            // to "Boy".
            data.key = "Boy:help";
            data.Name = "Boy_help";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p101_vo02";
            data.MutexAndStopSoundID = "Candy:p101_vo01";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Wolf has no help row. Instead it has a fourth row, "Wolf:p014_vo04", so Lis("Wolf")
            // and Lis("Vampire") each return four rows, but with different event names.
            data.key = "Wolf:happy";
            data.Name = "voice_wolf_laugh1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Wolf:happy";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The Wolf unhappy row follows the same empty-mutex pattern as the other characters'
            // unhappy rows.
            data.key = "Wolf:unhappy";
            data.Name = "voice_wolf_unhappy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Wolf:thanks";
            data.Name = "voice_wolf_thank";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Wolf:eat";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The key "Wolf:p014_vo04" maps to the clip "p014_vo04". The Candy category holds
            // p014_vo01 to p014_vo03 further down, so Lis("Candy") does not return this row even
            // though the event names form one series.
            data.key = "Wolf:p014_vo04";
            data.Name = "p014_vo04";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Primitive adds its unhappy row before its happy row. The order of Add calls only
            // affects dictionary enumeration, and so at most the order Lis returns items in. Tem
            // lookups are not affected.
            data.key = "Primitive:unhappy";
            data.Name = "voice_primitive_unhappy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Like the other happy rows, "Primitive:happy" names itself in MutexSoundID.
            // "Candy:tone" names it too, so these two rows are linked from the Candy side as well.
            data.key = "Primitive:happy";
            data.Name = "voice_primitive_laugh1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Primitive:happy";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Primitive:thanks";
            data.Name = "voice_primitive_thank";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Same help pattern as the other five characters, pointing at the same two Candy p101
            // keys.
            data.key = "Primitive:help";
            data.Name = "Primitive_help";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p101_vo02";
            data.MutexAndStopSoundID = "Candy:p101_vo01";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The Zombie rows use the same four events as Vampire, Boy, Primitive, Dragon and
            // Alien.
            data.key = "Zombie:happy";
            data.Name = "voice_zombie_laugh1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Zombie:happy";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Zombie:unhappy";
            data.Name = "voice_zombie_unhappy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Zombie:thanks";
            data.Name = "voice_zombie_thank";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The Zombie help row is one of the six rows that "Candy:candy_openning2" names.
            data.key = "Zombie:help";
            data.Name = "Zombie_help";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p101_vo02";
            data.MutexAndStopSoundID = "Candy:p101_vo01";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Dragon's happy row is one of the six happy rows named in the MutexSoundID of
            // "Candy:tone".
            data.key = "Dragon:happy";
            data.Name = "voice_dragon_laugh1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Dragon:happy";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Dragon:unhappy";
            data.Name = "voice_dragon_unhappy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Dragon:thanks";
            data.Name = "voice_dragon_thank";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // A change to the Candy p101 keys would need matching edits here and in the five other
            // help rows.
            data.key = "Dragon:help";
            data.Name = "Dragon_help";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p101_vo02";
            data.MutexAndStopSoundID = "Candy:p101_vo01";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Alien is the last of the six characters with the happy, unhappy, thanks and help
            // set. Candy rows further down refer to its happy and help keys by name.
            data.key = "Alien:happy";
            data.Name = "voice_alien_laugh1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Alien:happy";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Alien:unhappy";
            data.Name = "voice_alien_unhappy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Alien:thanks";
            data.Name = "voice_alien_thank";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Alien's help row completes the six keys listed in "Candy:candy_openning2".
            data.key = "Alien:help";
            data.Name = "Alien_help";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p101_vo02";
            data.MutexAndStopSoundID = "Candy:p101_vo01";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The boss and enemy categories UFO, Monster, SmallGhost, Ghost, Snake, Monkey and Pop
            // use clip names formed as category, underscore, event. None of their rows sets either
            // mutex list.
            data.key = "UFO:bossname";
            data.Name = "UFO_bossname";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "UFO:die";
            data.Name = "UFO_die";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Each boss category has its own laugh row with a separate clip. Lis("UFO", "laugh")
            // returns only "UFO:laugh", not the other laugh rows.
            data.key = "UFO:laugh";
            data.Name = "UFO_laugh";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "UFO:hit";
            data.Name = "UFO_hit";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Monster has bossname, die, laugh and change rows, so Lis("Monster") returns four
            // rows.
            data.key = "Monster:bossname";
            data.Name = "Monster_bossname";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Monster:die";
            data.Name = "Monster_die";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Monster:laugh";
            data.Name = "Monster_laugh";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // "change" exists only in the Monster category among the boss rows, so code that
            // builds keys from a category and this event finds a row only for Monster.
            data.key = "Monster:change";
            data.Name = "Monster_change";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // SmallGhost is its own category. Lis("Ghost") does not include this row, because
            // "SmallGhost:hit:" does not start with "Ghost:".
            data.key = "SmallGhost:hit";
            data.Name = "SmallGhost_hit";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Ghost has bossname, amaze, die, laugh and hit, which is five rows and the most of
            // any boss category.
            data.key = "Ghost:bossname";
            data.Name = "Ghost_bossname";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Ghost:amaze";
            data.Name = "Ghost_amaze";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Ghost:die";
            data.Name = "Ghost_die";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Ghost:laugh";
            data.Name = "Ghost_laugh";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Ghost:hit";
            data.Name = "Ghost_hit";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Snake has only bossname and hit, so Tem("Snake", "die") returns null.
            data.key = "Snake:bossname";
            data.Name = "Snake_bossname";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Snake:hit";
            data.Name = "Snake_hit";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Monkey and Pop each have bossname, laugh, hit and die, but Monkey adds them in a
            // different order. That changes only enumeration order, not lookups.
            data.key = "Monkey:bossname";
            data.Name = "Monkey_bossname";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Monkey:laugh";
            data.Name = "Monkey_laugh";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Monkey:hit";
            data.Name = "Monkey_hit";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Monkey:die";
            data.Name = "Monkey_die";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The Pop rows end the boss categories; the Candy rows begin after them.
            data.key = "Pop:bossname";
            data.Name = "Pop_bossname";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Pop:laugh";
            data.Name = "Pop_laugh";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Pop:hit";
            data.Name = "Pop_hit";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Pop:die";
            data.Name = "Pop_die";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Name holds three clip names joined by colons rather than one. These colons are part
            // of the value and are separate from the colon that splits the key into category and
            // event.
            data.key = "Candy:tone";
            data.Name = "voice_candy_tone01:voice_candy_tone02:voice_candy_tone03";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            // This list names the row's own key, the six characters' happy rows and
            // "Candy:p009_vo03". "Candy:p009_vo03" names "Candy:tone" in return, so the two rows
            // point at each other.
            data.MutexSoundID = "Candy:tone,Candy:candy_win,Vampire:happy,Wolf:happy,Boy:happy,Primitive:happy,Zombie:happy,Dragon:happy,Alien:happy,Candy:p009_vo03";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Unlike the other characters' happy rows, "Candy:happy" uses one underscore-form clip
            // name and leaves MutexSoundID empty.
            data.key = "Candy:happy";
            data.Name = "Candy_happy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:cloth";
            // Three clip names. The last one, "voice_candy_happy01", is also the last of the four
            // names in "Candy:change", so both rows can draw the same clip.
            data.Name = "voice_candy_cloth03:voice_candy_cloth04:voice_candy_happy01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            // "Candy:cloth" and "Candy:change" both list the same two keys, so each row names
            // itself and the other.
            data.MutexSoundID = "Candy:change,Candy:cloth";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:change";
            // Four clip names joined by colons; three are cloth clips and one is shared with
            // "Candy:cloth".
            data.Name = "voice_candy_cloth05:voice_candy_cloth06:voice_candy_cloth07:voice_candy_happy01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:change,Candy:cloth";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The three openning rows share the "Candy_candy_openning" clip stem with a number.
            // Only the second one sets mutex lists.
            data.key = "Candy:candy_openning1";
            data.Name = "Candy_candy_openning1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // This row's MutexSoundID covers the six character help rows and six Candy p101 rows.
            // Several of those p101 rows name each other, so this row is tied into that whole
            // group.
            data.key = "Candy:candy_openning2";
            data.Name = "Candy_candy_openning2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Vampire:help,Boy:help,Primitive:help,Zombie:help,Dragon:help,Alien:help,Candy:p101_daily1,Candy:p101_daily2,Candy:p101_vo01,Candy:p101_vo02,Candy:p101_vo03,Candy:p101_vo04";
            data.MutexAndStopSoundID = "Candy:candy_openning2";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:candy_openning3";
            data.Name = "Candy_candy_openning3";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // "Candy:needheart" names only itself, the same single-key pattern as the happy rows.
            data.key = "Candy:needheart";
            data.Name = "Candy_needheart";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:needheart";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The two p202 rows name each other and themselves in MutexSoundID. Their
            // MutexAndStopSoundID lists name candy_start and several p005, p006, p011 and p013
            // voice rows. Many of those rows name the two p202 keys back in their own
            // MutexSoundID, so the links run both ways.
            data.key = "Candy:p202_vo01";
            data.Name = "Candy_p202_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p202_vo02,Candy:p202_vo01";
            data.MutexAndStopSoundID = "Candy:candy_start,Candy:p005_vo03,Candy:p011_vo01,Candy:p013_vo01,Candy:p013_vo02,Candy:p013_vo03,Candy:p013_vo04,Candy:p006_vo02,Candy:p011_vo02,Candy:p006_vo03";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p202_vo02";
            data.Name = "Candy_p202_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p202_vo02,Candy:p202_vo01";
            data.MutexAndStopSoundID = ",Candy:candy_start,Candy:p005_vo03,Candy:p011_vo01,Candy:p013_vo01,Candy:p013_vo02,Candy:p013_vo03,Candy:p013_vo04,Candy:p006_vo02,Candy:p011_vo02";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The third p202 row sets neither list, unlike the first two.
            data.key = "Candy:p202_vo03";
            data.Name = "Candy_p202_vo03";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The candy_amaze, candy_hurt, candy_win and candy_start rows use lower-case clip
            // names without the "Candy_" prefix found on rows such as "Candy:happy".
            data.key = "Candy:candy_amaze";
            data.Name = "candy_amaze";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:candy_hurt";
            // Three hurt clips joined by colons. The row names "Candy:p010_vo02", which names
            // "Candy:candy_hurt" back.
            data.Name = "candy_hurt_1:candy_hurt_2:candy_hurt_3";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p010_vo02";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:candy_win";
            data.Name = "candy_win";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:candy_start";
            data.Name = "candy_start";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            // Names both p202 rows and "Candy:p011_vo01". That row names "Candy:candy_start" back,
            // and both p202 rows list candy_start in their MutexAndStopSoundID.
            data.MutexSoundID = "Candy:p202_vo01,Candy:p202_vo02,Candy:p011_vo01";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // From here, the Candy voice rows use keys shaped like "Candy:p001_vo01". The clip
            // name equals the event part of the key, except where a row lists several clips joined
            // by colons.
            data.key = "Candy:p001_vo01";
            data.Name = "p001_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p001_vo02";
            data.Name = "p001_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p001_vo03";
            data.Name = "p001_vo03";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p001_vo04";
            data.Name = "p001_vo04";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p002_vo01";
            data.Name = "p002_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p002_vo02";
            // Two clip names joined by a colon, and the row names its own key in MutexSoundID.
            data.Name = "p002_vo02_1:p002_vo02_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p002_vo02";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p003_vo01";
            data.Name = "p003_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p003_vo02";
            data.Name = "p003_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p003_vo03";
            data.Name = "p003_vo03";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p004_vo01";
            data.Name = "p004_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The p004 rows are linked among themselves. vo02 and vo04 each name the other two of
            // vo02, vo03 and vo04 in MutexSoundID. vo03 has an empty MutexSoundID and instead
            // lists vo02, vo03 and vo04, itself included, in MutexAndStopSoundID.
            data.key = "Candy:p004_vo02";
            data.Name = "p004_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p004_vo04,Candy:p004_vo03";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p004_vo03";
            // Two clip names. The row's MutexAndStopSoundID includes its own key.
            data.Name = "p004_vo03_1:p004_vo03_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "Candy:p004_vo03,Candy:p004_vo02,Candy:p004_vo04";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p004_vo04";
            data.Name = "p004_vo04";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p004_vo02,Candy:p004_vo03";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p005_vo01";
            data.Name = "p005_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p005_vo02";
            data.Name = "p005_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Two clip names. The row names both p202 rows, and the first p202 row lists
            // "Candy:p005_vo03" in its MutexAndStopSoundID.
            data.key = "Candy:p005_vo03";
            data.Name = "p005_vo03_1:p005_vo03_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p202_vo01,Candy:p202_vo02";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p005_vo04";
            data.Name = "p005_vo04";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p006_vo01";
            data.Name = "p006_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p006_vo02";
            data.Name = "p006_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Two clip names joined by a colon, with an empty MutexSoundID.
            data.key = "Candy:p006_vo03";
            data.Name = "p006_vo03_1:p006_vo03_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "Candy:p202_vo01,Candy:p202_vo02";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p006_vo04";
            data.Name = "p006_vo04";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p007_vo03";
            data.Name = "p007_vo03";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Two clip names. The row names "Candy:p007_vo03", which leaves its own lists empty,
            // so this link is recorded on one side only.
            data.key = "Candy:p007_vo04";
            data.Name = "p007_vo04_1:p007_vo04_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p007_vo03";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p007_vo05";
            data.Name = "p007_vo05";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p007_vo06";
            data.Name = "p007_vo06";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p008_vo01";
            data.Name = "p008_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p008_vo02";
            data.Name = "p008_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p008_vo03";
            data.Name = "p008_vo03";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Two clip names and no mutex lists.
            data.key = "Candy:p008_vo04";
            data.Name = "p008_vo04_1:p008_vo04_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p008_vo05";
            data.Name = "p008_vo05";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p009_vo01";
            data.Name = "p009_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p009_vo02";
            data.Name = "p009_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Names "Candy:tone", which names this row back in its own MutexSoundID.
            data.key = "Candy:p009_vo03";
            data.Name = "p009_vo03";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:tone";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p009_vo04";
            data.Name = "p009_vo04";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p010_vo01";
            data.Name = "p010_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Names "Candy:candy_hurt", the reverse of the link set on that row.
            data.key = "Candy:p010_vo02";
            data.Name = "p010_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:candy_hurt";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // p011_vo01 and p011_vo02 name each other. p011_vo01 also names candy_start, and
            // p011_vo02 also names both p202 rows.
            data.key = "Candy:p011_vo01";
            data.Name = "p011_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p011_vo02,Candy:candy_start";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p011_vo02";
            data.Name = "p011_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p011_vo01,Candy:p202_vo01,Candy:p202_vo02";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p011_vo03";
            data.Name = "p011_vo03";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p012_vo01";
            data.Name = "p012_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p012_vo02";
            data.Name = "p012_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Lists only "Candy:p012_vo02" in MutexAndStopSoundID; p012_vo01 is not named here.
            data.key = "Candy:p012_vo03";
            data.Name = "p012_vo03";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "Candy:p012_vo02";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The p013 rows form a chain in MutexAndStopSoundID: vo02 names vo01, vo03 names vo02,
            // and vo04 names vo03. Each names only the row before it, so vo04 does not list vo01.
            // All four name both p202 rows in MutexSoundID.
            data.key = "Candy:p013_vo01";
            data.Name = "p013_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p202_vo01,Candy:p202_vo02";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p013_vo02";
            data.Name = "p013_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p202_vo01,Candy:p202_vo02";
            data.MutexAndStopSoundID = "Candy:p013_vo01";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p013_vo03";
            data.Name = "p013_vo03";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p202_vo01,Candy:p202_vo02";
            data.MutexAndStopSoundID = "Candy:p013_vo02";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p013_vo04";
            data.Name = "p013_vo04";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p202_vo01,Candy:p202_vo02";
            data.MutexAndStopSoundID = "Candy:p013_vo03";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p014_vo01";
            data.Name = "p014_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p014_vo02";
            data.Name = "p014_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Lists both earlier p014 rows in MutexAndStopSoundID. "Wolf:p014_vo04", in another
            // category, is not named.
            data.key = "Candy:p014_vo03";
            data.Name = "p014_vo03";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "Candy:p014_vo01,Candy:p014_vo02";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The p101 rows form one group. daily1, vo03 and vo04 name vo05. daily2 and vo01 name
            // several of their neighbours. vo02 names itself and four others. vo05 names all six
            // other p101 rows. The links are not all mirrored, so editing the group means checking
            // each row's list.
            data.key = "Candy:p101_daily1";
            data.Name = "p101_daily1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p101_vo05";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p101_daily2";
            data.Name = "p101_daily2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p101_daily1,Candy:p101_vo02,Candy:p101_vo01,Candy:p101_vo05";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p101_vo01";
            data.Name = "p101_vo01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p101_vo02,Candy:p101_vo05,Candy:p101_daily2";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p101_vo02";
            data.Name = "p101_vo02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            // This list includes the row's own key together with daily1, daily2, vo01 and vo05.
            data.MutexSoundID = "Candy:p101_vo02,Candy:p101_daily1,Candy:p101_daily2,Candy:p101_vo01,Candy:p101_vo05";
            // The only p101 row that names a p202 key, and it does so in MutexAndStopSoundID
            // rather than MutexSoundID.
            data.MutexAndStopSoundID = "Candy:p202_vo02";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p101_vo03";
            data.Name = "p101_vo03";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            // Names vo05 in MutexSoundID and vo01 in MutexAndStopSoundID, so vo03 refers to two
            // different rows through the two fields.
            data.MutexSoundID = "Candy:p101_vo05";
            data.MutexAndStopSoundID = "Candy:p101_vo01";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Candy:p101_vo04";
            data.Name = "p101_vo04";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p101_vo05";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // vo05's MutexSoundID lists every other p101 row: vo01 to vo04, daily1 and daily2.
            data.key = "Candy:p101_vo05";
            data.Name = "p101_vo05";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Candy:p101_vo01,Candy:p101_vo02,Candy:p101_vo03,Candy:p101_vo04,Candy:p101_daily1,Candy:p101_daily2";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The P021 rows use the upper-case category "P021". Lis("p021") finds none of them,
            // because the comparison is case-sensitive.
            data.key = "P021:p021_finishin";
            data.Name = "p021_finishin";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P021:p021_save";
            data.Name = "p021_save";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P021:p021_3heart";
            data.Name = "p021_3heart";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P021:p021_2heart";
            data.Name = "p021_2heart";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P021:p021_1heart";
            data.Name = "p021_1heart";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Event rows copy the clip name into the event part of the key exactly, including
            // spellings such as "even02". Lookups must use each key exactly as it stands here.
            data.key = "Event:p002_event01_dragon";
            data.Name = "p002_event01_dragon";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Event keys for one scene share a "p002" start in the event segment. Lis("Event")
            // returns them all, but Lis("Event", "p002") returns none, because matching works on
            // whole segments.
            data.key = "Event:p002_even02_candy";
            data.Name = "p002_even02_candy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p002_even03_dragon";
            data.Name = "p002_even03_dragon";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:eventfinal_candy";
            data.Name = "eventfinal_candy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p004_even01_candy";
            data.Name = "p004_even01_candy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p004_even02_zombie";
            data.Name = "p004_even02_zombie";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p006_even01_candy";
            data.Name = "p006_even01_candy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p006_even02_vampire";
            data.Name = "p006_even02_vampire";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p007_even01_boy";
            data.Name = "p007_even01_boy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p007_even02_candy";
            data.Name = "p007_even02_candy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p007_even03_boy";
            data.Name = "p007_even03_boy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p008_even01_boy";
            data.Name = "p008_even01_boy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p010_even01_monkey";
            data.Name = "p010_even01_monkey";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p010_even02_primitive";
            data.Name = "p010_even02_primitive";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Every Event row leaves both mutex lists empty and keeps the default timing and
            // volume.
            data.key = "Event:p011_even01_alien";
            data.Name = "p011_even01_alien";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p011_even02_candy";
            data.Name = "p011_even02_candy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p011_even03_candy";
            data.Name = "p011_even03_candy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p011_even04_candy";
            data.Name = "p011_even04_candy";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Event:p012_even01_alien";
            data.Name = "p012_even01_alien";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // bgm1 to bgm7 are the looping rows in the BGM category. The p009 and p010 songs in
            // the same category do not loop, so Lis("BGM") returns both looping and one-shot rows.
            data.key = "BGM:bgm1";
            data.Name = "bgm1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = true;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "BGM:bgm2";
            data.Name = "bgm2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = true;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "BGM:bgm3";
            data.Name = "bgm3";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = true;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "BGM:bgm4";
            data.Name = "bgm4";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = true;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "BGM:bgm5";
            data.Name = "bgm5";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = true;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "BGM:bgm6";
            data.Name = "bgm6";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = true;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "BGM:bgm7";
            data.Name = "bgm7";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = true;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The songs share the BGM category with the looping tracks but set IsLoop to false.
            data.key = "BGM:p009_song1";
            data.Name = "p009_song1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "BGM:p009_song2";
            data.Name = "p009_song2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "BGM:p010_song1";
            data.Name = "p010_song1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "BGM:p010_song2";
            data.Name = "p010_song2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The Common rows map interface events to clips. Several keys point at a clip whose
            // name differs from the event, for example "Common:touch" to "Common_point" and
            // "Common:button1" to "Common_icon".
            data.key = "Common:countdown";
            data.Name = "Common_countdown";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:button";
            data.Name = "Common_button";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:button1";
            data.Name = "Common_icon";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:camera";
            data.Name = "Common_camera";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:close";
            data.Name = "Common_close";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:popup";
            data.Name = "Common_popup";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // "Common:jelly", "Common:popup" and "P101:p101_changeUiIn" all name the clip
            // "Common_popup". Editing one of these strings changes only that row.
            data.key = "Common:jelly";
            data.Name = "Common_popup";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:touch";
            data.Name = "Common_point";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:menu_in";
            data.Name = "Common_menu_in";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:count_normal";
            data.Name = "Common_count_normal";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:count_start";
            data.Name = "Common_count_start";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The clip name is written "Common_Bounce" with a capital B while the key uses
            // "bounce". Each side keeps its own spelling.
            data.key = "Common:bounce";
            data.Name = "Common_Bounce";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:moveinout";
            data.Name = "Common_move";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:heartfly";
            data.Name = "Common_heartfly";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Names its own key, the same pattern as the happy rows and several game sounds.
            data.key = "Common:fly";
            data.Name = "Common_fly";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Common:fly";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:moveback";
            data.Name = "Common_moveback";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Names "Common:01", a row added further down in this method. The reference is a
            // string, so it does not depend on that row already existing.
            data.key = "Common:click_normal";
            data.Name = "Common_click_normal";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Common:01";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:win";
            data.Name = "Common_win";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The key "Common:count321" maps to the clip "Common_movein", while "Common:moveinout"
            // maps to "Common_move".
            data.key = "Common:count321";
            data.Name = "Common_movein";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:candy_walk";
            data.Name = "Common_candy_walk";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:candy_run";
            data.Name = "Common_candy_run";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:start";
            data.Name = "Common_start";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Uses the clip "p007_2", the same clip stored under "P007:p007_2". Both keys reach
            // one asset.
            data.key = "Common:wrong";
            data.Name = "p007_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:loading";
            data.Name = "loading";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:loading1";
            data.Name = "loading1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The event segment is the string "01". Tem("Common", 1) builds "Common:1" and returns
            // null, so callers must pass "01" as text.
            data.key = "Common:01";
            data.Name = "Common_01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Common:02";
            data.Name = "Common_02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Homepage:homepage01";
            data.Name = "Homepage_homepage01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Names "Effect:correctbig", which in turn names "Effect:correctsmall". Each list is
            // read on its own, so this row's list contains only correctbig.
            data.key = "Homepage:homepage02";
            data.Name = "Homepage_homepage02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Effect:correctbig";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // correctbig uses "Effect_correct02" and correctsmall uses "Effect_correct01".
            // "Effect:correctsmall_UI" further down also uses "Effect_correct02", so the UI
            // variant shares a clip with correctbig.
            data.key = "Effect:correctbig";
            data.Name = "Effect_correct02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Effect:correctsmall";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Effect:correctsmall";
            data.Name = "Effect_correct01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Effect:finish";
            data.Name = "Effect_finish";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Stored under its own key but names the same clip as "Effect:finish", so the two keys
            // can be changed apart later.
            data.key = "Effect:finish_UI";
            data.Name = "Effect_finish";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The key "Effect:correct5" maps to the clip "Effect_unlock".
            data.key = "Effect:correct5";
            data.Name = "Effect_unlock";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Effect:changecloth";
            data.Name = "Effect_changecloth";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "Effect:changecloth";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // "Effect:item_unlock" and "Effect:store_unlock" both name the clip "Effect_getfree".
            data.key = "Effect:item_unlock";
            data.Name = "Effect_getfree";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Effect:store_unlock";
            data.Name = "Effect_getfree";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Effect:p003_ghostDie";
            data.Name = "p003_ghostDie";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Effect:p004_ballDie";
            data.Name = "p004_ballDie";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Both this row and "P004:p004_shieldBreak" name the clip "p001_2", which is also the
            // clip of "P001:p001_2". Three keys share one asset.
            data.key = "Effect:p004_shieldBreak";
            data.Name = "p001_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Effect:p004_bossDie";
            data.Name = "p004_bossDie";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        // One of the two rows with a non-zero Delay, set to 0.3 seconds.
        data.Delay = 0.3f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Effect:p005_correctsmall";
            data.Name = "p005_correctsmall";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Effect:p007_find";
            data.Name = "p007_find";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Shares the clip "Effect_correct01" with "Effect:correctsmall".
            data.key = "Effect:store_adsadd";
            data.Name = "Effect_correct01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "Effect:correctsmall_UI";
            data.Name = "Effect_correct02";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The numbered categories from P001 onward hold each scene's sound effects.
            // Lis("P001") returns the nine P001 rows.
            data.key = "P001:p001_hitbird";
            data.Name = "p001_hitbird";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P001:p001_hitbuilding";
            data.Name = "p001_hitbuilding";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P001:p001_hitbubble";
            data.Name = "p001_hitbubble";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P001:p001_hitsign";
            data.Name = "p001_hitsign";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P001:p001_speedup";
            data.Name = "p001_speedup";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P001:p001_flyout";
            data.Name = "p001_flyout";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P001:p001_1";
            data.Name = "p001_1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P001:p001_2";
            data.Name = "p001_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P001:p001_3";
            data.Name = "p001_3";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P002:p002_1";
            data.Name = "p002_1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P002:p002_ballhint";
            data.Name = "p002_ballhint";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            // Several P002 rows, including ballhint, shoot, hitcandy and hitufo, name their own
            // key in MutexSoundID.
            data.MutexSoundID = "P002:p002_ballhint";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P002:p002_shoot";
            data.Name = "p002_shoot";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "P002:p002_shoot";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P002:p002_hitcandy";
            // Two clip names joined by a colon. "P002:p002_hitufo" below uses only the first of
            // them.
            data.Name = "p002_hitcandy_1:p002_hitcandy_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "P002:p002_hitcandy";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P002:p002_hitufo";
            data.Name = "p002_hitcandy_1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "P002:p002_hitufo";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P002:p002_ufobreak";
            data.Name = "p002_ufobreak";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P002:p002_down";
            data.Name = "p002_down";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P002:p002_ufoboom";
            data.Name = "p002_ufoboom";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Uses "p001_flyout", the clip of "P001:p001_flyout", under a P003 key.
            data.key = "P003:p003_candyfly";
            data.Name = "p001_flyout";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P003:p003_ghostNormalAppear";
            data.Name = "p003_ghostNormalAppear";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            // Names its own key, as "P003:p003_laser" does; the other P003 rows name nothing.
            data.MutexSoundID = "P003:p003_ghostNormalAppear";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P003:p003_laser";
            data.Name = "p003_laser";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "P003:p003_laser";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P003:p003_ghostHit";
            data.Name = "p003_ghostHit";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P003:p003_maskBreak";
            data.Name = "p003_maskBreak";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P004:p004_bossAppear";
            data.Name = "p004_bossAppear";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P004:p004_ballAppear";
            data.Name = "p004_ballAppear";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P004:p004_ballHit";
            data.Name = "p004_ballHit";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P004:p004_shieldHit";
            data.Name = "p004_shieldHit";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            // Names its own key in MutexSoundID.
            data.MutexSoundID = "P004:p004_shieldHit";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P004:p004_shieldBreak";
            data.Name = "p001_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The key "P004:p004_shieldRestart" reuses "p001_1", the clip of "P001:p001_1".
            data.key = "P004:p004_shieldRestart";
            data.Name = "p001_1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P005:p005_link";
            data.Name = "p005_link";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P005:p005_trashhit";
            data.Name = "p005_trashhit";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            // One of the few looping rows outside the BGM category.
            data.IsLoop = true;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P005:p005_1";
            data.Name = "p005_1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P005:p005_2";
            data.Name = "p005_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P005:p005_3";
            data.Name = "p005_3";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P005:p005_candyin";
            data.Name = "p005_candyin";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P006:p006_trashin";
            data.Name = "p006_trashin";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        // The second row with a 0.3-second Delay; the other is "Effect:p004_bossDie".
        data.Delay = 0.3f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Stored under P006 but names the clip "p005_link", shared with "P005:p005_link".
            data.key = "P006:p006_link";
            data.Name = "p005_link";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P006:p006_hit";
            // Three hit clips joined by colons.
            data.Name = "p006_hit_1:p006_hit_2:p006_hit_3";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P006:p006_boom";
            data.Name = "p006_boom";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P006:p006_throw";
            data.Name = "p006_throw";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P007:p007_scan";
            data.Name = "p007_scan";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P007:p007_change";
            data.Name = "p007_change";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P007:p007_1";
            data.Name = "p007_1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P007:p007_2";
            data.Name = "p007_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P008:p008_bossturn";
            data.Name = "p008_bossturn";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P008:p008_boyout";
            data.Name = "p008_boyout";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            // "P008:p008_boyout" and "P008:p008_facechange" each name their own key.
            data.MutexSoundID = "P008:p008_boyout";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P008:p008_facechange";
            data.Name = "p008_facechange";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "P008:p008_facechange";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P008:p008_1";
            data.Name = "p008_1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P008:p008_2";
            data.Name = "p008_2";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P008:p008_3";
            data.Name = "p008_3";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P008:p008_4";
            data.Name = "p008_4";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P008:p008_5";
            data.Name = "p008_5";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P009:p009_motor";
            data.Name = "p009_motor";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P009:p009_blockAttack";
            data.Name = "p009_blockAttack";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P009:p009_blockCrash";
            data.Name = "p009_blockCrash";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Reuses the clip "p001_speedup" from "P001:p001_speedup".
            data.key = "P009:p009_speedUp";
            data.Name = "p001_speedup";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The event segment is the string "01" and the clip name starts with an upper-case
            // "P009_". Both must be spelled as written when looked up.
            data.key = "P009:01";
            data.Name = "P009_01";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P010:p010_motor";
            data.Name = "p010_motor";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            // "P010:p010_motor" loops, while "P009:p009_motor" does not.
            data.IsLoop = true;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P010:p010_partOut";
            data.Name = "p010_partOut";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // "P010:p010_partCrash" and "P010:p010_partAttack" reuse the P009 block clips.
            data.key = "P010:p010_partCrash";
            data.Name = "p009_blockCrash";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P010:p010_partAttack";
            data.Name = "p009_blockAttack";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P010:p010_monkeyHit";
            data.Name = "p010_monkeyHit";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P010:p010_motorBreak";
            data.Name = "p010_motorBreak";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Uses "p010_monkeyHit", the same clip as "P010:p010_monkeyHit".
            data.key = "P010:p010_monkeyCrash";
            data.Name = "p010_monkeyHit";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P010:p010_glassBroke";
            data.Name = "p010_glassBroke";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P010:p010_monkeyDrop";
            data.Name = "p010_monkeyDrop";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P011:p011_faucetBreak";
            data.Name = "p011_faucetBreak";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The key "P011:p011_filter" maps to the clip "p007_scan", shared with
            // "P007:p007_scan".
            data.key = "P011:p011_filter";
            data.Name = "p007_scan";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P011:p011_profile";
            data.Name = "p011_profile";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P011:p011_candyChange";
            data.Name = "p011_candyChange";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P011:p011_candyChange1";
            data.Name = "p011_candyChange1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P011:p011_into";
            data.Name = "p011_into";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P011:p011_boomReady";
            data.Name = "p011_boomReady";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            // Loops.
            data.IsLoop = true;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The key "P011:p011_throwPop" maps to "p008_1", the clip of "P008:p008_1".
            data.key = "P011:p011_throwPop";
            data.Name = "p008_1";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P011:p011_popReady";
            data.Name = "p011_popReady";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P011:p011_popOut";
            data.Name = "p011_popOut";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P011:p011_boom";
            data.Name = "p011_boom";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P012:p012_bossIn";
            data.Name = "p012_bossIn";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P012:p012_bossHit";
            data.Name = "p012_bossHit";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P012:p012_bossSummon";
            data.Name = "p012_bossSummon";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P012:p012_newPop";
            data.Name = "p012_newPop";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P012:p012_bossDefeat";
            data.Name = "p012_bossDefeat";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Loops; the key keeps the spelling "facnetNormal".
            data.key = "P012:p012_facnetNormal";
            data.Name = "p012_facnetNormal";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = true;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P013:p013_boardin";
            data.Name = "p013_boardin";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P013:p013_framein";
            data.Name = "p013_framein";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P013:p013_paste";
            data.Name = "p013_paste";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            // Names its own key. "P014:p014_photoshow" uses the same clip "p013_paste" but sets no
            // list, so one asset carries different rules under the two keys.
            data.MutexSoundID = "P013:p013_paste";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P013:p013_signin";
            data.Name = "p013_signin";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            // Loops.
            data.IsLoop = true;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P013:p013_finish";
            data.Name = "p013_finish";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P014:p014_photoin";
            data.Name = "p014_photoin";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P014:p014_photoshow";
            data.Name = "p013_paste";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P014:p014_readpaper";
            data.Name = "p014_readpaper";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // P101 is the last category added before the ":" row.
            data.key = "P101:p101_phoneCall";
            data.Name = "p101_phoneCall";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P101:p101_phoneAnswer";
            data.Name = "p101_phoneAnswer";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P101:p101_gameSmall";
            data.Name = "p101_gameSmall";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P101:p101_trainIn";
            data.Name = "p101_trainIn";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P101:p101_gameIconIn";
            data.Name = "p101_gameIconIn";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P101:p101_changeWood";
            data.Name = "p101_changeWood";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // Uses "Common_popup", the same clip as "Common:popup" and "Common:jelly".
            data.key = "P101:p101_changeUiIn";
            data.Name = "Common_popup";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P101:p101_changeDeco";
            data.Name = "p101_changeDeco";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            data.key = "P101:p101_levelUp";
            data.Name = "p101_levelUp";
            data.PlayMode = "NoRepetitionRandom";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            data.Volume = 1f;
            msData.Add(data.key, data);
            data = new SoundTemplate();
            // The last row is stored under the bare key ":", with an empty Name and PlayMode and a
            // Volume of 0. Lis() with no arguments includes it, and Tem(":") returns it.
            // Category-based lookups such as Lis("Common") never reach it.
            data.key = ":";
            data.Name = "";
            data.PlayMode = "";
            data.Duration = 0f;
        data.Delay = 0f;
            data.IsLoop = false;
            data.MutexSoundID = "";
            data.MutexAndStopSoundID = "";
            // The only row with a Volume of 0.
            data.Volume = 0f;
            msData.Add(data.key, data);
        }
        // Reached on every call. It returns the live dictionary rather than a copy, so callers
        // see, and can change, the shared table.
        return msData;
    }

    /// <summary>
    /// 静态类型，获取data可以不持有长定义
    /// </summary>
    public static SoundTemplate Tem(params object[] keys)
    {
        // Tem builds one exact key and does a single dictionary lookup. Its cost does not depend
        // on the table size, unlike Lis, which scans every row. Dic runs first so the table
        // exists.
        Dic();
        // keys[0] is read without a length check. Tem() with no arguments throws
        // IndexOutOfRangeException, and a null first argument throws NullReferenceException from
        // ToString.
        System.Text.StringBuilder sb = new System.Text.StringBuilder(keys[0].ToString());
        // With one argument, the StringBuilder already holds the whole key. Tem("BGM:bgm1") and
        // Tem("BGM", "bgm1") both look up "BGM:bgm1".
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                // Colons go only between arguments, never after the last, unlike the prefix Lis
                // builds. Tem("P009", 1) looks up "P009:1", not "P009:01", and returns null.
                // Tem("Candy", "p101", "vo01") looks up "Candy:p101:vo01", which is not stored,
                // because the underscore in "p101_vo01" is part of the event name.
                sb.Append(":").Append(keys[i].ToString());
            }
        }

        // TryGetValue avoids the KeyNotFoundException the indexer would throw for a missing key.
        // The match is exact and case-sensitive.
        if (msData.TryGetValue(sb.ToString(), out SoundTemplate result))
        {
            // The shared row is returned, not a copy. Setting a field on it, such as Volume,
            // changes what every later Tem and Lis call returns.
            return result;
        }

        // Null marks an unknown key, so callers must check for it before reading any field.
        return null;
    }

    
    /// <summary>
    /// Holds the same string the row is stored under in msData. Changing it after Dic has run does
    /// not move the row: Tem and Lis still find the row by the old key while this field reports the
    /// new one.
    /// </summary>
    public String key;
    /// <summary>
    /// Name
    /// </summary>
    public String Name;
    /// <summary>
    /// PlayMode
    /// </summary>
    public String PlayMode;
    /// <summary>
    /// 播放时长（s），0为自动时长
    /// </summary>
    public float Duration;
    /// <summary>
    /// 延迟播放时间（s）
    /// </summary>
    public float Delay;
    /// <summary>
    /// 是否循环
    /// </summary>
    public bool IsLoop;
    /// <summary>
    /// A comma-separated list of full "Category:event" keys, with an empty string meaning none. It
    /// may include the row's own key, as the happy rows do. The same format is used by
    /// MutexAndStopSoundID below. Dic does not check that listed keys exist in msData.
    /// </summary>
    public String MutexSoundID;
    /// <summary>
    /// 互斥并打断的音效ID列表
    /// </summary>
    public String MutexAndStopSoundID;
    /// <summary>
    /// 音量
    /// </summary>
    public float Volume;
}
