using System.Collections.Generic;
using System.Linq;
using Xunit;

public class SorceryTests
{
    const int Goblin = 51, Earthquake = 103, Armageddon = 110, Nourish = 107, Burn = 114, ShadowBolt = 119, CallOfThunder = 125,
        CurseOfWeakness = 128, DarkHeal = 129, Freeze = 133, FrostBolt = 134, FrostShock = 135;

    BattleHandler m_handler;
    BattleController m_controller;
    Caster m_player, m_rival;

    // A battle built as BattleRoot builds it: the player (first to play) against one rival, both
    // with 1000 life and the given mana and decks.
    void Start(float mana, int[] playerDeck, int[] rivalDeck)
    {
        m_handler = BattleRoot.BuildBattle(BattleTests.Stage(BattleTests.Slot(true, 0, 1000, mana, playerDeck), BattleTests.Slot(false, 1, 1000, mana, rivalDeck)), 1, null);
        m_controller = m_handler.m_battleController;
        m_player = m_controller.m_currentCaster;
        m_rival = m_controller.GetTarget(m_player);
    }

    static int[] Deck(params int[] ids)
    {
        return Enumerable.Range(0, 20).Select(i => ids[i % ids.Length]).ToArray();
    }

    // The caster's card of that id, brought from the library to the given place if needed.
    static Card Take(Caster caster, int id, Place place)
    {
        IEnumerable<Card> cards = (place == caster.m_hand) ? caster.m_hand.m_cards.Concat(caster.m_library.m_cards) : caster.m_library.m_cards;
        Card card = cards.First(c => c.GetProperty().m_id == id);
        if (card.GetPlace() != place)
            card.PlaceTo(place);
        return card;
    }

    static Response Use(Caster caster, int id)
    {
        return Take(caster, id, caster.m_hand).Use();
    }

    // damage: Burn costs its caster 60 life and deals its attack to the target
    [Fact]
    public void DamageSorceryHitsTheTargetAndPaysItsLife()
    {
        Start(300, Deck(Burn), Deck(Goblin));
        Assert.Equal(Response.R_OK, Use(m_player, Burn));
        Assert.Equal(940, m_player.m_life);
        Assert.Equal(800, m_rival.m_life);
    }

    // error path: a vetoed attack deals nothing, but the cast and its life cost still happen
    [Fact]
    public void VetoedAttackDealsNoDamage()
    {
        Start(300, Deck(Burn), Deck(Goblin));
        m_handler.RegisterEvent(BattleEventType.BE_Card_PreAttack, m_rival, (invoker, desc, data) => Response.R_FAILED | Response.R_INTERRUPTTED);
        Assert.Equal(Response.R_OK, Use(m_player, Burn));
        Assert.Equal(940, m_player.m_life);
        Assert.Equal(1000, m_rival.m_life);
        Assert.Single(m_player.m_pile.m_cards);
    }

    // heal: Dark Heal heals the most wounded ally 240 when cast, 100 when cycled, never above the
    // initial life
    [Fact]
    public void HealCastAndCycle()
    {
        Start(100, Deck(DarkHeal), Deck(Goblin));
        m_player.LoseLifeBy(null, 400);
        Use(m_player, DarkHeal);
        Assert.Equal(840, m_player.m_life);
        Assert.Equal(0, m_player.m_mana);
        Use(m_player, DarkHeal);
        Assert.Equal(940, m_player.m_life);
        Assert.Equal(100, m_player.m_mana);
        Use(m_player, DarkHeal);
        Assert.Equal(1000, m_player.m_life);
    }

