using UnityEngine;

/// <summary>
/// Base of the scene-side scripts such as ColliderMgr.
/// </summary>
public class SceneMgr : MonoBehaviour
{
}
