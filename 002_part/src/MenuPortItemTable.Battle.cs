/*
 * Builds the battle-screen menu windows as static factories that each return a new MenuPortItem.
 * Most Make_ methods create a frame MenuParts, add header text meshes and a back button, then
 * register parts with SetTableForItemParam and SetTableForCode so later codes can fill a text slot
 * or run a handler by index. The Sub_ helpers each build one button under a given parent, append
 * it to the item and bind it to its button id; most builders call one of them four times, with X
 * mirrored around zero and two Y rows, for ids 0 to 3. MenuParts.APPLY_HERO is a shared static
 * that these methods set just before adding text, so the last value written stays in place for
 * whatever runs next.
 */
using UnityEngine;

public partial class MenuPortItemTable {

	/// <summary>
	/// 戦闘情報
	/// (戦闘時に表示)
	/// </summary>
	public static MenuPortItem Make_BattleInfo(short port, short type) {
		MenuPortItem item = new MenuPortItem(port, type);
		// entext stays null unless the language number is 1, and every later use of it sits under
		// that same check, so other languages never index it.
		MenuParts    parts = MenuParts.CreateBuildFrameParts(200, 6, 0, 0, -2, false, false);
		// The CODE_2 handler below captures this array, so both entries must be filled by the
		// Sub_BattleInfo calls before that handler can run.
		Transform[]  buttons = new Transform[2];
		TextMesh[]	 entext = null;	// 欧州テキスト

		if(GetLangages.m_langagesNumber == 1) {
			entext = new TextMesh[2];
		}

		item.AddParts(parts);

		// 毎ウィンドウに装着する
		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする(たたかう)
		// Positions in these windows keep Y at 4 and lay out the window with X and Z;
		// BATTLE_UP_INFO_Y is the shared Z row for the header texts.
		parts.AddTextMesh(new Vector3(48, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);

		parts.AddTextMesh(new Vector3(SHOP_YCUR, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);

		// 戦闘頭
		{
			// For language 1 the header shrinks from 9 to 9 × 0.86 = 7.74; every other language
			// keeps 9.
			float siz = 9;
			if(GetLangages.m_langagesNumber == 1) {
				siz *= 0.86f;
			}
			parts.AddTextMesh(new Vector3(191.5f, 4, BATTLE_UP_INFO_Y), siz, TextAlignment.Left, TextAnchor.MiddleLeft, 1);
		}

		// 欧州(たたかう
		if(GetLangages.m_langagesNumber == 1) {
			// Only language 1 keeps the TextMesh of each option label, because only that language
			// registers the CODE_3 handler that resizes them.
			entext[0] = parts.AddTextMesh(new Vector3(11, 4, 208), 9, TextAlignment.Left, TextAnchor.UpperLeft, 1.26f).GetComponent<TextMesh>();
		} else {
			parts.AddTextMesh(new Vector3(11, 4, 208), 9, TextAlignment.Left, TextAnchor.UpperLeft, 1.26f);
		}

		// 欧州(にげる
		if(GetLangages.m_langagesNumber == 1) {
			entext[1] = parts.AddTextMesh(new Vector3(300, 4, 185), 9, TextAlignment.Left, TextAnchor.MiddleLeft, 1.26f).GetComponent<TextMesh>();
		} else {
			parts.AddTextMesh(new Vector3(300, 4, 185), 9, TextAlignment.Left, TextAnchor.MiddleLeft, 1.26f);
		}

		// The third argument is a literal 0 here, where other builders pass the index returned by
		// AddParts; parts is the first part this item added.
		item.SetTableForItemParam(MenuPort.CODE_2, 0, 0, 1);	// 戦闘頭
		item.SetTableForItemParam(MenuPort.CODE_2, 1, 0, 2);	// たたかう
		item.SetTableForItemParam(MenuPort.CODE_2, 2, 0, 3);	// にげる.
		item.SetTableForItemParam(MenuPort.CODE_2, 3, 0, 4);	// 全体
		item.SetTableForItemParam(MenuPort.CODE_2, 4, 0, 5);	// 個別
		buttons[0] = Sub_BattleInfo(item, 0, parts.transform);
		buttons[1] = Sub_BattleInfo(item, 1, parts.transform);
		// Button 1 gets its final X of 326.5 once; the CODE_2 handler only moves button 0 and
		// toggles visibility.
		buttons[1].localPosition = new Vector3(326.5f, 4, 108);

		// Code 0 shows button 0 alone at X 225. Any other code shows both buttons and moves button
		// 0 to X 123.5, so the pair sits at 123.5 and 326.5. Until this code arrives, the buttons
		// keep the positions Sub_BattleInfo and the line above gave them.
		item.SetTableForCode(MenuPort.CODE_2, delegate(short code) {
							 	 if( code == 0 ) {
									  buttons[0].localPosition = new Vector3(225, 4, 108);
									  buttons[0].gameObject.SetActiveRecursively(true);
									  buttons[1].gameObject.SetActiveRecursively(false);
								 }else{
								 	 buttons[0].localPosition = new Vector3(123.5f, 4, 108);
									 buttons[0].gameObject.SetActiveRecursively(true);
									 buttons[1].gameObject.SetActiveRecursively(true);
								 }
							 });
		if(GetLangages.m_langagesNumber == 1) {
			// 欧州
			item.SetTableForCode(MenuPort.CODE_3,
								  delegate(short code) {
								 	 // Code 0 sets both labels to 9 × MenuParts.BIAS_FONT_SIZE.
								 	 // Any other code sets them to 9 × 0.9 = 8.1.
								 	 if( code == 0 ) {
										 entext[0].characterSize = 9 * MenuParts.BIAS_FONT_SIZE;
										 entext[1].characterSize = 9 * MenuParts.BIAS_FONT_SIZE;
									 }else{
								 	 	 entext[0].characterSize = 9f * 0.9f;
									 	 entext[1].characterSize = 9f * 0.9f;
									 }
								} );
		}

		// Reparenting the back button under the frame makes it move and hide along with the frame.
		Sub_BackButton(item, false).transform.parent = parts.transform;
		return(item);
	}


	/// <summary>
	/// 戦闘アクション
	/// </summary>
	public static MenuPortItem Make_BattleAction(short port, short type) {
		MenuPortItem item = new MenuPortItem(port, type);
		MenuParts    parts = MenuParts.CreateBuildFrameParts(198, 6, 0, 0, -2, false, false);

		// 毎ウィンドウに装着する
		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする
		parts.AddTextMesh(new Vector3(48, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);	// 戦闘頭
		// AddParts runs inline, so the frame joins the item only after its header text exists. Its
		// index feeds slot 0 of CODE_4 with source 1.
		item.SetTableForItemParam(MenuPort.CODE_4, 0, item.AddParts(parts), 1);	// 表示を下げた

		Sub_BackButton(item, false).transform.parent = parts.transform;

		// The four action buttons fill a 2×2 grid: ids 0 and 2 at −BATTLE_BUTTON_X, ids 1 and 3 at
		// +BATTLE_BUTTON_X, ids 0–1 on row BATTLE_BUTTON_Y1 and ids 2–3 on row BATTLE_BUTTON_Y2.
		Sub_BattleAction(item, 0, 10, parts.transform, -BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y1, 136, 20, 0);
		Sub_BattleAction(item, 1, 12, parts.transform, BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y1, 136, 20, 0);
		Sub_BattleAction(item, 2,  9, parts.transform, -BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y2, 136, 20, 0);
		Sub_BattleAction(item, 3,  8, parts.transform, BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y2, 136, 20, 0);

		return(item);
	}


	/// <summary>
	/// キャラとモンスターの名前を管理するメニュー
	/// </summary>
	public static MenuPortItem Make_MonsterName(short port, short type) {
		MenuPortItem item;
		MonsterNamePlate[] list;
		MonsterMarkList   mlist;
		int i;

		item = new MenuPortItem(port, type);
		// Exactly four name plates are made, and all of them share the one MonsterMarkList built
		// next.
		list = new MonsterNamePlate[4];
		mlist = new MonsterMarkList(item);

		// The static CalcMarkY is called before any plate is constructed.
		MonsterMarkList.CalcMarkY();

		for(i = 0;i < 4;++i) {
			list[i] = new MonsterNamePlate(item, mlist, i);
		}

		// 警告リストの消去
		item.SetTableForCode(MenuPort.CODE_4, delegate(short code) {
								 // The code argument is ignored. The marks are disabled only while
								 // item.m_Ilocal is 4 or more, so for 0 through 3 this code does
								 // nothing.
								 if(item.m_Ilocal >= 4) {
								 	 mlist.DrawDisable();
								 }
							 });

		// 警告リストの制御
		item.SetTableForCode(MenuPort.CODE_5, delegate(short code) {
								// Each plate is toggled in array order whatever code is passed;
								// the loop bound follows list.Length, so it stays correct if the
								// plate count changes.
								for(int n = 0;n < list.Length;++n) {
								 	 list[n].Toggle();
								}
							}
					  );
		return(item);
	}


	/// <summary>
	/// 戦闘ターゲットメニューの外枠
	/// v128で追加
	/// </summary>
	public static void Sub_BattleTarget(MenuPortItem item, short buttonId, Transform parent, float x, float y, float z) {
		// Each target button is 142 wide and 20 high, carries buttonId as its id and answers
		// PAD_A.
		MenuParts parts = MenuParts.CreateButton(142, 20, buttonId, PAD_A); // 矢印
		parts.ChangeParts(6, true, false);
		// The icon argument 5 + buttonId gives each of the four buttons its own icon: id 0 uses 5
		// and id 3 uses 8.
		parts.AddIcon(3, -26,0,0, 5 + buttonId, false, 0.5f);
		parts.Build(MenuParts.ALIGNMENT_MODE_CENTER, MenuParts.POSITION_BASE_MODE_NAPE,
					x, y, z, parent);
		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする
		// The text is added after Build, under APPLY_HERO = 1, and its tabSize is set to
		// MONSTER_NAME_TAB.
		parts.AddTextMesh(new Vector3(-76, 4, 5), 9, TextAlignment.Left, TextAnchor.MiddleLeft, 0.55f).GetComponent<TextMesh>().tabSize = MONSTER_NAME_TAB;

		// One part index serves twice: as the part bound to code buttonId and as the source of
		// slot 0 for that same id.
		short partIndex = item.AddParts(parts);
		item.SetTableForCode(buttonId, partIndex);

		item.SetTableForItemParam(buttonId, 0, partIndex, 2);	// モンスター名
	}


	/// <summary>
	/// ターゲット指定戦闘
	/// </summary>
	public static MenuPortItem Make_BattleTarget(short port, short type) {
		MenuPortItem item = new MenuPortItem(port, type);
		MenuParts    parts = MenuParts.CreateBuildFrameParts(199, 6, 0, 0, -2, false, false);

		// 毎ウィンドウに装着する
		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする
		parts.AddTextMesh(new Vector3(48, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);	// 戦闘頭
		// The second header shares the BATTLE_UP_INFO_Y row with the first, at X SHOP_YCUR.
		parts.AddTextMesh(new Vector3(SHOP_YCUR, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);	// 戦闘対象指定頭

		var partIndex = item.AddParts(parts);
		// Slots 0 and 1 of CODE_4 read sources 1 and 2 of the frame part.
		item.SetTableForItemParam(MenuPort.CODE_4, 0, partIndex, 1);	// 戦闘頭
		item.SetTableForItemParam(MenuPort.CODE_4, 1, partIndex, 2);	// 戦闘対象指定
		Sub_BackButton(item, false).transform.parent = parts.transform;

		// The buttons use the same 2×2 grid as Make_BattleAction, with ids 0–3 in reading order.
		Sub_BattleTarget(item, 0, parts.transform, -BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y1);
		Sub_BattleTarget(item, 1, parts.transform,  BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y1);
		Sub_BattleTarget(item, 2, parts.transform, -BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y2);
		Sub_BattleTarget(item, 3, parts.transform,  BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y2);

		return(item);
	}


	/// <summary>
	/// 敵を指定する戦闘用メニュー
	/// </summary>
	/// <returns>The battle enemy target.</returns>
	/// <param name="port">Port.</param>
	/// <param name="type">Type.</param>
	public static MenuPortItem Make_BattleEnemyTarget(short port, short type) {
		MenuPortItem item = new MenuPortItem(port, type);
		MenuParts    parts = MenuParts.CreateBuildFrameParts(201, 6, 0, 0, -2, false, false);

		// 毎ウィンドウに装着する
		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする
		parts.AddTextMesh(new Vector3(48, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);	// 戦闘頭
		parts.AddTextMesh(new Vector3(SHOP_YCUR, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);	// 戦闘対象指定頭
		// This window adds a third header at X 191.5, left aligned; slot 2 reads it as source 3.
		parts.AddTextMesh(new Vector3(191.5f, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Left, TextAnchor.MiddleLeft, 1);

		var partIndex = item.AddParts(parts);
		item.SetTableForItemParam(MenuPort.CODE_4, 0, partIndex, 1);	// 戦闘頭
		item.SetTableForItemParam(MenuPort.CODE_4, 1, partIndex, 2);	// 戦闘対象指定
		item.SetTableForItemParam(MenuPort.CODE_4, 2, partIndex, 3);	// HIT数
		Sub_BackButton(item, false).transform.parent = parts.transform;

		// Same target buttons and grid as Make_BattleTarget; only the frame number and the third
		// header differ.
		Sub_BattleTarget(item, 0, parts.transform, -BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y1);
		Sub_BattleTarget(item, 1, parts.transform,  BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y1);
		Sub_BattleTarget(item, 2, parts.transform, -BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y2);
		Sub_BattleTarget(item, 3, parts.transform,  BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y2);

		return(item);
	}



	/// <summary>
	/// パーティ戦闘ターゲットメニューの外枠
	/// v134で追加
	/// </summary>
	public static void Sub_BattlePartyTarget(MenuPortItem item, short buttonId, Transform parent, float x, float y, float z) {
		// The button width is MONSTER_W_SIZE, not the fixed 142 used in Sub_BattleTarget.
		MenuParts parts = MenuParts.CreateButton(MONSTER_W_SIZE, 20, buttonId, PAD_A); // 矢印
		parts.ChangeParts(3,false,false);
		parts.Build(MenuParts.ALIGNMENT_MODE_CENTER, MenuParts.POSITION_BASE_MODE_NAPE,
					x, y, z, parent);
		// APPLY_HERO is left at 2 after this method returns, until the next assignment.
		// Make_BattlePartyTarget adds its own headers before calling here, so those headers are
		// added under 1.
		MenuParts.APPLY_HERO = 2;	// 英雄のセットにする
		if(GetLangages.m_langagesNumber == 1) {
			// Language 1 uses text size 9; other languages use 7.05.
			parts.AddTextMesh(new Vector3(0, 4, -0.5f), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1.1f);
		} else {
			parts.AddTextMesh(new Vector3(0, 4, -0.5f), 7.05f, TextAlignment.Center, TextAnchor.MiddleCenter, 1.1f);
		}
		short partIndex = item.AddParts(parts);
		item.SetTableForCode(buttonId, partIndex);

		item.SetTableForItemParam(buttonId, 0, partIndex, 1);	// モンスター名
		// Slot 1 is a text color changer rather than a text source.
		item.SetTableForItemParamTextColorChanger(buttonId, 1, parts);	// モンスターの捕獲可不可をカラーで示す
	}


	/// <summary>
	/// パーティ戦闘ターゲット指定戦闘
	/// </summary>
	public static MenuPortItem Make_BattlePartyTarget(short port, short type) {
		MenuPortItem item = new MenuPortItem(port, type);
		// The headers and CODE_4 slots match Make_BattleEnemyTarget. The differences are the
		// button builder and its spacing.
		MenuParts    parts = MenuParts.CreateBuildFrameParts(201, 6, 0, 0, -2, false, false);

		// 毎ウィンドウに装着する
		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする
		parts.AddTextMesh(new Vector3(48, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);	// 戦闘頭
		parts.AddTextMesh(new Vector3(SHOP_YCUR, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);	// 戦闘対象指定頭
		parts.AddTextMesh(new Vector3(191.5f, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Left, TextAnchor.MiddleLeft, 1);

		var partIndex = item.AddParts(parts);
		item.SetTableForItemParam(MenuPort.CODE_4, 0, partIndex, 1);	// 戦闘頭
		item.SetTableForItemParam(MenuPort.CODE_4, 1, partIndex, 2);	// 戦闘対象指定
	 	item.SetTableForItemParam(MenuPort.CODE_4, 2, partIndex, 3);	// HIT数

		Sub_BackButton(item, false).transform.parent = parts.transform;

		// The buttons sit at ±(MONSTER_W_HALF_SIZE + 24), so the gap follows the monster button
		// width instead of BATTLE_BUTTON_X.
		Sub_BattlePartyTarget(item, 0, parts.transform, -1*(MONSTER_W_HALF_SIZE + 24), 4, BATTLE_BUTTON_Y1);
		Sub_BattlePartyTarget(item, 1, parts.transform,    (MONSTER_W_HALF_SIZE + 24), 4, BATTLE_BUTTON_Y1);
		Sub_BattlePartyTarget(item, 2, parts.transform, -1*(MONSTER_W_HALF_SIZE + 24), 4, BATTLE_BUTTON_Y2);
		Sub_BattlePartyTarget(item, 3, parts.transform,    (MONSTER_W_HALF_SIZE + 24), 4, BATTLE_BUTTON_Y2);

		return(item);
	}




	/// <summary>
	/// 道具利用ターゲットメニューの外枠
	/// v134で追加
	/// </summary>
	public static void Sub_BattleItem(MenuPortItem item, short buttonId, Transform parent, float x, float y, float z) {
		MenuParts parts;
		// Language 1 gets a 156-wide item button; other languages get 136.
		if(GetLangages.m_langagesNumber == 1) {
			parts = MenuParts.CreateButton(156, 20, buttonId, PAD_A); // 道具
		} else {
			parts = MenuParts.CreateButton(136, 20, buttonId, PAD_A); // 道具
		}
		// Each ChangeParts call comes before the icon it should apply to, so the two icons are
		// added under different part settings.
		parts.ChangeParts(0, false, false);
		parts.AddIcon(3, 8, 4, 0, 0, false, 0.8f);	// 魔宝アイコン
		parts.ChangeParts(6, false, false);	// 未使用の部分
		parts.AddIcon(6, 0,6,0,  0, false, 0.6f);	// 黄色顔
		parts.Build(MenuParts.ALIGNMENT_MODE_CENTER, MenuParts.POSITION_BASE_MODE_NAPE,
					x, y, z, parent);

		// 道具名
		parts.AddTextMesh(new Vector3(-36, 4, 0), TEXT_SIZE3, TextAlignment.Left, TextAnchor.MiddleLeft, 1.05f);

		// Slots 0, 1 and 2 for this button read sources 1, 2 and 3 of the same part.
		short partIndex = item.AddParts(parts);
		item.SetTableForCode(buttonId, partIndex);

		item.SetTableForItemParam(buttonId, 0, partIndex, 1);	// 道具名
		item.SetTableForItemParam(buttonId, 1, partIndex, 2);	// 魔宝アイコン
		item.SetTableForItemParam(buttonId, 2, partIndex, 3);	// 魔宝アイコン(not設定)
	}


	/// <summary>
	/// 戦法ターゲットメニューの外枠
	/// v134で追加
	/// </summary>
	public static void Sub_BattleTactics(MenuPortItem item, short buttonId, Transform parent, float x, float y, float z) {
		MenuParts parts = MenuParts.CreateButton(136, 20, buttonId, PAD_A); // 戦法
		// The panel texture is added before the lv. icon and before Build. The handler below
		// reaches these pieces through m_list[1] and m_list[2], so the add order fixes those
		// indexes.
		parts.AddChangeIconTexture(3, 41, 4, 15.5f, 26.400002f, false);	// 装備補正としてパネルを置く
		parts.ChangeParts(1, false, true);	// lv.の記号
		parts.AddIcon(4, -42,4,4, 24, false, 1);	// v.1.33
		parts.Build(MenuParts.ALIGNMENT_MODE_CENTER, MenuParts.POSITION_BASE_MODE_NAPE,
					x, y, z, parent);
		// 戦法名
		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする
		// etext is kept so the handler can move the name between two positions: (3,4,9) beside the
		// level, and (−6,4,0) when a status message shows.
		GameObject etext = parts.AddTextMesh(new Vector3(3, 4, 9), TEXT_SIZE3, TextAlignment.Left, TextAnchor.MiddleLeft, 1);
		// 戦闘Lv.
		parts.AddTextMesh(new Vector3(-78, 4, -13), TEXT_SIZE5, TextAlignment.Left, TextAnchor.MiddleLeft, 1);

		short partIndex = item.AddParts(parts);
		// Code 0 hides the whole button and returns before the darkening step. Codes 2 and 3 move
		// the name, clear m_list[1] and set m_list[2] to 92 or 94. Codes 1 and 4 restore the name
		// position and clear m_list[2]; code 4 also sets LockCtrl. Any other code changes no
		// visibility or position and only resets the button changer to 0.
		item.SetTableForCode(buttonId, delegate(short code) {
							 bool LockCtrl = false;
							 switch(code) {
							 case 0:
									 parts.gameObject.SetActiveRecursively(false);
									 return;
							 case 1:
									 etext.transform.localPosition = new Vector3(3, 4, 9);
									 parts.gameObject.SetActiveRecursively(true);
									 parts.m_list[2].m_intChanger(0);	// lv.を消さないとエラー
									 break;

							 case 2:	// [戦闘中のみ使えない]
									 parts.gameObject.SetActiveRecursively(true);
									 etext.transform.localPosition = new Vector3(-6, 4, 0);
									 parts.m_list[1].m_intChanger(0);
									 parts.m_list[2].m_intChanger(92);
									 break;
							 case 3:	// [死亡しているので使えない]
									 parts.gameObject.SetActiveRecursively(true);
									 etext.transform.localPosition = new Vector3(-6, 4, 0);
									 parts.m_list[1].m_intChanger(0);
									 parts.m_list[2].m_intChanger(94);
									 break;
							 case 4:	// 戦闘でもライフがあると使えない
									 etext.transform.localPosition = new Vector3(3, 4, 9);
									 parts.gameObject.SetActiveRecursively(true);
									 parts.m_list[2].m_intChanger(0);
									 LockCtrl = true;
									 break;
							 }

							 // 装備アイコンの暗色化
							 parts.m_button.m_intChanger(LockCtrl ? (short)4 : (short)0);
						 }
		);

		{	// 状態異常関連アイコン
			// The material is read before the icons are added, and the same material goes to the
			// StatusIconChanger. The two icons sit 16 apart in Z, and the group is built under
			// parts at (−53,4,8), so it moves and hides with the button.
			var m = MenuParts.Create(13, true);
			var material = m.m_maker.GetNowMaterial();
			m.AddIcon(0, 0,4,0, 0, true, 0.95f);
			m.AddIcon(0, 0,4,-16, 0, true, 0.95f);
			m.Build(MenuParts.ALIGNMENT_MODE_CENTER, new Vector3(-53, 4, 8), parts.transform);
			item.AddParts(m);

			// The status changer is stored as the CODE_4 entry of this button; slots 0 to 3 follow
			// below.
			item.SetTableForItemParam(buttonId, MenuPort.CODE_4, new StatusIconChanger(material, m.m_list[0], m.m_list[1]));
		}
		// Slots 0 to 2 read sources 1, 3 and 4. Source 2 is not mapped, and slot 3 is a text color
		// changer.
		item.SetTableForItemParam(buttonId,  0, partIndex, 1);	// 戦法名
		item.SetTableForItemParam(buttonId,  1, partIndex, 3);	// 戦法分類アイコン
		item.SetTableForItemParam(buttonId,  2, partIndex, 4);	// 使用可不可をカラーで示す
		item.SetTableForItemParamTextColorChanger(buttonId, 3, parts);		// 戦法ランクのカラー変更器
	}


	/// <summary>
	/// 魔法ターゲットメニューの外枠
	/// </summary>
	public static void Sub_BattleMagic(MenuPortItem item, short buttonId, Transform parent, float x, float y, float z, int w = 136) {
		// w defaults to 136. Callers pass 156 or 180 for language 1.
		MenuParts parts = MenuParts.CreateButton(w, 20, buttonId, PAD_A); // 魔法
		parts.Build(MenuParts.ALIGNMENT_MODE_CENTER, MenuParts.POSITION_BASE_MODE_NAPE,
					x, y, z, parent);

		// 魔法名
		Transform text = parts.AddTextMesh(eIndent.CalcLocalPosition(parts.gameObject,
							  							 MenuParts.ALIGNMENT_MODE_CENTER, 0, 4, 0),
											TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter, 1).transform;
		// Both branches add a size-6 text at Z −15 with color 6. Language 1 anchors it left at X
		// 12 with tabSize 8; other languages anchor it right at X 80.
		if(GetLangages.m_langagesNumber == 1) {
			// 損料のつじつま合わせ
			GameObject li = parts.AddTextMesh(new Vector3(12, 4, -15), 6, TextAlignment.Left, TextAnchor.MiddleLeft, 1.05f);
			li.GetComponent<TextMesh>().tabSize = 8;
			MenuParts.SetTextColor(li.renderer, 6);
		} else {
			MenuParts.SetTextColor(parts.AddTextMesh(new Vector3(80, 4, -15), 6, TextAlignment.Right, TextAnchor.MiddleRight, 1.05f).renderer, 6);
		}

		short partIndex = item.AddParts(parts);
		item.SetTableForCode(buttonId, delegate(short code) {
										   // Code 1 centers the name at Z 0. Code 2 lifts it to Z
										   // 10 for language 1 or 8 otherwise. Code 0 hides the
										   // button. Every nonzero code shows the button,
										   // including codes other than 1 and 2, which keep the
										   // name where it was.
										   if(code == 1) {
								 	 		   text.localPosition = new Vector3(0, 4, 0);
										   }else
								 		   if(code == 2) {
											   text.localPosition = new Vector3(0, 4, GetLangages.m_langagesNumber == 1 ? 10 : 8);
								 		   }

								 		   parts.gameObject.SetActiveRecursively( code == 0 ? false : true );
								 }
		);
		item.SetTableForItemParam(buttonId,  0, partIndex, 1);	// 魔法名
		item.SetTableForItemParam(buttonId,  1, partIndex, 2); // 使用可不可をカラーで示す
	}


	/// <summary>
	/// 戦闘用のお道具代替メニュー
	/// </summary>
	/// <returns>The battle IM.</returns>
	/// <param name="port">Value.</param>
	/// <param name="type">Type.</param>
	public static MenuPortItem Make_BattleIM(short port, short type) {
		MenuPortItem  item = new MenuPortItem(port, type);
		// Tactics menus get frame CODE_198 and every other type gets CODE_199. The last argument
		// is true here, where the single-window builders pass false.
		MenuParts     parts = MenuParts.CreateBuildFrameParts((type == BattleMessageManager.BATTLE_TACTICS)
																? MenuPort.CODE_198
																: MenuPort.CODE_199, 6, 0, 0, -2, false, true);
		MenuParts     lists = MenuParts.CreateBuildTextMenu(7, 0, 4, MONSTER_W_HALF_SIZE, null,
															9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);
		// The text menu becomes a child of the frame, so it moves and hides with it.
		lists.transform.parent = parts.transform;	// 親子にする
		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする（戦闘0
		parts.AddTextMesh(new Vector3(48, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);

		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする（戦闘1
		parts.AddTextMesh(new Vector3(SHOP_YCUR, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);

		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする（戦闘2
		parts.AddTextMesh(new Vector3(191.5f, 4, BATTLE_UP_INFO_Y), 9, TextAlignment.Left, TextAnchor.MiddleLeft, 1);

       	short partIndex = item.AddParts(parts);
		// The slot numbers are not in source order: slot 3 reads CODE_0, and slots 0 to 2 read
		// CODE_1 to CODE_3.
		item.SetTableForItemParam(MenuPort.CODE_4, 3, partIndex, MenuPort.CODE_0);	// 戦闘魔法名
		item.SetTableForItemParam(MenuPort.CODE_4, 0, partIndex, MenuPort.CODE_1);	// 戦闘魔法戦闘0
		item.SetTableForItemParam(MenuPort.CODE_4, 1, partIndex, MenuPort.CODE_2);	// 戦闘魔法戦闘1
		item.SetTableForItemParam(MenuPort.CODE_4, 2, partIndex, MenuPort.CODE_3);	// 戦闘魔法戦闘2

		partIndex = item.AddParts(lists);
		// The text menu is both slot 0 of CODE_5 and the part bound to code CODE_5.
		item.SetTableForItemParam(MenuPort.CODE_5, 0, partIndex, MenuPort.CODE_0);
		item.SetTableForCode(MenuPort.CODE_5, partIndex);
		// The left arrow answers PAD_L and the right arrow answers PAD_R. Both are children of
		// lists at X ∓198 and Z 87, so they follow the text menu. Both are registered under
		// CODE_1, left first.
		MenuParts arrow = MenuParts.CreateButtonIcon(3, 34, MENU_SINGLE_ICON_SIZE, -1, PAD_L);
		arrow.Build(MenuParts.ALIGNMENT_MODE_CENTER, MenuParts.POSITION_BASE_MODE_NAPE,
					-198, 4, 87, lists.transform);
		item.SetTableForCode(MenuPort.CODE_1, item.AddParts(arrow));

		arrow = MenuParts.CreateButtonIcon(3, 35, MENU_SINGLE_ICON_SIZE, -1, PAD_R);
		arrow.Build(MenuParts.ALIGNMENT_MODE_CENTER, MenuParts.POSITION_BASE_MODE_NAPE,
					 198, 4, 87, lists.transform);
		item.SetTableForCode(MenuPort.CODE_1, item.AddParts(arrow));

		Sub_BackButton(item, false).transform.parent = parts.transform;

		// A type that matches none of the three cases still gets the frame, list, arrows and back
		// button, but no buttons.
		switch(type) {
		case BattleMessageManager.BATTLE_MAGIC:
		{
			// Magic buttons are 156 wide for language 1 and 136 otherwise, the same widths
			// Sub_BattleItem picks for itself.
			int w = (GetLangages.m_langagesNumber == 1) ? 156 : 136;

			Sub_BattleMagic(item, 0, parts.transform, -BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y1, w);
			Sub_BattleMagic(item, 1, parts.transform,  BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y1, w);
			Sub_BattleMagic(item, 2, parts.transform, -BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y2, w);
			Sub_BattleMagic(item, 3, parts.transform,  BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y2, w);
		}
			break;
		case BattleMessageManager.BATTLE_ITEM:
			Sub_BattleItem(item, 0, parts.transform, -BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y1);
			Sub_BattleItem(item, 1, parts.transform,  BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y1);
			Sub_BattleItem(item, 2, parts.transform, -BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y2);
			Sub_BattleItem(item, 3, parts.transform,  BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y2);
			break;

		case BattleMessageManager.BATTLE_TACTICS:
			Sub_BattleTactics(item, 0, parts.transform, -BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y1);
			Sub_BattleTactics(item, 1, parts.transform,  BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y1);
			Sub_BattleTactics(item, 2, parts.transform, -BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y2);
			Sub_BattleTactics(item, 3, parts.transform,  BATTLE_BUTTON_X, 4, BATTLE_BUTTON_Y2);
			break;
		}
		return(item);
	}

	/// <summary>
	/// バトルオーダーボタン
	/// </summary>
	/// <returns>The battle change button.</returns>
	/// <param name="port">Port.</param>
	/// <param name="type">Type.</param>
	public static MenuPortItem Make_BattleChangeButton(short port, short type) {
		MenuPortItem item = new MenuPortItem(port, type);
		short        partIndex;
		// These two buttons are built with a null parent, so they start at the top level instead
		// of inside a frame.
		MenuParts    parts = MenuParts.CreateButton(120, 20, 0, PAD_A);

		parts.Build(MenuParts.ALIGNMENT_MODE_CENTER, MenuParts.POSITION_BASE_MODE_NAPE,
					-126, 4, 34, null);

		// ▼
		parts.AddTextMesh(eIndent.CalcLocalPosition(parts.gameObject,
							  						MenuParts.ALIGNMENT_MODE_CENTER, 0, 4, 0),
										TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter, 1);

		// Button 0 (▼, at X −126) is bound to code 0 and fills slot 0 of CODE_0 from source 1.
		partIndex = item.AddParts(parts);
		item.SetTableForCode(0, partIndex);
		item.SetTableForItemParam(MenuPort.CODE_0, 0, partIndex, 1);	// ▼

		// Button 1 (▲, at X 57) is bound to CODE_1 and fills slot 0 of CODE_1 from source 1.
		MenuParts parts2 = MenuParts.CreateButton(120, 20, 1, PAD_A);
		parts2.Build(MenuParts.ALIGNMENT_MODE_CENTER, MenuParts.POSITION_BASE_MODE_NAPE,
					57, 4, 34, null);

		// ▲
		parts2.AddTextMesh(eIndent.CalcLocalPosition(parts.gameObject,
							  						MenuParts.ALIGNMENT_MODE_CENTER, 0, 4, 0),
										TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter, 1);

		partIndex = item.AddParts(parts2);
		item.SetTableForCode(MenuPort.CODE_1, partIndex);
		item.SetTableForItemParam(MenuPort.CODE_1, 0, partIndex, 1);	// ▲
		// Setting Transform.parent keeps the world position by default, so ▼ stays at X −126 but
		// moves and hides along with ▲ from then on.
		parts.transform.parent = parts2.transform;
		return(item);
	}


	/// <summary>
	/// 交代メニュー
	/// </summary>
	/// <returns>The battle IM.</returns>
	/// <param name="port">Value.</param>
	/// <param name="type">Type.</param>
	public static MenuPortItem Make_BattleChangeInfo(short port, short type) {
		MenuPortItem item = new MenuPortItem(port, type);
		MenuParts    parts = MenuParts.CreateBuildFrameParts(205, 6, 0, 0, -2, false, true);
		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする（戦闘0
		// All header texts in this window sit on Z 293 rather than BATTLE_UP_INFO_Y.
		parts.AddTextMesh(new Vector3(48, 4, 293), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);

		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする（戦闘1
		parts.AddTextMesh(new Vector3(SHOP_YCUR, 4, 293), 9, TextAlignment.Center, TextAnchor.MiddleCenter, 1);

		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする（戦闘2
		parts.AddTextMesh(new Vector3(191.5f, 4, 293), 9, TextAlignment.Left, TextAnchor.MiddleLeft, 1);
		parts.AddTextMesh(new Vector3(282, 4, 293), 9, TextAlignment.Left, TextAnchor.MiddleLeft, 1);

		// 索敵(Lv.18)							   デバフ状態			 特殊技能
		// 　　　　　　　　　　　　　　×		　　　　　　　　　　　　　●	×  ×  ×
		// 　　　 リーダー交代
		parts.m_textColorTargetBits = 0;
		parts.AddTextMesh(new Vector3(33, 4, 272), 9, TextAlignment.Left, TextAnchor.UpperLeft, 1.125f);	// 索敵能力
		parts.AddTextMesh(new Vector3(257, 4, 272), 9, TextAlignment.Left, TextAnchor.UpperLeft, 1.125f);
		MenuParts.APPLY_HERO = 1;	// 英雄のセットにする
		parts.AddTextMesh(new Vector3(95, 4, 55), 9, TextAlignment.Left, TextAnchor.UpperLeft, 1);	// リーダー

		parts.AddTextMesh(new Vector3(10, 4, MONSTER_Y_OFFSET), 8, TextAlignment.Left, TextAnchor.UpperLeft, 1);

		item.AddParts(parts);
		// The loop maps slots 0 to 8 of CODE_0 one-to-one onto sources 0 to 8 of part 0, the frame
		// added just above.
		for(short i = 0;i < 9;i += 1) {
			item.SetTableForItemParam(MenuPort.CODE_0, i, 0, i);
		}
		MenuParts ics = MenuParts.CreateIconTexture(0, 0, 0, 0, 33.6f);	// ステータス変化アイコン
		ics.ChangeParts(13, true, false);	// 嘘状態
		Material material = ics.m_maker.GetNowMaterial();
		// The two status icons are 18 apart in Z. The group is built under the frame at
		// (48,4,44.5) and becomes slot 9.
		ics.AddIcon(0, -20,2,0, 0, false, 0.95f);	// 後で消すフラグを下げた
		ics.AddIcon(0, -20,2,-18, 0, false, 0.95f);	// 後で消すフラグを下げた
		ics.Build(MenuParts.ALIGNMENT_MODE_CENTER, 6,
						48, 4, 44.5f, parts.transform);
		item.SetTableForItemParam(MenuPort.CODE_0, 9, item.AddParts(ics), 0);
		// Slot 10 changes text color on the frame, and slot 11 drives the two status icons through
		// the material read above.
		item.SetTableForItemParamTextColorChanger(MenuPort.CODE_0, 10, parts);
		item.SetTableForItemParam(MenuPort.CODE_0, 11, new StatusIconChanger(material, ics.m_list[1], ics.m_list[2]));

		Sub_BackButton(item, false).transform.parent = parts.transform;
		return(item);
	}

	/// <summary>
	/// 逃走コード--------------------------------------------------
	/// $FF $3C ゴー！ジョルのメニューを表示する
	/// </summary>
	public static MenuPortItem Make_BattleGo(short port, short type) {
		MenuPortItem item = new MenuPortItem(port, type);
		// This window holds a single magic-style button, id 0, centered at X 0 and Z 144.
		MenuParts    parts = MenuParts.CreateBuildFrameParts(202, 6, 0, 0, -2, false, false);

		item.AddParts(parts);

		// v134からはレイアウトを差し替えていく一時逃げウィンドウ
		if(GetLangages.m_langagesNumber == 1) {
			// Language 1 widens the button to 180 instead of 136.
			Sub_BattleMagic(item, 0, parts.transform, 0, 4, 144, 180);
		} else {
			Sub_BattleMagic(item, 0, parts.transform, 0, 4, 144, 136);
		}

		Sub_BackButton(item, false).transform.parent = parts.transform;

		return(item);
	}

	/// <summary>
	/// ジャンプしている数字
	/// </summary>
	public static MenuPortItem Make_BattleHoppingNumber(short port, short type) {
		MenuPortItem item = new MenuPortItem(port, type);

		// Each CODE_0 call spawns one number from the three values Receive returns: a character
		// key, a height value and the number to show.
		item.SetTableForCode(MenuPort.CODE_0, delegate(short code) {
			var param = item.Receive();

			// The character position comes from GetMeshChara(param[0]), so that key must resolve
			// to a mesh character when this runs.
			Vector3 mon_pos = NativeManager.GetMeshChara(param[0]).m_chara.position;
			// The height offset is param[1] × MONSTER_SIZE_BIAS, capped at 160. For example, a
			// product of 200 becomes 160, while 120 stays 120.
			float y_calc = param[1] * MONSTER_SIZE_BIAS;
			if(y_calc > 160) {
				y_calc = 160;
			}
			// Projecting through the main camera to screen space and back through
			// TouchPad.m_camera puts the number over the character in the UI camera's space.
			// ScreenToWorldPoint treats the screen point's z as a distance in front of
			// TouchPad.m_camera.
			mon_pos = MainLoop.m_camera.WorldToScreenPoint(mon_pos);
			mon_pos = TouchPad.m_camera.ScreenToWorldPoint(mon_pos);
			// The offset goes on Z, which this UI uses as its vertical axis, so the number appears
			// above the character.
			mon_pos.z += y_calc;
			HoppingNumber.Create(mon_pos, param[2]);
		});

		return(item);
	}
}
