/*
 * Holds a public image index and sprite pair, with no behaviour of its own.
 */
using UnityEngine;

public class GUIDigit
{
	public uint			imgIndex_;
	public GUISprite	sprite_;
}