    // status: Freeze freezes the target; Frost Bolt then hits 100 harder and thaws it
    [Fact]
    public void FreezeThenFrostBoltThaws()
    {
        Start(300, Deck(Freeze, FrostBolt), Deck(Goblin));
        Card bolt = Take(m_player, FrostBolt, m_player.m_hand);
        Assert.Equal(80, bolt.CalcAttack());
        Use(m_player, Freeze);
        Assert.Equal(2, m_rival.GetCasterStatusRemainTurns(CasterStatus.CS_FREEZE));
        Assert.Equal(180, bolt.CalcAttack());
        bolt.Use();
        Assert.Equal(820, m_rival.m_life);
        Assert.False(m_rival.CheckHasStatus(CasterStatus.CS_FREEZE));
    }

    // seal: Frost Shock seals the target's permanents for one turn of its caster: the sealed
    // creature does not attack, and attacks again once the seal is gone
    [Fact]
    public void SealLastsOneTurn()
    {
        Start(300, Deck(FrostShock), Deck(Goblin));
        Card goblin = Take(m_rival, Goblin, m_rival.m_ground);
        Use(m_player, FrostShock);
        Assert.False(goblin.IsAvailable());
        Assert.Equal(0, goblin.CalcAttack());
        Assert.Equal(940, m_rival.m_life);

        m_controller.NextTurn();
        Assert.Equal(1000, m_player.m_life);
        m_controller.NextTurn();
        Assert.True(goblin.IsAvailable());
        m_controller.NextTurn();
        Assert.Equal(950, m_player.m_life);
    }

    // destroy, and the Resilient error path: Call of Thunder destroys up to two permanents of the
    // target's team but passes over the one Nourish made Resilient
    [Fact]
    public void DestroySkipsResilientPermanents()
    {
        Start(300, Deck(Nourish, Goblin), Deck(CallOfThunder));
        Card first = Take(m_player, Goblin, m_player.m_ground);
        Card second = Take(m_player, Goblin, m_player.m_ground);
        Use(m_player, Nourish);
        Assert.Equal(CardAbility.CA_Resilience, first.CalcAbility() & CardAbility.CA_Resilience);
        Assert.Equal(200, first.GetCurrentLife());
        Assert.Equal(80, first.CalcAttack());

        m_controller.NextTurn();
        Assert.Same(m_rival, m_controller.m_currentCaster);
        Use(m_rival, CallOfThunder);
        Assert.Equal(new[] { first }, m_player.m_ground.m_cards);
        Assert.Contains(second, m_player.m_pile.m_cards);
    }

    // Armageddon seals every permanent first, so even a Resilient one is destroyed; every caster
    // then takes 10 damage for each permanent destroyed
    [Fact]
    public void ArmageddonSealsThenDestroysEverything()
    {
        Start(400, Deck(Armageddon, Nourish, Goblin), Deck(Goblin));
        Card mine = Take(m_player, Goblin, m_player.m_ground);
        Take(m_rival, Goblin, m_rival.m_ground);
        Use(m_player, Nourish);
        Assert.Equal(CardAbility.CA_Resilience, mine.CalcAbility() & CardAbility.CA_Resilience);
        Use(m_player, Armageddon);
        Assert.Empty(m_player.m_ground.m_cards);
        Assert.Empty(m_rival.m_ground.m_cards);
        Assert.Equal(980, m_player.m_life);
        Assert.Equal(980, m_rival.m_life);
    }

    // draw/mill: Earthquake destroys two permanents of the target and mills two library cards
    [Fact]
    public void EarthquakeDestroysAndMills()
    {
        Start(300, Deck(Earthquake), Deck(Goblin));
        for (int i = 0; i < 3; ++i)
            Take(m_rival, Goblin, m_rival.m_ground);
        int library = m_rival.m_library.m_cards.Count;
        Use(m_player, Earthquake);
        Assert.Single(m_rival.m_ground.m_cards);
        Assert.Equal(library - 2, m_rival.m_library.m_cards.Count);
        Assert.Equal(4, m_rival.m_pile.m_cards.Count);
        Assert.Equal(5, m_rival.m_hand.m_cards.Count);
    }

