/*
 * Holds one board gem. It owns the gem's main sprite and its optional coin, multiplier, sausage,
 * selection, arrow and hint sprites, through ResMgr load and release calls. It also tracks the
 * gem's type, grid cell and pixel position, and its links to the previous and next cells in the
 * current drag selection. InitType or InitSpecialType must run on a cell whose main sprite is
 * null, and Cleanup releases every sprite so the cell can be initialized again. Animate is driven
 * every frame to replay the idle animation and apply vibration jitter.
 */
using UnityEngine;

public class Cell {
	/// <summary>
	/// Highest cellType_ that InitType has ever assigned, shared by all cells. It only rises;
	/// InitSpecialType and ChangeInto do not update it.
	/// </summary>
	public static uint lastCellType_ = 0;
	
	private Sprite sprite_ = null;
	public Sprite coinSprite_ = null;
	public Sprite multSprite_ = null;
	public Sprite arrowSprite_ = null;
	public Sprite selSprite_ = null;
	public Sprite hintSprite_ = null;
	/// <summary>
	/// Together with prevLinkedSelCell_, forms a doubly linked chain through the cells of the
	/// current selection.
	/// </summary>
	public Cell nextLinkedSelCell_ = null;
	public Cell prevLinkedSelCell_ = null;

	bool selFlag_ = false;

	public bool delFlag_ = false;

	public bool moveFlag_ = false;
	public uint cellType_ = 0;

	public float x_ = 0;
	public float y_ = 0;
	public float tmpX_ = 0;
	public float tmpY_ = 0;
	public float destX_ = 0;
	public float destY_ = 0;
	public float deltaX_ = 0;
	public float deltaY_ = 0;

	public uint cellX_ = 0;
	public uint cellY_ = 0;

	public int gemSkinType_;

	private float leftTimeToAnim_ = 0;
	private float vibrateEngery_;
	private float vibrateDecPerSec_;
	private float vibrateDelay_;
	private float vibrateElapsed_;

	public float deltaTime_ = 0;

	public Sprite sausageSprite_ = null;

	public int bounceCount_ = 0;

	public int linkRefCount_ = 0;
	
	public int hintNo_ = 0;

	public int endingFlag_ = 0;

	public float moveTime_;
	public float alphaTime_;

	/// <summary>
	/// gemSkinType chooses the overlay: 0 is a coin, 1–8 a multiplier, 9 a sausage, and 255 (the
	/// default) none. The avatar loop checks both avatars, and if both have START_BONUS_SCORE, the
	/// second one's value wins.
	/// </summary>
	public void InitType (uint cellX, uint cellY, int score, uint cellType, int gemSkinType = 255) {
		AvatarFeature.Feature af;
		int bonusScore = 0;
		for (int i = 0; i < 2; i++) {
			af = AvatarFeature.FindFeature(Main.I.gamePlay.GetAvatar(i));
			if (af != null) {
				if (af.IsType(AvatarFeature.FeatureType.START_BONUS_SCORE)) {
					bonusScore = af.val_;
				}
			}
		}
		
		// Refuses to re-initialize a cell that still holds a sprite, so Cleanup must run first.
		if (sprite_ != null) {
			Debug.Log ("Error: sprite_ is not null.");
			return;
		}
		
		// Random.Range excludes its upper bound, so the colour count rises with score. With
		// bonusScore 10000, a score of 60000 gives 6 colours and 110000 gives 7. With the
		// six-gems-only item flag the count stops at 6.
		if (cellType == 255) {
			if (Main.I.user.useItemData.item_6gems_only_flag == 1) {
				if (score >= 50000 + bonusScore) {
					cellType_ = (uint)Random.Range (0, 6);	// cell0 ~ cell5	
				} else {
					cellType_ = (uint)Random.Range (0, 5);	// cell0 ~ cell4
				}
			} else {		
				if (score >= 100000 + bonusScore) {
					cellType_ = (uint)Random.Range (0, 7);	// cell0 ~ cell6
				} else if (score >= 50000 + bonusScore) {
					cellType_ = (uint)Random.Range (0, 6);	// cell0 ~ cell5							
				} else {
					cellType_ = (uint)Random.Range (0, 5);	// cell0 ~ cell4
				}
			}
		} else {
			cellType_ = cellType;
		}
		
		if (cellType_ > lastCellType_) {
			lastCellType_ = cellType_;
		}
		
		selFlag_ = false;
		delFlag_ = false;
		
		x_ = Util.GetXOfCell ((int)cellX);
		y_ = Util.GetYOfCell ((int)cellY);
	
		destX_ = x_;
		destY_ = y_;

		cellX_ = cellX;
		cellY_ = cellY;
		
		bounceCount_ = 0;
		linkRefCount_ = 0;		
		hintNo_ = 0;

		moveFlag_ = false;

		SetSprite ();
		
		switch (gemSkinType) {
		case 0:
			coinSprite_ = ResMgr.LoadSprite (
				"gem-coin", 
				x_, 
				y_, 
				Util.Z_LAYER_GEM_COIN, 
				false);
			coinSprite_.PlayAnim("gem-coin-anim");
			break;
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
			// The multiplier overlay shows image gemSkinType - 1, so skin 1 uses frame 0. It is
			// moved to the front so it draws over the gem.
			multSprite_ = ResMgr.LoadSprite (
				"gem-mult", 
				x_, 
				y_, 
				Util.Z_LAYER_GEM_MULT, 
				false);
			multSprite_.manager.MoveToFront (multSprite_);
			multSprite_.SetImgIndex ((uint)(gemSkinType - 1));
			break;
		case 9:
			sausageSprite_ = ResMgr.LoadSprite(
					"gem-sausage",
					x_,
					y_,
					88,
					false);
			sausageSprite_.PlayAnim("gem-sausage-anim");
			break;
		}
		
		this.gemSkinType_ = gemSkinType;
	}
	
