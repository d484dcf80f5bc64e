using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Battle input ("Input Manager" object): a click on a card zooms it, a second click on a zoomed
/// hand card uses it (cast or cycle), the mask's button shows its description, a click on the mask
/// puts it back.
/// Clicks during the zoom transition are ignored.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static float TransitionTime = 0.3f;

    private static InputManager s_this = null;

    private GameObject m_mask;
    private GameObject m_frame;
    private Sprite_Card m_zoomed = null;
    private bool m_inTransition = false;

    void Awake()
    {
        s_this = this;
        m_mask = transform.Find("Mask").gameObject;
        m_frame = transform.Find("Frame").gameObject;
        UIEventListener.Get(m_mask).onClick = OnMaskClicked;
        UIEventListener.Get(transform.Find("Mask/Button").gameObject).onClick = OnExplanationClicked;
        m_mask.SetActive(false);
        m_frame.SetActive(false);
    }

    void OnDestroy()
    {
        if (s_this == this)
        {
            s_this = null;
        }
    }

    public static Sprite_Card GetZoomed()
    {
        return (s_this != null) ? s_this.m_zoomed : null;
    }

    public static void OnCardClicked(Sprite_Card card)
    {
        if (s_this == null || s_this.m_inTransition)
        {
            return;
        }
        if (s_this.m_zoomed == card)
        {
            s_this.UseZoomed();
        }
        else
        {
            s_this.Zoom(card);
        }
    }

    private void Zoom(Sprite_Card card)
    {
        Unzoom();
        m_zoomed = card;
        card.transform.localScale = new Vector3(2f, 2f, 1f);
        m_mask.SetActive(true);
        // A face-down trap shows only what its board face shows.
        SetFrameText("Frame/Title", card.IsFaceDown() ? "Trap" : card.m_card.GetProperty().m_name);
        SetFrameText("Frame/Explanation", card.IsFaceDown() ? "" : card.m_card.GetProperty().m_description);
        StartCoroutine(Transition());
    }

    /// <summary>
    /// Shows a list of cards (a pile, the nether, revealed cards) in the frame until the mask is
    /// clicked.
    /// </summary>
    public static void ShowCards(string title, List<Card> cards)
    {
        if (s_this == null)
        {
            return;
        }
        s_this.Unzoom();
        List<string> names = new List<string>();
        foreach (Card card in cards)
        {
            names.Add(card.GetProperty().m_name);
        }
        s_this.m_mask.SetActive(true);
        s_this.m_frame.SetActive(true);
        s_this.SetFrameText("Frame/Title", title);
        s_this.SetFrameText("Frame/Explanation", (names.Count > 0) ? string.Join(", ", names) : "-");
    }

    private void Unzoom()
    {
        if (m_zoomed != null)
        {
            m_zoomed.transform.localScale = Vector3.one;
        }
        m_zoomed = null;
        m_mask.SetActive(false);
        m_frame.SetActive(false);
    }

    private void UseZoomed()
    {
        Card card = m_zoomed.m_card;
        Unzoom();
        StartCoroutine(Transition());
        BattleRoot root = BattleRoot.This;
        if (root != null)
        {
            root.PlayerUse(card);
        }
    }

    private void OnMaskClicked(GameObject go)
    {
        if (!m_inTransition)
        {
            Unzoom();
            StartCoroutine(Transition());
        }
    }

    /// <summary>
    /// The button on the zoomed card shows its description.
    /// </summary>
    private void OnExplanationClicked(GameObject go)
    {
        if (m_zoomed != null)
        {
            m_frame.SetActive(true);
        }
    }

    private IEnumerator Transition()
    {
        m_inTransition = true;
        yield return new WaitForSeconds(TransitionTime);
        m_inTransition = false;
    }

    private void SetFrameText(string path, string text)
    {
        Transform t = transform.Find(path);
        UILabel label = (t != null) ? t.GetComponent<UILabel>() : null;
        if (label != null)
        {
            label.text = text;
        }
    }
}
