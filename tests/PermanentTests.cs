using System.Collections.Generic;
using System.Linq;
using Xunit;

// Creatures, enchantments, traps and rituals on the ground, in battles built as BattleRoot builds
// them (the player's turn comes first; the rival is the player's target).
public class PermanentTests
{
    const int ShockLight = 1, Goblin = 51, EarthShield = 72, Inspiration = 73, IceWall = 77, Quicksand = 85, Spike = 86, FestivalOfWater = 89;

    BattleHandler m_handler;
    Caster m_player, m_rival;

    void Build(int[] playerDeck, int[] rivalDeck, float playerMana = 300)
    {
        StageData stage = new StageData { m_id = 9 };
        stage.m_casters.Add(new StageCasterData { m_isPlayer = true, m_team = 0, m_name = "Player", m_life = 600, m_mana = playerMana, m_action = 300, m_deck = playerDeck.ToList() });
        stage.m_casters.Add(new StageCasterData { m_isPlayer = false, m_team = 1, m_name = "Rival", m_life = 500, m_mana = 300, m_action = 300, m_deck = rivalDeck.ToList() });
        m_handler = BattleRoot.BuildBattle(stage, 1, null);
        m_player = m_handler.m_battleController.m_currentCaster;
        m_rival = m_handler.m_battleController.GetTarget(m_player);
    }

    static int[] Repeat(int id, int count) { return Enumerable.Repeat(id, count).ToArray(); }

    static Card Find(Place place, int id) { return place.m_cards.First(c => c.GetProperty().m_id == id); }

    // The rival's permanent is put on its ground by a use on its own turn; then it is the
    // player's turn again.
    Card RivalUses(int id)
    {
        m_handler.m_battleController.NextTurn();
        Card card = Find(m_rival.m_hand, id);
        Assert.True(Macro.IsResponseOK(card.Use()));
        m_handler.m_battleController.NextTurn();
        return card;
    }

    // A creature goes to the ground and attacks the target at the start of each of its caster's
    // turns, losing 50 life each time, and dies into the graveyard at zero.
    [Fact]
    public void CreatureAttacksEachRoundAndDiesIntoThePile()
    {
        Build(Repeat(Goblin, 20), Repeat(ShockLight, 20));
        Card goblin = m_player.m_hand.m_cards.First.Value;
        Assert.True(Macro.IsResponseOK(goblin.Use()));
        Assert.Same(m_player.m_ground, goblin.GetPlace());
        Assert.Equal(500, m_rival.m_life);

        for (int round = 1; round <= 3; ++round)
        {
            m_handler.m_battleController.NextTurn();
            m_handler.m_battleController.NextTurn();
            Assert.Equal(500 - 50 * round, m_rival.m_life);
        }
        Assert.Same(m_player.m_pile, goblin.GetPlace());
        Assert.False(goblin.GetActivated());
    }

    // An enchantment's aura is on while it is on the ground and off when it leaves.
    [Fact]
    public void EnchantmentAuraIsOnWhileOnTheGround()
    {
        Build(Repeat(Inspiration, 20), Repeat(ShockLight, 20));
        Card inspiration = m_player.m_hand.m_cards.First.Value;
        Card other = m_player.m_hand.m_cards.Last.Value;
        inspiration.Use();
        Assert.True(inspiration.GetActivated());
        Assert.Equal(90, other.CalcCost());

        Assert.True(Macro.IsResponseOK(inspiration.DestroyDirectly(m_rival)));
        Assert.Same(m_player.m_pile, inspiration.GetPlace());
        Assert.Equal(100, other.CalcCost());
    }

    // A trap fires once when its condition is met (Spike: its target casts an attacking spell; the
    // default trigger is the trap's own attack) and goes to the graveyard.
    [Fact]
    public void TrapFiresOnceThenGoesToThePile()
    {
        Build(Repeat(ShockLight, 20), Repeat(Spike, 20));
        Card spike = RivalUses(Spike);
        Assert.True(spike.GetActivated());

        m_player.m_hand.m_cards.First.Value.Use();
        Assert.Equal(500, m_player.m_life);
        Assert.Equal(380, m_rival.m_life);
        Assert.Same(m_rival.m_pile, spike.GetPlace());

        m_player.m_hand.m_cards.First.Value.Use();
        Assert.Equal(500, m_player.m_life);
    }

    // A ritual progresses on its condition (Festival of Water: +50 for each ritual its caster
    // casts) and, at its goal, triggers (+500 mana) and goes to the graveyard.
    [Fact]
    public void RitualProgressesToItsGoalAndTriggers()
    {
        Build(Repeat(FestivalOfWater, 20), Repeat(ShockLight, 20), 400);
        List<Ritual> rituals = m_player.m_hand.m_cards.Take(3).Cast<Ritual>().ToList();
        rituals[0].Use();
        rituals[1].Use();
        Assert.Equal(50, rituals[0].m_progress);
        Assert.Equal(0, rituals[1].m_progress);

        rituals[2].Use();
        Assert.True(rituals[0].m_isTriggered);
        Assert.Same(m_player.m_pile, rituals[0].GetPlace());
        Assert.Equal(400 - 300 + 500, m_player.m_mana);
        Assert.Equal(50, rituals[1].m_progress);
    }