	public void InitRandomType (uint cellX, uint cellY, int score, int gemSkinType = 255) {
		InitType (cellX, cellY, score, 255, gemSkinType);
	}
	
	/// <summary>
	/// Special gems use types 7 to 10.
	/// </summary>
	public  void InitSpecialType (uint cellX, uint cellY, uint gemSpecialType) {
		if (sprite_ != null) {
			Debug.Log ("Error: sprite_ is not null.");
			return;
		}		
		
		cellType_ = gemSpecialType;		
		
		selFlag_ = false;
		delFlag_ = false;

		x_ = Util.GetXOfCell ((int)cellX);
		y_ = Util.GetYOfCell ((int)cellY);

		destX_ = x_;
		destY_ = y_;
		
		cellX_ = cellX;
		cellY_ = cellY;
		
		bounceCount_ = 0;
		linkRefCount_ = 0;	
		hintNo_ = 0;

		moveFlag_ = false;

		switch (cellType_) {
		case 7:
			sprite_ = ResMgr.LoadSprite ("gems-special-link", x_, y_, Util.Z_LAYER_GEM, false);
			PlayAnim ("gems-special-link-anim");
			break;
		case 8:
			sprite_ = ResMgr.LoadSprite ("gems-special-line", x_, y_, Util.Z_LAYER_GEM, false);
			PlayAnim ("gems-special-line-anim");
			break;
		case 9:
			if (Main.I.gamePlay.itemHyperFrogFlag) {
				sprite_ = ResMgr.LoadSprite ("gems-special-rand-hyper", x_, y_, Util.Z_LAYER_GEM, false);
				PlayAnim ("gem-special-rand-hyper-anim");
			} else {
				sprite_ = ResMgr.LoadSprite ("gems-special-rand-normal", x_, y_, Util.Z_LAYER_GEM, false);
				PlayAnim ("gem-special-rand-normal-anim");
			}
			break;
		case 10:
			sprite_ = ResMgr.LoadSprite ("gems-special-cham", x_, y_, Util.Z_LAYER_GEM, false);
			PlayAnim ("gem-special-cham-anim");
			break;
		}
	}

