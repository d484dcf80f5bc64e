using UnityEngine;

/// <summary>
/// A progress message (on an object with a UILabel).
/// </summary>
public class Sprite_LoadingText : MonoBehaviour
{
        public void SetText(string text)
        {
                gameObject.SetActive(true);
                GetComponent<UILabel>().text = text;
        }
}
