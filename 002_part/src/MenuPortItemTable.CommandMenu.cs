/*
 * Builds the menu ports for the command screens: character lists, the root menu, paging, name,
 * item, status and info panels, settings, battle record, and member shifting. Each Make_ factory
 * creates a MenuPortItem and adds MenuParts to it with AddParts, which returns the part's index.
 * It then registers that index, or a lambda that takes an int code, with SetTableForCode.
 * SetTableForItemParam binds numbered parameter slots of an entry to elements of a part, so other
 * code can fill texts and icons by slot number. Positions are screen coordinates in which z works
 * as the vertical axis, and rows are laid out by subtracting a fixed step per index.
 */
using UnityEngine;

public partial class MenuPortItemTable {
    //コンディション用テキスト
    private static MenuParts Sub_CharaButton(MenuPortItem item, short no, Transform parent, int indent, float x, float y, float z)
    {
        // Creates one character card as entry no. The icon, the status material and the text
        // meshes are added before and after Build, so the element order in button.m_list, and with
        // it the element numbers passed to SetTableForItemParam below, follows the call order
        // here.
        MenuParts button = MenuParts.CreateButton( 120, 53, no, 16 );
        button.ChangeParts( 1, false, false );
        button.AddIcon( 0, 12, 2, 0, 0, false, 0.95f );
        button.ChangeParts( 13, true, false );
        // The material is taken right after ChangeParts(13, ...) switches the maker, before the
        // two icons that use it are added. StatusIconChanger later receives this material together
        // with elements 2 and 3.
        Material lMt = button.m_maker.GetNowMaterial();
        button.AddIcon( 0, 45, 2, 0, 0, false, 1.1f );
        button.AddIcon( 0, 45, 2, -18, 0, false, 1.1f );
        button.Build( 0, indent, x, y, z, parent );
        {
            // APPLY_HERO is a static field, so this value is still set for any later AddTextMesh
            // call anywhere until something else sets it again.
            MenuParts.APPLY_HERO = 1;
            button.AddTextMesh( new Vector3( BATTLE_BUTTON_X, 4, -15 ), TEXT_SIZE, TextAlignment.Center, TextAnchor.UpperCenter, 1 );
            button.AddTextMesh( new Vector3( 8, 4, -43 ), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1 );
            button.AddTextMesh( new Vector3( 8, 4, -62 ), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1 );
            button.AddTextMesh( new Vector3( 2, 4, -2 ), TEXT_SIZE3, TextAlignment.Left, TextAnchor.UpperLeft, 1 );
            // AddParts returns this card's index in the item, and every table entry for this card
            // points at that index.
            short result = item.AddParts( button );
            item.SetTableForCode( no, result );
            // Slots 0 to 5 map to elements 1, 4, 5, 6, 0 and 7, so the slot order does not follow
            // the element order. A new element inserted above would shift these numbers.
            item.SetTableForItemParam( no, 0, result, 1 );
            item.SetTableForItemParam( no, 1, result, 4 );
            item.SetTableForItemParam( no, 2, result, 5 );
            item.SetTableForItemParam( no, 3, result, 6 );
            item.SetTableForItemParam( no, 4, result, 0 );
            item.SetTableForItemParam( no, 5, result, 7 );
            item.SetTableForItemParamTextColorChanger( no, 6, button );
            // Slot 7 is bound to a changer object instead of a part element, and it is built from
            // the captured material and elements 2 and 3.
            item.SetTableForItemParam( no, 7, new StatusIconChanger( lMt, button.m_list[2], button.m_list[3] ) );
        }
        return button;
    }

