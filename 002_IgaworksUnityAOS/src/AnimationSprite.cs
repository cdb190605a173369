/*
 * Registers a sprite with its SpriteManager on Start, then turns each AnimationData entry's pixel
 * offsets into texture-relative UVs and adds the resulting animation to that sprite. It may then
 * play the default animation, and it applies the stored color. The public methods forward to that
 * sprite, so they need Start to have run first.
 */
using UnityEngine;

public class AnimationSprite : MonoBehaviour {
	
	public SpriteManager spriteManager;
	public Sprite sprite;
	public Vector2 size;
	public Color color;
	public Vector2 lowLeftPos;
	public Vector2 dimensions;
	public bool billboarded;
	public int defaultAnimationIndex;
	public bool startPlay;
	public AnimationData[] animations;

	Vector2 textureSize;
	
	// Use this for initialization
	void Start () {
		sprite = spriteManager.AddSprite(
			gameObject,
			size.x, size.y,
			(int)lowLeftPos.x, (int)lowLeftPos.y,
			(int)dimensions.x, (int)dimensions.y,
			billboarded
		);
		
		textureSize = new Vector2(spriteManager.material.mainTexture.width, spriteManager.material.mainTexture.height);
		
		for (int i = 0; i < animations.Length; ++i) {
			// Pixel values are divided by the texture size, so start.x 256 on a 1024-wide texture
			// gives a UV of 0.25.
			Vector2 startUV = new Vector2(animations[i].start.x / textureSize.x, animations[i].start.y / textureSize.y);
			Vector2 sizeUV = new Vector2(animations[i].cellSize.x / textureSize.x, animations[i].cellSize.y / textureSize.y);
			int cols = animations[i].cols;
			int rows = animations[i].rows;
			// Every grid cell counts as a frame, so 4 cols by 2 rows gives 8 frames.
			int frames = cols * rows;
			int fps = animations[i].fps;
			
			UVAnimation uvAni = new UVAnimation();
			uvAni.BuildUVAnim(startUV, sizeUV, cols, rows, frames, fps);
			uvAni.loopCycles = animations[i].loopCycles;
			uvAni.loopReverse = animations[i].loopReverse;
			uvAni.name = animations[i].name;
			
			sprite.AddAnimation(uvAni);
		}
		
		if (startPlay) {
			PlayAnim(defaultAnimationIndex);
		}
		
		SetColor(color);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayAnim(int index) {
		// Plays by the entry's name, so index must be within the bounds of animations.
		sprite.PlayAnim(animations[index].name);
	}
	
	public void PlayAnim(string aniName) {
		sprite.PlayAnim(aniName);
	}
	
	public void PauseAnim() {
		sprite.PauseAnim();
	}
	
	public void UnpauseAnim() {
		sprite.UnpauseAnim();
	}
	
	public void SetColor(float r, float g, float b, float a) {
		// Inputs use a 0 to 255 scale, so 255 becomes 1.0.
		color = new Color(r/255f, g/255f, b/255f, a/255f);
		sprite.SetColor(color);
	}
	
	public void SetColor(Color setColor) {
		color = setColor;
		sprite.SetColor(color);
	}
}
