/*
 * Builds the menu layouts for several casino screens and a few board-map screens, including the
 * coin shop, the bet bars, the selection lists and the dice and arrow displays. Each public
 * factory creates a MenuPortItem and registers MenuParts on it with AddParts, whose returned index
 * identifies the part later. It then maps (id, sub) item parameters to a part index and text-mesh
 * slot with SetTableForItemParam. It registers codes with SetTableForCode, either as a part index
 * or as a handler that reacts to a short value, for example by toggling visibility from bits or
 * moving a part. The private helpers add up/down buttons, start buttons and their labels onto a
 * parent bar.
 */
using UnityEngine;

public partial class MenuPortItemTable
{
    /// <summary>
    /// Builds a frame square placed against the message window, with one button as its child; the
    /// frame is part 0 and the button is part 1 because of the order of the AddParts calls.
    /// </summary>
    public static MenuPortItem Make_FightStadiumAbort(short port, short type)
    {
        MenuPortItem item = new MenuPortItem(port, type);
        MenuParts parts_waku = MenuParts.Create(4, false);

        parts_waku.AddSquare(Vector3.zero, 0, true, SHOP_BTN_W, SHOP_BTN_H);
        // The frame is positioned from the message window's current position, so code 0 below
        // repeats this calculation when that window moves; the button follows because it is built
        // as a child of the frame.
        parts_waku.Build(1, eIndent.CalcPosition(MenuMessage.m_window.gameObject, 7, 0, 0, 1), null);
        item.AddParts(parts_waku, false);

        MenuParts parts_btn = MenuParts.CreateButton(90, 4, 0, 4096);
        parts_btn.Build(4, new Vector3(0, 4, -24.5f), parts_waku.transform);
        parts_btn.AddTextMesh(new Vector3(0, 6, 1), TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter);
        parts_btn.m_externalToggle = true;
        item.AddParts(parts_btn, false);

        // Item 0 sub 0 maps to the button part's slot 1 and sub 1 to its slot 0, and both rely on
        // the button being the second part added.
        item.SetTableForItemParam(0, 0, 1, 1);
        item.SetTableForItemParam(0, 1, 1, 0);

        item.SetTableForCode(0, (short code) =>
        {
            parts_waku.transform.position = eIndent.CalcPosition(MenuMessage.m_window.gameObject, 7, 0, 0, 1);
        });

        return item;
    }


    //カジノBET用の上下ボタン（カメラ用）
    private static MenuParts Sub_CasinoUD(MenuPortItem item, short bid, short pad, Transform parent, bool bUp, float x, float y, float z, float size)
    {
        // The direction icon is chosen from bUp, with variant 0 for up and 1 for down, so each
        // call pair shares one bid and differs only in pad and icon.
        MenuParts parts_ud = MenuParts.CreateButton(size, 10, bid, pad);

        parts_ud.ChangeParts(8, false, true);
        parts_ud.AddIcon(4, 0, 4, 0, bUp ? 0 : 1, false, 0.3f);
        // Built without a parent and reparented afterwards; Unity's transform.parent setter keeps
        // the world position, so x, y and z act as world-space placement, not as offsets from
        // parent.
        parts_ud.Build(4, 7, x, y, z, null);

        item.AddParts(parts_ud, false);
        parts_ud.transform.parent = parent;

        return parts_ud;
    }

    //ステージ、BET用　上下ボタン(ステージ、ベット個数変更) x=0〜
    private static void Sub_CasinoUD(MenuPortItem item, short pos, short bid, MenuParts parent, int parentIndex, bool bNoButton = false, float xdif = 0)
    {
        // Column pos moves everything 88 units left. For pos 0 and xdif 0, the buttons sit at x2 =
        // 177 and the label at 411.5; for pos 1 they sit at x2 = 89 and the label at 323.5.
        float x = 88 * pos + xdif;
        float x2 = 177 - x;

        if (!bNoButton)
        {
            // Pad 1 is the up button at z 180 and pad 2 is the down button at z 95, and both share
            // bid, so the caller's bid tells the columns apart.
            Sub_CasinoUD(item, bid, 1, parent.transform, true, x2, 4, 180, 40);
            Sub_CasinoUD(item, bid, 2, parent.transform, false, x2, 4, 95, 40);
        }

        // The value label is added even when bNoButton suppresses the arrows, so the
        // item-parameter mapping below always exists.
        parent.AddTextMesh(new Vector3(411.5f - x, 4, 150), 9, TextAlignment.Right, TextAnchor.UpperRight);
        // Item id pos + 1 sub 0 points to the last entry of the parent's m_list, which is the
        // label just added, so column 0 is id 1 and column 1 is id 2. Calling this before other
        // text meshes are added to the same parent keeps that slot correct.
        item.SetTableForItemParam((short)(pos + 1), 0, parentIndex, parent.m_list.Count - 1);
    }