    /// <summary>
    /// Builds the left-hand list: four character cards under an invisible header, an up and a down
    /// paging button, and a frame. The header is added first, so it sits at part index 0 ahead of
    /// the cards.
    /// </summary>
    public static MenuPortItem Make_LeftCharaList(short port, short type)
    {
        MenuPortItem item = new MenuPortItem( port, type );

        //コンディション用ヘッダ、４キャラクター分の４分割(一つのキャラの表示情報なしの時不可視用)
        MenuParts headerParts = MenuParts.CreateBuildDummy( 6, 0,0,0 );
        item.AddParts( headerParts );
        MenuParts down;
        for (short loop = 0; loop < 4;loop ++)
        {
            // The cards are spaced 92 apart from z 429, giving 429, 337, 245 and 153 for entries 0
            // to 3.
            Sub_CharaButton( item, loop, headerParts.transform, 6, 5, 4, 429 - 92 * loop );
        }
        //ページ送りボタンを追加
        MenuParts up = MenuParts.CreateButton( 120, 24, -1, 1 );
        up.ChangeParts( 8, false, true );
        up.AddIcon( 4, 0, 4, 0, 0, false, 0.5f );
        up.Build( 4, 6, 80, 4, 230 + 232.5f, headerParts.transform );
        item.AddParts( up );
        down = MenuParts.CreateButton( 120, 24, -1, 2 );
        down.ChangeParts( 8, false, true );
        down.AddIcon( 4, 0, 4, 0, 1, false, 0.5f );
        down.Build( 4, 6, 80, 4, 34, headerParts.transform );
        item.AddParts( down );
        // The code for entry 4 controls paging. Code 0 hides both arrows. Any other code moves the
        // up arrow 92 lower for each step past 1, so code 1 puts it at z 462.5 and code 3 at
        // 278.5. The down arrow stays at z 34.
        item.SetTableForCode( 4, (code) => {
            if( code != 0 )
            {
                // The up arrow is positioned in screen space through CalcScreenPosition, using the
                // same indent 6 and x 80 it was built with.
                up.transform.position = eIndent.CalcScreenPosition( 6, 80, 4, 230 + 232.5f - 92 * (code - 1) );
                up.gameObject.SetActiveRecursively( true );
                down.gameObject.SetActiveRecursively( true );
            }
            else { 
                up.gameObject.SetActiveRecursively( false );
                down.gameObject.SetActiveRecursively( false );
            }
        });
        //フレーム
        MenuParts frames = MenuParts.CreateBuildFrameParts( -1, 6, 0,0,-2, true, true );
        // The frame is added last. Its index, returned by AddParts, is bound directly into slot 0
        // of entry 4.
        frames.SetButtonColliderOut( -1, 128 );
        item.SetTableForItemParam( 4, 0, item.AddParts( frames ), 0 );

        return item;
    }
    /// <summary>
    /// Builds three character cards under the back button. They are spaced 98 apart starting at z
    /// 414 (414, 316, 218), at x -222.25, with indent 8.
    /// </summary>
    public static MenuPortItem Make_TargetCharaList(short port, short type)
    {
        MenuPortItem item = new MenuPortItem( port, type );
        //戻るボタン
        MenuParts modoru = Sub_BackButton( item, false );

        for (short loop = 0; loop < 3; loop++)
        {
            Sub_CharaButton( item, loop, modoru.transform, 8, -222.5f + 0.25f, 4, 230 + 184 - 98 * loop );
        }
        return item;
    }

    /// <summary>
    /// Adds one root-menu button as entry id, with a separate buttonId. The text mesh is placed
    /// with CalcLocalPosition, so its offset is computed relative to the built button and not given
    /// directly.
    /// </summary>
    public static void Sub_RootMenuButton(MenuPortItem item, short id, short buttonId, int icon, Transform parent, float x, float y, float z, bool bFix = false)
    {
        // A fixed button gets a different icon size, an icon x shift of 8 and icon z 7 instead of
        // 14.
        float iconSize = (bFix ? MENU_SINGLE_ICON_SIZE : 0.86f);
        int iconPosBias = (bFix ? 8 : 0);
        int iconPosZ = (bFix ? 7 : 14);
        MenuParts forItemUse;
        short result;

        forItemUse = MenuParts.CreateButton( 77, 40, buttonId );
        forItemUse.ChangeParts( 3, false, false );
        forItemUse.AddIcon( 4, iconPosBias, 4, iconPosZ, icon, false, iconSize );
        forItemUse.Build( 0, 8, x, y, z, parent );
        // The label is anchored LowerCenter, so it sits at the bottom of the 77x40 button, below
        // the icon.
        forItemUse.AddTextMesh( eIndent.CalcLocalPosition( forItemUse.gameObject, 7, 0, 4, 8 ), TEXT_SIZE, TextAlignment.Center, TextAnchor.LowerCenter );
        result = item.AddParts( forItemUse );
        item.SetTableForCode( id, result );
        // Slot 0 maps to element 1 and slot 1 to element 2. The element order follows the AddIcon
        // and AddTextMesh calls above.
        item.SetTableForItemParam( id, 0, result, 1 );
        item.SetTableForItemParam( id, 1, result, 2 );
    }

