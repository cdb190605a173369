/*
 * Runs the item tab of the store, a grid of six items the player can switch on before play and pay
 * for with coins, candy (cash) or free stock. Switching an item on charges at once, switching it
 * off refunds, and at most three can be on. The on/off state lives in Main.I.user.useItemData
 * flags. Free stock is tracked in local counters that Init copies from Main.I.user.itemData_; Init
 * then calls AutoUseItem, which charges again for flags still set. OnGUI draws the tabs, the info
 * panel for the selected item and the grid, whose buttons call SelectItem and then UseItem.
 */
using UnityEngine;

public class GUIItemShopDlg : GUIMoveBaseDlg
{
    GUISprite bgSprite;
    GUISprite infoBgSprite;
    GUISprite itemSprite;
    GUISprite equipSprite;
    GUISprite iconBandSprite;
    GUISprite saleSignSprite;

    GUIStyle upgradeTapBtnStyle;
    GUIStyle itemTapBtnStyle;
    GUIStyle avatarTapBtnStyle;

    GUIStyle commingsoonBtnStyle;
    GUIStyle closeBtnStyle;

    GUIStyle descTextStyle;
    GUIStyle freeTextStyle;
    GUIStyle priceTextStyle;
    GUIStyle saleTextStyle;

    /// <summary>
    /// Grid position 0 to 5, turned into an item id by GetItemId; it also picks the icon frame in
    /// DrawInfo.
    /// </summary>
    int selectIndex = 0;
    ItemInfo.ItemSpec selectItemSpec = null;

    /// <summary>
    /// Working copies of the free stock, loaded in Init and shown as "FREE +n". They drop or rise
    /// as free items are switched on or off; the stored counts in itemData_ are not changed here.
    /// </summary>
    int item_watch_count = 0;
    int item_booster_count = 0;
    int item_exp_x2_count = 0;
    int item_easy_start_count = 0;
    int item_6gems_only_count = 0;
    int item_hyper_frog_count = 0;

    /// <summary>
    /// Number of items switched on. UseItem refuses a fourth, and AutoUseItem rebuilds this count
    /// from the flags.
    /// </summary>
    int useItemCount = 0;

    /// <summary>
    /// Index 0 is the coin icon and 1 the candy icon; DrawPrice picks one by price type.
    /// </summary>
    GUISprite[] priceSprite = new GUISprite[2];
    /// <summary>
    /// Index 0 is used for an item that is off and 1 for one that is on, chosen each frame from
    /// IsUseItem.
    /// </summary>
    GUIStyle[] itemBtnStyle = new GUIStyle[2];

    bool enable_ = false;
    bool enableGUI_ = true;

    public GUIItemShopDlg()
    {
        bgSprite = GUIResMgr.LoadSprite("bg_main", 0, 0);
        infoBgSprite = GUIResMgr.LoadSprite("bg_upgrade-info", 23, 73);
        itemSprite = GUIResMgr.LoadSprite("icon_item", 0, 0);
        equipSprite = GUIResMgr.LoadSprite("img_check", 0, 0);

        priceSprite[0] = GUIResMgr.LoadSprite("icon_coin", 0, 0);
        priceSprite[0].Size(45, 45);
        priceSprite[1] = GUIResMgr.LoadSprite("icon_candy", 0, 0);
        priceSprite[1].Size(45, 45);
        iconBandSprite = GUIResMgr.LoadSprite("icon_band", 333, 290);
        iconBandSprite.SetImgIndex(4);
        saleSignSprite = GUIResMgr.LoadSprite("img_sale", 3, 355);

        upgradeTapBtnStyle = new GUIStyle();
        itemTapBtnStyle = new GUIStyle();
        avatarTapBtnStyle = new GUIStyle();

        itemBtnStyle[0] = new GUIStyle();
        itemBtnStyle[0].normal.background = GUIResMgr.FindTexture2D("btn_upgrade-box4_off");
        itemBtnStyle[1] = new GUIStyle();
        itemBtnStyle[1].normal.background = GUIResMgr.FindTexture2D("btn_upgrade-box4_on");

        commingsoonBtnStyle = new GUIStyle();
        commingsoonBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_upgrade-box8");

        closeBtnStyle = new GUIStyle();
        closeBtnStyle.normal.background = GUIResMgr.FindTexture2D("btn_close");
        closeBtnStyle.active.background = GUIResMgr.FindTexture2D("btn_close_pused");

        descTextStyle = new GUIStyle ();
        descTextStyle.alignment = TextAnchor.UpperLeft;
        descTextStyle.font = TextMgr.FindFont("nanumfont-bold");
        descTextStyle.fontSize = 14;
        descTextStyle.normal.textColor = Color.white;
        descTextStyle.wordWrap = true;
        descTextStyle.clipping = TextClipping.Clip;

        freeTextStyle = new GUIStyle ();
        freeTextStyle.alignment = TextAnchor.MiddleCenter;
        freeTextStyle.font = TextMgr.FindFont("nanumfont-bold");
        freeTextStyle.fontSize = 15;
        freeTextStyle.normal.textColor = new Color32( 255, 170, 55, 255 );
        
        priceTextStyle = new GUIStyle ();
        priceTextStyle.alignment = TextAnchor.MiddleRight;
        priceTextStyle.font = TextMgr.FindFont("nanumfont-bold");
        priceTextStyle.fontSize = 16;
        priceTextStyle.normal.textColor = Color.white;

        saleTextStyle = new GUIStyle ();
        saleTextStyle.alignment = TextAnchor.MiddleCenter;
        saleTextStyle.font = TextMgr.FindFont("nanumfont-bold");
        saleTextStyle.fontSize = 16;
        saleTextStyle.normal.textColor = Color.white;
        
        // SelectItem runs here so that selectItemSpec is filled before any DrawInfo.
        // SetInternational then loads the tab textures and selects again.
        SelectItem(0);

        this.region = new Rect(12, 74, this.bgSprite.width, this.bgSprite.height);
        SetInternational();
    }

