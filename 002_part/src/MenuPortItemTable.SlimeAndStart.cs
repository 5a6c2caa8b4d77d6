/*
 * Builds the menu screens for the slime touch game, for slime race betting, results and customer
 * entry, and for the start, data-select and network menus. Each public Make_ method creates a
 * MenuPortItem, builds a frame MenuParts, hangs text meshes and buttons under the frame's
 * transform and registers each part with AddParts. It then maps (id, slot) pairs to a part index
 * and a text number, or to a helper object, through SetTableForItemParam. Some screens also
 * register delegates through SetTableForCode that retarget frame text, rescale buttons or hide
 * parts when a code arrives. The code treats 0 as the frame's index because the frame is added
 * first, so the order of the AddParts calls matters.
 */
using UnityEngine;

///< ポートアイテム登録用の定数テーブル
public partial class MenuPortItemTable{
	//---------------------------------------
	//---------------------------------------
	//スライムタッチ用
	//---------------------------------------
	//---------------------------------------
	private static Transform Sub_SlimeTButton(MenuPortItem item,MenuParts parent,short bid,float x,float y){
		// Builds a 130x24 button that answers PAD_A and places it at (x,y) under the parent frame
		// with one left-aligned text. It maps slot 0 of bid to that part's text 1 and returns the
		// transform, which Make_SlimeTouch_Root does not use.
		MenuParts mp = MenuParts.CreateButton(130.0f,24.0f,bid,PAD_A);
		mp.Build(4,7,x,4,y,parent.transform);
		mp.AddTextMesh(new Vector3(0,4,-1.5f),TEXT_SIZE,TextAlignment.Left,TextAnchor.MiddleCenter,1.2f);
		//テーブルに登録
		item.SetTableForItemParam(bid,0,item.AddParts(mp),1);
		return mp.transform;
	}

	//ルート画面
	public static MenuPortItem Make_SlimeTouch_Root(short port,short type){
		// The root screen has frame 262 with a title mapped under id 6, three choice buttons with
		// ids 0 to 2 and a back button with id 3 on PAD_B.
		MenuPortItem item = new MenuPortItem(port,type);
		
		//親フレーム
		MenuParts fameMp = MenuParts.CreateBuildFrameParts(262,6,0.0f,0.0f,-2,false,false);
		//タイトル
		fameMp.AddTextMesh(new Vector3(11.5f,4,240),9.0f,TextAlignment.Left,TextAnchor.MiddleLeft);
		//テーブルに登録
		item.SetTableForItemParam(6,0,item.AddParts(fameMp),1);

		//選択肢のパーツを登録
		Sub_SlimeTButton(item,fameMp,0,-95.700005f,170.75f);
		// Ids 0 and 1 share the top row, mirrored at x ±95.7. Id 2 sits 64.5 lower, in the left
		// column only.
		Sub_SlimeTButton(item,fameMp,1, 95.700005f,170.75f);
		Sub_SlimeTButton(item,fameMp,2,-95.700005f,106.25f);

		//戻るボタン追加
		MenuParts mp = MenuParts.CreateButton(100,24,3,PAD_B);
		// The back button is built here directly instead of through Sub_BackButton, which puts it
		// at x 152.5 near the bottom of the frame with centred text.
		mp.Build(4,7,152.5f,4,33.5f,fameMp.transform);
		mp.AddTextMesh(new Vector3(0.0f,4,0),TEXT_SIZE3,TextAlignment.Center,TextAnchor.MiddleCenter);
		//登録
		item.SetTableForItemParam(3,0,item.AddParts(mp),1);
		return item;
	}

