/*
 * Shows a modal message loaded from a prefab. Each static Show method builds the dialog through
 * Create and then stores one callback, and sometimes a data object, on the new instance. Setup
 * writes the text and shows either the Yes and No buttons or the OK button, wiring each click to a
 * handler. A click destroys the dialog's GameObject and then calls whichever stored callbacks are
 * set.
 */
using UnityEngine;

/// <summary>
/// A modal message with Yes/No or OK buttons (the prefab Prefabs/Common/MessageDialog: a
/// "Text" label and the buttons "Yes", "No" and "OK", each with a "Label"). A click on a button
/// closes the dialog, then calls back.
/// </summary>
public class MessageDialog : MonoBehaviour
{
        /// <summary>
        /// Each Show method sets at most one of these four callbacks; the handlers test every one
        /// for null, so unset ones are skipped.
        /// </summary>
        BoolDelegate m_onAnswer;
        BoolObjectDelegate m_onAnswerData;
        VoidDelegate m_onClose;
        ObjectDelegate m_onCloseData;
        /// <summary>
        /// Handed back unchanged to the data-taking callbacks.
        /// </summary>
        object m_data;

        public static void Show(string text)
        {
                Create(text, false);
        }

        public static void ShowNoOpt(string text, VoidDelegate onClose)
        {
                MessageDialog dialog = Create(text, false);
                dialog.m_onClose = onClose;
        }

        public static void ShowBegin(string text, BoolDelegate onAnswer)
        {
                MessageDialog dialog = Create(text, true);
                dialog.m_onAnswer = onAnswer;
        }

        public static void ShowBegin(string text, BoolObjectDelegate onAnswer, object data)
        {
                MessageDialog dialog = Create(text, true);
                dialog.m_onAnswerData = onAnswer;
                dialog.m_data = data;
        }

        public static void ShowNoOptBegin(string text, VoidDelegate onClose)
        {
                MessageDialog dialog = Create(text, false);
                dialog.m_onClose = onClose;
        }

        public static void ShowNoOptBegin(string text, ObjectDelegate onClose, object data)
        {
                MessageDialog dialog = Create(text, false);
                dialog.m_onCloseData = onClose;
                dialog.m_data = data;
        }

        static MessageDialog Create(string text, bool yesNo)
        {
                // GetComponent below expects the prefab's root object to carry a MessageDialog.
                GameObject go = UITools.AddGameObject(Resources.Load<GameObject>("Prefabs/Common/MessageDialog"), null);
                MessageDialog dialog = go.GetComponent<MessageDialog>();
                dialog.Setup(text, yesNo);
                return dialog;
        }

        void Setup(string text, bool yesNo)
        {
                transform.Find("Text").GetComponent<UILabel>().text = text;
                SetupButton("Yes", yesNo, OnYes);
                SetupButton("No", yesNo, OnNo);
                // The OK button is shown exactly when Yes and No are hidden.
                SetupButton("OK", !yesNo, OnOK);
        }

        void SetupButton(string name, bool shown, UIEventListener.VoidDelegate onClick)
        {
                // Each named child must exist under the dialog, or reading gameObject from the
                // null result of Find throws.
                GameObject button = transform.Find(name).gameObject;
                button.SetActive(shown);
                if(!shown)
                        return;
                // The button's caption is its own name, so the buttons read Yes, No and OK.
                button.transform.Find("Label").GetComponent<UILabel>().text = name;
                button.GetComponent<UIEventListener>().onClick = onClick;
        }

        void OnYes(GameObject go)
        {
                Answer(true);
        }

        void OnNo(GameObject go)
        {
                Answer(false);
        }

        void Answer(bool value)
        {
                // Unity's Destroy takes effect after the current frame, so the callbacks below
                // still run and m_data can still be read.
                Destroy(gameObject);
                if(m_onAnswer != null)
                        m_onAnswer(value);
                if(m_onAnswerData != null)
                        m_onAnswerData(value, m_data);
        }

        /// <summary>
        /// Runs only on dialogs created without Yes and No, where OK is the sole visible button.
        /// </summary>
        void OnOK(GameObject go)
        {
                Destroy(gameObject);
                if(m_onClose != null)
                        m_onClose();
                if(m_onCloseData != null)
                        m_onCloseData(m_data);
        }
}
