// Stand-in for a status visual's art (an animated picture on a card): prints when it appears in the scene and when it goes.
using UnityEngine;

public class StatusPlaceholder : MonoBehaviour
{
    void OnEnable() { EngineHost.Show(this, "visual", "on"); }

    void OnDestroy() { EngineHost.Show(this, "visual", "off"); }
}