    //コイン購入
    private static void Sub_CasinoBuyUD(MenuPortItem item, short pos, short bid, MenuParts parent, int parentIndex)
    {
        // Narrower spacing than the bet variant: columns pos 0 to 4 put the buttons at 158.5,
        // 74.5, -9.5, -93.5 and -177.5 and the labels at 393, 309, 225, 141 and 57.
        float x = 84 * pos;
        float x2 = 158.5f - x;

        // Arrow buttons here are size 30 instead of 40 so five columns fit across the bar.
        Sub_CasinoUD(item, bid, 1, parent.transform, true, x2, 4, 180, 30);
        Sub_CasinoUD(item, bid, 2, parent.transform, false, x2, 4, 95, 30);

        parent.AddTextMesh(new Vector3(393f - x, 4, 150), 9, TextAlignment.Right, TextAnchor.UpperRight);
        // As in the bet helper, ids 1 to 5 map to each column's label, which is the newest entry
        // in the parent's list.
        item.SetTableForItemParam((short)(pos + 1), 0, parentIndex, parent.m_list.Count - 1);
    }

    //開始ボタン
    private static MenuParts Sub_CasinoEnter(MenuPortItem item, short bid, short pad, Transform parent, short id, short sub)
    {
        // Height is derived from MONSTER_Y_OFFSET, so changing that constant resizes this button
        // too.
        MenuParts button = MenuParts.CreateButton(68.5f, MONSTER_Y_OFFSET / 2 + 8.5f, bid, pad);
        button.Build(4, 7, 96, 4, 30 + 4, null);
        button.AddTextMesh(new Vector3(0, 8, 0), TEXT_SIZE2, TextAlignment.Center, TextAnchor.MiddleCenter);
        // Maps (id, sub) to slot 1 of the new button part, using the index AddParts returns, so
        // the caller picks which item parameter reaches the button's label.
        item.SetTableForItemParam(id, sub, item.AddParts(button, false), 1);
        button.transform.parent = parent;

        return button;
    }

    //スロット開始ボタン
    private static MenuParts Sub_CasinoStart(MenuPortItem item , short bid, short pad, Transform parent, short id, short sub)
    {
        // Same wiring as the enter button but a fixed 96.5 by 26 size placed higher, at z 138.
        MenuParts button = MenuParts.CreateButton(96.5f, 26, bid, pad);
        button.Build(4, 7, 91, 4,  138, null);
        button.AddTextMesh(new Vector3(0, 8, 0), TEXT_SIZE2, TextAlignment.Center, TextAnchor.MiddleCenter);
        item.SetTableForItemParam(id, sub, item.AddParts(button, false), 1);
        button.transform.parent = parent;

        return button;
    }

    //スロットルート
    public static MenuPortItem Make_Casino_Slot(short port, short type)
    {
        // Part indices are fixed by the order of the AddParts calls: the root window is 0 and the
        // bar is 1, and the literal 1s below depend on that order.
        MenuPortItem item = new MenuPortItem(port, type);

        MenuParts parts_root = MenuParts.CreateWindow0(128, 32);
        MenuParts parts_bar  = MenuParts.CreateBuildFrameParts(207, 6, 0, 0, -2, false, false);

        // The root window's two text meshes become slots 1 and 2 of part 0 and are mapped next as
        // item 0 sub 0 and sub 1.
        parts_root.Build(2, 5,    2, 0, 104, null);
        parts_root.AddTextMesh(new Vector3(-10, 4, -28), 9, TextAlignment.Right, TextAnchor.UpperRight);

        parts_root.AddTextMesh(new Vector3(-142, 4, -7.2f), 9, TextAlignment.Left, TextAnchor.UpperLeft);

        item.AddParts(parts_root, false);

        item.SetTableForItemParam(0, 0, 0, 1); //TOUCH  

        item.SetTableForItemParam(0, 1, 0, 2); //NEXT

        parts_bar.AddTextMesh(new Vector3(11.5f, 4, 150 + 87), TEXT_SIZE, TextAlignment.Left, TextAnchor.UpperLeft);
        parts_bar.AddTextMesh(new Vector3(205.5f, 4, 150), 9, TextAlignment.Right, TextAnchor.UpperRight);

        item.AddParts(parts_bar, false);

        // Code 0 is registered as part index 1, the bar, not as a handler.
        item.SetTableForCode(0, 1);

        // Sub 3 is left free here because Sub_CasinoStart below fills item 0 sub 3 with the start
        // button label.
        item.SetTableForItemParam(0, 2, 1, 1); //TOUCH  

        item.SetTableForItemParam(0, 4, 1, 2); //NEXT

        // The bar is made a child of the root before the helpers run, so buttons parented to the
        // bar move with the root as well.
        parts_bar.transform.parent = parts_root.transform;
        Sub_CasinoStart(item, 0, 16, parts_bar.transform, 0, 3);
        // One bet column (id 1, bid 1) whose label is counted in the bar's list, with parentIndex
        // 1 matching the bar's part index.
        Sub_CasinoUD(item, 0, 1, parts_bar, 1, false, CASION_BET_X_DIF);
        MenuParts back = Sub_BackButton(item, false);
        back.transform.parent = parts_bar.transform;

        return item;
    }

