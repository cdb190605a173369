/*
 * Runs the avatar tab of the store: it shows the equipped avatar slots, a grid of owned avatars,
 * and buttons to the upgrade and item tabs, the avatar shop and the roulette event. Clicks in the
 * grid and in the slots change only the local equipAvatar pair. That pair is copied from
 * Main.I.user by Init or RefreshInfo, and ChangeAvatar writes it back and sends it to the server.
 * Update only advances the button effect, and OnGUI does all drawing and input inside a group
 * placed at region. Both do nothing unless enable is set.
 */
using UnityEngine;

public class GUIAvatarDlg : GUIMoveBaseDlg {
  // States.
  public bool enable {
    get {
      return enable_;
    }
    set {
      enable_ = value;
    }
  }

  public bool enableGUI {
    get {
      return enableGUI_;
    }
    set {
      enableGUI_ = value;
    }
  }

  /// <summary>
  /// Builds each tab texture name from the current language code, so it must run after the three
  /// tab styles exist and again whenever the language changes.
  /// </summary>
  public void SetInternational() {
    upgradeTapBtnStyle.normal.background =
        GUIResMgr.FindTexture2D("tap_(" + Main.I.optionData.languageCode + ")upgrade_off");
    itemTapBtnStyle.normal.background =
        GUIResMgr.FindTexture2D("tap_(" + Main.I.optionData.languageCode + ")item_off");
    avatarTapBtnStyle.normal.background =
        GUIResMgr.FindTexture2D("tap_(" + Main.I.optionData.languageCode + ")avata_on");
  }

  // Updates.
  public void Update() {
    if (!enable)
      return;

    // The effect is the only animated sprite here; drawing happens in OnGUI.
    avatarBtnEffect.Update();
  }

  // Draws.
  public void OnGUI() {
    if (!enable)
      return;

    // This is the base enabled state for the frame; the event button narrows it and the close
    // button restores it.
    GUI.enabled = enableGUI;

    GUI.BeginGroup(region);

    // Draws the background.
    bgSprite.OnGUI();

    if (GUI.Button(new Rect(45f, 10f, 120f, 55f), "", upgradeTapBtnStyle)) {
      Main.I.store.SetTap(Store.Tap.UPGRADE);
      AudioMgr.PlaySound("btn-click");
    }

    if (GUI.Button(new Rect(167f, 10f, 120f, 55f), "", itemTapBtnStyle)) {
      Main.I.store.SetTap(Store.Tap.ITEM);
      AudioMgr.PlaySound("btn-click");
    }

    // The avatar tab is the current tab, so its button only plays the click sound.
    if (GUI.Button(new Rect(289f, 10f, 120f, 55f), "", avatarTapBtnStyle)) {
      AudioMgr.PlaySound("btn-click");
    }

    DrawAvatarInfo();

    DrawAvatarList();

    // Calls ChangeAvatar(0) first so any pending slot changes are committed before the avatar shop
    // dialog opens on top.
    if (GUI.Button(avatarBtnSprite.drawRect, "", yellowBtnStyle)) {
      ChangeAvatar(0);
      Main.I.guiAvatarShopDlg.enable = true;
      AudioMgr.PlaySound("btn-click");
    }

    avatarBtnSprite.OnGUI();
    Util.BoldOutlineLabel(
        new Rect(avatarBtnSprite.pos.x, avatarBtnSprite.pos.y + 50f, avatarBtnSprite.width, 30f),
        SystemTextInfo.FindSysTextSpec(139).description, new Color32(80, 48, 1, 255), btnTextStyle);

    // iconBandSprite is shared with the event button, so its image index and position are set
    // again before each draw.
    if (Main.I.settingData.avatar_sale_percent > 0) {
      iconBandSprite.SetImgIndex(1);
      iconBandSprite.Move(
          avatarBtnSprite.drawRect.x, avatarBtnSprite.drawRect.y);
      iconBandSprite.OnGUI();
    }

    avatarBtnEffect.OnGUI();

    // The event button is live only when eventFlag is 1, giftFlag is 8 and the dialog's own GUI is
    // enabled; otherwise it is drawn and labelled in its disabled form.
    bool enableEventButton =
        Main.I.guiRouletteEventDlg.eventFlag == 1 && Main.I.guiRouletteEventDlg.giftFlag == 8 &&
        enableGUI;
    GUI.enabled = enableEventButton;

    if (Util.Button(eventBtnSprite.drawRect, "", yellowBtnStyle, enableEventButton)) {
      Main.I.store.Cleanup();
      Main.I.SetMainState(Main.MainState.ROULETTE);
      AudioMgr.PlaySound("btn-click");
    }


    eventBtnSprite.OnGUI(enableEventButton);

    Util.BoldOutlineLabel(
        new Rect(eventBtnSprite.pos.x, eventBtnSprite.pos.y + 50f, avatarBtnSprite.width, 30f),
        SystemTextInfo.FindSysTextSpec(140).description, new Color32(80, 48, 1, 255), btnTextStyle, enableEventButton);

    if (enableEventButton) {
      iconBandSprite.SetImgIndex(2);
      iconBandSprite.Move(
          eventBtnSprite.drawRect.x, eventBtnSprite.drawRect.y);
      iconBandSprite.OnGUI();
    }

    // Draws the close button.
    GUI.enabled = enableGUI;

    // Escape acts the same as clicking the close button: it cleans up the store and returns to the
    // main menu.
    if (GUI.Button(new Rect(406f, 0f, 50f, 50f), "", closeBtnStyle) ||
        Main.I.CheckEscKeyUp()) {
      Main.I.store.Cleanup();

      Main.I.SetMainState(Main.MainState.MAIN_MENU);
      AudioMgr.PlaySound("btn-click");
    }

    GUI.EndGroup();
  }

