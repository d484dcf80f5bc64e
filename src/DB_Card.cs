using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// The card table, read from Resources/Data/CardData.json (a list of PropertyField rows). Cards
/// are created from their row's class name.
/// </summary>
public static class DB_Card
{
    public static Dictionary<int, PropertyField> s_cardMap { get; private set; }

    public static void InitializeDB()
    {
        s_cardMap = new Dictionary<int, PropertyField>();
        TextAsset rawData = Resources.Load("Data/CardData") as TextAsset;
        if (rawData == null)
        {
            return;
        }
        List<PropertyField> rows = JsonConvert.DeserializeObject<List<PropertyField>>(rawData.text);
        if (rows == null)
        {
            return;
        }
        foreach (PropertyField row in rows)
        {
            s_cardMap[row.m_id] = row;
        }
    }

    public static PropertyField GetPropertyFieldByID(int id)
    {
        if (s_cardMap == null)
        {
            InitializeDB();
        }
        PropertyField field;
        return s_cardMap.TryGetValue(id, out field) ? field : null;
    }

    /// <summary>
    /// A new card object for the row of that id, initialized from it; null for an unknown id or
    /// class.
    /// </summary>
    public static Card CreateCard(int id)
    {
        PropertyField field = GetPropertyFieldByID(id);
        if (field == null)
        {
            return null;
        }
        Type type = Type.GetType(field.m_className);
        if (type == null || !typeof(Card).IsAssignableFrom(type) || type.IsAbstract)
        {
            return null;
        }
        Card card = Activator.CreateInstance(type) as Card;
        card.Initialize(field);
        return card;
    }
}
