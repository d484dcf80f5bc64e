// Stand-in for NGUI's UIWidget: the base of every drawn UI element.
using UnityEngine;

public class UIWidget : Object
{
}
