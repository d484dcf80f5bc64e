/*
 * Holds one tip's description text, which starts empty rather than null.
 */
using UnityEngine;
using Newtonsoft.Json;

public class TipField
{
    public string m_desc = string.Empty;
}
