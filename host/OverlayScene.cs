// Stand-in for the overlay objects of the Battle and Tutorial scenes (SCTManager, UIEffectManager) and the status prefabs they show on cards.
using UnityEngine;

public static class OverlayScene
{
    public static readonly string[] StatusPrefabs = {
        "Prefabs/Battle/Seal", "Prefabs/Effect/Status/Ignite", "Prefabs/Effect/Status/Absorb",
        "Prefabs/Effect/Status/Block", "Prefabs/Effect/Status/Regenerate", "Prefabs/Effect/Status/Resilience" };

    // The two managers, each on its own object; added after BattleRoot, whose Start makes the
    // battle handler they register on.
    public static void Build()
    {
        RegisterPrefabs();
        new GameObject("SCTManager").AddComponent<SCTManager>();
        new GameObject("UIEffectManager").AddComponent<UIEffectManager>();
    }

    // The status visuals: blank placeholders that say when they appear on a card and when they go.
    public static void RegisterPrefabs()
    {
        foreach (string path in StatusPrefabs)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            EngineHost.RegisterPrefab(path, () => new GameObject(name, typeof(UIWidget), typeof(StatusPlaceholder)));
        }
    }
}