    public bool enable
    {
        get
        {
            return this.enable_;
        }
        set
        {
            // Setting enable only changes the flag here; there is no move and no AddDlg or SubDlg
            // call.
            this.enable_ = value;
            return;
        }
    }

    //========================================
    public bool enableGUI
    {
        get
        {
            return this.enableGUI_;
        }
        set
        {
            this.enableGUI_ = value;
            return;
        }
    }
    
    public void SetInternational()
    {
        // Texture names embed the language code, so with code "en" this looks up
        // "tap_(en)upgrade_off". The item tab uses its _on image because this dialog is that tab.
        upgradeTapBtnStyle.normal.background = GUIResMgr.FindTexture2D("tap_(" + Main.I.optionData.languageCode + ")upgrade_off");
        itemTapBtnStyle.normal.background = GUIResMgr.FindTexture2D("tap_(" + Main.I.optionData.languageCode + ")item_on");
        avatarTapBtnStyle.normal.background = GUIResMgr.FindTexture2D("tap_(" + Main.I.optionData.languageCode + ")avata_off");

        SelectItem(selectIndex);
    }
    public void Update()
    {
        if (false == enable)
        {
            return;
        }
    }

    //========================================
    public void OnGUI()
    {
        if( false == enable )
        {
            return;
        }
        // 여기서부터의 GUI처리는 객체의 enableGUI 여부에 따라 처리한다.
        GUI.enabled = enableGUI;

        GUI.BeginGroup(region);
        this.bgSprite.OnGUI(true);

        // The upgrade and avatar tabs switch through Main.I.store.SetTap; the item tab button only
        // plays a sound, since that tab is already showing.
        if( GUI.Button( new Rect (45,10,120,55),string.Empty, upgradeTapBtnStyle ) )
        {
            Main.I.store.SetTap(Store.Tap.UPGRADE);
            AudioMgr.PlaySound("btn-click");
        }
        if( GUI.Button( new Rect (167,10,120,55),string.Empty, itemTapBtnStyle ) )
        {
            AudioMgr.PlaySound("btn-click");
        }
        if( GUI.Button( new Rect (289,10,120,55),string.Empty, avatarTapBtnStyle ) )
        {
            Main.I.store.SetTap(Store.Tap.AVATAR);
            AudioMgr.PlaySound("btn-click");
        }

        DrawInfo();
        DrawItemlist();

        // sale
        if (Main.I.settingData.item_purchase_sale_percent > 0)
        {
            saleSignSprite.OnGUI(true);
            Util.BoldOutlineLabel(new Rect(saleSignSprite.pos.x + 102, saleSignSprite.pos.y + 58, 49, 28), Main.I.settingData.item_purchase_sale_percent.ToString() + "%", Color.black, saleTextStyle, true);
        }
        // 종료
        if( GUI.Button( new Rect (406, 0, 50, 50),string.Empty, closeBtnStyle ) || Main.I.CheckEscKeyUp( ) )
        {
            // Closing, by button or Esc, calls store.Cleanup and returns to the main menu.
            Main.I.store.Cleanup( );
            Main.I.SetMainState( Main.MainState.MAIN_MENU );

            AudioMgr.PlaySound("btn-click");
        }

        GUI.EndGroup();        
    }

