using System;

/// <summary>
/// Element bits. A card or a jewel can carry several elements, so values are combined and tested
/// with & (JewelryField.CanConsume, the element counts of a deck).
/// </summary>
[Flags]
public enum CardElement
{
    CE_None     = 0,
    CE_Nature   = 1 << 0,
    CE_Fire     = 1 << 1,
    CE_Earth    = 1 << 2,
    CE_Water    = 1 << 3,
    CE_Dark     = 1 << 4,
}