	//スコアモニター
	public static MenuPortItem Make_SlimeTouch_Score(short port,short type){
		// The score monitor keeps all seven texts on the single frame part: a header, three score
		// columns at x -160, 0 and 145, and three result columns.
		MenuPortItem item = new MenuPortItem(port,type);
		
		//親フレーム
		MenuParts fameMp = MenuParts.CreateBuildFrameParts(359,6,0.0f,0.0f,-2,false,false);
		// The frame's index is taken before its texts are added, so the seven registrations below
		// can all point at this one part.
		short fameIndex = item.AddParts(fameMp);

		//上表示
		fameMp.AddTextMesh(7,0,4,380,9.0f,TextAlignment.Center,TextAnchor.MiddleCenter);
		//スコア
		fameMp.AddTextMesh(7,-160,4,347,9.0f,TextAlignment.Center,TextAnchor.MiddleCenter);
		fameMp.AddTextMesh(7,   0,4,347,9.0f,TextAlignment.Center,TextAnchor.MiddleCenter);
		fameMp.AddTextMesh(7, 145,4,347,9.0f,TextAlignment.Center,TextAnchor.MiddleCenter);
		//リザルト
		fameMp.AddTextMesh(7,-147,4,320,9.0f,TextAlignment.Right,TextAnchor.UpperRight,1.325f);
		fameMp.AddTextMesh(7,     0,4,320,9.0f,TextAlignment.Center,TextAnchor.UpperCenter,1.325f);
		fameMp.AddTextMesh(7,209.5f,4,320,9.0f,TextAlignment.Right,TextAnchor.UpperRight,1.325f);

		//---------
		//テーブルに登録
		item.SetTableForItemParam(0,0,fameIndex,1);
		// Slot k of id 0 maps to text k+1, following the order of the AddTextMesh calls above. For
		// example, slot 3 maps to text 4, the middle score column.
		item.SetTableForItemParam(0,1,fameIndex,2);
		item.SetTableForItemParam(0,2,fameIndex,3);
		item.SetTableForItemParam(0,3,fameIndex,4);
		item.SetTableForItemParam(0,4,fameIndex,5);
		item.SetTableForItemParam(0,5,fameIndex,6);
		item.SetTableForItemParam(0,6,fameIndex,7);

		//戻るボタン追加
		Sub_BackButton(item,false).transform.parent = fameMp.transform;
		return item;
	}	

	//---------------------------------------
	//---------------------------------------
	//レース用
	//---------------------------------------
	//---------------------------------------

