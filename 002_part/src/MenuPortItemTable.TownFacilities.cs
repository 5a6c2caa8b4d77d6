/*
 * Builds the layouts for a set of menu screens, each Make_ method returning a fresh MenuPortItem
 * filled with frames, buttons, icons and text meshes made through MenuParts. Each part is
 * registered with AddParts, and the id it returns is passed to SetTableForItemParam under a row
 * and column, often with an index into that part. SetTableForCode attaches either a part id or a
 * callback to a code number. The shared Sub_ helpers build repeated buttons and write their own
 * table rows, so their row numbers must not clash with rows the caller fills. A few layouts branch
 * on GetLangages.m_langagesNumber when they are built.
 */
using UnityEngine;

public partial class MenuPortItemTable {

//売却画面のボタン
	public static void Sub_ShopItemButton( MenuPortItem item , short no , Transform parent )
	{
		// Builds one row button of the list. The row number no sets both the button's id and its
		// height: 386 - 77 * no gives 386 for row 0 and 155 for row 3.
		MenuParts	parts ;
	  
		parts = MenuParts.CreateButton( 170 , 38 , no , 16 ) ;
		parts.ChangeParts( 0 , false , false ) ;
		parts.AddIcon(3, 18, 4, 13, 0, false, 0.8f);
		parts.ChangeParts( 6 , false , false ) ;
		parts.AddIcon(6, 10, 6, 24, 0, false, 0.6f);
		parts.AddIcon(new Vector3(5.5f, 2, -33), 3, false, 192, 24);
		parts.Build(4, 8, -146, 4, 386 - (77 * no), parent);

		// Three text meshes sit on the button; the first is offset 40 to the right of the second
		// at x -78.
		parts.AddTextMesh(new Vector3(-078 +  40, 4, 11.5f ) , 9.0f  , TextAlignment.Left   , TextAnchor.MiddleLeft  , 1.05f) ;
		parts.AddTextMesh(new Vector3(-078, 4, 2.5f        ), 9.0f  , TextAlignment.Left   , TextAnchor.MiddleCenter, 1.00f) ;
		parts.AddTextMesh(new Vector3(000, 4, -21.5f), 9.0f  , TextAlignment.Center , TextAnchor.MiddleCenter, 1.00f) ;

		// Row no gets the button itself under code no, and columns 0 to 4 get indices 1, 2, 4, 5
		// and 6 of this part, skipping 3.
		short	parts_id = item.AddParts( parts , false ) ;
		item.SetTableForCode( no , parts_id ) ;
		item.SetTableForItemParam(no, 0 , parts_id , 1 );
		item.SetTableForItemParam(no, 1, parts_id , 2 );
		item.SetTableForItemParam(no, 2 , parts_id , 4 );
		item.SetTableForItemParam(no, 3, parts_id , 5 );
		item.SetTableForItemParam(no, 4, parts_id , 6 );
	}

	/// <summary>
	/// Lays out four item rows (table rows 0 to 3) under the back button's transform, plus a title
	/// in row 4 whose position a code 4 callback can change.
	/// </summary>
	public static MenuPortItem Make_ShopSellItemList( short port , short type )
	{
		MenuPortItem	item = new MenuPortItem(port,type) ;
		MenuParts		parts ;
		MenuParts		title ;

		parts = Sub_BackButton( item , false ) ;
		Sub_ShopItemButton(  item , 0 , parts.transform ) ;
		Sub_ShopItemButton(  item , 1 , parts.transform ) ;
		Sub_ShopItemButton(  item , 2 , parts.transform ) ;
		Sub_ShopItemButton(  item , 3 , parts.transform ) ;


		float x;
		float shiftedX;
		float ts;
		var align = TextAnchor.MiddleLeft;

		// Language numbers below 3 centre the title at x 204 and shift it to 48; language 1 also
		// uses TEXT_SIZE3. Other languages keep it left-anchored at x 175 and shift it to 18.5,
		// with size 9.
		if(GetLangages.m_langagesNumber < 3) {
			x = 175 + 29;
			shiftedX = 48;
			align = TextAnchor.MiddleCenter;

			ts = GetLangages.m_langagesNumber == 1 ? TEXT_SIZE3 : 9;
		}
		else
		{
			x = 175;
			shiftedX = 18.5f;
			ts = 9;	
		}

		title = MenuParts.CreateBuildTextMenu(6 , x , 4 , 472 , parts.transform , ts , TextAlignment.Left   , align , 1.25f) ;
		// The title's text is bound to row 4, column 0 with index 0, which is the same row that
		// code 4 moves.
		item.SetTableForItemParam(4 , 0 , item.AddParts( title , false ) , 0 ) ;

		// Code 4 moves the title: code 0 puts it back at x with width 472, any other code shifts
		// it to shiftedX with width 282.5. The lambda captures x and shiftedX as set by the language branch
		// above, so both must be assigned before this point.
		item.SetTableForCode( 4, (code) =>
		{
			// Only the x coordinate and width change here, because the current y is passed back in
			// unchanged.
			var pos = title.transform.position;
			if (code == 0)
				pos = eIndent.CalcScreenPosition( 6 , x , pos.y , 472);
			else
				pos = eIndent.CalcScreenPosition( 6 , shiftedX , pos.y , 282.5f);	
			title.transform.position = pos;
		});

		return item ;
	}

