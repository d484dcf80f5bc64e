/*
 * Drives one purchasable bag tile that shows either a card bag or a jewelry bag. Each SetInfo
 * overload stores its field and nulls the other, so the getters read whichever is set and fall
 * back to empty, zero or BT_Custom_09 when neither is. SetInfo also fills the price label, picks
 * the image using the current UTC time and shows the original price when it differs from the cost.
 * It wires the button tap to the caller's callback, and the image and long presses to a
 * description hint. CreateObject builds the tile from a prefab and calls SetInfo.
 */
using UnityEngine;

public class Sprite_CardBag : MonoBehaviour
{
    public BagField m_bagField;
    public JewelryBagField m_jewelryBagField;
    /// <summary>
    /// Invoked with this component when the buy button is tapped, so the caller can read the bag
    /// through the getters.
    /// </summary>
    public ObjectDelegate m_onClicked;

    public void SetInfo(BagField bagField, ObjectDelegate onClicked)
    {
        m_bagField = bagField;
        m_jewelryBagField = null;
        m_onClicked = onClicked;
        transform.Find("Button/Price").GetComponent<UILabel>().text = GetPriceString(bagField.m_cost);
        // The field chooses the sprite name from the current UTC time, and the image is then
        // loaded from the Bags group through ExternalLoader.
        transform.Find("Image").GetComponent<UI2DSprite>().sprite2D = ExternalLoader.LoadSprite("Bags", bagField.GetSpriteName(System.DateTime.UtcNow));
        // The Discount object appears only when current and original cost differ, and then
        // displays the original price; when they are equal it is hidden.
        if (!bagField.m_cost.EqualTo(bagField.m_origCost))
        {
            transform.Find("Discount").gameObject.SetActive(true);
            transform.Find("Discount/Price").GetComponent<UILabel>().text = GetPriceString(bagField.m_origCost);
        }
        else
        {
            transform.Find("Discount").gameObject.SetActive(false);
        }

        // On the button, a tap goes to m_onClicked and a long press shows the hint; on the image,
        // both gestures show the hint. Handlers are added with +=.
        transform.Find("Button").GetComponent<LongPressListener>().m_onClick += OnButtonClicked;
        transform.Find("Button").GetComponent<LongPressListener>().m_onLongPress += OnShowHints;
        transform.Find("Image").GetComponent<LongPressListener>().m_onClick += OnShowHints;
        transform.Find("Image").GetComponent<LongPressListener>().m_onLongPress += OnShowHints;
    }

    /// <summary>
    /// Same steps as the BagField overload, reading from the jewelry bag field instead.
    /// </summary>
    public void SetInfo(JewelryBagField bagField, ObjectDelegate onClicked)
    {
        m_bagField = null;
        m_jewelryBagField = bagField;
        m_onClicked = onClicked;
        transform.Find("Button/Price").GetComponent<UILabel>().text = GetPriceString(bagField.m_cost);
        transform.Find("Image").GetComponent<UI2DSprite>().sprite2D = ExternalLoader.LoadSprite("Bags", bagField.GetSpriteName(System.DateTime.UtcNow));
        if (!bagField.m_cost.EqualTo(bagField.m_origCost))
        {
            transform.Find("Discount").gameObject.SetActive(true);
            transform.Find("Discount/Price").GetComponent<UILabel>().text = GetPriceString(bagField.m_origCost);
        }
        else
        {
            transform.Find("Discount").gameObject.SetActive(false);
        }

        transform.Find("Button").GetComponent<LongPressListener>().m_onClick += OnButtonClicked;
        transform.Find("Button").GetComponent<LongPressListener>().m_onLongPress += OnShowHints;
        transform.Find("Image").GetComponent<LongPressListener>().m_onClick += OnShowHints;
        transform.Find("Image").GetComponent<LongPressListener>().m_onLongPress += OnShowHints;
    }

    public string GetBagName()
    {
        return m_bagField != null ? m_bagField.m_bagName : m_jewelryBagField != null ? m_jewelryBagField.m_bagName : string.Empty;
    }

