// Stand-in for the Init scene's objects: only what the scripts look up.
using UnityEngine;

public static class InitScene
{
    public static void Build()
    {
        new GameObject("UI Root");
    }
}