    //カジノコイン交換
    public static MenuPortItem Make_Casino_CoinShop(short port, short type)
    {
        // The bar is the only part added before the mappings, so the literal part index 0 below
        // refers to it.
        MenuPortItem item = new MenuPortItem(port, type);

        MenuParts parts_bar = MenuParts.CreateBuildFrameParts(213, 6, 0, 0, -2, false, false);

        // Four text meshes become slots 1 to 4 of part 0; sub 3 is mapped by the enter button
        // helper, so the text slots use subs 0, 1, 2 and 4.
        parts_bar.AddTextMesh(new Vector3(11.5f, 4, 150 + 90), 9, TextAlignment.Left, TextAnchor.MiddleLeft, 1.1f);
        parts_bar.AddTextMesh(new Vector3(260, 4, 150 + 90), 9, TextAlignment.Right, TextAnchor.MiddleRight);
        parts_bar.AddTextMesh(new Vector3(443, 4, 150 + 90), 9, TextAlignment.Left, TextAnchor.MiddleRight);
        parts_bar.AddTextMesh(new Vector3(439, 4, 150), 9, TextAlignment.Right, TextAnchor.UpperRight);

        item.AddParts(parts_bar, false);

        item.SetTableForItemParam(0, 0, 0, 1); //TOUCH  

        item.SetTableForItemParam(0, 1, 0, 2); //NEXT

        item.SetTableForItemParam(0, 2, 0, 3); //SELECT

        item.SetTableForItemParam(0, 4, 0, 4); //NEXT



        Sub_CasinoEnter(item, 0, 16, parts_bar.transform, 0, 3);

        // Five digit columns: pos 0 to 4 receive bids 1, 10, 100, 1000 and 10000, so each column's
        // buttons report the amount that digit changes; these map to item ids 1 to 5.
        short[] columns = new short[5] { 0, 1, 2, 3, 4 };
        short step = 1;
        foreach (short i in columns)
        {
            Sub_CasinoBuyUD(item, i, step, parts_bar, 0);
            // Multiplying after the call means the first column gets step 1; the value left after
            // the fifth pass is not used.
            step *= 10;
        }

        MenuParts back = Sub_BackButton(item, false);
        back.transform.parent = parts_bar.transform;

        return item;
    }