    /// <summary>
    /// Lays out four buttons as a 2x2 grid under the back button. Columns are at x -267 and -137,
    /// and rows are at z 235 and 151. Only entry 2 uses the fixed icon layout.
    /// </summary>
    public static MenuPortItem Make_RootMenu(short port, short type)
    {
        MenuPortItem item = new MenuPortItem( port, type );
        //戻るボタン
        MenuParts modoru = Sub_BackButton( item, false );

        Sub_RootMenuButton( item, 0, (short)2, 9, modoru.transform, -267, 4, 235 );
        Sub_RootMenuButton( item, 1, (short)1, 12, modoru.transform, -137, 4, 235 );
        Sub_RootMenuButton( item, 2, (short)4, 18, modoru.transform, -267, 4, 151, true );
        Sub_RootMenuButton( item, 3, (short)5, 7, modoru.transform, -137, 4, 151 );

        return item;
    }
    /// <summary>
    /// Builds a page label with two arrow buttons at z 99. Both arrows are children of the label,
    /// so the code-0 handler, which hides the label recursively, hides them too.
    /// </summary>
    public static MenuPortItem Make_Pageing(short port, short type)
    {
        MenuPortItem item = new MenuPortItem( port, type );
        MenuParts text = MenuParts.CreateBuildTextMenu( 8, -146, 8, 99, null, TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter );
        item.AddParts( text );
        item.SetTableForCode( 0, (code) => {
            // Code 0 hides the label and its child arrows. Any nonzero code shows them.
            text.gameObject.SetActiveRecursively( code == 0 ? false : true );
        });
        // Slot 0 of entry 0 is bound to element 0 of part 0, which is the label text.
        item.SetTableForItemParam( 0, 0, 0, 0 );

        {
            // The arrows differ only in the icon argument (0 or 1) and the last argument (4 or 8).
            // They sit on either side of the label at x -235.5 and -56.2.
            MenuParts pagein = MenuParts.CreateButtonIcon( 10, 0, 1f, -1, 4 );
            pagein.Build( 4, 8, -146 - 89.5f, 4, 99, text.transform );
            item.AddParts( pagein );
        }
        {
            MenuParts pageOut = MenuParts.CreateButtonIcon( 10, 1, 1f, -1, 8 );
            pageOut.Build( 4, 8, -56.2f, 4, 99, text.transform );
            item.AddParts( pageOut );
        }
        return item;
    }