	/// <summary>
	/// Builds a detail panel on one frame: eight text meshes in row 0, an icon, a name button, two
	/// arrow buttons and a back button, all parented under the frame.
	/// </summary>
	public static MenuPortItem Make_ShopSellItemInfo( short port , short type )
	{
		MenuPortItem	item = new MenuPortItem(port,type) ;
		MenuParts		parts ;

		// 売却品表示
		parts = MenuParts.CreateBuildFrameParts( 251 , 6 , 0 , 0 , -2 , false , false );
		parts.AddTextMesh(new Vector3(048.5f, 4, 181.5f), 9.0f, TextAlignment.Left  , TextAnchor.MiddleCenter, 1.25f);
		parts.AddTextMesh(new Vector3(176.0f, 4, 207.0f), 9.0f, TextAlignment.Center, TextAnchor.MiddleCenter, 1.25f);
		parts.AddTextMesh(new Vector3(140.5f, 4, 168.0f), 9.0f, TextAlignment.Left  , TextAnchor.MiddleLeft  , 1.10f);
		parts.AddTextMesh(new Vector3(269.0f, 4, 181.5f), 9.0f, TextAlignment.Left  , TextAnchor.MiddleLeft  , 1.25f);

		//表示内容
		parts.AddTextMesh(new Vector3(000011.5f, 4, 58.5f), TEXT_SIZE5, TextAlignment.Left  , TextAnchor.UpperLeft , 1.25f);
		parts.AddTextMesh(new Vector3(000112.5f, 4, 102.5f), 9.0f, TextAlignment.Left  , TextAnchor.MiddleLeft, 1.25f);
		parts.AddTextMesh(new Vector3(227.5f, 4, 102.5f), 9.0f, TextAlignment.Right , TextAnchor.MiddleRight, 1.25f);
		parts.AddTextMesh(new Vector3(433.5f, 4, 102.5f), 9.0f, TextAlignment.Right , TextAnchor.MiddleRight, 1.25f);

		short	parts_id = item.AddParts( parts , false ) ;
		// Columns 0 to 7 of row 0 map to indices 1 to 8 of the frame, one for each of the eight
		// text meshes added above.
		for( short i = 0 ; i < 8 ; i++ )
		{
			item.SetTableForItemParam( 0 , i , (int)parts_id , 1+i ) ;
		}
		//アイコン
		MenuParts	icon ;
		
		icon = MenuParts.Create( 0 , false);
		icon.AddIcon(0, 0, 000, 000, 0, true, 0.9f);
		// The icon is parented to the frame when built and takes column 8 of row 0, with index 0.
		icon.Build(4, 6, 000117, 4, 277 - 109, parts.transform);
		item.SetTableForItemParam( 0 , 8 , (int)item.AddParts( icon , false ) , 0 ) ;
		
		//名前
		icon = MenuParts.CreateButton(48.5f, 23.5f, 0, 16);
		// The name button is built with no parent and moved under the frame only after it is bound
		// to row 1, column 0.
		icon.Build(4, 7, 000105.5f, 4, 34, null);
		icon.AddTextMesh(new Vector3(0, 8, 0), 9.0f, TextAlignment.Center, TextAnchor.MiddleCenter, 1.0f);
		item.SetTableForItemParam( 1 , 0 , (int)item.AddParts( icon , false ) , 1 ) ;
		icon.transform.parent = parts.transform;
		
		//左矢印
		icon = MenuParts.CreateButton( 2 , 14 , 0 , 4 ) ;
		icon.ChangeParts( 8 , false , true ) ;
		icon.AddIcon(4, 0, 4, 0, 2, false, 0.3f);
		icon.Build(4, new Vector3(160, 4, 105), parts.transform) ;
		item.AddParts(icon , false ) ;
		//右矢印
		icon = MenuParts.CreateButton( 2 , 14 , 0 , 8 ) ;
		icon.ChangeParts( 8 , false , true ) ;
		icon.AddIcon(4, 0, 4, 0, 3, false, 0.3f);
		icon.Build(4, new Vector3(254, 4, 105), parts.transform ) ;
		item.AddParts( icon , false ) ;

		MenuParts	back = Sub_BackButton( item , false ) ;
		back.transform.parent = parts.transform;

		return item ;
	}
	/**
	 * 預金/引き出し
	 */
	public static MenuPortItem Make_BankDeposit( short port , short type )
	{
		MenuPortItem	item = new MenuPortItem(port,type) ;
		MenuParts		parts ;

		// 背景
		parts = MenuParts.CreateBuildFrameParts( 260 , 6 , 0 , 0 , -2 , false , false );
		
		// 持ち金表示
		parts.AddTextMesh( new Vector3(0011.5f , 4 , 240 ) , 9.0f , TextAlignment.Left  , TextAnchor.MiddleLeft  , 1.10f) ;
		parts.AddTextMesh( new Vector3(260.0f  , 4 , 240 ) , 9.0f , TextAlignment.Right , TextAnchor.MiddleRight , 1.00f) ;
		
		parts.AddTextMesh( new Vector3(345.5f ,4 , 150 ) , 9.0f , TextAlignment.Right , TextAnchor.UpperRight  , 1.00f) ;
		parts.AddTextMesh( new Vector3(433.5f ,4 , 150 ) , 9.0f , TextAlignment.Right , TextAnchor.UpperRight  , 1.00f) ;
		
		item.AddParts( parts , false ) ;
		// Uses part id 0 rather than the id returned by AddParts, so the frame must remain the
		// first part added to item. Columns 0, 1, 4 and 5 map to indices 1 to 4; column 3 is left
		// empty.
		item.SetTableForItemParam( 0 , 0 , 0 , 1 ) ;
		item.SetTableForItemParam( 0 , 1 , 0 , 2 ) ;
		item.SetTableForItemParam( 0 , 4 , 0 , 3 ) ;
		item.SetTableForItemParam( 0 , 5 , 0 , 4 ) ;

		//100000-10000 
		Sub_CasinoEnter( item , 0 , 16 , parts.transform , 0 , 3 );

		// v runs 1, 10, 100, 1000 and 10000 as i goes 0 to 4, so each control gets a place value
		// ten times the previous one. Only i = 0 and 1 pass true with 22.
		short v = 1 ;
		for( short i = 0 ; i < 5 ; i++ )
		{
			if( i < 2 )
				Sub_CasinoUD( item , i , v , parts , 0 , true  , 22 ) ;
			else
				Sub_CasinoUD( item , i , v , parts , 0 , false , 0 ) ;
			v *= 10 ;
		}

		MenuParts	back = Sub_BackButton( item , false ) ;
		back.transform.parent = parts.transform;

		return item ;
	}
	/// <summary>
	/// Builds the same layout as Make_BankDeposit on frame 261, with one extra text at x 443.
	/// </summary>
	public static MenuPortItem Make_BankDraw( short port , short type )
	{
		MenuPortItem	item = new MenuPortItem(port,type) ;
		MenuParts		parts ;
		
		// 背景
		parts = MenuParts.CreateBuildFrameParts( 261 , 6 , 0 , 0 , -2 , false , false );
		
		// 持ち金表示
		parts.AddTextMesh( new Vector3(0011.5f , 4 , 240 ) , 9.0f , TextAlignment.Left  , TextAnchor.MiddleLeft  , 1.1f) ;
		parts.AddTextMesh( new Vector3(260.0f  , 4 , 240 ) , 9.0f , TextAlignment.Right , TextAnchor.MiddleRight , 1.0f) ;
		
		// 貯金している金額
		parts.AddTextMesh( new Vector3(443.0f ,4 , 240 ) , 9.0f , TextAlignment.Left , TextAnchor.MiddleRight , 1.0f) ;
		// 取引可能限度額
		parts.AddTextMesh( new Vector3(345.5f ,4 , 150 ) , 9.0f , TextAlignment.Right , TextAnchor.UpperRight  , 1.0f) ;
		parts.AddTextMesh( new Vector3(433.5f ,4 , 150 ) , 9.0f , TextAlignment.Right , TextAnchor.UpperRight  , 1.0f) ;
		
		item.AddParts( parts , false ) ;
		// Part id 0 again relies on the frame being added first. Columns 0, 1, 2, 4 and 5 map to
		// indices 1 to 5, leaving column 3 empty.
		item.SetTableForItemParam( 0 , 0 , 0 , 1 ) ;
		item.SetTableForItemParam( 0 , 1 , 0 , 2 ) ;
		item.SetTableForItemParam( 0 , 2 , 0 , 3 ) ;
		item.SetTableForItemParam( 0 , 4 , 0 , 4 ) ;
		item.SetTableForItemParam( 0 , 5 , 0 , 5 ) ;
		
		//100000-10000 
		Sub_CasinoEnter( item , 0 , 16 , parts.transform , 0 , 3 );

		// Gives the same place values as the deposit screen: 1, 10, 100, 1000 and 10000.
		short v = 1 ;
		for( short i = 0 ; i < 5 ; i++ )
		{
			if( i < 2 )
				Sub_CasinoUD( item , i , v , parts , 0 , true  , 22 ) ;
			else
				Sub_CasinoUD( item , i , v , parts , 0 , false , 0 ) ;
			v *= 10 ;
		}

		MenuParts	back = Sub_BackButton( item , false ) ;
		back.transform.parent = parts.transform;

		return item ;
	}
	/**
	 * 教会・ランクアップ
	 */
	private static Transform Sub_ShopButton( MenuPortItem item , MenuParts parent , float fontSize , short bid , float x , float y , float w = SHOP_BTN_W)
	{
		// Creates one shop button with id bid, parented under parent and positioned at (x, y). It
		// binds row bid, column 0 to the button's index 1 and returns the button's transform.
		// Callers therefore decide which table rows these buttons occupy.
		MenuParts	button ;

		//上中央
		button = MenuParts.CreateButton( w , 24 , bid , 16 ) ;
		button.Build( 4 , 7 , x , 4 , y , parent.transform ) ;
		button.AddTextMesh(new Vector3(0, 4, 0), fontSize, TextAlignment.Left, TextAnchor.MiddleCenter, 1);
		item.SetTableForItemParam( bid , 0 , (int)item.AddParts(button,false) , 1 ) ;

		return button.transform;
	}
	private static void Sub_ShopAbort( MenuPortItem item , MenuParts parent , float textSize )
	{
		// Creates the cancel button. Its table row is fixed at 5, so callers must keep their own
		// shop buttons in rows 0 to 4.
		MenuParts	button ;

		button = MenuParts.CreateButton( 100 , 24 , 0 , PAD_B ) ;	//ｷｬﾝｾﾙ
		button.Build( 4 , 7 , 152.5f , 4 , 33.5f , parent.transform ) ;
		button.AddTextMesh(new Vector3(+0 , +4 + 0, 0), textSize, TextAlignment.Center, TextAnchor.MiddleCenter, 1);
		item.SetTableForItemParam( 5 , 0 , (int)item.AddParts(button,false) , 1 ) ;
	}
	/// <summary>
	/// Builds one frame, chosen by language, and a code 0 callback that places the shop buttons.
	/// Code 0 lays out five buttons and any other code lays out four.
	/// </summary>
	public static MenuPortItem Make_ChurchRoot( short port , short type )
	{
		MenuPortItem	item = new MenuPortItem(port,type) ;
		MenuParts		frame ;

		// This width is used only for the wide buttons on the upper line, 177.1 against SHOP_BTN_W
		// for the others.
		float horizontal = 177.1f;
		// Language 2 gets frame 263 with its label at y 238 and scale 1.10. Every other language
		// gets frame 262 at y 240 and scale 1.00.
		if(GetLangages.m_langagesNumber == 2)
		{
			//ランクアップ
			frame = MenuParts.CreateBuildFrameParts( 263 , 6 , 0 , 0 , -2 , false , false ) ;
			frame.AddTextMesh( new Vector3(000011.5f , 4 , 238 ) , 9.0f , TextAlignment.Left  , TextAnchor.MiddleLeft   , 1.10f) ; //ランクアップ
		}
		else
		{
			//教会
			frame = MenuParts.CreateBuildFrameParts( 262 , 6 , 0 , 0 , -2 , false , false ) ;	//教会
			frame.AddTextMesh( new Vector3(000011.5f , 4 , 240 ) , 9.0f , TextAlignment.Left  , TextAnchor.MiddleLeft   , 1.00f) ;
		}

		item.SetTableForItemParam( 6 , 0 , (int)item.AddParts( frame , false ), 1) ;

		item.SetTableForCode(0, (code) =>
		{
			if (code == 0)
			{
				// With code 0, two wide buttons sit side by side at ±111.5 on the upper line, and
				// buttons 2 to 4 fill the lower line at -SHOP_XDIF, 0 and +SHOP_XDIF.
				Sub_ShopButton(item, frame, TEXT_SIZE3, 0, -111.5f, SHOP_YROOT + 60.25f, horizontal);
				Sub_ShopButton(item, frame, TEXT_SIZE3, 1, 111.5f, SHOP_YROOT + 60.25f, horizontal);
				Sub_ShopButton(item, frame, TEXT_SIZE3, 2, -SHOP_XDIF, SHOP_YROOT - 4.25f, SHOP_BTN_W);
				Sub_ShopButton(item, frame, TEXT_SIZE3, 3, 0, SHOP_YROOT - 4.25f, SHOP_BTN_W);
				Sub_ShopButton(item, frame, TEXT_SIZE3, 4, SHOP_XDIF, SHOP_YROOT - 4.25f, SHOP_BTN_W);
			}
			else
			{
				// Any other code puts a single wide button 0 centred on the upper line and shifts
				// buttons 1 to 3 onto the lower line, so row 4 is not created.
				Sub_ShopButton(item, frame, TEXT_SIZE3, 0,           0 - 0.0f, SHOP_YROOT + 60.25f, horizontal);
				Sub_ShopButton(item, frame, TEXT_SIZE3, 1, -SHOP_XDIF, SHOP_YROOT - 4.25f, SHOP_BTN_W);
				Sub_ShopButton(item, frame, TEXT_SIZE3, 2,           0, SHOP_YROOT - 4.25f, SHOP_BTN_W);
				Sub_ShopButton(item, frame, TEXT_SIZE3, 3,  SHOP_XDIF, SHOP_YROOT - 4.25f, SHOP_BTN_W);
			}
		});

		// Called once, outside the callback, so the cancel button exists whatever code is later
		// applied.
		Sub_ShopAbort( item , frame , TEXT_SIZE3 ) ;

		return item ;
	}
	/**
	 * 教会・催眠術
	 */
	public static MenuPortItem Make_ChurchWork( short port , short type )
	{
		// Builds a frame with two header texts in row 4, paging controls and four character
		// buttons in rows 0 to 3, arranged two by two.
		MenuPortItem	item = new MenuPortItem(port,type) ;
		MenuParts		frame ;

		frame = MenuParts.CreateBuildFrameParts( 264 , 6 , 0 , 0 , -2 , false , false ) ;	//教会催眠術
		frame.AddTextMesh( new Vector3(000012.0f , 4 , 398.5f ) , 9.0f , TextAlignment.Left  , TextAnchor.MiddleLeft   , 1.0f) ; //催眠術
		frame.AddTextMesh( new Vector3(442.5f ,4 , 398.5f ) , TEXT_SIZE , TextAlignment.Right , TextAnchor.MiddleRight  , 1.0f) ;

		short	parts_id = item.AddParts( frame , false ) ;
		item.SetTableForItemParam( 4 , 0 , parts_id , 1 ) ;
		item.SetTableForItemParam( 4 , 1 , parts_id , 2 ) ;

		Sub_ShopPageing( item , frame , parts_id , 4 , 2 , 4 ) ;

		// The four buttons form a 2×2 grid at x ±SHOP_CHARA_X and y 295 and 169.
		Sub_ShopCharaButton( item , frame , 0, -SHOP_CHARA_X , 295);
		Sub_ShopCharaButton( item , frame , 1, SHOP_CHARA_X , 295);
		Sub_ShopCharaButton( item , frame , 2, -SHOP_CHARA_X , 169);
		Sub_ShopCharaButton( item , frame , 3, SHOP_CHARA_X , 169);

		MenuParts	back = Sub_BackButton( item , false ) ;
		back.transform.parent = frame.transform;
		return item ;
	}