    // error path: a target that must draw from an empty library loses, and the battle ends
    [Fact]
    public void MillingAnEmptyLibraryDefeatsTheTarget()
    {
        Start(300, Deck(Earthquake), Deck(Goblin));
        foreach (Card card in m_rival.m_library.m_cards.ToList())
            card.PlacePile();
        Use(m_player, Earthquake);
        Assert.True(m_rival.m_dead);
        Assert.True(m_controller.m_ended);
        Assert.Same(m_player.m_team, m_controller.m_winner);
    }

    // effect with a turn limit: Curse of Weakness adds 20 to the target's action cost for three
    // of its caster's turns
    [Fact]
    public void WeaknessEndsAfterThreeTurns()
    {
        Start(300, Deck(CurseOfWeakness), Deck(Goblin));
        Use(m_player, CurseOfWeakness);
        for (int turn = 0; turn < 3; ++turn)
        {
            Assert.Equal(120, m_rival.CalcActionCost());
            m_controller.NextTurn();
            m_controller.NextTurn();
        }
        Assert.Equal(100, m_rival.CalcActionCost());
    }

    // cycle effect: each cycled Shadow Bolt adds a stack of Shadow Eroding to the target, which
    // moves that much life from it to its own target at the start of its turns
    [Fact]
    public void CycledShadowBoltsErodeTheTarget()
    {
        Start(0, Deck(ShadowBolt), Deck(Goblin));
        m_player.LoseLifeBy(null, 100);
        Use(m_player, ShadowBolt);
        Assert.Equal(100, m_player.m_mana);
        m_player.LoseManaBy(null, 100);
        Use(m_player, ShadowBolt);
        Assert.Equal(2, m_rival.GetAttachment<ShadowErodingEffect>().GetInsteadUnits()[0]);
        Assert.Equal(1000, m_rival.m_life);

        m_controller.NextTurn();
        Assert.Equal(998, m_rival.m_life);
        Assert.Equal(902, m_player.m_life);
    }

    // the effect tables load from their plain data, and every effect row names an Effect class
    [Fact]
    public void EffectTablesKeyTheEffectClasses()
    {
        DB_Effect.InitializeDB();
        DB_EffectData.InitializeDB();
        Assert.Equal(EffectTarget.ETT_Target, DB_Effect.GetEffectDesc(Burn, EffectType.ET_ToAttack).m_targetType);
        Assert.Null(DB_Effect.GetEffectDesc(DarkHeal, EffectType.ET_ToAttack));
        foreach (string name in DB_EffectData.EffectNameData.Keys.Where(n => n != CasterStatus.CS_FREEZE.ToString()))
            Assert.True(typeof(Effect).IsAssignableFrom(typeof(Effect).Assembly.GetType(name)), name);
    }

    // the next-spell effects change the caster's next cast and end with it
    [Fact]
    public void NextSpellEffectsEndWithTheNextCast()
    {
        Start(300, Deck(Burn), Deck(Goblin));
        Card burn = Take(m_player, Burn, m_player.m_hand);
        new LowerManaEffect(burn, 50).SetTarget(m_player);
        new RevengeEffect(burn, 40).SetTarget(m_player);
        Assert.Equal(50, burn.CalcCost());
        burn.Use();
        Assert.Equal(250, m_player.m_mana);
        Assert.Equal(760, m_rival.m_life);
        Card next = Take(m_player, Burn, m_player.m_hand);
        Assert.Equal(100, next.CalcCost());
        Assert.Equal(200, next.CalcAttack());
        Assert.Null(m_player.GetAttachment<LowerManaEffect>());
    }

    // a shield stack stops one spell's damage; Ignite burns a permanent at every turn start
    [Fact]
    public void ShieldStopsOneSpellAndIgniteBurnsEachTurn()
    {
        Start(300, Deck(Burn), Deck(Goblin));
        ShieldEffect shield = new ShieldEffect(m_player);
        shield.SetTarget(m_rival);
        shield.AddStack(1);
        Card goblin = Take(m_rival, Goblin, m_rival.m_ground);
        new IgniteEffect(m_player).SetTarget(goblin);
        Use(m_player, Burn);
        Assert.Equal(1000, m_rival.m_life);
        Use(m_player, Burn);
        Assert.Equal(800, m_rival.m_life);

        // the rival's turn: burnt 50, and its attack costs the creature 50 more
        m_controller.NextTurn();
        Assert.Equal(50, goblin.GetCurrentLife());
    }