    //ポーカールート
    public static MenuPortItem Make_Casino_Poker(short port, short type)
    {
        // The root frame is part 0 and its four text meshes are slots 1 to 4, mapped below as item
        // 0 subs 0 to 3.
        MenuPortItem item = new MenuPortItem(port, type);

        MenuParts parts_root = MenuParts.CreateBuildFrameParts(208, 0, 0, 0, 4, false, false);
        MenuParts parts_bar = MenuParts.CreateBuildFrameParts(207, 6, 0, 0, -2, false, false);

        parts_root.AddTextMesh(new Vector3(8, 4, -11.5f), TEXT_SIZE, TextAlignment.Left, TextAnchor.UpperLeft, 1.03f);
        parts_root.AddTextMesh(new Vector3(442, 4, -11.5f), TEXT_SIZE, TextAlignment.Right, TextAnchor.UpperRight, 1.03f);
        parts_root.AddTextMesh(new Vector3(223, 4, -228), TEXT_SIZE, TextAlignment.Left, TextAnchor.UpperLeft, 1.16f);
        parts_root.AddTextMesh(new Vector3(442, 4, -228), TEXT_SIZE, TextAlignment.Right, TextAnchor.UpperRight, 1.16f);

        item.AddParts(parts_root, false);

        item.SetTableForItemParam(0, 0, 0, 1); //TOUCH  

        item.SetTableForItemParam(0, 1, 0, 2); //NEXT

        item.SetTableForItemParam(0, 2, 0, 3); //SELECT

        item.SetTableForItemParam(0, 3, 0, 4); //NEXT

        parts_bar.AddTextMesh(new Vector3(11.5f, 4, 150 + 87), TEXT_SIZE, TextAlignment.Left, TextAnchor.UpperLeft);

        parts_bar.AddTextMesh(new Vector3(205.5f, 4, 150), 9, TextAlignment.Right, TextAnchor.UpperRight);

        // Unlike the slot screen, the bar's index is taken from AddParts, so the mappings below
        // stay correct if parts are added in a different order.
        short barIndex = item.AddParts(parts_bar, false);

        item.SetTableForCode(0, barIndex);

        // Item 0 subs in use across this screen are 0 to 3 (root texts), 4 and 7 (bar texts), 5
        // (start button) and 6 (info window).
        item.SetTableForItemParam(0, 4, barIndex, 1); //TOUCH  

        item.SetTableForItemParam(0, 7, barIndex, 2); //NEXT

        parts_bar.transform.parent = parts_root.transform;
        Sub_CasinoStart(item, 0, 16, parts_bar.transform, 0, 5);
        // Two bet columns: id 1 with bid 1 at pos 0, and id 2 with bid 10 at pos 1, 88 units
        // further left.
        Sub_CasinoUD(item, 0, 1, parts_bar, barIndex, false, CASION_BET_X_DIF);
        Sub_CasinoUD(item, 1, 10, parts_bar, barIndex, false, CASION_BET_X_DIF);
        MenuParts back = Sub_BackButton(item, false);
        back.transform.parent = parts_bar.transform;

        //説明文
        MenuParts parts_info = MenuParts.CreateBuildVariableWindow(0, 170, 14, 0, false);
        // The starting placement matches the one code 1 sets for value 1.
        parts_info.transform.position = eIndent.CalcScreenPosition(3, -2, 0, 62.5f);
        parts_info.AddTextMesh(new Vector3(12, 4, -8.5f), TEXT_SIZE, TextAlignment.Left, TextAnchor.UpperLeft, 1.16f);
        parts_info.transform.parent = parts_root.transform;
        item.SetTableForItemParam(0, 6, item.AddParts(parts_info, false), 1);
        // Code 0 hides the info window; 1 shows a 14-tall window and 2 a 37.5-tall window at a
        // lower screen position. Any other non-zero code shows it without moving or resizing it.
        item.SetTableForCode(1, (short code) =>
        {
            parts_info.gameObject.SetActiveRecursively(code != 0);
            switch (code)
            {
                case 1:
                    parts_info.transform.position = eIndent.CalcScreenPosition(3, -2, 0, 62.5f);
                    parts_info.VariableWindow(0, 170, 14, 0);
                    break;
                case 2:
                    parts_info.transform.position = eIndent.CalcScreenPosition(3, -2, 8, 85);
                    parts_info.VariableWindow(0, 170, 37.5f, 0);
                    break;

            }
        });


        //ボタン        

        MenuParts[] buttons = new MenuParts[6];
        // Item id 4 groups the bet buttons, with sub equal to the button number 0 to 5.
        const short ITEM = 4;
        for (short i = 0; i < 5; i++)
        {
            MenuParts p_btn = MenuParts.CreateButton(40, 16, i, 16); //BETボタン
            buttons[i] = p_btn;

            // Five buttons in a row, 86 apart, at x 52, 138, 224, 310 and 396, each using its loop
            // index as bid.
            p_btn.Build(4, 3, 52 + 86 * i, 0, -150, null);
            p_btn.AddTextMesh(new Vector3(0, 4, 0), 9, TextAlignment.Center, TextAnchor.MiddleCenter);

            item.SetTableForItemParam(ITEM, i, item.AddParts(p_btn, false), 1);
            p_btn.transform.parent = parts_root.transform;
        }

        //BETALL
        MenuParts p_btnAll = MenuParts.CreateButton(40, 16, 5, 16); //BETALLボタン
        buttons[5] = p_btnAll;

        // The all-bet button uses bid 5 and sits below the middle button, at x 224 and z -210.
        p_btnAll.Build(4, 3, 224, 0, -210, null);
        p_btnAll.AddTextMesh(new Vector3(0, 4, 0), 9, TextAlignment.Center, TextAnchor.MiddleCenter);
        item.SetTableForItemParam(ITEM, 5, item.AddParts(p_btnAll, false), 1);
        p_btnAll.transform.parent = parts_root.transform;


        // Bit i of the code shows or hides button i. For example, code 33 (binary 100001) shows
        // the first bet button and the all-bet button and hides the other four.
        item.SetTableForCode(2, (short code) =>
        {
            for (short i = 0; i < 6; i++)
            {
                buttons[i].gameObject.SetActiveRecursively((code&(1<<i))!=0);
            }
        });


        //新規/続き
        MenuParts[] buttons_HL = new MenuParts[2];

        // Two buttons with bids 6 and 7, stacked at x 290 with z -150 and -210, mapped as item 5
        // subs 0 and 1.
        for (short i = 0; i < 2; i++)
        {
            MenuParts p_btn = MenuParts.CreateButton(40, 16, (short)(6+i), 16);
            buttons_HL[i] = p_btn;

            p_btn.Build(4, 3, 290, 0, -150 - 60 * i, null);
            p_btn.AddTextMesh(new Vector3(0, 4, 0), 9, TextAlignment.Center, TextAnchor.MiddleCenter);

            item.SetTableForItemParam(5, i, item.AddParts(p_btn, false), 1);
            p_btn.transform.parent = parts_root.transform;
        }

        // Bits 0 and 1 control these two buttons: code 1 shows only the first, 2 only the second,
        // and 3 both.
        item.SetTableForCode(3, (short code) =>
        {
            for (short i = 0; i < 2; i++)
            {
                buttons_HL[i].gameObject.SetActiveRecursively((code&(1<<i))!=0);
            }
        });

        return item;
    }