    //=ネネのお店

	public static MenuPortItem Make_NENE_ItemView( short port , short type )
	{
		// Builds a single frame with three text meshes and binds row 0, columns 0 to 3, to indices
		// 0 to 3 of part id 0. The literal 0 assumes this frame is the first part added.
		MenuPortItem	item = new MenuPortItem(port,type) ;
		MenuParts		parts ;

		// 背景
		parts = MenuParts.CreateBuildFrameParts( -1 , 6 , 000 , 0 , -2 , false , true );

		parts.AddTextMesh( new Vector3(120 - 075f , 4 , 120 - 6) , 9.0f , TextAlignment.Left , TextAnchor.MiddleLeft , 1.00f) ;
		parts.AddTextMesh( new Vector3(269   , 4 , 478 - 6.5f) , 9.0f , TextAlignment.Left , TextAnchor.MiddleLeft , 1.25f) ;

		// 表示データ
		parts.AddTextMesh( new Vector3(11.5f, 4, 58.5f), 9.0f, TextAlignment.Left, TextAnchor.UpperLeft, 1.25f);

		item.AddParts( parts , false ) ;
		item.SetTableForItemParam( 0 , 0 , 0 , 0 ) ;
		item.SetTableForItemParam( 0 , 1 , 0 , 1 ) ;
		item.SetTableForItemParam( 0 , 2 , 0 , 2 ) ;
		item.SetTableForItemParam( 0 , 3 , 0 , 3 ) ;

		return item ;
	}

