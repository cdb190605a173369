/*
 * Pairs a digit's image index with the sprite that shows it.
 */
using UnityEngine;

public class Digit {
	public uint imgIndex_;
	public Sprite sprite_ = null;
}