	//サブ関数
	private static MenuParts Sub_SlimeRace_Bet(MenuPortItem item,MenuParts frame,short bid,short column,short row){
		// Builds one 152x32 bet button under the frame. Its right-aligned count text is wrapped in
		// IBetText, and slot 0 of bid stores that wrapper rather than a part index and text
		// number.
		MenuParts bmp = MenuParts.CreateButton(152.0f,32.0f,bid,PAD_A);
		// Column 0 goes to x -113 and any other column to 113; each row moves 75 down from
		// 422, so row 4 sits at 122.
		bmp.Build(4,7,(column==0 ? -113.0f : 113.0f),4,422.0f-75.0f*row,frame.transform);
		//ベット数
		MenuPortItemTable.IBetText betText = new IBetText(bmp.AddTextMesh(new Vector3(86.5f,4,-5.5f),9.0f,TextAlignment.Right,TextAnchor.MiddleRight,1.6f).GetComponent<TextMesh>());
		item.SetTableForItemParam(bid,0,betText);
		//登録
		item.AddParts(bmp);
		return bmp;
	}
	//ベット計算をする前Ａ
	public static MenuPortItem Make_SlimeRace_BetA(short port,short type){
		// Bet screen A holds frame 360 with two texts, a bet button with id 0, ten numbered bet
		// buttons and a back button.
		MenuPortItem item = new MenuPortItem(port,type);
		
		//親フレーム
		MenuParts fameMp = MenuParts.CreateBuildFrameParts(360,6,0.0f,0.0f,-2,false,false);
		item.AddParts(fameMp);

		//上表示
		fameMp.AddTextMesh(7, 0,4,505,9.0f,TextAlignment.Left,TextAnchor.UpperCenter,1.2f);
		fameMp.AddTextMesh(6,12,4, 55,9.0f,TextAlignment.Left,TextAnchor.UpperLeft  ,1.2f);
		
		// Part 0 is the frame added just above. Slot 0 maps to its first text and slot 5 to the
		// lower-left text.
		item.SetTableForItemParam(0,0,0,1);
		item.SetTableForItemParam(0,5,0,2);
		
		//ベットボタン
		MenuParts bmp = MenuParts.CreateButton(68.5f,23.5f,0,PAD_A);
		bmp.SetEnableButtonTextColorChange();//白文字
		bmp.Build(4,7,98.5f,4,34.0f,fameMp.transform);
		// The delegate under 20 passes 0 to the bet button's first element changer for a nonzero
		// code and 3 for code 0.
		item.SetTableForCode(20,delegate (short code){
			bmp.m_list[0].m_intChanger(code != 0 ? 0 : 3);
		});
		bmp.AddTextMesh(new Vector3(0.0f,4+4,-0.0f),9.0f,TextAlignment.Center,TextAnchor.MiddleCenter);
		// The bet button is stored as slot 3 of id 0, pointing at its text 1.
		item.SetTableForItemParam(0,3,item.AddParts(bmp),1);

		//BETボタン
		short i = 0;
		short bid = 1;
		// 5つ 2列
		for(; i < 2; ++i){
			short j;
			for(j = 0; j < 5; ++j){
				Sub_SlimeRace_Bet(item,fameMp,bid,i,j);
				++bid;
			}
		}
		//戻るボタン追加
		Sub_BackButton(item,false).transform.parent = fameMp.transform;
		return item;
	}
	//ベット操作可能
	public static MenuPortItem Make_SlimeRace_BetB(short port,short type){
		// Bet screen B adds a middle text and left/right arrow icons on PAD_L and PAD_R at y 95.
		// It has only four rows, so there are eight bet buttons with ids 1 to 8.
		MenuPortItem item = new MenuPortItem(port,type);
		
		//親フレーム
		MenuParts fameMp = MenuParts.CreateBuildFrameParts(360,6,0.0f,0.0f,-2,false,false);
		item.AddParts(fameMp);

		//上表示
		fameMp.AddTextMesh(7, 0,4,505,9.0f     ,TextAlignment.Left  ,TextAnchor.UpperCenter ,1.2f);
		fameMp.AddTextMesh(7, 0,4, 95,TEXT_SIZE,TextAlignment.Center,TextAnchor.MiddleCenter);
		fameMp.AddTextMesh(6,12,4, 55,9.0f     ,TextAlignment.Left  ,TextAnchor.UpperLeft   ,1.2f);

		// Slots 0, 4 and 5 map to texts 1, 2 and 3 in the order they were added: header, middle
		// and lower-left.
		item.SetTableForItemParam(0,0,0,1);
		item.SetTableForItemParam(0,4,0,2);
		item.SetTableForItemParam(0,5,0,3);

		//ベットボタン
		MenuParts mp;
		// The delegate below captures mp rather than bmp. C# lambdas capture the variable, not its
		// value, and bmp is reassigned later to the arrow and bet buttons, so a bmp capture would
		// reach the wrong part.
		MenuParts bmp = mp = MenuParts.CreateButton(68.5f,23.5f,0,PAD_A);
		bmp.SetEnableButtonTextColorChange();//白文字
		bmp.Build(4,7,98.5f,4,34.0f,fameMp.transform);
		item.SetTableForCode(20,delegate (short code){
			mp.m_list[0].m_intChanger(code != 0 ? 0 : 3);
		});
		bmp.AddTextMesh(new Vector3(0.0f,4+4,-0.0f),9.0f,TextAlignment.Center,TextAnchor.MiddleCenter);
		item.SetTableForItemParam(0,3,item.AddParts(bmp),1);

		//UPDOWNボタン
		bmp = MenuParts.CreateButtonIcon(10,0,1.0f,0,PAD_L);
		// The arrow icons are only added as parts; no table entry refers to them.
		bmp.Build(4,7,-176,4,95,fameMp.transform);		item.AddParts(bmp);
		bmp =    MenuParts.CreateButtonIcon(10,1,1.0f,0,PAD_R);
		bmp.Build(4,7, 176,4,95,fameMp.transform);		item.AddParts(bmp);

		//BETボタン
		short i = 0;
		short bid = 1;
		// Ids 1 to 4 go in column 0 and ids 5 to 8 in column 1. After the loop, bmp holds id 8, at
		// column 1, row 3, x 113, y 422-225=197.
		for(; i < 2; ++i){
			short j;
			for(j = 0; j < 4; ++j){
				bmp = Sub_SlimeRace_Bet(item,fameMp,bid,i,j);
				++bid;
			}
		}
		//戻るボタン追加
		Sub_BackButton(item,false).transform.parent = fameMp.transform;
		// This delegate reads bmp when it runs, so it acts on the last bet button (id 8). Code 0
		// shows that button with its children, and any other code hides it.
		item.SetTableForCode(0,delegate (short code){
			bmp.gameObject.SetActiveRecursively(code==0);
		});
		return item;
	}

