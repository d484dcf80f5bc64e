using System;

/// <summary>
/// One shop entry as the player sees it now: the prices after the current discount, the count
/// with the current bonus, and whether it can be bought at this time.
/// </summary>
public class GoodsData
{
    public int m_id;
    public Attachment m_item;
    public int m_count;

    public int m_priceGold;
    public int m_priceStone;
    public int m_priceHonor;
    public float m_priceMoney;
    public ActivityCoin m_activityCoin;

    public bool m_discounted;
    public bool m_available;

    public static GoodsData BuildGoodsData(GoodsField field)
    {
        DateTime now = DateTime.UtcNow;
        GoodsData data = new GoodsData();
        data.m_id = field.m_id;
        data.m_item = field.m_item;
        data.m_count = (field.m_item != null) ? field.m_item.m_count : 0;
        data.m_priceGold = field.m_priceGold;
        data.m_priceStone = field.m_priceStone;
        data.m_priceHonor = field.m_priceHonor;
        data.m_priceMoney = field.m_priceMoney;
        data.m_activityCoin = field.m_activityCoin;
        data.m_available = field.IsAvailable(now);

        GoodsField.DiscountDefinition discount = field.GetDiscount(now);
        if (discount != null)
        {
            // Only the currencies the entry is priced in are discounted, and never below 0.
            data.m_discounted = true;
            if (field.m_priceGold > 0)
                data.m_priceGold = Math.Max(0, discount.GetDiscountValue(field.m_priceGold));
            if (field.m_priceStone > 0)
                data.m_priceStone = Math.Max(0, discount.GetDiscountValue(field.m_priceStone));
            if (field.m_priceHonor > 0)
                data.m_priceHonor = Math.Max(0, discount.GetDiscountValue(field.m_priceHonor));
            data.m_count = discount.GetBonusValue(data.m_count);
        }

        return data;
    }
}