    /// <summary>
    /// Adds one name button as entry no, at z start - diffy * no. It returns the renderer of the
    /// main text so the caller can recolor it later without looking it up again.
    /// </summary>
    public static Renderer Sub_NameButton(MenuPortItem item, short no, Transform parent, int start, int diffy, bool bSubText)
    {
        MenuParts button = MenuParts.CreateButton( 166, 18, no );
        button.Build( 4, 8, NAME_BUTTON_X, 4, start - diffy * no, parent );
        Renderer ret;
        {
            MenuParts.APPLY_HERO = 1;
            GameObject nowText = button.AddTextMesh( new Vector3( 0.35f, 4, -0.15f ), TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter, 1.05f );
            ret = nowText.renderer;
            if( bSubText ){
                // When a subtext is requested, its placement depends on the language number. For
                // language 1 it is left-aligned at x 23 with tab size 8. For any other language it
                // is right-aligned at x 94. Both get text color 6.
                if( GetLangages.m_langagesNumber == 1 ){
                    GameObject status = button.AddTextMesh( new Vector3( 23, 4, -15 ), 6f, TextAlignment.Left, TextAnchor.MiddleLeft, 1.05f );
                    status.GetComponent<TextMesh>().tabSize = 8;
                    MenuParts.SetTextColor( status.renderer, 6 );
                }else{
                    GameObject status = button.AddTextMesh( new Vector3( 94, 4, -15 ), 6f, TextAlignment.Right, TextAnchor.MiddleRight, 1.05f );
                    MenuParts.SetTextColor( status.renderer, 6 );
                }
            }
            short result = item.AddParts( button );
            // Code 0 hides the button. A nonzero code shows it and shifts the main text
            // vertically: 5 below the font bias for code 2, or -0.15 for any other nonzero code.
            item.SetTableForCode( no, (code) => {
                if( code != 0 ){
                    nowText.transform.localPosition = new Vector3( 0.35f, 4, MenuParts.BIAS_FONT_Y + (code == 2 ? 5f : -0.15f ) );
                }
                button.gameObject.SetActiveRecursively( code != 0 );
            });
            item.SetTableForItemParam( no, 0, result, 1 );
            // Slot 1 exists only for buttons built with a subtext. Binding it otherwise would
            // point at element 2, which such a button does not have.
            if( bSubText ){
                item.SetTableForItemParam( no, 1, result, 2 );
            }
        }
        return ret;
    }
    /// <summary>
    /// Builds six name buttons. Only the first four get a subtext line. Codes 6, 7 and 8 rearrange,
    /// highlight and toggle the sound flag on these buttons at run time.
    /// </summary>
    public static MenuPortItem Make_NameButton(short port, short type)
    {
        MenuPortItem item = new MenuPortItem( port, type );
        //戻るボタン
        MenuParts modoru = Sub_BackButton( item, false );
        Renderer[] textList = new Renderer[6];
        for (short loop = 0; loop < 6; loop++)
        {
            textList[loop] = Sub_NameButton( item, loop, modoru.transform, NAME_BUTTON_Y, NAME_BUTTON_DY, (loop < 4) );
        }
        // This only clears the local variable. The back button stays in the item.
        modoru = null;
        // Code 6 selects a layout row from name_button_param. It shows the first num buttons,
        // starting at that row's start and moving down by diffy each time, resets them to state 0
        // and color 0, and hides the rest. The handler reuses its code argument as the loop
        // counter.
        item.SetTableForCode( 6, (code) => {
            short n = (short)name_button_param[code].num;
            float start = name_button_param[code].start;
            float diffy = name_button_param[code].diffy;
            code = 0;
            for (; code < n; code++)
            {
                // Indexing with 1 + code assumes the six name buttons occupy part indices 1 to 6,
                // directly after the part added by Sub_BackButton.
                MenuParts nowPart = item.m_partsList[1 + code];
                nowPart.gameObject.SetActiveRecursively( true );
                nowPart.transform.position = (eIndent.CalcScreenPosition( 8, -146, 4, start ));
                nowPart.m_button.m_intChanger( 0 );
                MenuParts.SetTextColor( textList[code], 0 );
                start -= diffy;
            }
            // Continues from where the first loop stopped, so a layout with num 4 hides buttons 4
            // and 5.
            for (; code < 6; code++)
            {
                item.m_partsList[1 + code].gameObject.SetActiveRecursively( false );
            }
        });
        // Code 7 highlights one button: the visible button whose index equals code gets state 4
        // and color 4, and every other visible button goes back to 0. Hidden buttons are skipped.
        // A code outside 0 to 5 clears all highlights.
        item.SetTableForCode( 7, (code) => {
            for (short loop = 0; loop < 6; loop++)
            {
                MenuParts nowPart = item.m_partsList[1 + loop];
                if (nowPart.gameObject.active)
                {
                    if (loop == code)
                    {
                        nowPart.m_button.m_intChanger( 4 );
                        MenuParts.SetTextColor( textList[loop], 4 );
                    }
                    else
                    {
                        nowPart.m_button.m_intChanger( 0 );
                        MenuParts.SetTextColor( textList[loop], 0 );
                    }
                }
            }
        });
        // Code 8 sets the sound flag m_se on parts 1 to 6. It is false for code 0 and true for any
        // other code.
        item.SetTableForCode( 8, (code) => {
            bool result = (code == 0 ? false : true);
            for( int loop = 1; loop < 7; loop ++ )
            {
                item.m_partsList[loop].m_se = result;
            }
        });
        return item;
    }

    /// <summary>
    /// Builds a header that holds only text: four text meshes on a dummy part, bound in order to
    /// slots 0 to 3 of entry 0.
    /// </summary>
    public static MenuPortItem Make_MagicInfo(short port, short type)
    {
        MenuPortItem item = new MenuPortItem( port, type );

        //ヘッダ
        MenuParts back = MenuParts.CreateBuildDummy( 6, -2, 8, -2 );
        // The first x is written as -63.5 + 146, which puts this title at 82.5.
        back.AddTextMesh( new Vector3( -63.5f + 146, 4, 465 ), 9f, TextAlignment.Center, TextAnchor.MiddleCenter );
        back.AddTextMesh( new Vector3( 14, 4, 58 ), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.2f );
        back.AddTextMesh( new Vector3( 302, 4, 485 ), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.1f );
        back.AddTextMesh( new Vector3( 226, 4, 465 ), 9f, TextAlignment.Center, TextAnchor.MiddleCenter, 1 );
        item.AddParts( back );
        item.SetTableForItemParam( 0, 0, 0, 0 );
        item.SetTableForItemParam( 0, 1, 0, 1 );
        item.SetTableForItemParam( 0, 2, 0, 2 );
        item.SetTableForItemParam( 0, 3, 0, 3 );
 
        return item;
    }