	//ベットパネル合体
	//ベット計算後
	public static MenuPortItem Make_SlimeRace_BetC(short port,short type){
		// Bet screen C holds frame 364 with five texts, one of them wrapped as the bet total. It
		// also has up/down buttons, a start button and a back button.
		MenuPortItem item = new MenuPortItem(port,type);

		//親フレーム
		MenuParts fameMp = MenuParts.CreateBuildFrameParts(364,6,0.0f,0.0f,-2,false,false);
		short parameterIndex = item.AddParts(fameMp);

		fameMp.AddTextMesh(new Vector3(12.5f,4,238.5f),9.0f,TextAlignment.Left,TextAnchor.MiddleLeft,1.15f);
		//ベット(ようはコインの合計)
		IBetText iBetText = new IBetText(fameMp.AddTextMesh(new Vector3(215.0f,4,239.5f),TEXT_SIZE3,TextAlignment.Center,TextAnchor.MiddleCenter,1.0f).GetComponent<TextMesh>());
		fameMp.AddTextMesh(new Vector3(445.0f,4,238.5f),9.0f,TextAlignment.Left ,TextAnchor.MiddleRight,1.15f);
		fameMp.AddTextMesh(new Vector3(205.5f,4,150.0f),9.0f,TextAlignment.Right,TextAnchor.UpperRight ,1.0f);
		fameMp.AddTextMesh(6,12,4,55,9.0f,TextAlignment.Left,TextAnchor.UpperLeft,1.2f);

		//---------
		//上下ボタン
		Sub_CasinoUD(item,0, 1,fameMp,parameterIndex,false,CASION_BET_X_DIF);
		Sub_CasinoUD(item,1,10,fameMp,parameterIndex,false,CASION_BET_X_DIF);

		//戻るボタン追加 ゲーム開始ボタン追加
		Sub_CasinoStart(item,0,16,fameMp.transform,0,3);
		Sub_BackButton(item,false).transform.parent = fameMp.transform;

		// The text numbers skip 2, because the second text is reached through the IBetText at slot
		// 1. Slots 2, 4 and 5 map to texts 3, 4 and 5.
		item.SetTableForItemParam(0,0,parameterIndex,1);
		item.SetTableForItemParam(0,1,iBetText);
		item.SetTableForItemParam(0,2,parameterIndex,3);
		item.SetTableForItemParam(0,4,parameterIndex,4);
		item.SetTableForItemParam(0,5,parameterIndex,5);
		return item;
	}	

	//リザルト表示
	public static MenuPortItem Make_SlimeRace_Result(short port,short type){
		// The result frame 361 holds two centred texts mapped as slots 0 and 1. The lower text at
		// y 8 has its colour set to 1 before it is registered.
		MenuPortItem item = new MenuPortItem(port,type);

		//親フレーム
		MenuParts    fameMp = MenuParts.CreateBuildFrameParts((short)361,4,0.0f,0.0f,-2,false,false);
		item.AddParts(fameMp);

		//---------
		//結果表示用
		fameMp.AddTextMesh(4,0,4,57,TEXT_SIZE,TextAlignment.Center,TextAnchor.MiddleCenter);
		MenuParts.SetTextColor(fameMp.AddTextMesh(4,0,4,8,TEXT_SIZE,TextAlignment.Center,TextAnchor.MiddleCenter).renderer,1);
		item.SetTableForItemParam((short)0,(short)0,0,1);
		item.SetTableForItemParam((short)0,(short)1,0,2);
		return item;
	}

	//---------------------------------------
	//---------------------------------------
	//コイン表示用
	//---------------------------------------
	//---------------------------------------
	public static MenuPortItem Make_SlimeRace_Coin(short port,short type){
		// The coin display is a 148x35 window rather than a frame part, with one right-aligned and
		// one left-aligned text mapped as slots 0 and 1.
		MenuPortItem item = new MenuPortItem(port,type);

		//親フレーム
		MenuParts    fameMp = MenuParts.CreateWindow0(148,35);
		// The null parent leaves the window at the top of the hierarchy instead of under another
		// part.
		fameMp.Build(2,2,2.0f,0.0f,2.0f,null);

		fameMp.AddTextMesh(new Vector3(-10,4, -30),TEXT_SIZE,TextAlignment.Right,TextAnchor.UpperRight);
		fameMp.AddTextMesh(new Vector3(-161,4, -8),TEXT_SIZE,TextAlignment.Left,TextAnchor.UpperLeft);
		item.AddParts(fameMp);

		//テーブルに登録
		item.SetTableForItemParam(0,0,0,1);
		item.SetTableForItemParam(0,1,0,2);
		return item;
	}