    //景品一覧
    public static MenuPortItem Make_Casino_GiftList(short port, short type)
    {
        MenuPortItem item = new MenuPortItem(port, type);

        MenuParts parts_bar = MenuParts.CreateBuildFrameParts(227, 6, 0, 0, -2, false, false);
        // The bar's single text mesh is item 6 sub 0, slot 1.
        parts_bar.AddTextMesh(new Vector3(442.5f, 4, 404.5f), 9, TextAlignment.Right, TextAnchor.UpperRight, 3.07f);

        item.SetTableForItemParam(6, 0, item.AddParts(parts_bar, false), 1);

        short j = 0;

        // Six buy rows spaced 58 apart from the top: z 393, 335, 277, 219, 161 and 103, with row
        // index j passed to Sub_ShopBuyButton.
        for (; j < 6; j++)
        {
            Sub_ShopBuyButton(item, parts_bar, 393 - 58 * j, j, false);
        }

        MenuParts back = Sub_BackButton(item, false);
        back.transform.parent = parts_bar.transform;

        return item;
    }

    //景品渡す対象キャラクター
    public static MenuPortItem Make_Casino_GiftTarget(short port, short type)
    {
        MenuPortItem item = new MenuPortItem(port, type);

        MenuParts parts_bar = MenuParts.CreateBuildFrameParts(
            230,
            6,
            0, 0, -2, false, false
        );

        parts_bar.AddTextMesh(new Vector3(88, 4, 497.5f), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1.25f);
        parts_bar.AddTextMesh(new Vector3(52.5f, 4, 458.5f),
            9, TextAlignment.Left, TextAnchor.MiddleLeft, 1.1f);
        parts_bar.AddTextMesh(new Vector3(269, 4, 472),
            9, TextAlignment.Left, TextAnchor.MiddleLeft, 1.25f);
        parts_bar.AddTextMesh(new Vector3(11.5f, 4, MONSTER_NAME_UP_SIZE), 
            9, TextAlignment.Left, TextAnchor.UpperLeft, 1.25f);

        // The page label's GameObject is kept, and the two arrow buttons are built as its children
        // at x -190 and +190, so hiding the label also hides them.
        GameObject page = parts_bar.AddTextMesh(new Vector3(225, 4, 91.5f), 9, TextAlignment.Center, TextAnchor.MiddleCenter);
        MenuParts parts_up = MenuParts.CreateButtonIcon(10, 0, 0.9f, -1, 4);
        parts_up.Build(4, 7, -190, 4, 
            91.5f, page.transform);
        // The arrows are added before the bar, making them parts 0 and 1; the bar's index is
        // therefore taken from AddParts below, not assumed to be 0.
        item.AddParts(parts_up, false);

        MenuParts parts_down = MenuParts.CreateButtonIcon(10, 1, 0.9f, -1, 8);
        parts_down.Build(4, 7, 190, 4, 
            91.5f, page.transform);
        item.AddParts(parts_down, false);

        // SetActiveRecursively on the page label switches the label and both child arrows
        // together: code 0 hides them and any other value shows them.
        item.SetTableForCode(4, (short code) =>
        {
            page.SetActiveRecursively(code != 0);
        });


        short barIndex = item.AddParts(parts_bar, false);
        // Subs 0 to 4 map to the bar's five text meshes in the order they were added, slots 1 to
        // 5, which includes the page label as slot 5.
        for (short i = 0; i < 5; i++)
            item.SetTableForItemParam(4, i, barIndex, 1 + i);

        MenuParts parts_selecticon = MenuParts.Create(0, false);
        parts_selecticon.AddIcon(0, 0, 0, 0, 0, true, 0.9f);
        parts_selecticon.Build(4, 6, 29, 4, 458.5f, parts_bar.transform);
        // The selection marker is mapped to slot 0 of its own part, unlike the text mappings,
        // which start at slot 1.
        item.SetTableForItemParam(4, 5, item.AddParts(parts_selecticon, false), 0);

        // Four character buttons in a two-by-two grid: indices 0 and 1 on the upper row at z 345
        // and indices 2 and 3 on the lower row at z 205, mirrored about x by SHOP_CHARA_X.
        Sub_ShopCharaButton(item, parts_bar, 0, -SHOP_CHARA_X, 345);
        Sub_ShopCharaButton(item, parts_bar, 1, SHOP_CHARA_X, 345);
        Sub_ShopCharaButton(item, parts_bar, 2, -SHOP_CHARA_X, 205);
        Sub_ShopCharaButton(item, parts_bar, 3, SHOP_CHARA_X, 205);

        MenuParts back = Sub_BackButton(item, false);
        back.transform.parent = parts_bar.transform;

        return item;
    }



