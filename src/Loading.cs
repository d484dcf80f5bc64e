using UnityEngine;

/// <summary>
/// The busy overlay: shown from Begin to the matching End, blocking input under it.
/// </summary>
public class Loading : MonoBehaviour {
	static GameObject s_overlay;
	static int s_count;

	public static void Begin() {
		if(s_count++ == 0 || s_overlay == null) {
			GameObject l_prefab = Resources.Load<GameObject>("Prefabs/Main/Common/Loading");
			s_overlay = UITools.AddGameObject(l_prefab, GameObject.Find("UI Root").transform);
		}
	}

	public static void End() {
		if(s_count > 0 && --s_count == 0 && s_overlay != null) {
			Destroy(s_overlay);
			s_overlay = null;
		}
	}
}