	/// <summary>
	/// Does nothing if a sprite already exists. A type outside 0–10 leaves sprite_ null. Type 9
	/// picks the hyper or normal sprite from the current gameplay flag at load time.
	/// </summary>
	void SetSprite () {
		if (sprite_ != null) {
			return;
		}
		switch (cellType_) {
		case 0:
			sprite_ = ResMgr.LoadSprite ("gems-type1", x_, y_, Util.Z_LAYER_GEM, false);
			PlayAnim ("gem-stand-anim");
			break;
		case 1:
			sprite_ = ResMgr.LoadSprite ("gems-type2", x_, y_, Util.Z_LAYER_GEM, false);
			PlayAnim ("gem-stand-anim");
			break;
		case 2:
			sprite_ = ResMgr.LoadSprite ("gems-type3", x_, y_, Util.Z_LAYER_GEM, false);
			PlayAnim ("gem-stand-anim");
			break;
		case 3:
			sprite_ = ResMgr.LoadSprite ("gems-type4", x_, y_, Util.Z_LAYER_GEM, false);
			PlayAnim ("gem-stand-anim");
			break;
		case 4:
			sprite_ = ResMgr.LoadSprite ("gems-type5", x_, y_, Util.Z_LAYER_GEM, false);
			PlayAnim ("gem-stand-anim");
			break;
		case 5:
			sprite_ = ResMgr.LoadSprite ("gems-type6", x_, y_, Util.Z_LAYER_GEM, false);
			PlayAnim ("gem-stand-anim");
			break;
		case 6:
			sprite_ = ResMgr.LoadSprite ("gems-type7", x_, y_, Util.Z_LAYER_GEM, false);
			PlayAnim ("gem-stand-anim");
			break;
		case 7:
			sprite_ = ResMgr.LoadSprite ("gems-special-link", x_, y_, Util.Z_LAYER_GEM, false);
			PlayAnim ("gems-special-link-anim");
			break;
		case 8:
			sprite_ = ResMgr.LoadSprite ("gems-special-line", x_, y_, Util.Z_LAYER_GEM, false);
			PlayAnim ("gems-special-line-anim");
			break;
		case 9:
			if (Main.I.gamePlay.itemHyperFrogFlag) {
				sprite_ = ResMgr.LoadSprite ("gems-special-rand-hyper", x_, y_, Util.Z_LAYER_GEM, false);
				PlayAnim ("gem-special-rand-hyper-anim");
			} else {
				sprite_ = ResMgr.LoadSprite ("gems-special-rand-normal", x_, y_, Util.Z_LAYER_GEM, false);
				PlayAnim ("gem-special-rand-normal-anim");
			}
			break;
		case 10:
			sprite_ = ResMgr.LoadSprite ("gems-special-cham", x_, y_, Util.Z_LAYER_GEM, false);
			PlayAnim ("gem-special-cham-anim");
			break;
		}
	}
	
	/// <summary>
	/// Releases the main sprite and every overlay so the cell can be initialized again.
	/// </summary>
	public void Cleanup () {		
		ResMgr.ReleaseSprite (sprite_);
		sprite_ = null;

		CleanupSkins ();

		CleanupSelSprite ();
		
		CleanupArrowSprite ();

		CleanupHint ();
	}

	void CleanupSelSprite () {
		if (selSprite_ != null) {
			ResMgr.ReleaseSprite (selSprite_);
			selSprite_ = null;
		}
	}
	
	/// <summary>
	/// Clears only this cell's own link fields, so neighbouring cells in the chain keep their
	/// references to it.
	/// </summary>
	public void CancelSel () {
		selFlag_ = false;
		delFlag_ = false;
		nextLinkedSelCell_ = null;
		prevLinkedSelCell_ = null;
		
		CleanupSelSprite ();
		
		CleanupArrowSprite ();
		
		PlayAnim ("gem-stand-anim");
	}

	public void CleanupArrowSprite () {
		if (arrowSprite_ != null) {
			ResMgr.ReleaseSprite (arrowSprite_);
			arrowSprite_ = null;
		}
	}

	public void CleanupHint () {
		if (hintSprite_ != null) {
			ResMgr.ReleaseSprite (hintSprite_);
			hintSprite_ = null;
		}
	}
	
	public void CleanupSkins () {
		if (coinSprite_ != null) {
			ResMgr.ReleaseSprite (coinSprite_);
			coinSprite_ = null;
		}
		if (multSprite_ != null) {
			ResMgr.ReleaseSprite (multSprite_);
			multSprite_ = null;
		}
		if (sausageSprite_ != null) {
			ResMgr.ReleaseSprite (sausageSprite_);
			sausageSprite_ = null;
		}
	}
	
