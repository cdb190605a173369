/*
 * Runs the avatar shop overlay. It lists avatars the user can still buy, followed by owned ones
 * shown as unavailable, and each buy button opens a confirmation box whose callback sends the
 * purchase request. Setting enable goes through Enable, which starts the open or close move,
 * rebuilds both lists and registers or removes the dialog with Main. Closing first starts the
 * close move, and Update clears enable once ProcessMove reports CLOSE_END. Each OnGUI recomputes
 * enableGUI from other dialogs' states and from the move state.
 */
using System.Collections;
using UnityEngine;

public class GUIAvatarShopDlg : GUIMoveBaseDlg {
  // States.
  public bool enable {
    get {
      return enable_;
    }
    set {
      // Routed through Enable so that every show or hide also runs the move and list bookkeeping.
      Enable(value);
    }
  }

  public bool enableGUI {
    get {
      return enableGUI_;
    }
  }

  public void SetInternational() {
    titleSprite = GUIResMgr.LoadSprite("tittle_main(" + Main.I.optionData.languageCode + ")", 12f, 12f);
    titleSprite.SetImgIndex(0);
  }

  // Updates.
  public void Update() {
    // The close button only starts the move; the dialog actually turns off here, once the move
    // reports CLOSE_END.
    if (ProcessMove(20f) == Move.CLOSE_END)
      enable = false;

    if (!enable)
      return;
  }

  // Draws.
  public void OnGUI() {
    if (!enable)
      return;

    // Recomputed every frame so input stops as soon as another blocking dialog or a transition
    // appears.
    EnableGUI();
    GUI.enabled = enableGUI;

    // Drawn outside the group: a screen-sized translucent black sprite that dims whatever lies
    // behind the dialog.
    backSprite.OnGUI();

    GUI.BeginGroup(region);

    bgSprite.OnGUI();

    titleSprite.OnGUI();

    DrawAvatarList();

    if (Main.I.settingData.avatar_sale_percent > 0) {
      saleSignSprite.OnGUI();
      Util.BoldOutlineLabel(
          new Rect(saleSignSprite.pos.x + 102f, saleSignSprite.pos.y + 58f, 49f, 28f),
          Main.I.settingData.avatar_sale_percent.ToString() + "%", Color.black, saleTextStyle);
    }

    if (GUI.Button(new Rect(406f, 0f, 50f, 50f), "", closeBtnStyle) || Main.I.CheckEscKeyUp()) {
      SetMove(Move.CLOSE);
      AudioMgr.PlaySound("btn-click");
    }

    GUI.EndGroup();
  }

  /// <summary>
  /// Stacks the purchasable rows and then the owned rows in one scroll view, 64 pixels per row. The
  /// same y keeps growing across both loops, so owned rows follow directly after purchasable ones.
  /// </summary>
  private void DrawAvatarList() {
    float x = 25f;
    float y = 0f;
    float usedY = 64f;
    int rowCount = purchaseAvatarList.Count + haveAvatarList.Count;
    Rect recScroll = new Rect(11f, 72f, 433f, 316f);
    Rect recScrollView = new Rect(0f, 0f, recScroll.width, usedY * rowCount);
    scrollData.scrollPosition = GUI.BeginScrollView(recScroll, scrollData.scrollPosition,
                                                    recScrollView, GUIStyle.none, GUIStyle.none);

    // Draw purchase avatar list.
    for (int i = 0; i < purchaseAvatarList.Count; i++) {
      float calcY = y - scrollData.scrollPosition.y;

      // for optimization.
      if (calcY > -usedY && calcY < recScroll.height) {
        AvatarFeature.Feature avatarFeature = (AvatarFeature.Feature)purchaseAvatarList[i];
        DrawAvatar(x, y, avatarFeature, true);
      }

      y += usedY;
    }

    // Draws have avatar list.
    for (int i = 0; i < haveAvatarList.Count; i++) {
      float calcY = y - scrollData.scrollPosition.y;

      // for optimization.
      if (calcY > -usedY && calcY < recScroll.height) {
        AvatarFeature.Feature avatarFeature = (AvatarFeature.Feature)haveAvatarList[i];
        DrawAvatar(x, y, avatarFeature, false);
      }

      y += usedY;
    }

    GUI.EndScrollView();

    // The scroll area is offset by region's origin because the scroll rect is in group-local
    // coordinates.
    scrollData.OnScroll(new Rect(region.x + recScroll.x, region.y + recScroll.y,
                                 recScroll.width, recScroll.height));
  }