	public static MenuPortItem Make_MuseumMemo( short port , short type )
	{
		// Builds a frame with page-turn arrows, a button in row 10 and ten list buttons in rows 0
		// to 9, placed in five lines of two.
		MenuPortItem	item = new MenuPortItem(port,type) ;
		MenuParts		frame ;
		MenuParts		parts ;

		float			x ;

		// 169.5 - 57 = 112.5, the distance of each column from the centre.
		x = 169.5f - 57.0f ;

		// 背景
		{
			frame = MenuParts.CreateBuildFrameParts( 296 , 6 , 0 , 0 , -2 , false , false );
			short	parts_id = item.AddParts( frame , false );
			
			frame.AddTextMesh( new Vector3(TEXT_SIZE3    , 4 , 447.5f ) , TEXT_SIZE , TextAlignment.Left  , TextAnchor.MiddleLeft  , 1.00f) ;
			item.SetTableForItemParam( 10 , 0 , (int)parts_id , 1 ) ;
			frame.AddTextMesh( new Vector3(225.0f , 4 , 093.5f ) , TEXT_SIZE , TextAlignment.Center , TextAnchor.MiddleCenter , 1.00f) ;
			item.SetTableForItemParam( 10 , 1 , (int)parts_id , 2 ) ;

			// ページめくり
			parts = MenuParts.CreateButtonIcon( 10 , 0 , 0.9f , 0 , 4 ) ;
			parts.Build( 4 , 7 , -194 , 4 , 92 , frame.transform) ;
			item.AddParts( parts , false ) ;

			parts = MenuParts.CreateButtonIcon( 10 , 1 , 0.9f , 0 , 8 ) ;
			parts.Build( 4 , 7 , 194 , 4 , 92 , frame.transform) ;
			item.AddParts( parts , false ) ;

			parts = MenuParts.CreateButton( 90.5f , 24 , 0 , PAD_B ) ;
			parts.Build( 4 , 7 , 159.75f , 4 , 34 , frame.transform ) ;
			parts.AddTextMesh(new Vector3(0, 4, 0), TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter, 1);
			// The bottom button takes row 10, column 3; columns 0 and 1 of the same row hold the
			// frame's two texts.
			item.SetTableForItemParam( 10 , 3 , (int)item.AddParts(parts,false) , 1 ) ;
		}
		// ネタ帖
		for( int i = 0 ; i < 5 ; i++ )
		{
			for( int j = 0 ; j < 2 ; j++ )
			{
				// The id counts across each line: i = 2, j = 1 gives id 5. Ids run 0 to 9, below
				// row 10, which is used for the frame.
				short	id = (short)(i * 2 + j) ;
				parts = MenuParts.CreateButton( 160+8 , 014 , id , 16 ) ;
				// -x * (1 - (j << 1)) gives -112.5 for j = 0 and +112.5 for j = 1. The y value 393
				// - 62 * i steps from 393 down to 145.
				parts.Build( 4 , 7 , -x * (1 - (j << 1)) , 4 , 393 -62 * i , frame.transform ) ;
				parts.AddTextMesh(new Vector3(0, 4, 0), 9.0f, TextAlignment.Center, TextAnchor.MiddleCenter, 1);
				short	parts_id = item.AddParts( parts , false ) ;
				item.SetTableForItemParam( id , 0 , parts_id , 1 ) ;
				// Each list button is also reachable through the code equal to its id.
				item.SetTableForCode( id , parts_id ) ;
			}
		}
		// Code 10 is set to 0, the part id the frame received when it was added first.
		item.SetTableForCode( 10 , 0 ) ;
		
		return item ;
	}

