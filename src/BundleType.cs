/// <summary>
/// The asset bundles downloaded at start-up.
/// </summary>
public enum BundleType
{
        Cards,
        Jewelry,
        Atlas,
        Fonts,
        Character,
        Sound,
        Effect,
        Skin,
        Widget,
        Updatable
}