    //アイテムボタン
    public static void Sub_ItemButton(MenuPortItem item, short no, Transform parent)
    {
        //アイテムボタン
        MenuParts button = MenuParts.CreateButton( 170f, 22f, no );
        button.ChangeParts( 0, false, false );
        button.AddIcon( 3, 18, 4, 0, 0, false, 0.8f );
        button.ChangeParts( 6, false, false );
        button.AddIcon( 6, 10, 6, 0, 0, false, 0.6f );
        button.ChangeParts( 12, false, false );
        button.AddIcon( 6, 0, 6, 0, 1, false, 0.6f );
        button.AddIcon( 6, 10, 6, 0, 1, false, 0.6f );
        button.Build( 4, 8, -146, 4, NAME_BUTTON_Y - NAME_BUTTON_DY * no, parent );
        {
            // The label transform is kept so the code handler can move it and change its anchor
            // later.
            Transform txtrns = button.AddTextMesh( new Vector3(-38, 4, 0), 9f, TextAlignment.Left, TextAnchor.MiddleLeft, 1.05f ).transform;
            button.SetEnableButtonTextColorChange();
            short result =  item.AddParts( button );
            // A positive code shows the row and sets button state code - 1, so code 1 gives state
            // 0. Code -2 left-aligns the label at x -38, and code -3 centers it at x 0. Neither
            // changes visibility. Any other code, including 0 and -1, hides the row.
            item.SetTableForCode( no, (code) => {
                if( code > 0 )
                {
                    button.gameObject.SetActiveRecursively( true );
                    button.m_button.m_intChanger( code - 1 );
                }else if( code == -2 )
                {
                    txtrns.localPosition = new Vector3( -38, 4, MenuParts.BIAS_FONT_Y );
                    txtrns.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
                }else if( code == -3 )
                {
                    txtrns.localPosition = new Vector3( 0, 4, MenuParts.BIAS_FONT_Y );
                    txtrns.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
                }else{
                    button.gameObject.SetActiveRecursively( false );
                }
            });
            item.SetTableForItemParam( no, 0, result, 1 );
            item.SetTableForItemParam( no, 1, result, 2 );
            item.SetTableForItemParam( no, 2, result, 5 );
            // Slot 3 receives a counter controller built from the int changers of elements 3 and
            // 4.
            item.SetTableForItemParam( no, 3, new ItemNumCTRL( button.m_list[3].m_intChanger, button.m_list[4].m_intChanger ) );
        }
    }