    private void OnShowMovieAd()
    {
        VideoAdsManager.I.ShowAd(VideoAdsManager.RewardType.COIN);
    }

    void DrawInfo()
    {
        this.infoBgSprite.OnGUI( true );

        // The icon frame is the grid index, not the item id, so the icon sheet follows grid order.
        // selectItemSpec is used here without a null check.
        this.itemSprite.Move( infoBgSprite.pos.x+14, infoBgSprite.pos.y+17 );
        this.itemSprite.SetImgIndex( (uint)this.selectIndex );
        this.itemSprite.OnGUI( true );

        GUI.Label( new Rect( infoBgSprite.pos.x+90, infoBgSprite.pos.y, 300, this.infoBgSprite.height), selectItemSpec.desc, descTextStyle );
    }

    void DrawItemlist()
    {
        // Traced layout: the top row's buttons sit at x 21, 125, 229 and 333, y 183, for grid
        // indexes 0, 1, 2 and 5. The bottom row, at y 290, holds indexes 3 and 4 at x 21 and 125,
        // then two placeholder buttons at 229 and 333.
        float x = 21;
        float y = 183;
        const float DIFY = 107;
        const float DIFX = 104;

        // 0
        if (GUI.Button(new Rect(x, y, 100, 100), string.Empty, itemBtnStyle[(this.IsUseItem(this.GetItemId(0)) ? 1 : 0)]))
        {
            this.SelectItem(0);
            this.UseItem(0);
            AudioMgr.PlaySound("btn-click");
        }
        Drawitem(0, x, y);
        
        // 1
        if (GUI.Button(new Rect(x += DIFX, y, 100, 100), string.Empty, itemBtnStyle[(this.IsUseItem(this.GetItemId(1)) ? 1 : 0)]))
        {
            this.SelectItem(1);
            this.UseItem(1);
            AudioMgr.PlaySound("btn-click");
        }
        Drawitem(1, x, y);
        
        // 2
        if (GUI.Button(new Rect(x += DIFX, y, 100, 100), string.Empty, itemBtnStyle[(this.IsUseItem(this.GetItemId(2)) ? 1 : 0)]))
        {
            this.SelectItem(2);
            this.UseItem(2);
            AudioMgr.PlaySound("btn-click");
        }
        Drawitem(2, x, y);
        
        // 5
        if (GUI.Button(new Rect(x += DIFX, y, 100, 100), string.Empty, itemBtnStyle[(this.IsUseItem(this.GetItemId(5)) ? 1 : 0)]))
        {
            this.SelectItem(5);
            this.UseItem(5);
            AudioMgr.PlaySound("btn-click");
        }
        Drawitem(5, x, y);

        x = 21;
        y += DIFY;
        
        // 3
        if (GUI.Button(new Rect(x, y, 100, 100), string.Empty, itemBtnStyle[(this.IsUseItem(this.GetItemId(3)) ? 1 : 0)]))
        {
            this.SelectItem(3);
            this.UseItem(3);
            AudioMgr.PlaySound("btn-click");
        }
        Drawitem(3, x, y);
        
        // 4
        if (GUI.Button(new Rect(x += DIFX, y, 100, 100), string.Empty, itemBtnStyle[(this.IsUseItem(this.GetItemId(4)) ? 1 : 0)]))
        {
            this.SelectItem(4);
            this.UseItem(4);
            AudioMgr.PlaySound("btn-click");
        }
        Drawitem(4, x, y);
        
        // comingsoon t
        GUI.Button(new Rect(x += DIFX, y, 100, 100), string.Empty, commingsoonBtnStyle);

        // comingsoon b
        GUI.Button(new Rect(x += DIFX, y, 100, 100), string.Empty, commingsoonBtnStyle);
    }

    private void Drawitem(int itemIndex, float x, float y)
    {
        // The icon sits 20 right and 5 down inside the 100 by 100 cell; the price goes 14 right
        // and 65 down.
        this.itemSprite.Move( x+20, y+5 );
        this.itemSprite.SetImgIndex( (uint) itemIndex);
        this.itemSprite.OnGUI( true );

        DrawPrice(itemIndex, x+14, y+65 );
    }