	public static MenuPortItem Make_MuseumInfo( short port , short type )
	{
		// Builds an info page on a frame, with an icon part, three texts in row 10, page arrows
		// and a back button. A code 1 callback shows or hides the paging controls together.
		MenuPortItem	item = new MenuPortItem(port,type) ;
		MenuParts		parts ;

		// 背景
		MenuParts	frame = MenuParts.CreateBuildFrameParts( 297 , 6 , 0 , 0 , -2 , false , false );
		// Holds the page-number text and the two arrow buttons so that the code 1 callback can
		// toggle all three.
		GameObject[]	page = new GameObject[3];

		// メモ
		short	parts_id = item.AddParts( frame , false );
		parts = MenuParts.Create( 0 , false ) ;
		parts.AddIcon(0, 0, 0, 0, 603, true, 1.25f);
		parts.AddIcon(0, 0, 4, 0, 000, true, 1.25f);
		parts.Build(4, 8, -59, 4, 368 + 0.255f, parent:frame.transform) ;
		// The two-icon part takes row 10, column 0, with index 1. Columns 1 to 3 of row 10 map to
		// frame indices 1 to 3.
		item.SetTableForItemParam( 10 , 0 , (int)item.AddParts( parts , false ) , 1 ) ;

		frame.AddTextMesh( new Vector3(225.0f , 4 , 419.0f ) , TEXT_SIZE , TextAlignment.Center , TextAnchor.MiddleCenter , 1.00f) ;
		item.SetTableForItemParam( 10 , 1 , (int)parts_id , 1 ) ;
		frame.AddTextMesh( new Vector3(024, 4, 366), TEXT_SIZE, TextAlignment.Left, TextAnchor.UpperLeft, 1.55f);
		item.SetTableForItemParam( 10 , 2 , (int)parts_id , 2 ) ;

		// AddTextMesh returns the text's GameObject, which is kept here so it can be hidden along
		// with the arrows.
		page[0] = frame.AddTextMesh( new Vector3(225.0f , 4 , 93.5f ) , TEXT_SIZE , TextAlignment.Center , TextAnchor.MiddleCenter, 1.00f) ;
		item.SetTableForItemParam( 10 , 3 , (int)parts_id , 3 ) ;

		// ページめくり
		parts = MenuParts.CreateButtonIcon( 10 , 0 , 0.9f , 0 , 4 ) ;
		parts.Build( 4 , 7 , -194 , 4 , 92 , frame.transform ) ;
		item.AddParts( parts , false ) ;
		page[1] = parts.gameObject;

		parts = MenuParts.CreateButtonIcon( 10 , 1 , 0.9f , 0 , 8 ) ;
		parts.Build( 4 , 7 , 194 , 4 , 92 , frame.transform ) ;
		item.AddParts( parts , false ) ;
		page[2] = parts.gameObject;

		MenuParts	back = Sub_BackButton( item , false ) ;
		back.transform.parent = frame.transform;

		//ページ数設定
		item.SetTableForCode(0, 0);
		// Code 0 hides the page text and both arrows; any other code shows them. All three entries
		// of page are filled before this point.
		item.SetTableForCode(1, (code) =>
		{
			foreach(var go in page)
				go.SetActive(code == 0 ? false : true);
		});


		return item ;
	}