    /// <summary>
    /// Builds the bet bar with two bet columns (ids 1 and 2 with bids 1 and 10), a start button
    /// mapped as item 0 sub 3, and a back button.
    /// </summary>
    public static MenuPortItem Make_Casino_FightStadiumBet(short port, short type)
    {
        MenuPortItem item = new MenuPortItem(port, type);

        MenuParts parts_bar = MenuParts.CreateBuildFrameParts(209, 6, 0, 0, -2, false, false);

        // The bar is added before its text meshes, and those become slots 1 to 4, mapped at the
        // end of this method.
        short barIndex = item.AddParts(parts_bar, false);

        parts_bar.AddTextMesh(new Vector3(12.5f, 4, 238.5f), 9, TextAlignment.Left, TextAnchor.MiddleLeft, 1.15f);
        parts_bar.AddTextMesh(new Vector3(215, 4, 239.5f), TEXT_SIZE3, TextAlignment.Center, TextAnchor.MiddleCenter,
            1f);
        parts_bar.AddTextMesh(new Vector3(445, 4, 238.5f), 9, TextAlignment.Left, TextAnchor.MiddleRight, 1.15f);
        parts_bar.AddTextMesh(new Vector3(205.5f, 4, 150), 9, TextAlignment.Right, TextAnchor.UpperRight);
        // The labels from these helper calls are appended after the four text meshes, so the slot
        // numbers 1 to 4 used below stay with the first four texts.
        Sub_CasinoUD(item, 0, 1, parts_bar, barIndex, false, CASION_BET_X_DIF);
        Sub_CasinoUD(item, 1, 10, parts_bar, barIndex, false, CASION_BET_X_DIF);
        Sub_CasinoStart(item, 0, 16, parts_bar.transform, 0, 3);
        MenuParts back = Sub_BackButton(item, false);
        back.transform.parent = parts_bar.transform;

        item.SetTableForItemParam(0, 0, barIndex, 1); //TOUCH  

        item.SetTableForItemParam(0, 1, barIndex, 2);             //NEXT

        item.SetTableForItemParam(0, 2, barIndex, 3);
        item.SetTableForItemParam(0, 4, barIndex, 4);

        return item;
    }


