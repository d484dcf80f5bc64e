/*
 * Holds a face-down reward that is either a spell card or a jewelry item, built from a prefab by
 * SetCardID or SetJewelryID, which also hook tap and long-press from a LongPressListener on the
 * same object. The first tap plays a rarity effect, fires the caller's callback once and, after a
 * 0.5 s delay, flips the anchor through Rotate. Later taps or long presses show the detail view. A
 * static flag shared by every anchor blocks detail views while any flip is under way.
 */
using UnityEngine;

public class Sprite_CardAnchor : MonoBehaviour
{
    private PropertyField m_propField;
    private JewelryField m_jewelryField;
    private short m_level;
    private GameObjectDelegate m_onClicked;
    /// <summary>
    /// Static, so it is shared by all anchors: any anchor's first tap sets it, and it clears only
    /// when a Rotate finishes.
    /// </summary>
    private static bool s_rotating = false;

    public bool m_opened { get; private set; }

    public void SetJewelryID(int key, GameObjectDelegate onClicked)
    {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Main/Character/Passive");
        GameObject jewelryObject = UITools.AddGameObject(prefab, transform);
        Sprite_Jewelry jewelry = jewelryObject.GetComponent<Sprite_Jewelry>();
        jewelry.SetInfo(JewelryData.GetIDFromKey(key), JewelryData.GetLevelFromKey(key));

        m_propField = null;
        m_jewelryField = jewelry.m_field;
        // Only the jewelry path records a level, which PassiveDetail.Show needs; SetCardID leaves
        // m_level untouched.
        m_level = jewelry.m_level;
        m_onClicked = onClicked;
        GetComponent<LongPressListener>().m_onClick += OnClicked;
        GetComponent<LongPressListener>().m_onLongPress += OnLongPressed;
    }

    public void SetCardID(int id, GameObjectDelegate onClicked)
    {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Main/Character/Card");
        GameObject cardObject = UITools.AddGameObject(prefab, transform);
        Sprite_StaticCard card = cardObject.GetComponent<Sprite_StaticCard>();
        card.SetInfo(id);
        card.HideAllCount();

        m_propField = card.m_propField;
        m_jewelryField = null;
        m_onClicked = onClicked;
        GetComponent<LongPressListener>().m_onClick += OnClicked;
        GetComponent<LongPressListener>().m_onLongPress += OnLongPressed;
    }

    public void ForceClick()
    {
        // Runs the same path as a tap, passing this anchor's own object as the sender.
        OnClicked(gameObject);
    }

    void OnClicked(GameObject go)
    {
        if (!m_opened)
        {
            // Rarity comes from the card field when it is set, otherwise from the jewelry field.
            PlayEffectByRarity(transform.parent, m_propField != null ? m_propField.m_rarity : m_jewelryField.m_rarity);
            s_rotating = true;
            StartCoroutine(WaitForSecondAndDo(0.5f, BeginRotate));
            // Set at once, before the delayed flip, so a second tap during the delay falls to the
            // else branch, where s_rotating blocks the detail view.
            m_opened = true;

            if (m_onClicked != null)
            {
                m_onClicked(go);
                // Cleared after the call so the callback fires at most once per setup.
                m_onClicked = null;
            }
        }
        else if (!s_rotating)
        {
            if (m_propField != null)
            {
                CardDetail.Show(m_propField);
            }
            else if (m_jewelryField != null)
            {
                PassiveDetail.Show(m_jewelryField, m_level);
            }
        }
    }

    void OnLongPressed(GameObject go)
    {
        if (m_opened && !s_rotating)
        {
            if (m_propField != null)
            {
                CardDetail.Show(m_propField);
            }
            else if (m_jewelryField != null)
            {
                PassiveDetail.Show(m_jewelryField, m_level);
            }
        }
    }

    void BeginRotate()
    {
        Rotate.Begin(transform, Vector3.up, 180, 0, 0.5f, Rotate.Method.Damping_Type1, OnFinishRotation);
    }

    void OnFinishRotation(GameObject go)
    {
        s_rotating = false;
    }

    protected System.Collections.IEnumerator WaitForSecondAndDo(float seconds, VoidDelegate onDone)
    {
        yield return new WaitForSeconds(seconds);
        if (onDone != null)
            onDone();
    }

    void PlayEffectByRarity(Transform parent, CardRarity rarity)
    {
        GameObject emitPrefab = Resources.Load<GameObject>("Prefabs/Main/Draw/EmitWord");
        GameObject emit = null;

        // Common plays only a particle. The higher rarities also spawn the word effect and shake
        // the camera with a first argument of 30, 75 and 120 respectively, and Legendary passes
        // 5.2 instead of 2 to the word effect. Any other value shows nothing.
        switch (rarity)
        {
            case CardRarity.CR_Common:
                UIParticle.Play("Prefabs/Effect/UI/OpenCardWhite", parent);
                break;
            case CardRarity.CR_Rare:
                UIParticle.Play("Prefabs/Effect/UI/OpenCardGreen", parent);
                emit = UITools.AddGameObject(emitPrefab, parent);
                emit.GetComponent<Sprite_EmitWord>().Begin("Rare", 2);
                MainGameRoot.ShakeCamera(30.0f, 7, 0.5f);
                break;
            case CardRarity.CR_Miracle:
                UIParticle.Play("Prefabs/Effect/UI/OpenCardBlue", parent);
                emit = UITools.AddGameObject(emitPrefab, parent);
                emit.GetComponent<Sprite_EmitWord>().Begin("Miracle", 2);
                MainGameRoot.ShakeCamera(75.0f, 7, 0.5f);
                break;
            case CardRarity.CR_Legendary:
                UIParticle.Play("Prefabs/Effect/UI/OpenCardOrange", parent);
                emit = UITools.AddGameObject(emitPrefab, parent);
                emit.GetComponent<Sprite_EmitWord>().Begin("Legendary", 5.2f);
                MainGameRoot.ShakeCamera(120.0f, 7, 0.5f);
                break;
            default:
                break;
        }
    }
}