    public static MenuPortItem Make_MonG_Root(short port , short type)
	{
		// Builds a fixed layout of five equal buttons in rows 0 to 4, three on the upper line and
		// two below. A cancel button goes in row 5 and the frame's text in row 6.
		MenuPortItem item = new MenuPortItem(port,type);
		MenuParts	parts;

		//教会
		MenuParts	church = MenuParts.CreateBuildFrameParts(262 , 6 , 0 , 0 , -2 , false , false );
		church.AddTextMesh(new Vector3(000011.5f, 4, 240), 9.0f, TextAlignment.Left  , TextAnchor.MiddleLeft   , 1.00f);

		item.SetTableForItemParam( 6 , 0 , (int)item.AddParts(church,false) , 1 ) ;

		Sub_ShopButton(item, church, TEXT_SIZE3, 0, -SHOP_XDIF - 0f, SHOP_YROOT + 60.25f, SHOP_BTN_W);
		Sub_ShopButton(item, church, TEXT_SIZE3, 1, 0000,            SHOP_YROOT + 60.25f, SHOP_BTN_W);
		Sub_ShopButton(item, church, TEXT_SIZE3, 2,  SHOP_XDIF,      SHOP_YROOT + 60.25f, SHOP_BTN_W);
		Sub_ShopButton(item, church, TEXT_SIZE3, 3, -SHOP_XDIF,      SHOP_YROOT - 4.25f , SHOP_BTN_W);
		Sub_ShopButton(item, church, TEXT_SIZE3, 4, 0000,            SHOP_YROOT - 4.25f , SHOP_BTN_W);

		// Written out in place of Sub_ShopAbort: the cancel button gets id 5 and matches its row
		// 5, where Sub_ShopAbort uses id 0.
		parts = MenuParts.CreateButton(100 , 24 , 5 , PAD_B) ;
		parts.Build( 4 , 7 , 152.5f , 4 , 33.5f , church.transform) ;
		parts.AddTextMesh(new Vector3(0, 4, 0), TEXT_SIZE3, TextAlignment.Center, TextAnchor.MiddleCenter, 1);
		item.SetTableForItemParam( 5 , 0 , (int)item.AddParts(parts,false) , 1 ) ;

		return item;
	}