    //闘技場モンスタ選択
    public static MenuPortItem Make_Casino_FightStadiumSelect(short port, short type)
    {
        MenuPortItem item = new MenuPortItem(port, type);


        // The final argument is true here, unlike the other bars built by this method, and frame
        // type 210 is the one code 4 switches back to.
        MenuParts parts_bar = MenuParts.CreateBuildFrameParts(210, 6, 0, 0, -2, false, true);

        short barIndex = item.AddParts(parts_bar, false);

        parts_bar.AddTextMesh(new Vector3(11.5f - 1, 4, 326.5f), 9, TextAlignment.Left, TextAnchor.MiddleLeft);
        parts_bar.AddTextMesh(new Vector3(442, 4, 326.5f), 9, TextAlignment.Right, TextAnchor.MiddleRight);

        item.SetTableForItemParam(4, 0, barIndex, 1); //TOUCH  

        item.SetTableForItemParam(4, 1, barIndex, 2); //NEXT

        // Code 0 selects frame value 210 and any other code 211, applied through the first entry
        // of the bar's part list.
        item.SetTableForCode(4, (short code) =>
        {
            parts_bar.m_list[0].m_intChanger(code == 0 ? 210 : 211);
        });

        for (short i = 0; i < 4; i++)
        {
            // Four rows, 55 apart: z 264, 209, 154 and 99, with the row index used as the button's
            // bid.
            float y = 264 - 55 * i;

            MenuParts button = MenuParts.CreateButton(190, 14, i, PAD_A);
            button.Build(4, 6, 118, 4, y, parts_bar.transform);
            button.AddTextMesh(new Vector3(0, 4, 0), TEXT_SIZE2, TextAlignment.Center, TextAnchor.MiddleCenter);
            button.AddTextMesh(new Vector3(180, 4, 0), TEXT_SIZE2, TextAlignment.Left, TextAnchor.MiddleLeft);
            
            // barIndex is reused for each button, so after this loop it no longer refers to the
            // bar.
            barIndex = item.AddParts(button, false);
            // Codes 0 to 3 are registered as the row buttons' part indices, while code 4 remains
            // the handler above; each row's two labels are item i subs 0 and 1.
            item.SetTableForCode(i, barIndex);
            item.SetTableForItemParam(i, 0, barIndex, 1); //TOUCH  
            item.SetTableForItemParam(i, 1, barIndex, 2); //NEXT
        }

        MenuParts back = Sub_BackButton(item, false);
        back.transform.parent = parts_bar.transform;

        return item;
    }

    //闘技場コイン所持数
    public static MenuPortItem Make_Casino_FightStadiumCoin(short port, short type)
    {
        MenuPortItem item = new MenuPortItem(port, type);

        // Uses the command-root height and a fixed z of 588.5, unlike the other bars here, which
        // sit at -2.
        MenuParts parts_bar = MenuParts.CreateBuildFrameParts(MENU_COMMAND_ROOT_H, 6, 0, 0, 588.5f, false, false);

        // Two labels become slots 1 and 2 of part 0, the only part, and are mapped below.
        parts_bar.AddTextMesh(new Vector3(227.5f, 4, -12), TEXT_SIZE, TextAlignment.Left, TextAnchor.UpperLeft, 1.16f);
        parts_bar.AddTextMesh(new Vector3(445.5f, 4, -12), TEXT_SIZE, TextAlignment.Right, TextAnchor.UpperRight, 1.16f);

        item.AddParts(parts_bar, false);

        item.SetTableForItemParam(0, 0, 0, 1); //TOUCH  

        item.SetTableForItemParam(0, 1, 0, 2); //NEXT

        return item;
    }




    //ルート
    public static MenuPortItem Make_SugorokuRoot(short port, short type)
    {
        MenuPortItem item = new MenuPortItem(port, type);

        MenuParts parts_bar = MenuParts.CreateBuildFrameParts(223, 6, 0, 0, -2, false, false);
        parts_bar.AddTextMesh(new Vector3(11.5f, 4, 150+36), 9, TextAlignment.Left, TextAnchor.MiddleLeft);

        short barIndex = item.AddParts(parts_bar, false);

        // The bar's text is item 6 sub 0.
        item.SetTableForItemParam(6, 0, barIndex, 1); //TOUCH  


        const float yroot = SHOP_YROOT;
        const float wroot = SHOP_BTN_W;
        // Three shop buttons spaced SHOP_XDIF apart at -SHOP_XDIF, 0 and SHOP_XDIF, all at the
        // same height and width.
        Sub_ShopButton(item, parts_bar, TEXT_SIZE3, 0, -SHOP_XDIF, yroot, wroot);
        Sub_ShopButton(item, parts_bar, TEXT_SIZE3, 1, 0, yroot, wroot);
        Sub_ShopButton(item, parts_bar, TEXT_SIZE3, 2, SHOP_XDIF, yroot, wroot);


        // The quit button uses bid 3 and PAD_B, and its label is mapped as item 3 sub 0.
        MenuParts parts_quit = MenuParts.CreateButton(100, 24, 3, PAD_B);
        parts_quit.Build(4, 7, 152.5f, 4, 
            33.5f, parts_bar.transform);
        parts_quit.AddTextMesh(new Vector3(0, 4, 0), TEXT_SIZE3, TextAlignment.Center, TextAnchor.MiddleCenter);
        item.SetTableForItemParam(3, 0, item.AddParts(parts_quit, false), 1);

        return item;
    }