    void DrawPrice(int itemIndex, float x, float y)
    {
        int itemId = GetItemId(itemIndex);
        bool isUseItem = this.IsUseItem(itemId);

        // The cases are checked in order. An item that is on shows a check mark. A free item shows
        // its local count. Any other item shows its price, with the coin icon for COIN and the
        // candy icon for every other price type.
        if (isUseItem)
        {
            this.equipSprite.Move(x, y);
            this.equipSprite.OnGUI(true);
        }
        else if (IsFreeItem(itemId))
        {
            int count = GetItemCount(itemId);
            Util.BoldOutlineLabel(new Rect(x + 5, y, 62, 30), "FREE +" + count.ToString(), new Color32(19, 65, 72, 255), this.freeTextStyle, true );
        }
        else
        {
            ItemInfo.ItemSpec itemSpec = ItemInfo.FindItemSpec(itemId);

            int spriteIndex = itemSpec.priceType == ItemInfo.PriceType.COIN ? 0 : 1;
            // The price icon is placed 7 pixels up and left of the label rect, whose text is
            // right-aligned in 62 pixels.
            this.priceSprite[spriteIndex].Move(x-7, y-7);
            this.priceSprite[spriteIndex].OnGUI(true);

            GUI.Label( new Rect(x+5, y, 62, 30), itemSpec.price.ToString(), priceTextStyle );
        }
    }

    void SelectItem(int index)
    {
        this.selectIndex = index;

        // The spec is looked up again on every call, so RefreshInfo and SetInternational call this
        // to refresh it.
        int itemId = GetItemId(selectIndex);
        this.selectItemSpec = ItemInfo.FindItemSpec( itemId );
    }

    void UseItem(int index)
    {
        int itemId = GetItemId(index);

        // use is true when the item is now off, so one click switches it. Payment is handled
        // before the flag changes, and any early return leaves both the flag and useItemCount as
        // they were.
        bool use = false == this.IsUseItem(itemId);
        ItemInfo.ItemSpec itemSpec = ItemInfo.FindItemSpec(itemId);
        if (use)
        {
            // 비용처리                
            if (useItemCount >= 3)
            {
                Main.I.SetNotify(SystemTextInfo.FindSysTextSpec(85).description, 4.0f);
                return;
            }
            else if (IsFreeItem(itemId))
            {
                // Using free stock takes one from the local counter only.
                SubItemCount(itemId);
            }
            else if (itemSpec.priceType == ItemInfo.PriceType.COIN)
            {
                // For a 300-coin item with 500 coins, this leaves 200 coins and adds 300 to the
                // store's spent-coin total. With 200 coins, the message box opens with
                // OnGoCoinShop as its callback and nothing else changes.
                if (itemSpec.price <= Main.I.user.GetCoin())
                {
                    Main.I.user.SubCoin(itemSpec.price);
                    Main.I.store.AddSpentCoin(itemSpec.price);
                }
                else // 부족하면 취소!
                {
                    Main.I.guiMessageBoxDlg.Enable( true, SystemTextInfo.FindSysTextSpec(8).description, OnGoCoinShop,null );
                    return;
                }
            }
            else
            {
                if (itemSpec.price <= Main.I.user.GetCash())
                {
                    Main.I.user.SubCash(itemSpec.price);
                    Main.I.store.AddSpentCandy(itemSpec.price);
                }
                else // 부족하면 취소!
                {
                    Main.I.guiMessageBoxDlg.Enable( true, SystemTextInfo.FindSysTextSpec(9).description, OnGoCandyShop,null);
                    return;
                }
            }
        }
        else
        {
            // 비용처리
            if (IsFreeItem(itemId))
            {
                AddItemCount(itemId);
            }
            else if (itemSpec.priceType == ItemInfo.PriceType.COIN)
            {
                Main.I.user.AddCoin(itemSpec.price);
                Main.I.store.SubSpentCoin(itemSpec.price);
            }
            else
            {
                Main.I.user.AddCash(itemSpec.price);
                Main.I.store.SubSpentCandy(itemSpec.price);
            }
        }

        // This is the same id-to-flag mapping as SetUseItem; ids outside the six are ignored.
        switch (itemId)
        {
        case 1:
            Main.I.user.useItemData.item_watch_flag = (byte)(use ? 1 : 0);
            break;
        case 10:
            Main.I.user.useItemData.item_booster_flag = (byte)(use ? 1 : 0);
            break;
        case 16:
            Main.I.user.useItemData.item_exp_x2_flag = (byte)(use ? 1 : 0);
            break;
        case 23:
            Main.I.user.useItemData.item_easy_start_flag = (byte)(use ? 1 : 0);
            break;
        case 24:
            Main.I.user.useItemData.item_6gems_only_flag = (byte)(use ? 1 : 0);
            break;
        case 22:
            Main.I.user.useItemData.item_hyper_frog_flag = (byte)(use ? 1 : 0);
            break;
        }
        
        // The counter follows the switch: with 2 items on, switching one on makes 3 and switching
        // one off makes 1.
        if( use )
        {
            useItemCount++;
        }
        else
        {
            useItemCount--;
        }

    }