	//ボタンタグ
	public static MenuPortItem Make_MonG_Button(short port, short type)
	{
		// Builds a wide text menu with a small text part and a button, both parented to it after
		// creation. Row 0, columns 0 to 3, is spread over the three parts.
		MenuPortItem item = new MenuPortItem(port, type);
		MenuParts root;
		MenuParts parts;
		short parts_id;
		// 文字列出力
		root = MenuParts.CreateBuildTextMenu(7 , -144.2f , 4 , 507 , null , 9.0f , TextAlignment.Center , TextAnchor.MiddleCenter , 1.00f);
		item.SetTableForItemParam( 0 , 0 , (int)item.AddParts( root , false ) , 0 ) ;

		parts = MenuParts.CreateBuildTextMenu(7 , -008.5f , 4 , 034 , null , TEXT_SIZE, TextAlignment.Center , TextAnchor.MiddleCenter , 1.00f) ;
		parts_id = item.AddParts(parts, false);
		// Code 0 refers to the small text part and code 1 to the button, while both also fill row
		// 0 columns 1 to 3.
		item.SetTableForCode(0, parts_id);
		item.SetTableForItemParam(0, 1, parts_id , 0);
		parts.transform.parent = root.transform;

		parts = MenuParts.CreateButton( 64 , 18 , 0 , 16 ) ;
		parts.Build( 4 , 7 , 099 , 4 , 34 , null ) ;
		parts.AddTextMesh(new Vector3(0, 4, -0.15f), 9.0f, TextAlignment.Center, TextAnchor.MiddleCenter, 1);
		// Enabled on this button only, before it is reparented under root.
		parts.SetEnableButtonTextColorChange();
		parts.transform.parent = root.transform;

		parts_id = item.AddParts( parts , false ) ;
		item.SetTableForCode( 1 , parts_id ) ;
		item.SetTableForItemParam( 0 , 2 , (int)parts_id , 0 ) ;
		item.SetTableForItemParam( 0 , 3 , (int)parts_id , 1 ) ;

		return item ;
	}
    public static MenuPortItem Make_LuidaRoot(short port, short type)
	{
		// Builds a frame with three equal buttons in rows 0 to 2, all on the SHOP_YROOT line, and
		// a cancel button whose id and row are both 3.
		MenuPortItem item = new MenuPortItem(port,type);
		MenuParts	frame;
		MenuParts	parts;

		//教会
		frame = MenuParts.CreateBuildFrameParts(223 , 6 , 0 , 0 , -2 , false , false );
		frame.AddTextMesh(new Vector3(000011.5f, 4, 186), 9.0f, TextAlignment.Left  , TextAnchor.MiddleLeft   , 1.00f);
		item.AddParts( frame , false ) ;

		item.SetTableForItemParam( 6 , 0 , (int)item.AddParts(frame,false) , 1 ) ;

		Sub_ShopButton(item, frame, TEXT_SIZE3, 0, -SHOP_XDIF, SHOP_YROOT, SHOP_BTN_W);
		Sub_ShopButton(item, frame, TEXT_SIZE3, 1, +0000, SHOP_YROOT, SHOP_BTN_W);
		Sub_ShopButton(item, frame, TEXT_SIZE3, 2, +SHOP_XDIF, SHOP_YROOT, SHOP_BTN_W);

		parts = MenuParts.CreateButton(100 , 24 , 3 , PAD_B) ;
		parts.Build( 4 , 7 , 152.5f , 4 , 33.5f , frame.transform ) ;
		parts.AddTextMesh(new Vector3(0, 4, 0), TEXT_SIZE3, TextAlignment.Center, TextAnchor.MiddleCenter, 1);
		item.SetTableForItemParam( 3 , 0 , (int)item.AddParts(parts,false) , 1 ) ;

		return item;
	}