	//お金とコインの合体
	public static MenuPortItem Make_SlimeRace_MoneyCoin(short port,short type){
		// The money and coin panel (frame 362) stacks two right-aligned values at -19 and -81 with
		// a left-aligned text at -59 between them. These map as slots 0 to 2.
		MenuPortItem item = new MenuPortItem(port,type);

		//親フレーム
		MenuParts    fameMp = MenuParts.CreateBuildFrameParts((short)362,2,0.0f,0.0f,0,false,false);

		fameMp.AddTextMesh(new Vector3(-10,4, -19),TEXT_SIZE,TextAlignment.Right,TextAnchor.UpperRight);
		fameMp.AddTextMesh(new Vector3(-10,4, -81),TEXT_SIZE,TextAlignment.Right,TextAnchor.UpperRight);
		fameMp.AddTextMesh(new Vector3(-161,4, -59),TEXT_SIZE,TextAlignment.Left,TextAnchor.UpperLeft);
		item.AddParts(fameMp);

		//テーブルに登録
		item.SetTableForItemParam((short)0,(short)0,0,1);
		item.SetTableForItemParam((short)0,(short)1,0,2);
		item.SetTableForItemParam((short)0,(short)2,0,3);
		return item;
	}
	//---------------------------------------
	//---------------------------------------
	//エントリー用
	//---------------------------------------
	//---------------------------------------
	//サブ関数
	//お客選択用
	private static void Sub_SlimeEntryButton(MenuPortItem item,MenuParts parent,short no,float x,float y){
		// Builds a 152x69 customer button with icons and two texts, then registers it as code no
		// and in six slots of id no.
		MenuParts mp = MenuParts.CreateButton(152,69,no,PAD_A);
		short i;

		mp.ChangeParts(1,false);
		mp.AddIcon(0,10.0f,2.0f,-4.0f,0,false);
		mp.ChangeParts(13,true);
		// The material is read right after ChangeParts(13,true), so it is the one in use when the
		// two icons below are added. It is later handed to StatusIconChanger.
		Material currentMaterial = mp.m_maker.GetNowMaterial();
		mp.AddIcon(0,46.0f,2.0f,  0.0f,0,false,1.1f);
		mp.AddIcon(0,46.0f,2.0f,-18.0f,0,false,1.1f);

		mp.Build(4,7,x,4,y,parent.transform);
		// APPLY_HERO is a static member of MenuParts and is not reset in this method.
		MenuParts.APPLY_HERO = 1;
		mp.AddTextMesh(new Vector3(28.0f,4,21.0f),9.0f,TextAlignment.Center,TextAnchor.MiddleCenter,1.1f);
		mp.AddTextMesh(new Vector3(1   ,4,-23.5f),TEXT_SIZE3,TextAlignment.Center,TextAnchor.MiddleCenter,1.1f);

		
		//テーブルに登録
		i = item.AddParts(mp);
		// This overload of SetTableForCode stores the part index instead of a delegate. Slots 0 to
		// 3 map to texts 1, 4, 5 and 0, slot 4 is a text-colour changer for the whole button, and
		// slot 5 switches the icons at m_list[2] and m_list[3].
		item.SetTableForCode(no,i);
		item.SetTableForItemParam(no,0,i,1);
		item.SetTableForItemParam(no,1,i,4);
		item.SetTableForItemParam(no,2,i,5);
		item.SetTableForItemParam(no,3,i,0);
		item.SetTableForItemParamTextColorChanger(no,4,mp);
		item.SetTableForItemParam(no,5,new StatusIconChanger(currentMaterial,mp.m_list[2],mp.m_list[3]));
	}