    /// <summary>
    /// Callback for the message box when coins are short; it opens the coin shop dialog, while
    /// OnGoCandyShop below sends the cash purchase request instead.
    /// </summary>
    void OnGoCoinShop()
    {
        Main.I.guiCoinShopDlg.enable = true;
    }

    void OnGoCandyShop()
    {
        Main.I.SendCS_PURCHASE_CASH_OPEN_REQ();
    }

    /// <summary>
    /// Writes only the flag, with no charge, no refund and no change to useItemCount; AutoUseItem
    /// uses it to drop items.
    /// </summary>
    void SetUseItem(int itemId, bool useItem)
    {
        switch (itemId)
        {
        case 1:
            Main.I.user.useItemData.item_watch_flag = (byte)(useItem ? 1 : 0);
            break;
        case 10:
            Main.I.user.useItemData.item_booster_flag = (byte)(useItem ? 1 : 0);
            break;
        case 16:
            Main.I.user.useItemData.item_exp_x2_flag = (byte)(useItem ? 1 : 0);
            break;
        case 23:
            Main.I.user.useItemData.item_easy_start_flag = (byte)(useItem ? 1 : 0);
            break;
        case 24:
            Main.I.user.useItemData.item_6gems_only_flag = (byte)(useItem ? 1 : 0);
            break;
        case 22:
            Main.I.user.useItemData.item_hyper_frog_flag = (byte)(useItem ? 1 : 0);
            break;
        }
    }

    /// <summary>
    /// Flags are bytes and only 1 counts as on. Unknown ids, including the 0 that GetItemId returns
    /// by default, read as off.
    /// </summary>
    bool IsUseItem(int itemId)
    {
        switch (itemId)
        {
            case 1: return Main.I.user.useItemData.item_watch_flag == 1 ? true : false;
            case 10: return Main.I.user.useItemData.item_booster_flag == 1 ? true : false;
            case 16: return Main.I.user.useItemData.item_exp_x2_flag == 1 ? true : false;
            case 23: return Main.I.user.useItemData.item_easy_start_flag == 1 ? true : false;
            case 24: return Main.I.user.useItemData.item_6gems_only_flag == 1 ? true : false;
            case 22: return Main.I.user.useItemData.item_hyper_frog_flag == 1 ? true : false;
            default: return false;
        }
    }

    /// <summary>
    /// These two helpers change only the local counters; unknown ids do nothing.
    /// </summary>
    void AddItemCount(int itemId)
    {
        switch (itemId)
        {
            case 1: item_watch_count++; break;
            case 10: item_booster_count++; break;
            case 16: item_exp_x2_count++; break;
            case 23: item_easy_start_count++; break;
            case 24: item_6gems_only_count++; break;
            case 22: item_hyper_frog_count++; break;
        }
    }

    void SubItemCount(int itemId)
    {
        switch (itemId)
        {
            case 1: item_watch_count--; break;
            case 10: item_booster_count--; break;
            case 16: item_exp_x2_count--; break;
            case 23: item_easy_start_count--; break;
            case 24: item_6gems_only_count--; break;
            case 22: item_hyper_frog_count--; break;
        }
    }

    /// <summary>
    /// An item counts as free when the user's stored count for it is above 0; the local counters
    /// shown as "FREE +n" are not consulted.
    /// </summary>
    bool IsFreeItem(int itemId)
    {
        switch (itemId)
        {
            case 1: return Main.I.user.itemData_.item_watch_count_ > 0 ? true : false;
            case 10: return Main.I.user.itemData_.item_booster_count_ > 0 ? true : false;
            case 16: return Main.I.user.itemData_.item_exp_x2_count_ > 0 ? true : false;
            case 23: return Main.I.user.itemData_.item_easy_start_count_ > 0 ? true : false;
            case 24: return Main.I.user.itemData_.item_6gems_only_count_ > 0 ? true : false;
            case 22: return Main.I.user.itemData_.item_hyper_frog_count_ > 0 ? true : false;
            default: return false;
        }
    }
        