    // Pray to the Sea God, triggered by its caster's mana gain, stops every caster's casts for 3
    // turns; at the end no cycle cost change of it stays on a rival's hand.
    [Fact]
    public void SeaGodPrayerEndsOnEveryRivalHand()
    {
        const int SeaGod = 91;
        m_handler = BattleRoot.BuildBattle(BattleTests.Stage(BattleTests.Slot(true, 0, 600, 300, Repeat(SeaGod, 20)),
            BattleTests.Slot(false, 1, 500, 300, Repeat(ShockLight, 20)), BattleTests.Slot(false, 1, 500, 300, Repeat(ShockLight, 20))), 1, null);
        m_player = m_handler.m_battleController.m_currentCaster;
        List<Caster> rivals = m_handler.m_battle.m_teams.SelectMany(t => t.m_casters).Where(c => c != m_player).ToList();
        Ritual prayer = (Ritual)m_player.m_hand.m_cards.First.Value;
        prayer.Use();
        m_player.GainManaBy(null, 300);
        Assert.True(prayer.m_isTriggered);
        Assert.All(rivals, r => Assert.False(Find(r.m_hand, ShockLight).IsCastable()));

        for (int turn = 0; turn < 9; ++turn)
            m_handler.m_battleController.NextTurn();
        Assert.All(rivals, r => Assert.True(Find(r.m_hand, ShockLight).IsCastable()));
        Assert.All(rivals, r => Assert.Empty(r.m_hand.GetAttachments<Modifier_Add>()));
    }

    // A seal does not deactivate a permanent: it stays on the ground with its aura attached, but
    // the aura stops applying until the seal ends.
    [Fact]
    public void SealStopsTheAuraWithoutDeactivating()
    {
        Build(Repeat(Inspiration, 20), Repeat(ShockLight, 20));
        Card inspiration = m_player.m_hand.m_cards.First.Value;
        Card other = m_player.m_hand.m_cards.Last.Value;
        inspiration.Use();

        SealEffect seal = new SealEffect(m_rival);
        seal.SetTarget(inspiration);
        Assert.True(inspiration.GetActivated());
        Assert.NotEmpty(m_player.m_team.GetAttachments<Modifier_AddPercentageLimit>());
        Assert.Equal(100, other.CalcCost());

        seal.Dispose();
        Assert.Equal(90, other.CalcCost());
    }

    // A Block permanent takes a creature's attack for its caster (Ice Wall then seals the creature
    // for a turn); an Absorb permanent takes half of the damage dealt to its caster.
    [Fact]
    public void BlockTakesCreatureAttacksAndAbsorbTakesHalfTheDamage()
    {
        Build(Repeat(Goblin, 20), Repeat(IceWall, 20));
        Card wall = RivalUses(IceWall);
        Card goblin = m_player.m_hand.m_cards.First.Value;
        goblin.Use();
        m_handler.m_battleController.NextTurn();
        m_handler.m_battleController.NextTurn();
        Assert.Equal(500, m_rival.m_life);
        Assert.Equal(200, wall.GetCurrentLife());
        Assert.False(goblin.IsAvailable());

        Build(Repeat(ShockLight, 20), Repeat(EarthShield, 20));
        Card shield = RivalUses(EarthShield);
        m_player.m_hand.m_cards.First.Value.Use();
        Assert.Equal(440, m_rival.m_life);
        Assert.Equal(240, shield.GetCurrentLife());
    }

    // Quicksand: a card entering its target's ground destroys the target's permanents and a summoned
    // Sand Golem takes each one's place; a summoned card that leaves the ground leaves the game.
    [Fact]
    public void SummonedCardLeavesTheGameWhenItLeavesTheGround()
    {
        Build(Repeat(EarthShield, 20), Repeat(Quicksand, 20));
        Card quicksand = RivalUses(Quicksand);
        Card shield = m_player.m_hand.m_cards.First.Value;
        shield.Use();
        Assert.Same(m_player.m_pile, shield.GetPlace());
        Assert.Same(m_rival.m_pile, quicksand.GetPlace());
        Card golem = m_player.m_ground.m_cards.Single();
        Assert.True(golem.IsSummoned());

        golem.DestroyDirectly(m_rival);
        Assert.Null(golem.GetPlace());
        Assert.Empty(m_player.m_ground.m_cards);
        Assert.Single(m_player.m_pile.m_cards);
    }

    // A trap is not set off by an Uncounterable card.
    [Fact]
    public void TrapDoesNotStopAnUncounterableCard()
    {
        Build(Repeat(ShockLight, 20), Repeat(Spike, 20));
        Card spike = RivalUses(Spike);
        Card shock = m_player.m_hand.m_cards.First.Value;
        new Modifier_Join(ModifierType.MT_Card_CalcAbility, null, (int)CardAbility.CA_Uncounterable).SetTarget(shock);

        shock.Use();
        Assert.Equal(600, m_player.m_life);
        Assert.Equal(380, m_rival.m_life);
        Assert.True(spike.GetActivated());
    }

    // Resetting a ritual's progress starts it again from zero; while the ritual is sealed, neither
    // progress nor a reset reaches it.
    [Fact]
    public void RitualResetStartsAgainFromZero()
    {
        Build(Repeat(FestivalOfWater, 20), Repeat(ShockLight, 20), 400);
        List<Ritual> rituals = m_player.m_hand.m_cards.Take(3).Cast<Ritual>().ToList();
        rituals[0].Use();
        rituals[1].Use();
        Assert.Equal(50, rituals[0].m_progress);

        SealEffect seal = new SealEffect(m_rival);
        seal.SetTarget(rituals[0]);
        rituals[0].ResetProgress(m_rival);
        Assert.Equal(50, rituals[0].m_progress);
        seal.Dispose();

        rituals[0].ResetProgress(m_rival);
        Assert.Equal(0, rituals[0].m_progress);
        rituals[2].Use();
        Assert.Equal(50, rituals[0].m_progress);
        Assert.False(rituals[0].m_isTriggered);
    }
}