	private static void Sub_MonsNameButton(MenuPortItem item, MenuParts parent , short no , float x , float y)
	{
		MenuParts	parts ;
		short		parts_id ;

		// Builds a 160×85 button with an icon and four text meshes, then binds row no, columns 0
		// to 5, to indices 0 to 5, and column 6 to a text colour changer for the button.
		parts = MenuParts.CreateButton( 160 , 85 , no , 16 ) ;

		parts.ChangeParts(1, false, false);
		parts.AddIcon(0, 32, 2, -4, 0, false, 0.85f);

		parts.Build(4, 7, x, 4, y, parent.transform) ;

		// A static MenuParts field set before the four text meshes are added. It is not reset
		// here, so it stays at 1 for any later MenuParts calls.
		MenuParts.APPLY_HERO = 1;
		parts.AddTextMesh(new Vector3(000038   , 4, +045), TEXT_SIZE, TextAlignment.Center, TextAnchor.UpperCenter , 1) ;
		parts.AddTextMesh(new Vector3(000000   , 4, +012), TEXT_SIZE, TextAlignment.Center, TextAnchor.UpperCenter , 1) ;
		parts.AddTextMesh(new Vector3(000 - 088, 4, -012), TEXT_SIZE, TextAlignment.Left  , TextAnchor.UpperLeft   , 1) ;
		parts.AddTextMesh(new Vector3(000 - 088, 4, -034), TEXT_SIZE, TextAlignment.Left  , TextAnchor.UpperLeft   , 1) ;

		parts_id = item.AddParts( parts , false ) ;
		item.SetTableForCode(no , parts_id ) ;

		item.SetTableForItemParam(no, 0, (int)parts_id, 0);
		item.SetTableForItemParam(no, 1, (int)parts_id, 1);
		item.SetTableForItemParam(no, 2, (int)parts_id, 2);
		item.SetTableForItemParam(no, 3, (int)parts_id, 3);
		item.SetTableForItemParam(no, 4, (int)parts_id, 4);
		item.SetTableForItemParam(no, 5, parts_id, 5);
		item.SetTableForItemParamTextColorChanger(no, (short)6, parts);
	}

	public static MenuPortItem Make_MonsG_Name(short port, short type)
	{
		// Builds a frame with a header text in row 6, six name buttons in rows 0 to 5, paging
		// controls and a back button.
		MenuPortItem item = new MenuPortItem(port, type);
		MenuParts	parts;

		//背景
		parts = MenuParts.CreateBuildFrameParts( 358 , 6 , 0 , 0 , -2 , false , false );
		parts.AddTextMesh(new Vector3(225.0f   , 4, +515.0f), TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter, 1.00f);
		short	parts_id = item.AddParts( parts , false );

		item.SetTableForItemParam(6, 000, parts_id, 1);

		// buttons
		Sub_MonsNameButton( item , parts , 0 , -106 , 354 + 72 );
		Sub_MonsNameButton( item , parts , 1 ,  106 , 354 + 72 );
		Sub_MonsNameButton( item , parts , 2 , -106 , 300 );
		Sub_MonsNameButton( item , parts , 3 ,  106 , 300 );
		Sub_MonsNameButton( item , parts , 4 , -106 , 174 + 26 - 26);
		Sub_MonsNameButton( item , parts , 5 ,  106 , 174 + 26 - 26);

		// 仲間交換ページング
		Sub_ShopPageing(item , parts , parts_id , 6 , 1, 6 ) ;

		MenuParts	back = Sub_BackButton( item , false ) ;
		back.transform.parent = parts.transform;
		return item ;
	}

	public static MenuPortItem Make_MonsG_MessageUpChar( short port , short type )
	{
		// Builds a single square with an icon, positioned relative to MenuMessage.m_window. That
		// window must already exist when this is called.
		MenuPortItem	item = new MenuPortItem(port,type) ;
		MenuParts		parts ;

		parts = MenuParts.Create( 4 , false ) ;
		parts.AddSquare(Vector3.zero , 0 , true , 56 , 32 ) ;
		parts.ChangeParts( 1 , false , false ) ;
		parts.AddIcon(4, 0, 2, 0, 0, false, 0.95f);
		parts.Build( 0 , eIndent.CalcPosition( MenuMessage.m_window.gameObject , 0 , -2 , 0 , 54 ) , null ) ;
		item.AddParts( parts , false ) ;
		// Part id 0 refers to the only part added to item.
		item.SetTableForItemParam( 0 , 0 , 0 , 1 ) ;

		return item ;
	}

	public static MenuPortItem Make_SugorokuDrop(short port, short type)
	{
		// Builds one text line with no parent and binds row 0, column 0 to index 0 of part 0, the
		// only part added.
		MenuPortItem item = new MenuPortItem(port,type);
		MenuParts	message = MenuParts.CreateBuildTextMenu(7 , -58 , 4 , 474 ,
			null, TEXT_SIZE , TextAlignment.Left , TextAnchor.MiddleLeft, 1.00f) ;
		item.AddParts(message, false);
		item.SetTableForItemParam(0, 0, 0 , 0);

		return item;
	}
}