    int GetItemCount(int itemId)
    {
        switch (itemId)
        {
            case 1: return item_watch_count;
            case 10: return item_booster_count;
            case 16: return item_exp_x2_count;
            case 23: return item_easy_start_count;
            case 24: return item_6gems_only_count;
            case 22: return item_hyper_frog_count;
            default: return 0;
        }
    }

    /// <summary>
    /// Maps grid index to item id: 0→1, 1→10, 2→16, 3→23, 4→24, 5→22. Any other index gives 0,
    /// which every lookup here treats as no item.
    /// </summary>
    int GetItemId(int index)
    {
        switch (index)
        {
            case 0: return 1;
            case 1: return 10;
            case 2: return 16;
            case 3: return 23;
            case 4: return 24;
            case 5: return 22;
            default: return 0;
        }
    }

    public void AutoUseItem()
    {
        // Charges again for flags set earlier, walking from grid index 5 down to 0, so later
        // indexes win the three slots. With ids 22, 24, 23 and 16 all flagged, 16 (index 2) has
        // its flag cleared.
        useItemCount = 0;

        for (int i = 5; i >= 0; --i)
        {
            int itemId = GetItemId(i);

            bool isUse = this.IsUseItem(itemId);
            if (isUse == false)
            {
                continue;
            }

            ItemInfo.ItemSpec itemSpec = ItemInfo.FindItemSpec(itemId);
            
            if (useItemCount >= 3)
            {
                // When over the cap or short of funds, the flag is cleared with no message box,
                // unlike UseItem.
                SetUseItem(itemId, false);
            }
            else if (IsFreeItem(itemId))
            {
                SubItemCount(itemId);
                useItemCount++;
            }
            else if( itemSpec.priceType == ItemInfo.PriceType.COIN )
            {
                if (itemSpec.price <= Main.I.user.GetCoin())
                {
                    Main.I.user.SubCoin(itemSpec.price);
                    Main.I.store.AddSpentCoin(itemSpec.price);
                    useItemCount++;
                }
                else // 부족하면 취소!
                {
                    SetUseItem(itemId, false);
                }
            }
            else if( itemSpec.priceType == ItemInfo.PriceType.CASH )
            {
                if (itemSpec.price <= Main.I.user.GetCash())
                {
                    Main.I.user.SubCash(itemSpec.price);
                    Main.I.store.AddSpentCandy(itemSpec.price);
                    useItemCount++;
                }
                else // 부족하면 취소!
                {
                    SetUseItem(itemId, false);
                }
            }
        }
    }

    public void RestoreMoney()
    {
        // Refunds each flagged item that is not free to its coin or cash balance. Flags, free
        // counters and the store's spent totals are left as they are.
        for (int i = 5; i >= 0; --i)
        {
            int itemId = GetItemId(i);

            bool isUse = this.IsUseItem(itemId);
            if (isUse)
            {
                if (IsFreeItem(itemId))
                {
                    // pass
                }
                else
                {
                    ItemInfo.ItemSpec itemSpec = ItemInfo.FindItemSpec(itemId);

                    if (itemSpec.priceType == ItemInfo.PriceType.COIN)
                    {
                        Main.I.user.AddCoin(itemSpec.price);
                    }
                    else if (itemSpec.priceType == ItemInfo.PriceType.CASH)
                    {
                        Main.I.user.AddCash(itemSpec.price);
                    }
                }
            }
        }
    }

    public void RefreshInfo()
    {
        SelectItem(selectIndex);
    }

    public void Init()
    {
        // The counters must be copied before AutoUseItem runs, because its free branch lowers
        // them.
        item_watch_count = Main.I.user.itemData_.item_watch_count_;
        item_booster_count = Main.I.user.itemData_.item_booster_count_;
        item_exp_x2_count = Main.I.user.itemData_.item_exp_x2_count_;
        item_easy_start_count = Main.I.user.itemData_.item_easy_start_count_;
        item_6gems_only_count = Main.I.user.itemData_.item_6gems_only_count_;
        item_hyper_frog_count = Main.I.user.itemData_.item_hyper_frog_count_;

        // Selection goes back to the first grid cell every time Init runs.
        SelectItem(0);
        AutoUseItem();
    }
}
