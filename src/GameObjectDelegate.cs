using UnityEngine;

/// <summary>
/// A callback that receives the GameObject it concerns.
/// </summary>
public delegate void GameObjectDelegate(GameObject go);