    /// <summary>
    /// Adds four item rows, entries 0 to 3, under the back button.
    /// </summary>
    public static MenuPortItem Make_ItemList(short port, short type)
    {
        MenuPortItem item = new MenuPortItem( port, type );
        //戻るボタン
        MenuParts back = Sub_BackButton( item,false);
        Sub_ItemButton( item, 0, back.transform );
        Sub_ItemButton( item, 1, back.transform );
        Sub_ItemButton( item, 2, back.transform );
        Sub_ItemButton( item, 3, back.transform );

        return item;
    }
    /// <summary>
    /// Adds status text to the back button according to type. The texts added by the switch are
    /// then bound to slots of entry 0, starting at element 2.
    /// </summary>
    public static MenuPortItem Make_Status(short port, short type)
    {
        MenuPortItem item = new MenuPortItem( port, type );
        //戻るボタン
        MenuParts back = Sub_BackButton( item, false );
        // The element count before the switch is stored so that only the meshes the switch adds
        // are counted.
        short titleTextCount = (short)back.m_list.Count;


        switch( type )
        {
        case 0:
            // For language 2 the name text is anchored MiddleLeft at z 466 and APPLY_HERO is set.
            // Other languages use UpperLeft at z 476.
            if( GetLangages.m_langagesNumber == 2 )
            {
                MenuParts.APPLY_HERO = 1;
                back.AddTextMesh( new Vector3( -236, 4, 466 ), TEXT_SIZE, TextAlignment.Left, TextAnchor.MiddleLeft );
            }else{
                back.AddTextMesh( new Vector3( -236, 4, 476 ), TEXT_SIZE, TextAlignment.Left, TextAnchor.UpperLeft );
            }
            back.AddTextMesh( new Vector3( 19, 4, 476 ), TEXT_SIZE, TextAlignment.Right, TextAnchor.UpperRight );
            back.AddTextMesh( new Vector3( -236, 4, 435 ), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.51f );
            back.AddTextMesh( new Vector3( -141, 4, 435 ), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.51f );
            break;
        case 1:
            back.AddTextMesh( new Vector3( -108.5f, 4, 476 ), TEXT_SIZE, TextAlignment.Center, TextAnchor.UpperCenter );
            back.AddTextMesh( new Vector3( -236, 4, 435 ), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.13f );
            break;
        case 2:
            back.AddTextMesh( new Vector3( -108.5f, 4, 476 ), TEXT_SIZE, TextAlignment.Center, TextAnchor.UpperCenter );
            back.AddTextMesh( new Vector3( -241, 4, 435 ), TEXT_SIZE3, TextAlignment.Left, TextAnchor.UpperLeft, 1.24f );
            back.AddTextMesh( new Vector3( -105, 4, 435 ), TEXT_SIZE3, TextAlignment.Left, TextAnchor.UpperLeft, 1.24f );
            break;
        case 3:
            back.AddTextMesh( new Vector3( -236, 4, 543 ), TEXT_SIZE, TextAlignment.Left, TextAnchor.UpperLeft, 2.76f );
            // This x uses the TEXT_SIZE constant as its coordinate.
            back.AddTextMesh( new Vector3( TEXT_SIZE, 4, 520 ), TEXT_SIZE, TextAlignment.Right, TextAnchor.UpperRight, 2.76f );
            break;
        case 4:
            back.AddTextMesh( new Vector3( -244, 4, 544 ), TEXT_SIZE3, TextAlignment.Left, TextAnchor.UpperLeft, 4.88f );
            // APPLY_HERO is set here after the first mesh, so it applies only to the meshes added
            // after it.
            MenuParts.APPLY_HERO = 2;
            back.AddTextMesh( new Vector3( -203.5f, 4, 544 ), TEXT_SIZE3, TextAlignment.Left, TextAnchor.UpperLeft, 4.88f );
            // The third column starts at x -52 for language numbers below 3 and at x -62
            // otherwise.
            if( GetLangages.m_langagesNumber < 3 )
            {
                back.AddTextMesh( new Vector3( -52, 4, 544 ), TEXT_SIZE3, TextAlignment.Left, TextAnchor.UpperLeft, 4.88f );
            }else{
                back.AddTextMesh( new Vector3( -62, 4, 544 ), TEXT_SIZE3, TextAlignment.Left, TextAnchor.UpperLeft, 4.88f );
            }
            back.AddTextMesh( new Vector3( -239, 4, 521.5f ), TEXT_SIZE3, TextAlignment.Left, TextAnchor.UpperLeft, 1.22f );
            break;
        }
        // Now holds the number of meshes the switch added. Type 0 adds 4, types 1 and 3 add 2,
        // type 2 adds 3, type 4 adds 4, and any other type adds 0.
        titleTextCount = (short)(back.m_list.Count - titleTextCount);
        {
            for (short loop = 0; loop < titleTextCount; loop++)
            {
                // Slot loop maps to element 2 + loop. For type 0 this gives slots 0 to 3 mapped to
                // elements 2 to 5.
                item.SetTableForItemParam( (short)0, loop, 0, (short)(2 + loop));
            }
        }
        item.SetTableForItemParamTextColorChanger( 1, 0, back );
        // Code 0 gives fixed states to elements 0 and 1 of the back part. The code value itself is
        // ignored.
        item.SetTableForCode( (short)0, (code) => {
            back.m_list[0].m_intChanger( 2 );
            back.m_list[1].m_intChanger( 29 );
        } );
        return item;
    }