	//お客さん選択
	public static MenuPortItem Make_SlimeRace_Entry(short port,short type){
		// The customer entry screen holds frame 363 with a title mapped under id 4, paging buttons
		// and four customer buttons laid out two by two.
		MenuPortItem item = new MenuPortItem(port,type);

		//親フレーム
		MenuParts fameMp = MenuParts.CreateBuildFrameParts(363,6,0.0f,0.0f,-2,false,false);
		fameMp.AddTextMesh(7,0,4,371.5f,TEXT_SIZE,TextAlignment.Center,TextAnchor.MiddleCenter);

		item.AddParts(fameMp);

		item.SetTableForItemParam(4,0,0,1);
		//ページ切り替えボタンの登録
		Sub_ShopPageing(item,fameMp,0,4,1,4);

		//00 01
		//02 03
		Sub_SlimeEntryButton(item,fameMp,0,-SHOP_CHARA_X,295);
		Sub_SlimeEntryButton(item,fameMp,1, SHOP_CHARA_X,295);

		Sub_SlimeEntryButton(item,fameMp,2,-SHOP_CHARA_X,169);
		Sub_SlimeEntryButton(item,fameMp,3, SHOP_CHARA_X,169);

		//戻るボタン追加 
		Sub_BackButton(item,false).transform.parent = fameMp.transform;
		return item;
	}

	//---------------------------------------
	//---------------------------------------
	//スタートメニュー用
	//---------------------------------------
	//---------------------------------------
	private static float CalcStartButtonYpos(short no){ 
		// Each step moves down by START_BTN_DY from START_BTN_Y. For example, no 2 sits two steps
		// below no 0.
		return START_BTN_Y-START_BTN_DY*no; 
	}
	//スタートメニュー用
	public static void Sub_StartMenuButtonLong(MenuPortItem item,Transform parent,short bid,float yPos){
		// Builds a full-width button centred at x 0 with one text and maps slots 0 and 1 of bid to
		// texts 0 and 1 of its part.
		MenuParts mp = MenuParts.CreateButton(START_BTN_W,START_BTN_H,bid,PAD_A);
		mp.Build(4,7,0,4,yPos,parent);
		mp.AddTextMesh(new Vector3(0,4,0),TEXT_SIZE,TextAlignment.Center,TextAnchor.MiddleCenter);
		//テーブルに登録
		short i = item.AddParts(mp);
		item.SetTableForItemParam(bid,0,i,0);
		item.SetTableForItemParam(bid,1,i,1);
		mp.SetEnableButtonTextColorChange();//白文字
	}

	//移行ページ１
	public static MenuPortItem Make_StartMenuFirst(short port,short type){
		// The first start page holds frame 214 and a single long button with id 0 at y 317.
		MenuPortItem item = new MenuPortItem(port,type);
		//親フレーム
		MenuParts fameMp = MenuParts.CreateBuildFrameParts(214,6,0.0f,0.0f,-2,false,false);
		item.AddParts(fameMp);
		//ボタンは一つだけ
		Sub_StartMenuButtonLong(item,fameMp.transform,0,317.0f);
		return item;
	}
	//移行ページ２
	public static MenuPortItem Make_StartMenuSecond(short port,short type){
		// The second start page puts a title button (id 4) above four long buttons (ids 0 to 3)
		// and adds an icon button on PAD_B, an add button and a data-select button.
		MenuPortItem item = new MenuPortItem(port,type);
		//親フレーム
		MenuParts    fameMp = MenuParts.CreateBuildFrameParts(-1,6,0.0f,0.0f,-2,true,false);
		item.AddParts(fameMp);
		//タイトル
		Sub_StartMenuButtonLong(item,fameMp.transform,4,372.0f);
		//ボタンは４つ
		for(short i = 0 ; i < 4 ; ++i){
			Sub_StartMenuButtonLong(item,fameMp.transform,i,CalcStartButtonYpos(i));
		}

		//アイコンボタン
		MenuParts mp = MenuParts.CreateButton(32,23.5f,-1,PAD_B);
		mp.ChangeParts(3,false);
		mp.AddIcon(4,0,4,0,21,false,1.3f);

		mp.Build(4,6,412.5f,4,34.0f,null);
		//登録
		item.AddParts(mp);

		//追加ボタン
		mp = MenuParts.CreateButton(129,23.5f,8,PAD_A);
		mp.Build(4,7,66.5f,4,34.0f,fameMp.transform);
		mp.AddTextMesh(new Vector3(0,4,0),TEXT_SIZE,TextAlignment.Center,TextAnchor.MiddleCenter);
		//テーブルに登録
		item.SetTableForItemParam(5,0,item.AddParts(mp),1);

		// Code 0 switches the frame text to 216 and hides parts entry 6, the icon button; any
		// other code switches it to 218 but does not show the icon button again, so it stays
		// hidden once code 0 has run.
		item.SetTableForCode(0,delegate (short code){
			if(code==0){
				fameMp.m_list[0].m_intChanger(216);
				// Index 6 is the icon button because the frame, the title and the four buttons are
				// added before it; adding a part earlier shifts this index.
				item.m_partsList[6].gameObject.SetActiveRecursively(false);		
			}else{
				fameMp.m_list[0].m_intChanger(218);	
			}
		});

		//データ選択
		mp = MenuParts.CreateButton(82,23.5f,11,PAD_A);
		mp.Build(4,6,62.5f,4,34.0f,fameMp.transform);
		mp.AddTextMesh(new Vector3(0,4,0),TEXT_SIZE,TextAlignment.Center,TextAnchor.MiddleCenter);
		//テーブルに登録
		item.SetTableForItemParam(6,0,item.AddParts(mp),1);
		return item;
	}