  /// <summary>
  /// Draws the two equipped slots from equipAvatar, where 0 means the slot is empty. Clicking a
  /// filled slot empties it. The second slot is drawn only if the second-avatar item is owned;
  /// otherwise a locked box is drawn that offers to buy it.
  /// </summary>
  private void DrawAvatarInfo() {
    avatarBgSprite.OnGUI();

    int avatarIndex = equipAvatar[0];
    // avatarBoxSprite[1] and avatarSprite are reused for both slots, so each is moved before being
    // drawn.
    avatarBoxSprite[1].Move(50f, 99f);
    avatarBoxSprite[1].OnGUI();
    avatarSprite.Move(avatarBoxSprite[1].pos.x, avatarBoxSprite[1].pos.y);
    avatarSprite.SetImgIndex((uint) avatarIndex);
    // Resets the tint because DrawAvatarList greys avatarSprite for equipped avatars.
    avatarSprite.color = Color.white;
    avatarSprite.OnGUI();
    avatarInfoBgSprite[0].OnGUI();

    if (avatarIndex > 0) {
      AvatarFeature.Feature feature = AvatarFeature.FindFeature(avatarIndex);
      if (GUI.Button(avatarBoxSprite[1].drawRect, "", GUIStyle.none)) {
        equipAvatar[0] = 0;
        AudioMgr.PlaySound("btn-click");
      }

      // Row 1 of textColor is used for RARE features and row 0 for all others; column 0 is the
      // text colour and column 1 the outline.
      int colorIndex = feature.classType_ == AvatarFeature.Feature.ClassType.RARE ? 1 : 0;
      avatarTextStyle.normal.textColor = textColor[colorIndex, 0];
      Util.BoldOutlineLabel(avatarInfoBgSprite[0].drawRect, feature.desc_, textColor[colorIndex, 1],
                            avatarTextStyle);
    }

    if (Main.I.user.itemData_.item_second_avatar_on_ == 1) {
      avatarIndex = equipAvatar[1];
      avatarBoxSprite[1].Move(341f, 99f);
      avatarBoxSprite[1].OnGUI();
      avatarSprite.Move(avatarBoxSprite[1].pos.x, avatarBoxSprite[1].pos.y);
      avatarSprite.SetImgIndex((uint) avatarIndex);
      avatarSprite.color = Color.white;
      avatarSprite.OnGUI();
      avatarInfoBgSprite[1].OnGUI();

      if (avatarIndex > 0) {
        AvatarFeature.Feature feature = AvatarFeature.FindFeature(avatarIndex);
        if (GUI.Button(avatarBoxSprite[1].drawRect, "", GUIStyle.none)) {
          equipAvatar[1] = 0;
          AudioMgr.PlaySound("btn-click");
        }

        int colorIndex = feature.classType_ == AvatarFeature.Feature.ClassType.RARE ? 1 : 0;
        avatarTextStyle.normal.textColor = textColor[colorIndex, 0];
        Util.BoldOutlineLabel(avatarInfoBgSprite[1].drawRect, feature.desc_, textColor[colorIndex, 1],
                              avatarTextStyle);
      }
    } else {
      // The price shown and charged for the second slot both come from item spec 36; the confirm
      // box bills it in CANDY and calls OnPurchase_DoubleAvatar on confirm.
      ItemInfo.ItemSpec itemSpec = ItemInfo.FindItemSpec(36);
      avatarBoxSprite[2].Move(341f, 99f);
      avatarBoxSprite[2].OnGUI();

      if (GUI.Button(avatarBoxSprite[2].drawRect, "", GUIStyle.none)) {
        Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(72).description, itemSpec.price,
                                       OnPurchase_DoubleAvatar, null, GUIMessageBoxDlg.PriceType.CANDY);
        AudioMgr.PlaySound("btn-click");
      }

      avatarTextStyle.normal.textColor = textColor[3, 0];
      Util.BoldOutlineLabel(new Rect(avatarBoxSprite[2].pos.x + 26f, avatarBoxSprite[2].pos.y + 35f, 25f, 22f),
                            itemSpec.price.ToString(), textColor[3, 1], avatarTextStyle);

      avatarInfoBgSprite[1].OnGUI();

      avatarTextStyle.normal.textColor = textColor[2, 0];
      Util.BoldOutlineLabel(avatarInfoBgSprite[1].drawRect, SystemTextInfo.FindSysTextSpec(134).description,
                            textColor[2, 1], avatarTextStyle);
    }
  }

  /// <summary>
  /// Sends a purchase request whose item data is all zero except the second-avatar flag, with the
  /// price taken from item spec 36.
  /// </summary>
  private void OnPurchase_DoubleAvatar() {
    User.ItemData itemData = new User.ItemData();

    itemData.ResetZero();
    itemData.item_second_avatar_on_ = 1;

    ItemInfo.ItemSpec itemSpec = ItemInfo.FindItemSpec(36);

    Main.I.SendCS_PURCHASE_ITEM_REQ(0, (uint) itemSpec.price, itemData);
  }

  /// <summary>
  /// Lays out owned avatars in a scrolling grid of 4 columns and 66-pixel cells. There is one row
  /// per 4 features plus one extra row, so 9 features give 1 + 9/4 = 3 rows and 12 cells. The
  /// content is 198 pixels high, which fits the 198-pixel view exactly.
  /// </summary>
  private void DrawAvatarList() {
    float buttonSize = 66f;
    float usedY = 66f;
    int colCount = 4;
    int rowCount = 1 + AvatarFeature.featureList_.Count / colCount;

    Rect recScroll = new Rect(33f, 189f, 264f, 198f);
    Rect recScrollView = new Rect(0f, 0f, recScroll.width, usedY * rowCount);
    scrollData.scrollPosition = GUI.BeginScrollView(recScroll, scrollData.scrollPosition,
                                                    recScrollView, GUIStyle.none, GUIStyle.none);

    // Draw avatars.
    int avatarIndex = 0;

    for (int row = 0; row < rowCount; row++) {
      for (int col = 0; col < colCount; col++) {
        avatarBoxSprite[0].Move(col * buttonSize, row * usedY);
        avatarBoxSprite[0].OnGUI();

        // A cell gets an avatar only when GetAvatarIndex returns a positive value for its
        // position; other cells show just the empty box.
        int avatarSpriteIndex = Main.I.user.GetAvatarIndex(avatarIndex);
        if (avatarSpriteIndex > 0) {
          // An equipped avatar is drawn greyed with a label, and clicking it clears whichever slot
          // holds it. An unequipped one is drawn at full colour, and clicking it equips it.
          if (IsEquipAvatar(avatarSpriteIndex)) {
            avatarSprite.SetImgIndex((uint) avatarSpriteIndex);
            avatarSprite.Move(col * buttonSize, row * usedY);
            avatarSprite.color = new Color32(150, 150, 150, 255);
            avatarSprite.OnGUI();

            if (GUI.Button(avatarBoxSprite[0].drawRect, "", GUIStyle.none)) {
              if (equipAvatar[0] == avatarSpriteIndex)
                equipAvatar[0] = 0;
              else
                equipAvatar[1] = 0;

              AudioMgr.PlaySound("btn-click");
            }

            Util.BoldOutlineLabel(new Rect(avatarSprite.pos.x, avatarSprite.pos.y + 30f,
                                           avatarSprite.width, 25f),
                                  SystemTextInfo.FindSysTextSpec(153).description, Color.black, equipTextStyle);
          } else {
            avatarSprite.SetImgIndex((uint) avatarSpriteIndex);
            avatarSprite.Move(col * buttonSize, row * usedY);
            avatarSprite.color = Color.white;
            avatarSprite.OnGUI();

            if (GUI.Button(avatarBoxSprite[0].drawRect, "", GUIStyle.none)) {
              EquipAvatar(avatarSpriteIndex);
              AudioMgr.PlaySound("btn-click");
            }
          }
        }

        avatarIndex++;
      }
    }

    GUI.EndScrollView();

    // The scroll area is offset by region's origin because the group's coordinates are local to
    // region.
    scrollData.OnScroll(new Rect(region.x + recScroll.x, region.y + recScroll.y,
                                 recScroll.width, recScroll.height));
  }

  /// <summary>
  /// Does nothing if the avatar is already in a slot. With the second slot unlocked, an empty first
  /// slot is filled first; otherwise the second slot is replaced. Example: slots {4, 7} and pick 9
  /// give {4, 9}. Without the second slot, the first slot is always replaced.
  /// </summary>
  private void EquipAvatar(int avatarIndex) {
    if (IsEquipAvatar(avatarIndex))
      return;

    if (Main.I.user.itemData_.item_second_avatar_on_ == 1) {
      if (equipAvatar[0] == 0)
        equipAvatar[0] = avatarIndex;
      else
        equipAvatar[1] = avatarIndex;
    } else {
      equipAvatar[0] = avatarIndex;
    }
  }

  /// <summary>
  /// Both slots are checked, so an avatar can never be put in both.
  /// </summary>
  private bool IsEquipAvatar(int avatarIndex) {
    if (equipAvatar[0] == avatarIndex || equipAvatar[1] == avatarIndex)
      return true;
    else
      return false;
  }

  /// <summary>
  /// Commits equipAvatar only if it differs from the user's stored pair, and returns whether a
  /// request was sent. An empty first slot with a filled second is shifted first. Example: {0, 5}
  /// becomes {5, 0} before it is stored as bytes and sent with changeFlag.
  /// </summary>
  public bool ChangeAvatar(int changeFlag) {
    if (Main.I.user.avatar_[0] != equipAvatar[0] || Main.I.user.avatar_[1] != equipAvatar[1]) {
      if (equipAvatar[0] == 0 && equipAvatar[1] != 0) {
        equipAvatar[0] = equipAvatar[1];
        equipAvatar[1] = 0;
      }
      Main.I.user.avatar_[0] = (byte) equipAvatar[0];
      Main.I.user.avatar_[1] = (byte) equipAvatar[1];

      Main.I.SendCS_CHANGE_AVATAR_REQ(changeFlag);

      return true;
    }
    return false;
  }

  /// <summary>
  /// Discards any uncommitted slot changes by reloading them from the user's stored pair.
  /// </summary>
  public void RefreshInfo() {
    equipAvatar[0] = Main.I.user.avatar_[0];
    equipAvatar[1] = Main.I.user.avatar_[1];
  }

  public void Init() {
    equipAvatar[0] = Main.I.user.avatar_[0];
    equipAvatar[1] = Main.I.user.avatar_[1];
  }

  private GUISprite bgSprite;
  private GUISprite avatarBgSprite;
  /// <summary>
  /// Index 0 is the first slot's info panel and index 1 is the second slot's.
  /// </summary>
  private GUISprite[] avatarInfoBgSprite = new GUISprite[2];
  /// <summary>
  /// Index 0 is a grid cell, index 1 a filled equipped slot, and index 2 the locked second slot.
  /// </summary>
  private GUISprite[] avatarBoxSprite = new GUISprite[3];
  private GUISprite avatarSprite;
  private GUISprite avatarBtnSprite;
  private GUISprite eventBtnSprite;
  private GUISprite iconBandSprite;
  private GUISprite avatarBtnEffect;

  private GUIStyle upgradeTapBtnStyle;
  private GUIStyle itemTapBtnStyle;
  private GUIStyle avatarTapBtnStyle;
  private GUIStyle yellowBtnStyle;
  private GUIStyle closeBtnStyle;
  private GUIStyle avatarTextStyle;
  private GUIStyle equipTextStyle;
  private GUIStyle btnTextStyle;

  private bool enable_ = false;
  /// <summary>
  /// The two slot selections as avatar indices, with 0 meaning empty.
  /// </summary>
  private int[] equipAvatar = new int[2];
  /// <summary>
  /// Rows are 0 normal, 1 rare, 2 locked-slot message and 3 locked-slot price; columns are 0 text
  /// and 1 outline.
  /// </summary>
  private Color[,] textColor = new Color[4, 2];
  private ScrollData scrollData = new ScrollData();
  private bool enableGUI_ = true;

  public GUIAvatarDlg() {
    bgSprite = GUIResMgr.LoadSprite("bg_main");
    avatarBgSprite = GUIResMgr.LoadSprite("bg_avatar-inven", 28f, 76f);
    avatarInfoBgSprite[0] = GUIResMgr.LoadSprite("bg_avatar-info2", 125f, 86f);
    avatarInfoBgSprite[1] = GUIResMgr.LoadSprite("bg_avatar-info3", 125f, 129f);
    avatarBoxSprite[0] = GUIResMgr.LoadSprite("bg_avatar-box1");
    avatarBoxSprite[1] = GUIResMgr.LoadSprite("bg_avatar-box2");
    avatarBoxSprite[2] = GUIResMgr.LoadSprite("bg_avatar-box3");
    avatarSprite = GUIResMgr.LoadSprite("icon_avatar");
    avatarBtnSprite = GUIResMgr.LoadSprite("icon_btn_avatar", 301f, 203f);
    eventBtnSprite = GUIResMgr.LoadSprite("icon_btn_event", 301f, 293f);
    iconBandSprite = GUIResMgr.LoadSprite("icon_band");
    avatarBtnEffect = GUIResMgr.LoadSprite("fx_avatar_btn", 301f, 203f);
    avatarBtnEffect.PlayAnim("fx_avatar_btn-anim");

    upgradeTapBtnStyle = new GUIStyle();
    itemTapBtnStyle = new GUIStyle();
    avatarTapBtnStyle = new GUIStyle();

    yellowBtnStyle = new GUIStyle();
    yellowBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_130-yellow");
    yellowBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_130-yellow_pused");

    closeBtnStyle = new GUIStyle();
    closeBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_close");
    closeBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_close_pused");

    avatarTextStyle = new GUIStyle();
    avatarTextStyle.alignment = TextAnchor.MiddleCenter;
    avatarTextStyle.font = TextMgr.FindFont("nanumfont-bold");
    avatarTextStyle.fontSize = 14;
    avatarTextStyle.normal.textColor = new Color32(30, 30, 30, 255);
    avatarTextStyle.wordWrap = true;
    avatarTextStyle.clipping = TextClipping.Clip;

    equipTextStyle = new GUIStyle();
    equipTextStyle.alignment = TextAnchor.MiddleCenter;
    equipTextStyle.font = TextMgr.FindFont("nanumfont-bold");
    equipTextStyle.fontSize = 14;
    equipTextStyle.normal.textColor = Color.yellow;

    btnTextStyle = new GUIStyle();
    btnTextStyle.alignment = TextAnchor.MiddleCenter;
    btnTextStyle.font = TextMgr.FindFont("nanumfont-bold");
    btnTextStyle.fontSize = 14;
    btnTextStyle.normal.textColor = Color.white;

    textColor[0, 0] = Color.white;
    textColor[0, 1] = Color.black;
    textColor[1, 0] = new Color32(255, 234, 0, 255);
    textColor[1, 1] = new Color32(10, 10, 10, 255);
    textColor[2, 0] = new Color32(244, 56, 57, 255);
    textColor[2, 1] = new Color32(10, 10, 10, 255);
    textColor[3, 0] = new Color32(100, 100, 100, 255);
    textColor[3, 1] = Color.white;

    // The dialog's region takes the size of the background sprite, and targetPos starts at its y.
    region = new Rect(12f, 74f, bgSprite.width, bgSprite.height);
    targetPos = region.y;

    // Called last because it writes into the tab styles created above.
    SetInternational();
  }
}