    /// <summary>
    /// Builds the item-detail header: an icon part with six text meshes. Slots 0 to 5 of entry 0
    /// are bound to elements 0 to 5.
    /// </summary>
    public static MenuPortItem Make_ItemInfo(short port, short type)
    {
        // 458 is also the z the header is built at. Subtracting it from each absolute z gives a
        // local offset, so 500 - 458 = 42 above the header.
        float ICON_POSY = 57 + 400 + 1;
        MenuPortItem item = new MenuPortItem( port, type );

        //ヘッダ
        MenuParts header = MenuParts.Create( 0, false );
        header.AddIcon( 0, 0, 0, 0, 4, true, 0.8f );
        header.Build( 4, 6, 26, 8, 57 + 400 + 1, null );
        {
            MenuParts.APPLY_HERO = 2;
            header.AddTextMesh( new Vector3( 62.75f, 0, 500 - ICON_POSY ), 9f, TextAlignment.Center, TextAnchor.MiddleCenter );
            header.AddTextMesh( new Vector3( 21, 0, 457.5f - ICON_POSY ), 9f, TextAlignment.Left, TextAnchor.MiddleLeft, 1.15f );
            header.AddTextMesh( new Vector3( 240.5f, 0, 471.5f - ICON_POSY ), 8.75f, TextAlignment.Left, TextAnchor.MiddleLeft, 1.25f );
            header.AddTextMesh( new Vector3( -12, 0, 56 - ICON_POSY ), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.2f );
            GameObject useText = header.AddTextMesh( new Vector3( 190, 0, 471.5f - ICON_POSY ), 8.75f, TextAlignment.Center, TextAnchor.MiddleCenter );
            item.AddParts( header );
            item.SetTableForItemParam( 0, 0, 0, 0 );
            item.SetTableForItemParam( 0, 1, 0, 1 );
            item.SetTableForItemParam( 0, 2, 0, 2 );
            item.SetTableForItemParam( 0, 3, 0, 3 );
            item.SetTableForItemParam( 0, 4, 0, 4 );
            item.SetTableForItemParam( 0, 5, 0, 5 );
            item.SetTableForCode( 0, (code) => {
                // Code 0 hides the text that sits at x 190 and any other code shows it. It uses
                // active, which affects only this object and not its children.
                useText.active = (code == 0 ? false : true);
            } );
        }
        return item;
    }
    /// <summary>
    /// Builds one button with text whose text color follows the button state. Slots 0 and 1 of
    /// entry 0 are bound to its elements 0 and 1.
    /// </summary>
    public static MenuPortItem Make_BCInfo(short port, short type)
    {
        MenuPortItem item = new MenuPortItem( port, type );

        //格闘確認部
        MenuParts barm = MenuParts.CreateButton( 156, 12, (short)0, 16 );
        barm.Build( 4, 8, -181, 4, 34, null );
        barm.AddTextMesh( new Vector3( 0, 4, -0.15f ), 9f, TextAlignment.Center, TextAnchor.MiddleCenter );
        barm.SetEnableButtonTextColorChange();
        item.AddParts( barm );
        item.SetTableForItemParam( 0, 0, 0, 0 );
        item.SetTableForItemParam( 0, 1, 0, 1 );
            
        return item;
    }

    /// <summary>
    /// Builds an item-name text part at part index 0, bound to slot 0, with a text color changer in
    /// slot 1. The back button is added after it.
    /// </summary>
    public static MenuPortItem Make_OperationItemList(short port, short type)
    {
        MenuPortItem item = new MenuPortItem(port, type);
        //アイテム名のパーツ
        MenuParts items = MenuParts.CreateBuildTextMenu(7, -55.5f, 4, 422, null, TEXT_SIZE, TextAlignment.Left, TextAnchor.UpperLeft, 1.49f);
        item.AddParts(items);
        item.SetTableForItemParam(0, 0, 0, 0);
        item.SetTableForItemParamTextColorChanger(0, 1, items);
        //戻るボタン
        MenuParts modoru = Sub_BackButton(item, false);

        return item;
    }

    /// <summary>
    /// Builds the battle record screen: a text menu with three columns and a page label. The back
    /// button and the label are moved under the menu, so they move and hide with it.
    /// </summary>
    public static MenuPortItem Make_Senreki(short port, short type)
    {
        MenuPortItem item = new MenuPortItem( port, type );

        //アイテムリスト
        MenuParts menu = MenuParts.CreateBuildTextMenu( 6, 17.5f, 4, 457, null, 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.7f );
        menu.AddTextMesh( 6, 414, 4, 457, 9f, TextAlignment.Right, TextAnchor.UpperRight, 1.7f );
        menu.AddTextMesh( 6, 116.5f, 4, 152, 11f, TextAlignment.Left, TextAnchor.UpperLeft );
        item.AddParts( menu );

        {
            // Reparenting after Sub_BackButton keeps the back button in the item but places it
            // under the menu transform.
            Sub_BackButton( item, false ).transform.parent = menu.transform;
            //ページ
            {
                GameObject page = menu.AddTextMesh( 7, 0, 4, 95, TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter );
                page.transform.parent = menu.transform;
                // Code 0 hides the page label, and any other code shows it. The two arrows are
                // children of the label, so they follow it.
                item.SetTableForCode( 0, (code) =>{
                    page.SetActiveRecursively( code == 0 ? false : true );
                } );
                {
                    MenuParts pagein = MenuParts.CreateButtonIcon( 10, 0, 1f, -1, 4 );
                    pagein.Build( 4, 7, -146 - 30, 4, 99 - 4, page.transform );
                    item.AddParts( pagein );
                }
                {
                    MenuParts pageOut = MenuParts.CreateButtonIcon( 10, 1, 1f, -1, 8 );
                    pageOut.Build( 4, 7, 176, 4, 99 - 4, page.transform );
                    item.AddParts( pageOut );
                }
                // These slots all point at part 0, the menu, which holds the three text meshes and
                // the page label added to it.
                item.SetTableForItemParam( 0, 0, 0, 0 );
                item.SetTableForItemParam( 0, 1, 0, 1 );
                item.SetTableForItemParam( 0, 2, 0, 2 );
                item.SetTableForItemParam( 0, 3, 0, 3 );
            }
        }

        return item;
    }

