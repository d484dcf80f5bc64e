using System.Collections.Generic;
using UnityEngine;
using BraveVan;

/// <summary>
/// A stage's story dialog. The subclass builds a tree of steps in its Start (lines, choices, the
/// battle's begin and end, custom actions); the dialog plays it from its first Update, in the
/// conversation view of the battle scene ("UI Root/Dialog"). The battle is held from the moment
/// the dialog is added until the dialog begins it, and held again at its end until the
/// give-back, so the lines after the battle play before its result. A tree that ends lets go of
/// whatever it still holds, so a dialog that only talks lets the stage's battle begin.
/// </summary>
public abstract class Dialog_Base : MonoBehaviour
{
    public delegate void CustomAction(VoidDelegate onFinish);

    private const int MaxOptions = 3;

    private NTree m_root = new NTree(DialogStep.Root);
    private NTree m_current;
    private StageData m_stage;
    private Transform m_view;
    private bool m_started = false;
    private bool m_finished = false;
    private bool m_holdingStart = false;
    private bool m_holdingEnd = false;
    // set by the battle's end event, handled on the next Update
    private bool m_endReached = false;

    /// <summary>
    /// The portrait key of the player's character; without a player, that of the stage's player slot.
    /// </summary>
    public static string Portrait
    {
        get
        {
            CharacterData character = MainGameRoot.s_playerData != null ? MainGameRoot.s_playerData.GetCurrentCharacter() : null;
            if(character != null)
                return GetCharacterPortrait(character.ID);
            StageData stage = GetStage();
            if(stage != null)
            {
                foreach(StageCasterData caster in stage.m_casters)
                {
                    if(caster.m_isPlayer)
                        return GetCharacterPortrait(caster.m_characterID);
                }
            }
            return "Unknown";
        }
    }

    private static StageData GetStage()
    {
        StageData stage = null;
        if(MainGameRoot.s_gameData != null && DB_Level.s_stageDataMap != null)
            DB_Level.s_stageDataMap.TryGetValue(MainGameRoot.s_gameData.m_stageID, out stage);
        return stage;
    }

    private static string GetCharacterPortrait(short characterID)
    {
        CharacterField field;
        return DB_Character.CharacterMap.TryGetValue(characterID, out field) ? field.m_resourceName : "Unknown";
    }

    /// <summary>
    /// The portrait key of the stage's index-th caster (the player's own for the player's slot).
    /// </summary>
    protected string GetPortrait(int index)
    {
        if(m_stage == null || index < 0 || index >= m_stage.m_casters.Count)
            return "Unknown";
        StageCasterData caster = m_stage.m_casters[index];
        return caster.m_isPlayer ? Portrait : GetCharacterPortrait(caster.m_characterID);
    }

    protected NTree GetRoot()
    {
        return m_root;
    }

    /// <summary>
    /// Shows a line and goes straight on. No speaker and an empty line removes every line shown.
    /// </summary>
    protected NTree AddConversationInstruction(NTree parent, string portrait, string text, int side = 0)
    {
        NTree node = new NTree(DialogStep.Conversation);
        node.m_portrait = portrait;
        node.m_text = text;
        node.m_side = side;
        return parent.Add(node);
    }

    /// <summary>
    /// Shows a line and goes on after a tap.
    /// </summary>
    protected NTree AddConversationAndWaitingInstruction(NTree parent, string portrait, string text, int side = 0)
    {
        NTree node = AddConversationInstruction(parent, portrait, text, side);
        node.m_step = DialogStep.ConversationAndWaiting;
        return node;
    }

    /// <summary>
    /// Offers the choices that are not null; the steps added to the returned node are, in order,
    /// the branches of the choices.
    /// </summary>
    protected NTree AddConversationWithOptionsInstruction(NTree parent, string portrait, string option1, string option2, string option3 = null)
    {
        NTree node = new NTree(DialogStep.Options);
        node.m_portrait = portrait;
        foreach(string option in new string[] { option1, option2, option3 })
        {
            if(option != null)
                node.m_options.Add(option);
        }
        return parent.Add(node);
    }