    //ダイス
    public static MenuPortItem Make_Sugoroku_Dice(short port, short type)
    {
        MenuPortItem item = new MenuPortItem(port, type);

        MenuParts parts_Bk = MenuParts.CreateWindow0(148, 35);
        // Build places the window, but the CalcScreenPosition assignment below replaces its
        // position, so the screen-relative placement is the one that counts.
        parts_Bk.Build(2, 2, 2, 0, 2, null);
        parts_Bk.AddTextMesh(new Vector3(-12, 4, -20), TEXT_SIZE, TextAlignment.Right, TextAnchor.UpperRight);
        item.SetTableForItemParam(0, 0, item.AddParts(parts_Bk, false), 1);

        parts_Bk.transform.position = eIndent.CalcScreenPosition(2, 2, 0, 2);

        return item;
    }

	/// <summary>
	/// Builds the same window layout as the dice display: one right-aligned label mapped as item 0
	/// sub 0 and placed at the same screen position.
	/// </summary>
	public static MenuPortItem Make_Sugoroku_Timer(short port, short type)
	{
		MenuPortItem item = new MenuPortItem(port, type);
		
		MenuParts parts_Bk = MenuParts.CreateWindow0(148, 35);
		parts_Bk.Build(2, 2, 2, 0, 2, null);
		parts_Bk.AddTextMesh(new Vector3(-12, 4, -20), TEXT_SIZE, TextAlignment.Right, TextAnchor.UpperRight);
		item.SetTableForItemParam(0, 0, item.AddParts(parts_Bk, false), 1);
		
		parts_Bk.transform.position = eIndent.CalcScreenPosition(2, 2, 0, 2);
		
		return item;
	}


    //買い物
    public static MenuPortItem Make_Sugoroku_Shop(short port, short type)
    {
        MenuPortItem item = new MenuPortItem(port, type);
        // img is captured by the handler below, so it persists between calls and starts as null.
        MenuParts img = null;

        item.SetTableForCode(0, (short code) =>
        {
            // The picture is created only on the first call. Code 0 loads one texture and any
            // other code loads the other; later calls do nothing, so the first code received fixes
            // the picture for this item.
            if (img == null)
            {
                img = (code == 0) ? MenuParts.CreateFromTexture("Menu/map/yado_pic", true, 0.75f) :
                                                    MenuParts.CreateFromTexture("Menu/map/yorozu_pic", true, 0.75f);

                img.Build(4, Vector3.zero, null);
                item.AddParts(img, false);
            }
        });
        return item;
    }


    //矢印
    public static MenuPortItem Make_Sugoroku_Arrow(short port, short type)
    {
        MenuPortItem item = new MenuPortItem(port, type);

        // Two icons, each with its own handler registered as code 0 or code 1.
        MenuParts[] icon = new MenuParts[2];
        for (short i = 0; i < 2; i++)
        {
            icon[i] = MenuParts.Create(14, false);
            icon[i].AddIcon(Vector3.zero, 0, true, 1.8f, 1.8f);
            icon[i].Build(4, Vector3.zero, null);

            // The copy is needed because a C# for loop shares one variable across iterations.
            // Without it, both handlers would read i after the loop ends, which is 2, and index
            // past the array.
            short index = i;
            item.SetTableForCode(index, (short code) =>
            {
                MenuPort.Param prm;
                // The low byte carries a value and the second byte selects the action. For
                // example, code 0x0305 selects action 3 with value 5.
                int iconValue = (code & 0xFF);
                switch ((code >> (8 * 1)) & 0xFF)
                {
                    case 1:
                        // Action 1 reads three floats from the item's received parameters and uses
                        // them as the icon's world position.
                        prm = item.Receive();
                        icon[index].transform.position = new Vector3(prm.GetFloat(0), prm.GetFloat(1), prm.GetFloat(2));
                        break;

                    case 2:
                        prm = item.Receive();
                        // Action 2 replaces only the Y Euler angle with the received value and
                        // keeps the existing X and Z rotation.
                        Vector3 rot = icon[index].transform.rotation.eulerAngles;
                        rot.y = prm.GetFloat(0);
                        icon[index].transform.rotation = Quaternion.Euler(rot);
                        break;

                    case 3:
                        // Action 3 applies the low-byte value to the icon's first list entry
                        // without reading any parameters; other action values do nothing.
                        icon[index].m_list[0].Change(iconValue);
                        break;
                }
            });

            icon[i].gameObject.layer = 0;

            item.AddParts(icon[i], false);
        }

        // Code 10 changes visibility only when its second byte is 0. Bit 0 controls icon 0 and bit
        // 1 controls icon 1, so code 1 shows only the first icon and code 3 both, while 0x0101 is
        // ignored.
        item.SetTableForCode(10, (short code) =>
        {
            if (((code >> 8) & 0xFF) == 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    icon[i].gameObject.SetActive((code & (1 << i)) != 0);
                }
            }
        });

        return item;
    }
}