  /// <summary>
  /// enablePurchase chooses the row background and decides whether the buy button and price are
  /// active. Coin-priced items use buy style 0 and all others style 1.
  /// </summary>
  private void DrawAvatar(float x, float y,
                          AvatarFeature.Feature avatarFeature, bool enablePurchase) {
    listBGSprite[enablePurchase ? 0 : 1].Move(x, y);
    listBGSprite[enablePurchase ? 0 : 1].OnGUI();
    avatarIconSprite.Move(x + 5, y + 2);
    avatarIconSprite.SetImgIndex(avatarFeature.avatarIndex_);
    avatarIconSprite.OnGUI();
    etcBGSprite.Move(x + 65, y + 13);
    etcBGSprite.Size(37f, 37f);
    etcBGSprite.OnGUI();
    GUI.Label(etcBGSprite.drawRect, SystemTextInfo.FindSysTextSpec(154).description, etcTextStyle);

    GUI.Label(new Rect(x + 113f, y + 5f, 150f, 50f), avatarFeature.desc_, descTextStyle);

    GUI.enabled = enablePurchase ? enableGUI : false;

    if (Util.Button(new Rect(x + 267f, y + 3f, 108f, 54f),
                    "", buyBtnStyle[avatarFeature.priceType_ == AvatarFeature.Feature.PriceType.COIN ? 0 : 1],
                    enablePurchase)) {
      // Coin prices are checked against GetCoin and all other prices against GetCash. If the user
      // can afford it, the feature is remembered for OnPurchaseReady; if not, the message offers
      // the coin shop or the candy shop.
      if (avatarFeature.priceType_ == AvatarFeature.Feature.PriceType.COIN) {
        if (Main.I.user.GetCoin() >= avatarFeature.price_) {
          selectAvatarFeature = avatarFeature;
          Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(91).description,
                                         OnPurchaseReady);
        } else {
          Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(8).description, OnGoCoinShop);
        }
      } else {
        if (Main.I.user.GetCash() >= avatarFeature.price_) {
          selectAvatarFeature = avatarFeature;
          Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(91).description,
                                         OnPurchaseReady);
        } else {
          Main.I.guiMessageBoxDlg.Enable(true, SystemTextInfo.FindSysTextSpec(9).description, OnGoCandyShop);
        }
      }

      AudioMgr.PlaySound("btn-click");
    }

    // The price uses thousands separators, so 12500 shows as "12,500".
    Util.BoldOutlineLabel(new Rect(x + 267f + 43f, y + 3f, 50f, 54f),
                          avatarFeature.price_.ToString("#,##0"), new Color32(162, 113, 0, 255), priceTextStyle,
                          enablePurchase);

    GUI.enabled = enableGUI;
  }

  /// <summary>
  /// Uses the feature stored when the buy button was clicked. A coin price is passed as the second
  /// amount argument and any other price as the first, with the avatar index converted by
  /// ToAvatarCh.
  /// </summary>
  private void OnPurchaseReady() {
    if (selectAvatarFeature.priceType_ == AvatarFeature.Feature.PriceType.COIN)
      Main.I.SendCS_PURCHASE_AVATAR_REQ(0, (uint) selectAvatarFeature.price_,
                                        (byte) Main.I.user.ToAvatarCh(selectAvatarFeature.avatarIndex_));
    else
      Main.I.SendCS_PURCHASE_AVATAR_REQ((uint) selectAvatarFeature.price_, 0,
                                        (byte) Main.I.user.ToAvatarCh(selectAvatarFeature.avatarIndex_));
  }

  private void OnGoCoinShop() {
    Main.I.guiCoinShopDlg.enable = true;
  }

  private void OnGoCandyShop() {
    Main.I.SendCS_PURCHASE_CASH_OPEN_REQ();
  }

  /// <summary>
  /// Rebuilds both lists from featureList_ in its own order, leaving out EVENT-priced features. The
  /// first pass keeps features the user does not own and the second keeps those the user does.
  /// </summary>
  public void SetAvatarList() {
    purchaseAvatarList.Clear();
    haveAvatarList.Clear();

    for (int i = 0; i < AvatarFeature.featureList_.Count; i++) {
      AvatarFeature.Feature avatarFeature = (AvatarFeature.Feature)AvatarFeature.featureList_[i];

      if (avatarFeature.priceType_ == AvatarFeature.Feature.PriceType.EVENT)
        continue;

      if (IsHaveAvatar(avatarFeature.avatarIndex_))
        continue;

      purchaseAvatarList.Add(avatarFeature);
    }

    for (int i = 0; i < AvatarFeature.featureList_.Count; i++) {
      AvatarFeature.Feature avatarFeature = (AvatarFeature.Feature)AvatarFeature.featureList_[i];

      if (avatarFeature.priceType_ == AvatarFeature.Feature.PriceType.EVENT)
        continue;

      if (!IsHaveAvatar(avatarFeature.avatarIndex_))
        continue;

      haveAvatarList.Add(avatarFeature);
    }
  }

  /// <summary>
  /// Scans every entry of the user's avatar list through GetAvatarIndex, so the result follows the
  /// same mapping the avatar grid uses.
  /// </summary>
  private bool IsHaveAvatar(int avatarIndex) {
    for (int i = 0; i < Main.I.user.avatar_list_.Length; i++) {
      if (Main.I.user.GetAvatarIndex(i) == avatarIndex)
        return true;
    }

    return false;
  }

  private void Enable(bool enableDlg) {
    SetMove(enableDlg ? Move.OPEN : Move.CLOSE);
    // Resets the vertical position to initPos, so every open or close starts its move from the
    // same place.
    region.y = initPos;

    // Set before the check below so the enable getter already returns the new value.
    enable_ = enableDlg;

    if (enable) {
      SetAvatarList();
      Main.I.AddDlg(this);
    } else {
      Main.I.SubDlg(this);
    }
  }

  /// <summary>
  /// The first matching condition wins, and any one of them blocks input: the wait, exit or fade
  /// dialog is showing, Main does not allow this dialog's GUI, or the open move has not finished.
  /// </summary>
  private void EnableGUI() {
    bool enableGUI = true;

    if (Main.I.guiWaitDlg.enable)
      enableGUI = false;
    else if (Main.I.guiExitDlg.enable)
      enableGUI = false;
    else if (Main.I.guiFadeOut.enable)
      enableGUI = false;
    else if (!Main.I.IsEnableGUIDlg(this))
      enableGUI = false;
    else if (move != Move.OPEN_END)
      enableGUI = false;

    enableGUI_ = enableGUI;
  }

  private GUISprite bgSprite;
  private GUISprite[] listBGSprite = new GUISprite[2];
  private GUISprite etcBGSprite;
  private GUISprite titleSprite;
  private GUISprite avatarIconSprite;
  private GUISprite saleSignSprite;
  private GUISprite backSprite;

  private GUIStyle closeBtnStyle;
  private GUIStyle[] buyBtnStyle = new GUIStyle[2];
  private GUIStyle etcTextStyle;
  private GUIStyle descTextStyle;
  private GUIStyle priceTextStyle;
  private GUIStyle saleTextStyle;

  /// <summary>
  /// Holds the feature chosen by the last affordable buy click until OnPurchaseReady reads it.
  /// </summary>
  public AvatarFeature.Feature selectAvatarFeature;

  private bool enable_ = false;
  private ScrollData scrollData = new ScrollData();
  private ArrayList purchaseAvatarList = new ArrayList();
  private ArrayList haveAvatarList = new ArrayList();
  private bool enableGUI_ = true;

  public GUIAvatarShopDlg() {
    bgSprite = GUIResMgr.LoadSprite("bg_main");
    listBGSprite[0] = GUIResMgr.LoadSprite("bg_info1");
    listBGSprite[1] = GUIResMgr.LoadSprite("bg_info4");
    etcBGSprite = GUIResMgr.LoadSprite("bg_characteristic");
    avatarIconSprite = GUIResMgr.LoadSprite("icon_avatar");
    saleSignSprite = GUIResMgr.LoadSprite("img_sale", 3f, 355f);
    backSprite = GUIResMgr.LoadSprite("bg_white-box");
    backSprite.Size(Util.WIDTH, Util.HEIGHT);
    backSprite.color = new Color32(0, 0, 0, 200);

    closeBtnStyle = new GUIStyle();
    closeBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_close");
    closeBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_close_pused");
    buyBtnStyle[0] = new GUIStyle();
    buyBtnStyle[0].normal.background = GUIResMgr.FindTexture2D("btn_108-yellow2");
    buyBtnStyle[0].active.background = GUIResMgr.FindTexture2D("btn_108-yellow_pused");
    buyBtnStyle[1] = new GUIStyle();
    buyBtnStyle[1].normal.background = GUIResMgr.FindTexture2D("btn_108-yellow1");
    buyBtnStyle[1].active.background = GUIResMgr.FindTexture2D("btn_108-yellow_pused");
    etcTextStyle = new GUIStyle();
    etcTextStyle.alignment = TextAnchor.MiddleCenter;
    etcTextStyle.font = TextMgr.FindFont("nanumfont-bold");
    etcTextStyle.fontSize = 12;
    etcTextStyle.normal.textColor = Color.white;
    descTextStyle = new GUIStyle();
    descTextStyle.alignment = TextAnchor.MiddleLeft;
    descTextStyle.font = TextMgr.FindFont("nanumfont-bold");
    descTextStyle.fontSize = 14;
    descTextStyle.normal.textColor = Color.black;
    descTextStyle.wordWrap = true;
    descTextStyle.clipping = TextClipping.Clip;
    priceTextStyle = new GUIStyle();
    priceTextStyle.alignment = TextAnchor.MiddleCenter;
    priceTextStyle.font = TextMgr.FindFont("nanumfont-bold");
    priceTextStyle.fontSize = 16;
    priceTextStyle.normal.textColor = Color.white;
    saleTextStyle = new GUIStyle();
    saleTextStyle.alignment = TextAnchor.MiddleCenter;
    saleTextStyle.font = TextMgr.FindFont("nanumfont-bold");
    saleTextStyle.fontSize = 16;
    saleTextStyle.normal.textColor = Color.white;

    // The region is 100 pixels taller than the background sprite, and targetPos starts at its y.
    region = new Rect(12f, 74f, bgSprite.width, bgSprite.height + 100f);
    targetPos = region.y;

    // Loads the language-specific title sprite; call it again after a language change.
    SetInternational();
  }
}