    public string GetBagSprite()
    {
        return m_bagField != null ? m_bagField.m_spriteName : m_jewelryBagField != null ? m_jewelryBagField.m_spriteName : string.Empty;
    }

    public string GetEffectName()
    {
        return m_bagField != null ? m_bagField.m_effectName : m_jewelryBagField != null ? m_jewelryBagField.m_effectName : string.Empty;
    }

    public float GetEffectLengthX()
    {
        return m_bagField != null ? m_bagField.m_effectLengthX : m_jewelryBagField != null ? m_jewelryBagField.m_effectLengthX : 0;
    }

    public float GetEffectLengthY()
    {
        return m_bagField != null ? m_bagField.m_effectLengthY : m_jewelryBagField != null ? m_jewelryBagField.m_effectLengthY : 0;
    }

    public float GetEffectLengthZ()
    {
        return m_bagField != null ? m_bagField.m_effectLengthZ : m_jewelryBagField != null ? m_jewelryBagField.m_effectLengthZ : 0;
    }

    public BagType GetBagType()
    {
        return m_bagField != null ? m_bagField.m_bagType : m_jewelryBagField != null ? m_jewelryBagField.m_bagType : BagType.BT_Custom_09;
    }

    void OnButtonClicked(GameObject go)
    {
        if (m_onClicked != null)
            m_onClicked(this);
    }

    void OnShowHints(GameObject go)
    {
        if (m_bagField != null)
        {
            HintDialog.Show(m_bagField.m_description, null);
        }
        else if (m_jewelryBagField != null)
        {
            HintDialog.Show(m_jewelryBagField.m_description, null);
        }
    }

    /// <summary>
    /// Builds a label from gold first, then stone, omitting any amount that is not above zero. For
    /// example, gold 50 and stone 5 give "[gold]50[stone]5", gold 100 and stone 0 give "[gold]100",
    /// and both zero give an empty string.
    /// </summary>
    public string GetPriceString(Currency price)
    {
        string info = string.Empty;
        if (price.m_gold > 0)
        {
            info += "[gold]" + price.m_gold;
        }
        if (price.m_stone > 0)
        {
            info += "[stone]" + price.m_stone;
        }

        return info;
    }

    /// <summary>
    /// Same formatting as the overload above, applied to the stored bag's m_cost; it returns an
    /// empty string when no field is set.
    /// </summary>
    public string GetPriceString()
    {
        string info = string.Empty;
        if (m_bagField != null)
        {
            if (m_bagField.m_cost.m_gold > 0)
            {
                info += "[gold]" + m_bagField.m_cost.m_gold;
            }
            if (m_bagField.m_cost.m_stone > 0)
            {
                info += "[stone]" + m_bagField.m_cost.m_stone;
            }
        }
        else if (m_jewelryBagField != null)
        {
            if (m_jewelryBagField.m_cost.m_gold > 0)
            {
                info += "[gold]" + m_jewelryBagField.m_cost.m_gold;
            }
            if (m_jewelryBagField.m_cost.m_stone > 0)
            {
                info += "[stone]" + m_jewelryBagField.m_cost.m_stone;
            }
        }

        return info;
    }

    /// <summary>
    /// Both overloads load the same Bag prefab; the local position is set after SetInfo has run on
    /// the new object.
    /// </summary>
    public static Sprite_CardBag CreateObject(Transform parent, BagField bagField, Vector3 localPos, ObjectDelegate onClicked)
    {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Main/Draw/Bag");
        Sprite_CardBag comp = UITools.AddGameObject(prefab, parent).GetComponent<Sprite_CardBag>();
        comp.SetInfo(bagField, onClicked);
        comp.transform.localPosition = localPos;
        return comp;
    }

    public static Sprite_CardBag CreateObject(Transform parent, JewelryBagField bagField, Vector3 localPos, ObjectDelegate onClicked)
    {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Main/Draw/Bag");
        Sprite_CardBag comp = UITools.AddGameObject(prefab, parent).GetComponent<Sprite_CardBag>();
        comp.SetInfo(bagField, onClicked);
        comp.transform.localPosition = localPos;
        return comp;
    }
}