    /// <summary>
    /// Builds three centered text lines in one text menu, at the left title and at z 461.5 and 96.
    /// Slots 0 to 2 of entry 0 are bound to them in order.
    /// </summary>
    public static MenuPortItem Make_Config(short port, short type)
    {
        MenuPortItem item = new MenuPortItem( port, type );

        MenuParts back = MenuParts.CreateBuildTextMenu( 8, -368.5f, 8, 462.5f, null, TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter );
        {
            back.AddTextMesh( 8, -146, 8, 461.5f, TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter );
            back.AddTextMesh( 8, -146, 8, 96, TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter );
            item.AddParts( back );
            item.SetTableForItemParam( 0, 0, 0, 0 );
            item.SetTableForItemParam( 0, 1, 0, 1 );
            item.SetTableForItemParam( 0, 2, 0, 2 );
        }
        return item;
    }

    /// <summary>
    /// Builds three large character cards under an invisible root, a movable marker text, and the
    /// back button. The cards follow the Sub_CharaButton pattern at a larger size, with one extra
    /// text.
    /// </summary>
    public static MenuPortItem Make_MemberShiftButton(short port, short type)
    {
        MenuPortItem item = new MenuPortItem(port, type);

        //ダミー
        MenuParts dummy = MenuParts.CreateBuildDummy(6, 0, 0, 0);
        item.AddParts(dummy);

        GameObject target = dummy.AddTextMesh( new Vector3(0, 4, 0), 9f, TextAlignment.Left, TextAnchor.MiddleLeft, 1.2f );
        item.SetTableForItemParam( 4, 0, 0, 0 );
        // Code 4 moves the marker to z 462 - 92 * code, so code 1 puts it at 370.
        item.SetTableForCode( 4, (code) => {
            target.transform.localPosition = new Vector3( 20, 4, 462 - 92 * code );
        } );

        //キャラクタカード
        for (short loop = 0; loop < 3;loop++)
        {
            MenuParts button = MenuParts.CreateButton( 234, 85, loop );
            button.ChangeParts( 1, false, false );
            button.AddIcon( 0, 10, 2, 0, 0, false, 0.95f );
            button.ChangeParts( 13, true, false );
            Material lMt = button.m_maker.GetNowMaterial();
            button.AddIcon( 0, 43, 2, 0, 0, false, 1.1f );
            button.AddIcon( 0, 43, 2, -18, 0, false, 1.1f );
            // The cards are spaced 130 apart starting at z 516, giving 516, 386 and 256.
            button.Build( 0, 6, 171, 4, 516 - 130 * loop, dummy.transform );
            {
                MenuParts.APPLY_HERO = 1;
                button.AddTextMesh( new Vector3( 58, 4, -15 ), TEXT_SIZE, TextAlignment.Left, TextAnchor.UpperLeft );
                button.AddTextMesh( new Vector3( 11, 4, -45.5f ), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.2f );
                button.AddTextMesh( new Vector3( 2, 4, -2 ), TEXT_SIZE3, TextAlignment.Left, TextAnchor.UpperLeft );
                button.AddTextMesh( new Vector3( 159, 4, -15 ), TEXT_SIZE, TextAlignment.Left, TextAnchor.UpperLeft );
            }
            short nowIndex = item.AddParts( button );
            item.SetTableForCode( loop, nowIndex );
            {
                // The slots map to elements 1, 4, 5 and 6, then the text color changer, the status
                // icon changer, and element 7. This differs from the slot order in
                // Sub_CharaButton.
                item.SetTableForItemParam( loop, 0, nowIndex, 1 );
                item.SetTableForItemParam( loop, 1, nowIndex, 4 );
                item.SetTableForItemParam( loop, 2, nowIndex, 5 );
                item.SetTableForItemParam( loop, 3, nowIndex, 6 );
                item.SetTableForItemParamTextColorChanger( loop, 4, button );
                item.SetTableForItemParam( loop, 5, new StatusIconChanger( lMt, button.m_list[2], button.m_list[3] ) );
                item.SetTableForItemParam( loop, 6, nowIndex, 7 );
            }
        }

        // The back button is created last and moved under the dummy, so it is the last part in the
        // item.
        Sub_BackButton( item, false ).transform.parent = dummy.transform;
        return item;
    }
}