    protected NTree AddBeginBattleInstruction(NTree parent)
    {
        return parent.Add(new NTree(DialogStep.BeginBattle));
    }

    /// <summary>
    /// Waits for the battle's end and holds it there. After a defeat the dialog ends, unless
    /// afterDefeat is set.
    /// </summary>
    protected NTree AddWaitForEndInstruction(NTree parent, bool afterDefeat = false)
    {
        NTree node = parent.Add(new NTree(DialogStep.WaitForEnd));
        node.m_afterDefeat = afterDefeat;
        return node;
    }

    protected NTree AddGiveBackInstruction(NTree parent)
    {
        return parent.Add(new NTree(DialogStep.GiveBack));
    }

    /// <summary>
    /// Calls the action; the dialog goes on when the action calls back.
    /// </summary>
    protected NTree AddCustomInstruction(NTree parent, CustomAction action)
    {
        NTree node = parent.Add(new NTree(DialogStep.Custom));
        node.m_action = action;
        return node;
    }

    void Awake()
    {
        m_stage = GetStage();
        GameObject root = GameObject.Find("UI Root");
        m_view = root != null ? root.transform.Find("Dialog") : null;
        if(m_view != null)
        {
            UIEventListener.Get(m_view.Find("Next").gameObject).onClick = OnNextClicked;
            for(int i = 0; i < MaxOptions; ++i)
                UIEventListener.Get(m_view.Find("Options/Option" + (i + 1)).gameObject).onClick = OnOptionClicked;
            Clear();
        }
        if(BattleRoot.This != null)
        {
            BattleRoot.This.HoldBattle();
            m_holdingStart = true;
        }
    }

    void Update()
    {
        if(!m_started)
        {
            // The subclass's Start has built the tree by now.
            m_started = true;
            if(m_view == null)
            {
                Debug.LogError("No conversation view");
                Finish();
                return;
            }
            Run(m_root);
        }
        else if(m_endReached)
        {
            m_endReached = false;
            OnBattleEnded();
        }
    }

    void OnDestroy()
    {
        if(BattleRoot.s_battleHandler != null)
            BattleRoot.s_battleHandler.UnregisterSilentEvent(BattleEventType.BE_EndBattle, this);
    }

    private void Run(NTree node)
    {
        m_current = node;
        if(node == null)
        {
            Finish();
            return;
        }
        switch(node.m_step)
        {
        case DialogStep.Root:
            Next(0);
            break;
        case DialogStep.Conversation:
            ShowLine(node);
            Next(0);
            break;
        case DialogStep.ConversationAndWaiting:
            ShowLine(node);
            m_view.Find("Next").gameObject.SetActive(true);
            break;
        case DialogStep.Options:
            ShowOptions(node);
            break;
        case DialogStep.BeginBattle:
            m_view.gameObject.SetActive(false);
            Release();
            Next(0);
            break;
        case DialogStep.WaitForEnd:
            WaitForEnd();
            break;
        case DialogStep.GiveBack:
            Release();
            Next(0);
            break;
        case DialogStep.Custom:
            node.m_action(delegate
            {
                // a late or second call does not move the dialog again
                if(m_current == node)
                    Next(0);
            });
            break;
        }
    }

    private void Next(int index)
    {
        NTree node = m_current;
        Run(index < node.m_children.Count ? node.m_children[index] : null);
    }

    private void ShowLine(NTree node)
    {
        if(node.m_portrait == null && string.IsNullOrEmpty(node.m_text))
        {
            Clear();
            return;
        }
        m_view.gameObject.SetActive(true);
        Transform bubble = m_view.Find(node.m_side == 0 ? "Left" : "Right");
        bubble.gameObject.SetActive(true);
        bubble.Find("Portrait").GetComponent<UISprite>().spriteName = node.m_portrait;
        bubble.Find("Text").GetComponent<UILabel>().text = node.m_text;
    }