	public bool IsSelFlag () {
		return selFlag_;
	}
	
	/// <summary>
	/// The selection frame is placed 11 pixels up and left of the gem, so the larger frame sits
	/// centred around it.
	/// </summary>
	public void SetSelFlag () {
		if (selFlag_ == true) {
			return;
		}
		
		if (selSprite_ != null) {
			return;
		}
		
		selFlag_ = true;
		
		float x = x_ - 11;
		float y = y_ - 11;
		selSprite_ = ResMgr.LoadSprite (
			"gem-sel", 
			x, 
			y, 
			Util.Z_LAYER_GEM_SEL, 
			false);
		selSprite_.PlayAnim("gem-sel-anim");
		selSprite_.manager.MoveToFront (selSprite_);
	}
	
	public void ResetSelFlag () {
		if (selFlag_ == false) {
			return;
		}

		selFlag_ = false;
		
		if (selSprite_ != null) {
			ResMgr.ReleaseSprite (selSprite_);
			selSprite_ = null;
		}
	}

	public bool IsCoin () {
		if (coinSprite_ != null) {
			return true;
		}
		return false;
	}

	public bool IsSausage() {
		if (sausageSprite_ != null) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Changes the multiplier only when both the new and the current skin are multipliers (1–8) and
	/// the gem is a basic colour. Coin, sausage and no-skin gems are left unchanged.
	/// </summary>
	public void AdjustGemSkinType (int gemSkinType) {
		if (gemSkinType == 255 || gemSkinType == 0 || gemSkinType == 9) {
			return;
		}
		if (gemSkinType_ == 255 || gemSkinType_ == 0 || gemSkinType_ == 9) {
			return;
		}
		if (!IsBasicGem ()) {
			return;
		}
		
		gemSkinType_ = gemSkinType;
		
		if (multSprite_ != null) {
			ResMgr.ReleaseSprite (multSprite_);
		}
		multSprite_ = ResMgr.LoadSprite (
			"gem-mult", 
			x_, 
			y_, 
			Util.Z_LAYER_GEM_MULT, 
			false);
		
		multSprite_.manager.MoveToFront (multSprite_);
		
		multSprite_.SetImgIndex ((uint)(gemSkinType - 1));
	}
	
	/// <summary>
	/// Multiplier skin n (1–8) scores n + 1, so skin 3 gives 4. Any other skin gives 1.
	/// </summary>
	public int GetMultVal () {
		int multVal = 1;
		
		switch (gemSkinType_) {
		case 1:
			multVal = 2;
			break;
		case 2:
			multVal = 3;
			break;
		case 3:
			multVal = 4;
			break;
		case 4:
			multVal = 5;
			break;
		case 5:
			multVal = 6;
			break;
		case 6:
			multVal = 7;
			break;
		case 7:
			multVal = 8;
			break;
		case 8:
			multVal = 9;
			break;
		}
		
		return multVal;
	}

	/// <summary>
	/// Repositions the main sprite and any skin overlay at x_, y_ and sets the main sprite's alpha.
	/// Selection, arrow and hint sprites do not move.
	/// </summary>
	public void Move (float alpha = 1.0f) {
		sprite_.Move (x_, y_);
		sprite_.SetColor (new Color (1, 1, 1, alpha));
		if (coinSprite_ != null) {
			coinSprite_.Move (x_, y_);
		}
		if (multSprite_ != null) {
			multSprite_.Move (x_, y_);
		}
		if (sausageSprite_ != null) {
			sausageSprite_.Move (x_, y_);
		}
	}

	public bool IsOneClickGem () {
		switch (cellType_) {
		case 8:
		case 9:
		case 10:
			return true;
		default:
			return false;
		}
	}
	
	public bool IsLinkGem () {
		if (cellType_ == 7) {
			return true;
		}
		return false;
	}
	
	public bool IsLineGem () {
		if (cellType_ == 8) {
			return true;
		}
		return false;
	}
	
	public bool IsRandGem () {
		if (cellType_ == 9) {
			return true;
		}
		return false;
	}

	public bool IsChamGem () {
		if (cellType_ == 10) {
			return true;
		}
		return false;
	}
	
	public bool IsBasicGem () {
		switch (cellType_) {
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
			return true;
		default:
			return false;
		}		
	}

	public string GetSound () {
		switch (cellType_) {
		case 0: return "pang1-red";
		case 1: return "pang1-yellow";
		case 2: return "pang1-pink";
		case 3: return "pang1-black";
		case 4: return "pang1-brown";
		case 5: return "pang1-blue";
		case 6: return "pang1-violet";
		default:
			return null;
		}		
	}
	
	/// <summary>
	/// Accepts any of the eight surrounding cells, and also the cell itself, because only |dx| &gt;
	/// 1 or |dy| &gt; 1 is rejected.
	/// </summary>
	public bool IsNeighborCell (Cell cell) {
		int destX = (int)this.cellX_;
		int destY = (int)this.cellY_;
		int srcX = (int)cell.cellX_;
		int srcY = (int)cell.cellY_;

		int dx = srcX - destX;
		int dy = srcY - destY;
		if (Mathf.Abs (dx) > 1) {
			return false;
		}
		if (Mathf.Abs (dy) > 1) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Encodes the direction to the other cell as dx + 10 * dy. For example, dx = 1, dy = -1 gives
	/// -9, which selects arrow frame 5 at one ARROW_SIZE right of and above this gem. A value
	/// matching no case leaves frame 0 at (0, 0).
	/// </summary>
	public void SetArrowSprite (Cell cell) {
		int destX = (int)this.cellX_;
		int destY = (int)this.cellY_;
		int srcX = (int)cell.cellX_;
		int srcY = (int)cell.cellY_;
		
		int dx = srcX - destX;
		int dy = srcY - destY;
		
		const float ARROW_SIZE = 39;
		float x;
		float y;
		int index = 0;
		
		if (arrowSprite_ != null) {
			return;
		}

		x = 0;
		y = 0;

		dy *= 10;
		int delta = dx + dy;
		switch (delta) {
		case -10:
			index = 3;
			x = this.x_;
			y = this.y_ - ARROW_SIZE;
			break;
		case -9:
			index = 5;
			x = this.x_ + ARROW_SIZE;
			y = this.y_ - ARROW_SIZE;
			break;
		case 1:
			index = 0;
			x = this.x_ + ARROW_SIZE;
			y = this.y_;
			break;
		case 11:
			index = 7;
			x = this.x_ + ARROW_SIZE;
			y = this.y_ + ARROW_SIZE;
			break;
		case 10:
			index = 2;
			x = this.x_;
			y = this.y_ + ARROW_SIZE;
			break;
		case 9:
			index = 6;
			x = this.x_ - ARROW_SIZE;
			y = this.y_ + ARROW_SIZE;
			break;
		case -1:
			index = 1;
			x = this.x_ - ARROW_SIZE;
			y = this.y_;
			break;
		case -11:
			index = 4;
			x = this.x_ - ARROW_SIZE;
			y = this.y_ - ARROW_SIZE;
			break;
		}
		
		arrowSprite_ = ResMgr.LoadSprite (
			"arrow", 
			x, 
			y, 
			Util.Z_LAYER_ARROW, 
			false);
		arrowSprite_.SetImgIndex ((uint)index);
		
		arrowSprite_.manager.MoveToFront (arrowSprite_);
	}

	/// <summary>
	/// After the idle animation finishes, it counts down the random wait set by PlayAnim and then
	/// replays it. A finished surprise animation returns to idle.
	/// </summary>
	public void Animate () {
		string animName = sprite_.GetCurAnimName ();
		
		if (animName == null) {
			return;
		}
		
		switch (animName) {
		case "gem-stand-anim":
		{
			if (sprite_.animComplete) {
				// calc elapsed time after anim end till now.
				leftTimeToAnim_ = leftTimeToAnim_ - Time.deltaTime;
				if (leftTimeToAnim_ <= 0) {
					PlayAnim("gem-stand-anim");
				}
			}
			break;
		}
		case "gem-surprise-anim":
		{
			if (sprite_.animComplete) {
				PlayAnim ("gem-stand-anim");
			}
			break;
		}
		}
		
		// for vibrate.
		if (vibrateEngery_ > 0) {
			// Energy drains continuously, but the sprite is re-jittered only every vibrateDelay_
			// seconds. It moves to a random offset in [-energy/2, energy/2) on each axis around
			// x_, y_.
			vibrateEngery_ = vibrateEngery_ - Time.deltaTime * vibrateDecPerSec_;
			vibrateElapsed_ = vibrateElapsed_ + Time.deltaTime;
			if (vibrateElapsed_ >= vibrateDelay_) {
				vibrateElapsed_ = vibrateElapsed_ - vibrateDelay_;
				if (vibrateEngery_ < 0) {
					vibrateEngery_ = 0;
				}
				sprite_.Move(x_ + Random.Range(0, vibrateEngery_) - vibrateEngery_ / 2, y_ + Random.Range(0, vibrateEngery_) - vibrateEngery_ / 2);
			}
		}
	}
	
	public void PlayAnim (string name) {
		sprite_.PlayAnim (name);
		leftTimeToAnim_ = 0;
		switch (name) {
		case "gem-stand-anim":
			// Integer Random.Range excludes its maximum, so the idle animation repeats after a
			// wait of 4 to 14 seconds.
			leftTimeToAnim_ = Random.Range(4, 15);
			break;
		case "gem-surprise-anim":
			break;
		case "gem-full-anim":
		case "gem-no-food":
			// Raises the sprite manager material's render queue to 1011 and brings this sprite to
			// the front, so it draws above the others.
			sprite_.manager.material.renderQueue = 1011;
			sprite_.manager.MoveToFront (sprite_);
			break;
		}
	}

	public void ShowHint () {
		if (this.hintSprite_ != null) {
			return;
		}
		
		float x = x_ - 11;
		float y = y_ - 11;
		hintSprite_ = ResMgr.LoadSprite (
			"hint", 
			x, 
			y, 
			Util.Z_LAYER_HINT, false);
		hintSprite_.SetColor (new Color (1, 1, 1, 0.5f));
		hintSprite_.PlayAnim ("hint-anim");
	}
	
	public bool IsMoveFlag () {
		return moveFlag_;
	}

	public void SetComboMode () {
		if (!IsBasicGem ()) {
			return;
		}
		if (IsMoveFlag ()) {
			return;
		}
		PlayAnim ("gem-combo-mode-anim");		
		
		// Starts from a random frame so that gems in combo mode do not animate in step.
		sprite_.SetRandomFrame ();
	}
	
	public void ResetComboMode () {
		if (!IsBasicGem ()) {
			return;
		}
		if (IsMoveFlag ()) {
			return;
		}
		PlayAnim ("gem-stand-anim");
	}
	
	public void Vibrate () {
		vibrateEngery_ = 8;
		vibrateDecPerSec_ = 0.5f;
		vibrateDelay_ = 0.02f;
		vibrateElapsed_ = 0;
		// Converts the 0.5-second duration into a drain rate: 8 / 0.5 = 16 energy per second. The
		// jitter therefore fades to nothing in half a second, with a new offset every 0.02
		// seconds.
		vibrateDecPerSec_ = vibrateEngery_ / vibrateDecPerSec_;
	}
	
	/// <summary>
	/// Swaps only the main sprite for the new type. Skin overlays and selection state are kept.
	/// </summary>
	public void ChangeInto (uint cellType) {
		if (cellType_ == cellType) {
			return;
		}
		ResMgr.ReleaseSprite (sprite_);
		sprite_ = null;
		cellType_ = cellType;
		SetSprite ();
	}

	/// <summary>
	/// Snaps the cell to a new grid position with no motion: the destination equals the position,
	/// and the sprites move immediately.
	/// </summary>
	public void ResetPos (uint cellX, uint cellY) {
		cellX_ = cellX;
		cellY_ = cellY;
		x_ = Util.GetXOfCell ((int)cellX_);
		y_ = Util.GetYOfCell ((int)cellY_);
		destX_ = x_;
		destY_ = y_;
		Move ();
	}
}