    // Acceleration's hooks are empty; the caster holding it recovers 100 more action (halved
    // while frozen, as all recovery)
    [Fact]
    public void AccelerationRaisesActionRecovery()
    {
        Start(300, Deck(Burn), Deck(Goblin));
        m_player.LoseActionBy(null, 300);
        m_player.AddStatus(null, CasterStatus.CS_FREEZE, 1);
        Assert.Equal(150, m_player.CalcActionRecovery());
        new AccelerationEffect(m_player, null).SetTarget(m_player);
        Assert.Equal(200, m_player.CalcActionRecovery());
    }

    // AI scores: what a cast costs the caster's side, or gives the other side, is cost
    [Fact]
    public void AiCountsWhatACastGivesTheOtherSideAsCost()
    {
        const int CursedDish = 71, SoulDevour = 122, SoulVessel = 124, SjorgudsBless = 139;
        AI_Parameter ai = AI_Parameter.GetInstance();

        // Cursed Dish, with few attacks expected on its caster: its score is a cost
        Start(300, Deck(CursedDish), Deck(Goblin));
        float[] dish = Score(Take(m_player, CursedDish, m_player.m_hand));
        Assert.True(dish[2] > 0 && dish[3] == 0);

        // Sjorgud's Bless refills the rival's nearly empty library: the card's own spend is a cost
        Start(300, Deck(SjorgudsBless), Deck(Goblin));
        while (m_rival.m_library.m_cards.Count > 3)
            m_rival.m_library.m_cards.First.Value.PlaceTo(m_rival.m_pile);
        Card bless = Take(m_player, SjorgudsBless, m_player.m_hand);
        Assert.Equal(ai.GetBasicCastSpend(bless.GetProperty()), Score(bless)[2]);

        // Soul Devour on the rival's creature: its change of card and its eroding term
        Start(300, Deck(SoulDevour), Deck(Goblin));
        Card goblin = Take(m_rival, Goblin, m_rival.m_ground);
        m_player.m_aiWatcher.Update();
        float change = ai.GetBasicCastSpend(DB_Card.GetPropertyFieldByID(SoulVessel)) - ai.GetBasicCastSpend(goblin.GetProperty());
        Assert.True(Score(Take(m_player, SoulDevour, m_player.m_hand))[2] > change);
    }

    // the card's own AI score: mana, action, other cost, gain
    static float[] Score(Card card)
    {
        float mana = 0, action = 0, other = 0, gain = 0;
        card.OnCastCalculate(ref mana, ref action, ref other, ref gain);
        return new[] { mana, action, other, gain };
    }

    // the sorcery stages, both sides played by the AI, run to their end
    [Fact]
    public void SorceryStagesRunToTheirEndByTheAI()
    {
        DB_Level.InitializeDB();
        foreach (int stageID in new[] { 301, 302, 303 })
        {
            BattleHandler handler = BattleRoot.BuildBattle(DB_Level.s_stageDataMap[stageID], 3, null);
            BattleController controller = handler.m_battleController;
            HashSet<Card> used = new HashSet<Card>();
            for (int guard = 0; guard < 500 && !controller.m_ended; ++guard)
            {
                Caster current = controller.m_currentCaster;
                int index = System.Math.Max(current.m_aiWatcher.ChooseCard(), 0);
                used.Add(current.m_hand.m_cards.ElementAt(index));
                controller.UseCard(index);
            }
            Assert.True(controller.m_ended);
            Assert.True(used.Count > 20);
        }
    }
}