    private void ShowOptions(NTree node)
    {
        m_view.gameObject.SetActive(true);
        Transform bubble = m_view.Find("Right");
        bubble.gameObject.SetActive(true);
        bubble.Find("Portrait").GetComponent<UISprite>().spriteName = node.m_portrait;
        // the choices take the place of the chooser's line
        bubble.Find("Text").GetComponent<UILabel>().text = string.Empty;
        for(int i = 0; i < MaxOptions; ++i)
        {
            Transform option = m_view.Find("Options/Option" + (i + 1));
            option.gameObject.SetActive(i < node.m_options.Count);
            if(i < node.m_options.Count)
                option.Find("Label").GetComponent<UILabel>().text = node.m_options[i];
        }
    }

    /// <summary>
    /// Removes every line and choice shown.
    /// </summary>
    private void Clear()
    {
        foreach(string side in new string[] { "Left", "Right" })
        {
            Transform bubble = m_view.Find(side);
            if(bubble.gameObject.activeSelf)
                bubble.Find("Text").GetComponent<UILabel>().text = string.Empty;
            bubble.gameObject.SetActive(false);
        }
        for(int i = 0; i < MaxOptions; ++i)
            m_view.Find("Options/Option" + (i + 1)).gameObject.SetActive(false);
        m_view.Find("Next").gameObject.SetActive(false);
    }

    private void OnNextClicked(GameObject go)
    {
        if(m_current == null || m_current.m_step != DialogStep.ConversationAndWaiting)
            return;
        go.SetActive(false);
        Next(0);
    }

    private void OnOptionClicked(GameObject go)
    {
        if(m_current == null || m_current.m_step != DialogStep.Options)
            return;
        int index = int.Parse(go.name.Substring("Option".Length)) - 1;
        for(int i = 0; i < MaxOptions; ++i)
            m_view.Find("Options/Option" + (i + 1)).gameObject.SetActive(false);
        Next(index);
    }

    private void WaitForEnd()
    {
        BattleHandler handler = BattleRoot.s_battleHandler;
        if(handler == null)
        {
            Next(0);
            return;
        }
        handler.RegisterSilentEvent(BattleEventType.BE_EndBattle, this, OnEndBattle);
    }

    // Raised inside the battle's last use: the hold is taken before the battle shows its result.
    private void OnEndBattle(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
    {
        BattleRoot.s_battleHandler.UnregisterSilentEvent(BattleEventType.BE_EndBattle, this);
        if(m_current == null || m_current.m_step != DialogStep.WaitForEnd || BattleRoot.This == null)
            return;
        BattleRoot.This.HoldBattle();
        m_holdingEnd = true;
        m_endReached = true;
    }

    private void OnBattleEnded()
    {
        BattleHandler handler = BattleRoot.s_battleHandler;
        Caster player = BattleRoot.FindPlayer(handler, m_stage);
        bool won = player != null && handler.m_battleController.m_winner == player.m_team;
        if(won || m_current.m_afterDefeat)
            Next(0);
        else
            Finish();
    }

    /// <summary>
    /// Lets go of the battle: its start, or its end.
    /// </summary>
    private void Release()
    {
        if(BattleRoot.This == null)
            return;
        if(m_holdingStart)
        {
            m_holdingStart = false;
            BattleRoot.This.GiveBackBattle();
            Debug.Log("The battle begins");
        }
        if(m_holdingEnd)
        {
            m_holdingEnd = false;
            BattleRoot.This.GiveBackBattle();
        }
    }

    private void Finish()
    {
        if(m_finished)
            return;
        m_finished = true;
        m_current = null;
        if(m_view != null)
        {
            Clear();
            m_view.gameObject.SetActive(false);
        }
        Release();
    }
}