	//---------------------
	//データ選択ボタン
	static void Sub_StartSelectButton(MenuPortItem item,Transform parent,short bid,float y){
		// Builds a long save-slot button with a left label and a second text. The second text's x
		// offset and size depend on GetLangages.m_langagesNumber: languages 1 and 2 use x -6, and
		// any other uses x -14.
		MenuParts mp = MenuParts.CreateButton(START_BTN_W,START_BTN_H,bid,PAD_A);
		GameObject[] gbs = new GameObject[2];
		mp.Build(4,7,0,4,y,parent);
		gbs[0] = mp.AddTextMesh(new Vector3(-205.5f,4,-1),9.0f,TextAlignment.Left,TextAnchor.MiddleLeft);
		switch(GetLangages.m_langagesNumber){
			case 1:
			gbs[1] = mp.AddTextMesh(new Vector3(-6,4,-1),TEXT_SIZE3,TextAlignment.Left,TextAnchor.MiddleLeft,1.1f);
			break;
			case 2:
			gbs[1] = mp.AddTextMesh(new Vector3(-6,4,-1),TEXT_SIZE5,TextAlignment.Left,TextAnchor.MiddleLeft,1.1f);
			break;
			default:
			gbs[1] = mp.AddTextMesh(new Vector3(-14,4,-1),TEXT_SIZE5,TextAlignment.Left,TextAnchor.MiddleLeft,1.1f);
			break;

		}
		//テーブルに登録
		short partIndex = item.AddParts(mp);
		item.SetTableForItemParam(bid,0,partIndex,0);
		item.SetTableForItemParam(bid,1,partIndex,1);
		item.SetTableForItemParam(bid,2,partIndex,2);
		// Code 30 resets the button and both texts to unit scale. Code 31 stretches the button's z
		// by 1.45 and sets the texts' y scale to 0.6896551, which is 1/1.45. Any other code goes
		// straight to the button's changer; for example, code 2 passes 2.
		item.SetTableForCode(bid,delegate (short code){
			switch (code){
				case 30:
				mp.transform.localScale = Vector3.one;
				gbs[0].transform.localScale = Vector3.one;
				gbs[1].transform.localScale = Vector3.one;
				break;
				case 31:
				Vector3 v = new Vector3(1,0.6896551f,1);
				mp.transform.localScale = new Vector3(1,1,1.45f);
				gbs[0].transform.localScale = v;
				gbs[1].transform.localScale = v;
				break;
				default:
					mp.m_button.m_intChanger((short)(0+code));
				break;
			}
		});
		mp.SetEnableButtonTextColorChange();//白文字
	}

	//セーブ先の上書き確認
	public static MenuPortItem Make_SaveOverwrite(short port,short type){
		// The overwrite prompt is a plain 420x44 part rather than a button. It copies the two-text
		// layout of the save-slot button, including the language switch, with slots 0 and 1 mapped
		// to texts 1 and 2.
		MenuPortItem item = new MenuPortItem(port,type);

		MenuParts mp = MenuParts.Create(4,false);
		mp.AddSquare(Vector3.zero,0,true,420,44);
		mp.Build(4,4,0,0,14,null);

		mp.AddTextMesh(new Vector3(-205.5f,4,0.5f),9.0f,TextAlignment.Left,TextAnchor.MiddleLeft,1.0f);
		switch(GetLangages.m_langagesNumber){
			case 1:
			mp.AddTextMesh(new Vector3(-6,4,0.5f),TEXT_SIZE3,TextAlignment.Left,TextAnchor.MiddleLeft,1.1f);
			break;
			case 2:
			mp.AddTextMesh(new Vector3(-6,4,0.5f),TEXT_SIZE5,TextAlignment.Left,TextAnchor.MiddleLeft,1.1f);
			break;
			default:
			mp.AddTextMesh(new Vector3(-14,4,0.5f),TEXT_SIZE5,TextAlignment.Left,TextAnchor.MiddleLeft,1.1f);
			break;

		}
		item.AddParts(mp);

		item.SetTableForItemParam(0,0,0,1);
		item.SetTableForItemParam(0,1,0,2);
		return item;		
	}

