/*
 * Keeps effect objects on battle card sprites in step with seals, ignites and some card passives.
 * Start subscribes to attach, detach, activate and deactivate events. Each four-argument handler
 * filters by effect or ability and, for Card invokers, passes AddEvent a SilenctEventParam
 * carrying the one-argument overload that does the work. Attaching loads a prefab, spawns a copy
 * under the card's Anchor/CardFront and records it under the effect object and the card. Detaching
 * looks up the same pair and removes that copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIEffectManager : SilentBehaviour
{
    /// <summary>
    /// Outer key is the attached effect or passive object, inner key the card it sits on, and the
    /// value is the spawned copy; there is at most one copy per pair, and an outer entry is dropped
    /// once its inner map is empty.
    /// </summary>
    Dictionary<BattleObject, Dictionary<Card, GameObject>> m_effectMap = new Dictionary<BattleObject, Dictionary<Card, GameObject>>();
    /// <summary>
    /// Same card-to-copy layout, keyed by ability value instead of by object.
    /// </summary>
    Dictionary<CardAbility, Dictionary<Card, GameObject>> m_abilityEffectMap = new Dictionary<CardAbility, Dictionary<Card, GameObject>>();

    // This samples:
    //     - attached objects
    //     - passives

    private bool AddToMultiMap(BattleObject key, Card card, GameObject obj)
    {
        // Returns false and changes nothing when the card already has a copy under this key, so
        // the first copy stays and the caller must discard the new one; a new key gets a fresh
        // inner map holding only this card.
        if (!m_effectMap.ContainsKey(key))
        {
            Dictionary<Card, GameObject> cardMap = new Dictionary<Card, GameObject>();
            cardMap.Add(card, obj);
            m_effectMap.Add(key, cardMap);
        }
        else
        {
            Dictionary<Card, GameObject> cardMap = m_effectMap[key];
            if (cardMap.ContainsKey(card))
            {
                return false;
            }
            cardMap.Add(card, obj);
        }
        return true;
    }


    /// <summary>
    /// Ability-keyed twin of the object-keyed add, with the same rule: false for an existing key
    /// and card pair, and nothing is replaced.
    /// </summary>
    private bool AddToMultiMap(CardAbility key, Card card, GameObject obj)
    {
        if (!m_abilityEffectMap.ContainsKey(key))
        {
            Dictionary<Card, GameObject> cardMap = new Dictionary<Card, GameObject>();
            cardMap.Add(card, obj);
            m_abilityEffectMap.Add(key, cardMap);
        }
        else
        {
            Dictionary<Card, GameObject> cardMap = m_abilityEffectMap[key];
            if (cardMap.ContainsKey(card))
            {
                return false;
            }
            cardMap.Add(card, obj);
        }
        return true;
    }

    /// <summary>
    /// Hands back the copy for the key and card pair and drops the pair, removing the outer entry
    /// once its inner map is empty; returns null when the pair was never recorded.
    /// </summary>
    private GameObject RemoveFromMultiMap(BattleObject key, Card card)
    {
        if (m_effectMap.ContainsKey(key))
        {
            Dictionary<Card, GameObject> cardMap = m_effectMap[key];
            if (cardMap.ContainsKey(card))
            {
                GameObject go = cardMap[card];
                cardMap.Remove(card);
                if (cardMap.Count == 0)
                {
                    m_effectMap.Remove(key);
                }
                return go;
            }
        }

        return null;
    }

    void Start()
    {
        BattleHandler handler = BattleRoot.s_battleHandler;
        {
            SilentEventHandler eventHandler = new SilentEventHandler(OnObjectAttached);
            handler.RegisterSilentEvent(BattleEventType.BE_Object_OnAttached, this, eventHandler, null, null);
            eventHandler = new SilentEventHandler(OnObjectDetached);
            handler.RegisterSilentEvent(BattleEventType.BE_Object_OnDetached, this, eventHandler, null, null);
        }

        {
            SilentEventHandler eventHandler = new SilentEventHandler(OnPassiveActivated);
            handler.RegisterSilentEvent(BattleEventType.BE_Passive_OnActivated, this, eventHandler, null, null);
            eventHandler = new SilentEventHandler(OnPassiveDeactivated);
            handler.RegisterSilentEvent(BattleEventType.BE_Passive_OnDeactivated, this, eventHandler, null, null);
        }
    }

    private void OnObjectAttached(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
    {
        BattleEventDesc_AttachObject desc = (BattleEventDesc_AttachObject)eventDesc;
        // Seal is tested before Ignite; an attachment of any other type, or on an invoker that is
        // not a card, is not forwarded.
        if (desc.m_attachedObject is SealEffect && invoker is Card)
        {
            AddEvent(new SilenctEventParam(invoker, eventDesc, response, data, new SilentEventDelegate(this.OnSealAttached)));
        }
        else if (desc.m_attachedObject is IgniteEffect && invoker is Card)
        {
            AddEvent(new SilenctEventParam(invoker, eventDesc, response, data, new SilentEventDelegate(this.OnIgniteAttached)));
        }
    }

    private void OnPassiveActivated(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
    {
        BattleEventDesc_CardPassive desc = (BattleEventDesc_CardPassive)eventDesc;
        if (invoker is Card)
        {
            // Chosen by ability value here, while deactivation filters by the passive's runtime
            // type; both key on the same m_cardPassive object, which lets deactivation find the
            // copy made at activation.
            if (desc.m_cardAbility == CardAbility.CA_Block)
            {
                AddEvent(new SilenctEventParam(invoker, eventDesc, response, data, new SilentEventDelegate(this.OnBlockActivated)));
            }
            else if (desc.m_cardAbility == CardAbility.CA_Absorb)
            {
                AddEvent(new SilenctEventParam(invoker, eventDesc, response, data, new SilentEventDelegate(this.OnAbsorbActivated)));
            }
            else if (desc.m_cardAbility == CardAbility.CA_Regenerate)
            {
                AddEvent(new SilenctEventParam(invoker, eventDesc, response, data, new SilentEventDelegate(this.OnRegenerateActivated)));
            }
        }
    }

    private void OnSealAttached(SilenctEventParam eventParam)
    {
        BattleEventDesc_AttachObject desc = (BattleEventDesc_AttachObject)eventParam.m_eventDesc;
        // Resources.Load returns null when no prefab exists at this path; the attach helper then
        // skips the card, so a later detach finds nothing and logs.
        GameObject seal = Resources.Load<GameObject>("Prefabs/Battle/Seal");
        OnObjectAttached((Card)eventParam.m_invoker, desc.m_attachedObject, seal);
    }

    private void OnIgniteAttached(SilenctEventParam eventParam)
    {
        BattleEventDesc_AttachObject desc = (BattleEventDesc_AttachObject)eventParam.m_eventDesc;
        GameObject ignite = Resources.Load<GameObject>("Prefabs/Effect/Status/Ignite");
        OnObjectAttached((Card)eventParam.m_invoker, desc.m_attachedObject, ignite);
    }

    private void OnAbsorbActivated(SilenctEventParam eventParam)
    {
        BattleEventDesc_CardPassive desc = (BattleEventDesc_CardPassive)eventParam.m_eventDesc;
        GameObject obj = Resources.Load<GameObject>("Prefabs/Effect/Status/Absorb");
        // Keyed by the passive object rather than the ability, so the deactivate path can remove
        // it with the same key.
        OnObjectAttached((Card)eventParam.m_invoker, desc.m_cardPassive, obj);
    }

    private void OnBlockActivated(SilenctEventParam eventParam)
    {
        BattleEventDesc_CardPassive desc = (BattleEventDesc_CardPassive)eventParam.m_eventDesc;
        GameObject obj = Resources.Load<GameObject>("Prefabs/Effect/Status/Block");
        OnObjectAttached((Card)eventParam.m_invoker, desc.m_cardPassive, obj);
    }

    private void OnRegenerateActivated(SilenctEventParam eventParam)
    {
        BattleEventDesc_CardPassive desc = (BattleEventDesc_CardPassive)eventParam.m_eventDesc;
        GameObject obj = Resources.Load<GameObject>("Prefabs/Effect/Status/Regenerate");
        OnObjectAttached((Card)eventParam.m_invoker, desc.m_cardPassive, obj);
    }

    private void OnResilienceActivated(SilenctEventParam eventParam)
    {
        BattleEventDesc_CardPassive desc = (BattleEventDesc_CardPassive)eventParam.m_eventDesc;
        GameObject obj = Resources.Load<GameObject>("Prefabs/Effect/Status/Resilience");
        // Keyed by ability in m_abilityEffectMap, which the deactivation path never reads.
        OnObjectAttached((Card)eventParam.m_invoker, desc.m_cardAbility, obj);
    }

    /// <summary>
    /// Spawns one copy of the template on the card's sprite and records it under the object and
    /// card pair; nothing happens when the card has no sprite or the template is null. Example: if
    /// the same seal object reports attaching to one card twice, the second copy is destroyed at
    /// once and the first remains.
    /// </summary>
    private void OnObjectAttached(Card card, BattleObject obj, GameObject template)
    {
        Sprite_Card gscard = BattleRoot.GetScript(card);
        if (gscard != null && template != null)
        {
            GameObject go = UITools.AddGameObject(template, gscard.transform.Find("Anchor/CardFront"));
            if (!AddToMultiMap(obj, card, go))
            {
                GameObject.Destroy(go);
            }
        }
    }

    /// <summary>
    /// Same spawn-then-record steps as the object-keyed version, recorded in the ability-keyed map
    /// instead.
    /// </summary>
    private void OnObjectAttached(Card card, CardAbility ability, GameObject template)
    {
        Sprite_Card gscard = BattleRoot.GetScript(card);
        if (gscard != null && template != null)
        {
            GameObject go = UITools.AddGameObject(template, gscard.transform.Find("Anchor/CardFront"));
            if (!AddToMultiMap(ability, card, go))
            {
                GameObject.Destroy(go);
            }
        }
    }

    private void OnObjectDetached(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
    {
        BattleEventDesc_AttachObject desc = (BattleEventDesc_AttachObject)eventDesc;
        // Filters on the same two effect types the attach path spawns copies for, so removal runs
        // only for effects that may have one.
        if (desc.m_attachedObject is SealEffect || desc.m_attachedObject is IgniteEffect)
        {
            if (invoker is Card)
            {
                AddEvent(new SilenctEventParam(invoker, eventDesc, response, data, new SilentEventDelegate(this.OnObjectDetached)));
            }
        }
    }

    private void OnObjectDetached(SilenctEventParam eventParam)
    {
        BattleEventDesc_AttachObject desc = (BattleEventDesc_AttachObject)eventParam.m_eventDesc;
        BattleObject obj = desc.m_attachedObject;
        Card card = (Card)eventParam.m_invoker;
        // Removal needs the same attached object and card that were used when attaching; otherwise
        // no entry is found.
        GameObject go = RemoveFromMultiMap(obj, card);
        if (go != null)
        {
            UITools.RemoveGameObject(go);
        }
        else
        {
            // Reached when nothing was recorded for this pair, for example when the attach was
            // skipped because the card had no sprite or the prefab failed to load, or on a second
            // detach of the same pair.
            Debug.Log("----------------------Problem when detaching effect!!----------------------");
        }
    }

    private void OnPassiveDeactivated(BattleObject invoker, BattleEventDesc eventDesc, Response response, object data)
    {
        BattleEventDesc_CardPassive desc = (BattleEventDesc_CardPassive)eventDesc;
        CardPassive obj = desc.m_cardPassive;
        if (invoker is Card)
        {
            // Matches the three passive types whose activation spawns a copy; other passives are
            // not forwarded.
            if (obj is Absorb || obj is Block || obj is Regenerate)
            {
                AddEvent(new SilenctEventParam(invoker, eventDesc, response, data, new SilentEventDelegate(this.OnPassiveDeactivated)));
            }
        }
    }

    private void OnPassiveDeactivated(SilenctEventParam eventParam)
    {
        BattleEventDesc_CardPassive desc = (BattleEventDesc_CardPassive)eventParam.m_eventDesc;
        BattleObject obj = desc.m_cardPassive;
        Card card = (Card)eventParam.m_invoker;
        // The passive object is the key used at activation, so this finds the copy spawned for
        // Absorb, Block or Regenerate on this card.
        GameObject go = RemoveFromMultiMap(obj, card);
        if (go != null)
        {
            UITools.RemoveGameObject(go);
        }
        else
        {
            Debug.Log("----------------------Problem when detaching card passive effect!!----------------------");
        }
    }
}
