using UnityEngine;

/// <summary>
/// Palette data of a course part or obstacle: the sprite its editor button shows.
/// </summary>
public class ObjectInfo : MonoBehaviour
{
	public Sprite icon;
}
