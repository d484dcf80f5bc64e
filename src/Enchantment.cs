/// <summary>
/// A permanent whose aura is on while it is active on the ground.
/// </summary>
public abstract class Enchantment : Card
{
    protected override void OnActivated()
    {
        base.OnActivated();
        EffectOnImpl();
    }

    protected override void OnDeactivated()
    {
        base.OnDeactivated();
        EffectOffImpl();
    }

    protected abstract void EffectOnImpl();
    protected abstract void EffectOffImpl();
}
