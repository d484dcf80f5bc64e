using System.Collections.Generic;
using BraveVan;

/// <summary>
/// A step of a story dialog and the steps that may follow it. A step has at most one child,
/// except an option step, whose child i is the branch of option i.
/// </summary>
public class NTree
{
    public DialogStep m_step;
    public NTree m_parent;
    public List<NTree> m_children = new List<NTree>();

    // a speaker's line: its portrait key, text and side (0 left, 1 right)
    public string m_portrait;
    public string m_text;
    public int m_side;
    // the choices of an option step
    public List<string> m_options = new List<string>();
    // a wait for the end that goes on after a defeat too
    public bool m_afterDefeat;
    public Dialog_Base.CustomAction m_action;

    public NTree(DialogStep step)
    {
        m_step = step;
    }

    /// <summary>
    /// Appends a step after this one and returns it.
    /// </summary>
    public NTree Add(NTree child)
    {
        child.m_parent = this;
        m_children.Add(child);
        return child;
    }
}
