/*
 * Maps text keys, such as bracketed symbol codes and tag names, to integer ids, and maps ids to
 * formatted explanation text, using two static dictionaries. InitializeDB clears both and refills
 * them from literals, so calling it again resets them. The three AddToTable overloads decide which
 * dictionaries an entry goes into: a key with its text, an alias key that reuses an id whose text
 * is added elsewhere, or text alone for rule ids that have no key. A lookup takes two steps:
 * IDTable turns a key into an id, and ExplanationTable turns that id into text.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DB_Explanation
{
    /// <summary>
    /// Key-to-id table. Several keys may share one id; for example, a tag key and its lowercase
    /// alias both map to 19.
    /// </summary>
    private static Dictionary<string, int> s_idTable = new Dictionary<string, int>();
    /// <summary>
    /// Id-to-text table. Each id appears here once, because Dictionary.Add throws on a repeated
    /// key.
    /// </summary>
    private static Dictionary<int, string> s_explanationTable = new Dictionary<int, string>();

    #region PublicProperties
    /// <summary>
    /// Returns the live dictionary rather than a copy. UninitializeDB clears it in place, so any
    /// reference a caller kept is emptied as well.
    /// </summary>
    public static Dictionary<string, int> IDTable
    {
        get { return s_idTable; }
    }
    /// <summary>
    /// Also the live instance. Rule entries at 10001 and above can only be reached by id, because
    /// no key in IDTable maps to them.
    /// </summary>
    public static Dictionary<int, string> ExplanationTable
    {
        get { return s_explanationTable; }
    }
    #endregion

/// <summary>
/// initialize the bbcode database
/// </summary>
    public static void InitializeDB()
    {
        // Clearing first is required. Every entry below goes in through Dictionary.Add, which
        // throws ArgumentException on a key already present, so a second call would fail at the
        // first AddToTable without this step.
        UninitializeDB();

        #region Symbols
        // Symbol entries use ids 1 to 18. Bracketed six-digit hex tags set the text colour and
        // [ffffff] switches back to white, while [b] and [/b] mark bold text.
        AddToTable("[nature]", 1, "[nature]:[16f348]Nature[ffffff] element");
        AddToTable("[fire]", 2, "[fire]:[f95151]Fire[ffffff] element");
        AddToTable("[earth]", 3, "[earth]:[e3a839]Earth[ffffff] element");
        AddToTable("[water]", 4, "[water]:[4dadfd]Water[ffffff] element");
        AddToTable("[dark]", 5, "[dark]:[c164e6]Dark[ffffff] element");
        AddToTable("[cycle]", 6, "[cycle]:Additional effect while cycling");
        AddToTable("[cast]", 7, "[cast]:Additional effect while casting");
        AddToTable("[play]", 8, "[play]:Additional effect while using this spell");
        AddToTable("[trigger]", 9, "[trigger]:Effects after triggering.[b]Trap[/b] and [b]Ritual[/b] cards will show their condition below");
        AddToTable("[strike]", 10, "[strike]:Additional effect while attacking");
        AddToTable("[aura]", 11, "[aura]:Aura. Continue affecting the whole battle situation.");
        AddToTable("[mana]", 12, "[mana]:Mana. (Mana cost of a spell is marked at the top-right corner)");
        AddToTable("[action]", 13, "[action]:Action point。(Whenever casters use a spell, spend action point 100.)");
        AddToTable("[life]", 14, "[life]:Life");
        AddToTable("[attack]", 15, "[attack]:Attack Power");
        AddToTable("[progress]", 16, "[progress]:Progress of ritual. When progress has been reached the target, the ritual is triggered.");
        AddToTable("[this]", 17, "[this]:This spell");
        // Unlike the symbol entries above, this text does not start with its own key. The same
        // text is stored again under id 30 for a separate tag key, so one description is reachable
        // from two ids.
        AddToTable("[target]", 18, "[df9d39]Target[ffffff]: Each caster has his/her meant target and cannot be chosen . When the target dies, it will be redirected to next target automatically.");
        #endregion

        #region Tags
        // Tag ids are not added in order (19, 36, 41, then 20 onward). Only uniqueness matters,
        // because both tables are keyed rather than indexed.
        AddToTable("暗影侵蝕", 19, "[df9d39]Shadow Eroding[ffffff]: Casters transfer [life]1 to his target for each stack of [b]Shadow Eroding[/b] at beginning of his turns.");
        AddToTable("惡魔之力", 36, "[df9d39]Demon Power[ffffff]: Each stack of [b]Demon Power[/b] increases the caster's spell attack by 1%, but lose [life]1 when casting.");
        AddToTable("護盾", 41, "[df9d39]Shielding[ffffff]: Caster will immune to spell damage once for each stack of [b]Shielding[/b].");
        // Alias entries add only a key, pointing at an id whose text was added above.
        // ExplanationTable is not touched, so an alias needs no text of its own.
        AddToTable("shadow eroding", 19);
        AddToTable("demon power", 36);
        AddToTable("shielding", 41);

        AddToTable("吸收", 20, "[df9d39]Absorb[ffffff]: When this permanent is on the ground, it takes half of the damage for its caster.");
        AddToTable("阻擋", 21, "[df9d39]Block[ffffff]: When this permanent is on the ground, it takes creatures' attack for its caster.");
        AddToTable("再生", 22, "[df9d39]Regenerate[ffffff]: When this permanent is on the ground, regenerates [life]50 for each turn.");
        // A key can embed a symbol code. The whole string, including the bracketed prefix, is what
        // a lookup must match for the elemental variants with ids 23 to 27.
        AddToTable("[nature]療癒", 23, "[nature][df9d39]Heal[ffffff]: Whenever the caster casts a nature([nature]) spell, this permanent gain specified life points.");
        AddToTable("[fire]療癒", 24, "[fire][df9d39]Heal[ffffff]: Whenever the caster casts a fire([fire]) spell, this permanent gain specified life points.");
        AddToTable("[earth]療癒", 25, "[earth][df9d39]Heal[ffffff]: Whenever the caster casts a earth([earth]) spell, this permanent gain specified life points.");
        AddToTable("[water]療癒", 26, "[water][df9d39]Heal[ffffff]: Whenever the caster casts a water([water]) spell, this permanent gain specified life points.");
        AddToTable("[dark]療癒", 27, "[dark][df9d39]Heal[ffffff]: Whenever the caster casts a dark([dark]) spell, this permanent gain specified life points.");
        AddToTable("不朽", 28, "[df9d39]Immortal[ffffff]: After successfully casting, shuffle this spell into the library instead of entering graveyard.");
        AddToTable("堅韌", 29, "[df9d39]Resilience[ffffff]: The permanent will not be affected by directly destroying. (but still die normally).");
        AddToTable("重置", 37, "[df9d39]Reset[ffffff]:After completing, this ritual will keep on ground and reset its progress.");
        AddToTable("absorb", 20);
        AddToTable("block", 21);
        AddToTable("regenerate", 22);
        // These aliases put a space after the symbol prefix, unlike the tag keys above. Both
        // spellings are separate keys that reach the same ids 23 to 27.
        AddToTable("[nature] healing", 23);
        AddToTable("[fire] healing", 24);
        AddToTable("[earth] healing", 25);
        AddToTable("[water] healing", 26);
        AddToTable("[dark] healing", 27);
        AddToTable("immortal", 28);
        AddToTable("resilience", 29);
        AddToTable("reset", 37);

        // The entries here and below follow the same pattern: one keyed entry with text, then
        // lowercase aliases for the same ids.
        AddToTable("目標", 30, "[df9d39]Target[ffffff]: Each caster has his/her meant target and cannot be chosen . When the target dies, it will be redirected to next target automatically.");
        AddToTable("永久物", 31, "[df9d39]Permanent[ffffff]: All the spell cards on the ground are considered [b]Permanent(s)[/b].");
        AddToTable("target", 30);
        AddToTable("permanent", 31);

        AddToTable("凍結", 32, "[df9d39]Frozen[ffffff]: Frozen caster's action recovery will be reduced by half.");
        AddToTable("封印", 33, "[df9d39]Seal[ffffff]: Sealed spells lose all abilities temporarily and cannot attack.");
        AddToTable("freeze", 32);
        AddToTable("seal", 33);

        AddToTable("永恆", 34, "[df9d39]Eternal[ffffff]: After successfully cycling, shuffle this spell into the library instead of entering graveyard.");
        AddToTable("唯一", 35, "[df9d39]Unique[ffffff]: If there are two or more identical permanents with [b]Unique[/b] on grounds, they will die instantly.");
        AddToTable("eternal", 34);
        AddToTable("unique", 35);
        #endregion

        #region Rule
        // Rule entries are text-only. They use a range starting at 10001, kept apart from the
        // symbol and tag ids so the shared ExplanationTable has no collisions. Nothing in IDTable
        // points to them.
        AddToTable(10001, "[df9d39]Caster[ffffff]: All players or NPCs on a battleground are casters");
        AddToTable(10002, "[df9d39]Use[ffffff]: To play cards, any motion that plays cards is to use. Normally, using spell cards expends [action]100 action. represented by the symbol [play].");
        AddToTable(10003, "[df9d39]Cast[ffffff]: Using spell cards while the player has enough mana is casting, represented by the symbol [cast]. Casting spells can fail sometimes, if a card fails, its normal effects are not triggered, and it is placed directly in the graveyard.");
        AddToTable(10004, "[df9d39]Cycle[ffffff]: Using cards with insufficient mana is cycling, represented by the symbol [cycle]. Cycling spells can fail sometimes, if it fails, then the cycling effects are not triggered, and it is placed directly in the graveyard.");
        AddToTable(10005, "[df9d39]Hand[ffffff]: The cards the caster draws from their library and holds in their hand. The caster can use the cards in their hand.");
        AddToTable(10006, "[df9d39]Library[ffffff]: Players must arrange their own decks from the characters they have in the deck editing screen. After joining a battle, this deck will be shuffled at random, then placed aside in that order, and called the library. No players can see the cards in any library.");
        AddToTable(10007, "[df9d39]Ground[ffffff]: Where active spells are placed. With the exception of sorcery cards and cards with special rules, successfully cast spells are placed on the battleground. All cards in play are referred to as permanents.");
        AddToTable(10008, "[df9d39]Graveyard[ffffff]: Used to place discarded or dead cards. After sorceries are used, or any card is cycled, they are placed in the graveyard. There are many methods to return cards from your graveyard to your library, or the Ground.");
        AddToTable(10009, "[df9d39]Nether[ffffff]: When cards are banished by special abilities, or when a card can be neither cycled nor played, they are placed in the nether. Cards in the nether can rarely leave.");
        AddToTable(10010, "[df9d39]Summoned[ffffff]: Cards not originally part of a deck are called [b]summoned[/b]. Summoned objects only exist on the ground, and have a purple skeleton next to their picture. Summoned objects are removed from the game whenever they leave the game for any reason.");
        AddToTable(10011, "[df9d39]Sorcery[ffffff]: Cards with a [sorcery] symbol at the center of the border are sorceries. After sorceries are cast, it has a one-time effect, usually an attack, after which it is placed in the graveyard.");
        AddToTable(10012, "[df9d39]Creature[ffffff]: Cards with a [creature] symbol at the center of the border are creatures. After creature cards are played, they attack each round during the creature attack stage, which costs them [life]50. Some creatures will have similar effects as an enchantment, continuing to affect the battle until they leave play.");
        AddToTable(10013, "[df9d39]Enchantment[ffffff]: Cards with a [enchantment] symbol at the center of the border are enchantments. After enchantments are put in play, usually one or more special effects will take place, which will continue to affect the battle or game rules until they leave play");
        AddToTable(10014, "[df9d39]Trap[ffffff]: Cards with a [trap] symbol at the center of the border are traps. After trap cards are put in play, enemies cannot view the contents of the trap card. At the bottom of each trap card’s description are its trigger requirements, after triggering the trap card, it will have a one-time effect, which is detailed at the top of its description. [trigger] is the symbol for triggering.");
        AddToTable(10015, "[df9d39]Ritual[ffffff]: Cards with a [ritual] symbol at the center of the border are ritual cards. After rituals are put into play, and all the requirements detailed in the ritual’s description are met, then the effects detailed in the description are triggered.");
        AddToTable(10016, "[df9d39]Destroy[ffffff]: Destroys spell cards (permanents) in play, placing them in the graveyard. If spell cards have the resilience ability, then they are immune to such effects");
        AddToTable(10017, "[df9d39]Banish[ffffff]: Places the target card directly into the nether, a powerful method of clearing the Ground.");
        AddToTable(10018, "[df9d39]Ally[ffffff]: Any caster on the same team (including yourself)");
        AddToTable(10019, "[df9d39]Enemy[ffffff]: All opponents");
        #endregion
    }

/// <summary>
/// uninitialize the database
/// </summary>
    public static void UninitializeDB()
    {
        // Both dictionaries are cleared in place rather than replaced, so the instances exposed by
        // IDTable and ExplanationTable stay the same objects across reloads.
        s_idTable.Clear();
        s_explanationTable.Clear();
    }

    /// <summary>
    /// Adds a key and its text together. If the key is already in s_idTable, the first Add throws
    /// before the text is stored. If only the id is taken, the key is already stored by the time
    /// the second Add throws.
    /// </summary>
    private static void AddToTable(string bbCode, int id, string explanation)
    {
        s_idTable.Add(bbCode, id);
        s_explanationTable.Add(id, explanation);
    }
    /// <summary>
    /// Adds an alias key only. s_explanationTable is untouched, so the id must get its text from
    /// another entry.
    /// </summary>
    private static void AddToTable(string bbCode, int id)
    {
        s_idTable.Add(bbCode, id);
    }
    /// <summary>
    /// Adds text for an id without any key; the rule entries use this overload.
    /// </summary>
    private static void AddToTable(int id, string explanation)
    {
        s_explanationTable.Add(id, explanation);
    }

}
