using System.Collections.Generic;

/// <summary>
/// Weighted random draw over a pool of jewelry: each entry is drawn with a chance of its
/// m_probability over the sum of all weights. Entries with a weight of 0 or less are never drawn.
/// </summary>
public class JewelryDrawer
{
    private List<JewelryField> m_pool = new List<JewelryField>();
    private int m_totalWeight = 0;

    public JewelryDrawer(List<JewelryField> pool)
    {
        foreach (var field in pool)
        {
            if (field.m_probability > 0)
            {
                m_pool.Add(field);
                m_totalWeight += field.m_probability;
            }
        }
    }

    /// <summary>
    /// Draws one entry with the given generator, or null when nothing can be drawn.
    /// </summary>
    public JewelryField Draw(System.Random rng)
    {
        if (m_totalWeight <= 0)
            return null;

        int roll = rng.Next(m_totalWeight);
        foreach (var field in m_pool)
        {
            roll -= field.m_probability;
            if (roll < 0)
                return field;
        }

        return null;
    }
}