	//データ選択
	public static MenuPortItem Make_StartMenuSelect(short port,short type){
		// The data-select screen holds a frame with a title text mapped under id 3, three
		// save-slot buttons with ids 0 to 2, and a back button.
		MenuPortItem item = new MenuPortItem(port,type);
		//親フレーム
		MenuParts fameMp = MenuParts.CreateBuildFrameParts(-1,6,0.0f,0.0f,-2,false,false);
		Transform title = fameMp.AddTextMesh(new Vector3(117.5f,4,283),TEXT_SIZE,TextAlignment.Center,TextAnchor.MiddleCenter).transform;
		//テーブルに登録
		item.SetTableForItemParam(3,0,item.AddParts(fameMp),1);
		for(short i = 0 ; i  < 3 ; ++i){
			// The i+1 leaves the top step free, so slot 0 sits one START_BTN_DY below START_BTN_Y.
			Sub_StartSelectButton(item,fameMp.transform,i,CalcStartButtonYpos((short)(1+i)));
		}
		//戻るボタン追加
		Sub_BackButton(item,false).transform.parent = fameMp.transform;
		//
		item.SetTableForCode(3,delegate (short code){
			int textNo = 219+code;
			fameMp.m_list[0].m_intChanger(textNo);
			if(code != 2){
				Vector3 vv = item.m_buttonList[0].transform.localPosition;
				vv.z = 217;
				item.m_buttonList[0].transform.localPosition = vv;
				for(int n = 1 ; n  < 3 ; ++n){
					item.m_buttonList[n].gameObject.SetActiveRecursively(true);
				}
				title.localPosition = new Vector3(117.5f,4,283+MenuParts.BIAS_FONT_Y);
			}else{
				Vector3 vv = item.m_buttonList[0].transform.localPosition;
				vv.z = 135.75f;
				item.m_buttonList[0].transform.localPosition = vv;
				for(int n = 1 ; n  < 3 ; ++n){
					item.m_buttonList[n].gameObject.SetActiveRecursively(false);
				}
				title.localPosition = new Vector3(148,4,226.5f+MenuParts.BIAS_FONT_Y);
			}				
		});
		return item;
	}

	//ネットワークメニュー
	public static MenuPortItem Make_NetworkRoot(short port,short type){
		// The frame text is 291+type, so type 1 uses 292. Type 0 places the title at z 336 above
		// four buttons. Any other type places it at 224 with two buttons, ids 0 and 1, set at
		// positions 2 and 3 so they line up with the lower half of the four-button layout.
		MenuPortItem item = new MenuPortItem(port,type);

		//親フレーム
		MenuParts fameMp = MenuParts.CreateBuildFrameParts((short)(291+type),6,0.0f,0.0f,-2,false,false);
		Transform title = fameMp.AddTextMesh(new Vector3(117.5f,4,type==0 ? 336 : 224),TEXT_SIZE,TextAlignment.Center,TextAnchor.MiddleCenter).transform;
		item.SetTableForItemParam(4,0,item.AddParts(fameMp),1);

		if(0==type){
			//ボタンは４つ
			for(short i = 0 ; i < 4 ; ++i){
				Sub_StartMenuButtonLong(item,fameMp.transform,i,CalcStartButtonYpos(i));
			}
		}else{
			//ボタンは２つ
			for(short i = 0 ; i < 2 ; ++i){
				Sub_StartMenuButtonLong(item,fameMp.transform,i,CalcStartButtonYpos((short)(i+2)));
			}
		}

		//戻るボタン追加
		Sub_BackButton(item,false).transform.parent = fameMp.transform;
		return item;
	}
}
