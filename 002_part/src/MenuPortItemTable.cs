/*
 * Builds menu port items. CreateMenuPortItem looks a numeric menu type up in makeFuncList and
 * calls the matching Make_ factory. Each factory creates MenuParts, adds them to a new
 * MenuPortItem, and ties item-param slots and codes to those parts. Most code handlers are
 * closures over the parts they change, so a code later sent to the item moves, shows, hides or
 * recolors them. Sub_ helpers add repeated pieces (status blocks, action buttons, the back button)
 * to an item the caller passes in. The constants hold pad bits, text sizes and layout offsets
 * shared by these factories.
 */
using UnityEngine;

public partial class MenuPortItemTable
{
	/// <summary>
	/// Every PAD_ value except PAD_NONE is a distinct single bit (1, 2, 4 up to 128), so several
	/// can be or-ed into one mask, and PAD_NONE is the empty mask.
	/// </summary>
	public const short PAD_NONE = 0;

	public const short PAD_D = 2;

	public const short PAD_U = 1;

	public const short PAD_R = 8;

	public const short PAD_L = 4;

	public const short PAD_A = 16;

	public const short PAD_B = 32;

	public const short PAD_X = 64;

	public const short PAD_Y = 128;

	/// <summary>
	/// The five text sizes step down by 0.5, from 9.5 to 7.5.
	/// </summary>
	public const float TEXT_SIZE = 9.5f;

	public const float TEXT_SIZE2 = 9f;

	public const float TEXT_SIZE3 = 8.5f;

	public const float TEXT_SIZE4 = 8f;

	public const float TEXT_SIZE5 = 7.5f;

	public const int MENU_SINGLE_BUTTON_W = 40;

	public const int MENU_SINGLE_BUTTON_H = 32;

	public const float MENU_SINGLE_ICON_SIZE = 1.2f;

	public const float MENU_BACK_BUTTON_SIZE = 24f;

	public const int MENU_SECOND_BOTTOM = 64;

	public const int MENU_COMMAND_W = 272;

	public const int MENU_COMMAND_H = 450;

	public const int MENU_COMMAND_ROOT_H = 212;

	public const int PAGEING_YPOS = 99;

	private const float MAGIC_INFO_H = 49.5f;

	private const float BATTLE_STATUS_XS = 0f;

	private const float BATTLE_STATUS_XD = 111f;

	private const int BACK_WAKU_W = 53;

	private const int BACK_WAKU_H = 53;

	private const int LEFT_LIST_W = 140;

	private const int CHARA_BUTTON_W = 120;

	private const int CHARA_BUTTON_H = 53;

	private const int NAME_BUTTON_X = -146;

	private const int NAME_BUTTON_Y = 382;

	private const int NAME_BUTTON_DY = 67;

	private const int NAME_BUTTON_W = 124;

	private const int NAME_BUTTON_H = 18;

	private const int ITEM_BUTTON_W = 170;

	private const int MAGIC_BUTTON_Y = 483;

	private const float BATTLE_BUTTON_Y1 = 182f;

	private const float BATTLE_BUTTON_Y2 = 124f;

	private const float BATTLE_BUTTON_X = 102f;

	private const float BATTLE_UP_INFO_Y = 236f;

	public const float MONSTER_SCREEN_DIFF = 26.5f;

	public const float MONSTER_NAME_W = 142f;

	public const float MONSTER_NAME_H = 36f;

	public const float MONSTER_Y_OFFSET = 30f;

	public const float MONSTER_W_SIZE = 166f;

	public const float MONSTER_H_SIZE = 60f;

	/// <summary>
	/// Half of MONSTER_W_SIZE: 166 / 2 = 83.
	/// </summary>
	public const float MONSTER_W_HALF_SIZE = 83f;

	public const float MONSTER_NAME_UP_SIZE = 58f;

	public const float MONSTER_Y0_LIMIT = 69f;

	public const float MONSTER_Y1_LIMIT = 129f;

	public const float MONSTER_SIDE_LIMIT = 142f;

	public const float MONSTER_SIZE_BIAS = 1.85f;

	public const float MONSTER_NAME_Y_OFFSET = 42.7f;

	public const float MONSTER_FRAME_Y_OFFSET = -24f;

	public const float MONSTER_FRAME_HEIGHT_BIAS = 0.6666f;

	public const float MONSTER_MARK_Y = -474f;

	public const float MONSTER_NAME_TAB = 25f;

	private const float CASION_BET_X_DIF = 256f;

	private const float SHOP_CHARA_X = 104f;

	private const float SHOP_XDIF = 145f;

	private const float SHOP_XDIF2 = 95.700005f;

	private const float SHOP_YROOT = 110.5f;

	private const float SHOP_YCUR = 138.5f;

	private const float SHOP_YDIF = 32.25f;

	private const float SHOP_BTN_W = 110f;

	private const float SHOP_BTN_H = 24f;

	private const int START_BTN_W = 390;

	private const int START_BTN_H = 18;

	private const float START_BTN_Y = 272.5f;

	private const float START_BTN_DY = 57.5f;

	/// <summary>
	/// Four opaque colors: red, yellow, magenta and orange.
	/// </summary>
	private static Color[] s_attackTargetColors = new Color[4]
	{
		new Color(1f, 0f, 0f, 1f),
		new Color(1f, 1f, 0f, 1f),
		new Color(1f, 0f, 1f, 1f),
		new Color(1f, 0.5f, 0f, 1f)
	};

	/// <summary>
	/// Indexed by menu type. Index 0 is also the fallback for unknown types. A factory listed
	/// several times in a row, such as Make_Status at indices 13 to 17, gets a sub-type from
	/// CreateMenuPortItem telling the copies apart.
	/// </summary>
	private static Make_FUNC[] makeFuncList = new Make_FUNC[102]
	{
		(short port, short type) => new MenuPortItemDebug(port),
		Make_YesNo,
		Make_Money,
		Make_RootMenu,
		Make_LeftCharaList,
		Make_TargetCharaList,
		Make_Pageing,
		Make_MagicInfo,
		Make_NameButton,
		Make_ItemList,
		Make_ItemInfo,
		Make_BCInfo,
		Make_Chapter,
		Make_Status,
		Make_Status,
		Make_Status,
		Make_Status,
		Make_Status,
		Make_OperationItemList,
		Make_Senreki,
		Make_MemberShift,
		Make_MemberShiftButton,
		Make_MapButton,
		Make_MapButton,
		Make_ShopMap,
		Make_CityMap,
		Make_WorldLargeMap,
		Make_Config,
		Make_MonsterEncyclopedia,
		Make_BattleUpStatus,
		Make_BattleRoot,
		Make_MonsterName,
		Make_BattleAction,
		Make_BattleTarget,
		Make_BattleGo,
		Make_BattleIM,
		Make_BattleIM,
		Make_BattleIM,
		Make_BattleInfo,
		Make_BattleEnemyTarget,
		Make_BattlePartyTarget,
		Make_BattleChangeButton,
		Make_BattleChangeInfo,
		Make_BattleHoppingNumber,
		Make_Casino_CoinShop,
		Make_Casino_GiftList,
		Make_Casino_GiftTarget,
		Make_Casino_Slot,
		Make_Casino_Poker,
		Make_Casino_FightStadiumBet,
		Make_Casino_FightStadiumSelect,
		Make_Casino_FightStadiumCoin,
		Make_StartMenuFirst,
		Make_StartMenuSecond,
		Make_StartMenuSelect,
		Make_StartNameEntry,
		Make_SaveOverwrite,
		Make_ShopRoot,
		Make_ShopBuy,
		Make_ShopBuy,
		Make_ShopBuyInfo,
		Make_ShopBuyInfo,
		Make_ShopSellItemList,
		Make_ShopSellItemInfo,
		Make_BankDeposit,
		Make_BankDraw,
		Make_ChurchRoot,
		Make_ChurchWork,
		Make_MessageStatus,
		Make_MuseumMemo,
		Make_MuseumInfo,
		Make_FightStadiumAbort,
		Make_ViewVolumeDecision,
		Make_TitleTouch,
		Make_PortalButton,
		Make_NetworkRoot,
		Make_NetworkRoot,
		Make_NetworkPLST,
		Make_NetworkCODE,
		Make_NetworkITEM,
		Make_License,
		Make_MonG_Root,
		Make_MonG_Button,
		Make_MonsG_Name,
		Make_MonsG_MessageUpChar,
		Make_LuidaRoot,
		Make_SugorokuRoot,
		Make_Sugoroku_Arrow,
		Make_Sugoroku_Dice,
		Make_Sugoroku_Timer,
		Make_Sugoroku_Shop,
		Make_SugorokuDrop,
		Make_ScopeBack,
		Make_SlimeTouch_Root,
		Make_SlimeTouch_Score,
		Make_SlimeRace_BetA,
		Make_SlimeRace_BetB,
		Make_SlimeRace_Coin,
		Make_SlimeRace_MoneyCoin,
		Make_SlimeRace_Entry,
		Make_SlimeRace_Result,
		Make_SlimeRace_BetC
	};

	/// <summary>
	/// Holds the port of the most recently built YesNo item. Each Make_YesNo call overwrites it.
	/// </summary>
	public static short s_yesNoPort;

	/// <summary>
	/// Five entries. Each entry's first float equals NAME_BUTTON_Y or differs from it, and every
	/// entry's second float equals NAME_BUTTON_DY.
	/// </summary>
	private static NAME_BUTTON_PARAM[] name_button_param = new NAME_BUTTON_PARAM[5]
	{
		new NAME_BUTTON_PARAM(4, 382f, 67f),
		new NAME_BUTTON_PARAM(5, 382f, 67f),
		new NAME_BUTTON_PARAM(5, 434f, 67f),
		new NAME_BUTTON_PARAM(6, 434f, 67f),
		new NAME_BUTTON_PARAM(5, 412f, 67f)
	};

	/// <summary>
	/// Each entry's label repeats the three numbers that follow it.
	/// </summary>
	private static MAP_DIFF[] c_mapDiff = new MAP_DIFF[4]
	{
		new MAP_DIFF("P0_352_64_64", 352, 64, 64),
		new MAP_DIFF("P1_864_448_64", 864, 448, 64),
		new MAP_DIFF("P2_32_448_64", 32, 448, 64),
		new MAP_DIFF("P3_608_288_32", 608, 288, 32)
	};

	/// <summary>
	/// Picks the factory for type and passes it the port plus a sub-type. The sub-type is type
	/// minus the first index at which the same delegate appears in the table. Delegates built from
	/// the same static method compare equal, so Array.IndexOf finds the first copy. For example,
	/// type 15 maps to Make_Status, first seen at 13, giving sub-type 2. A type used only once gets
	/// sub-type 0.
	/// </summary>
	public static MenuPortItem CreateMenuPortItem(short port, short type)
	{
		// Only types at or beyond the table length are caught here. Those are logged and replaced
		// by type 0.
		if (makeFuncList.Length <= type)
		{
			UnityEngine.Debug.Log("No Menu Type : " + type);
			type = 0;
		}
		return makeFuncList[type](port, (short)(type - System.Array.IndexOf(makeFuncList, makeFuncList[type])));
	}

	/// <summary>
	/// The text parts are added before the title texture. The text parts therefore take part slots
	/// 0 and, when language number 1 is active, 1. That way the item-param mappings below can name
	/// them by fixed index.
	/// </summary>
	public static MenuPortItem Make_Chapter(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(port, type);
		MenuParts menuParts = MenuParts.CreateFromTexture("Menu/map/hyodai1");
		MenuParts menuParts2 = MenuParts.CreateBuildTextMenu(4, 0f, 1f, 10f, null, 10f, TextAlignment.Center, TextAnchor.UpperCenter, 2f);
		menuParts.Build(4, Vector3.zero);
		menuPortItem.AddParts(menuParts2);
		if (GetLangages.m_langagesNumber == 1)
		{
			menuParts2 = MenuParts.CreateBuildTextMenu(4, 0f, 1f, -2.5f, null, 10f, TextAlignment.Center, TextAnchor.MiddleCenter, 1.25f);
			menuPortItem.AddParts(menuParts2);
		}
		menuPortItem.AddParts(menuParts);
		menuPortItem.SetTableForItemParam(0, 0, 0, 0);
		if (GetLangages.m_langagesNumber == 1)
		{
			menuPortItem.SetTableForItemParam(0, 1, 1, 0);
		}
		// Code 0 shows the title texture for any nonzero value and hides it for zero. The text
		// parts are left as they are.
		menuPortItem.SetTableForCode(0, delegate(short code)
		{
			menuParts.gameObject.active = code != 0;
		});
		return menuPortItem;
	}

	/// <summary>
	/// Uses a background panel of two squares, the second placed from the first one's bounds. Two
	/// buttons with ids 0 and 1 sit 67.5 units left and right of its centre. The panel is part 0,
	/// so the buttons are parts 1 and 2.
	/// </summary>
	public static MenuPortItem Make_YesNo(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(s_yesNoPort = port, type);
		MenuParts menuParts = MenuParts.Create(4, false);
		menuParts.AddSquare(Vector3.zero, 0, true, SHOP_BTN_W, SHOP_BTN_H);
		menuParts.AddSquare(menuParts.CalcBoundsPosition(2, 1f, 0f, 0f), 0, true, SHOP_BTN_W, SHOP_BTN_H);
		menuParts.Build(1, eIndent.CalcPosition(MenuMessage.m_window.gameObject, 7, 0f, 0f, 1f));
		menuPortItem.AddParts(menuParts);
		MenuParts mp = MenuParts.CreateButton(90f, 4f, 0, PAD_A);
		mp.Build(4, new Vector3(-67.5f, 4f, -24.5f), menuParts.transform);
		mp.AddTextMesh(new Vector3(0f, 6f, 1f), TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter, 1f);
		menuPortItem.AddParts(mp);
		MenuParts mp2 = MenuParts.CreateButton(90f, 4f, 1, PAD_A);
		mp2.Build(4, new Vector3(67.5f, 4f, -24.5f), menuParts.transform);
		mp2.AddTextMesh(new Vector3(0f, 6f, 1f), TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter, 1f);
		menuPortItem.AddParts(mp2);
		menuPortItem.SetTableForItemParam(0, 0, 1, 1);
		menuPortItem.SetTableForItemParam(1, 0, 2, 1);
		// Code 0 recomputes the panel position from the message window's current placement, so the
		// buttons follow that window after it has been laid out again.
		menuPortItem.SetTableForCode(0, delegate(short code)
		{
			menuParts.transform.position = eIndent.CalcPosition(MenuMessage.m_window.gameObject, 7, 0f, 0f, 1f);
		});
		return menuPortItem;
	}

	/// <summary>
	/// Builds a window with one right-aligned text line. The text is mapped to item param 0 through
	/// the part index that AddParts returns.
	/// </summary>
	public static MenuPortItem Make_Money(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(port, type);
		MenuParts mp = MenuParts.CreateWindow0(148f, 35f);
		mp.Build(2, 2, 2f, 0f, 2f);
		mp.AddTextMesh(new Vector3(-12f, 4f, -20f), 9.5f, TextAlignment.Right, TextAnchor.UpperRight, 1f);
		menuPortItem.SetTableForItemParam(0, 0, menuPortItem.AddParts(mp), 1);
		// Code 1 repositions the window. Code 1 selects screen index 8 with indent 574.5, code 2
		// selects index 2 with indent -242.5, and any other value selects index 2 with indent 2.
		menuPortItem.SetTableForCode(1, delegate(short code)
		{
			int pIndex;
			float pIndent;
			switch (code)
			{
			default:
				pIndex = 2;
				pIndent = 2f;
				break;
			case 1:
				pIndex = 8;
				pIndent = 574.5f;
				break;
			case 2:
				pIndex = 2;
				pIndent = -242.5f;
				break;
			}
			mp.transform.position = eIndent.CalcScreenPosition(pIndex, 2f, 0f, pIndent);
		});
		return menuPortItem;
	}

	/// <summary>
	/// Adds a button with id -1 carrying icon 11. It answers PAD_B unless bExternalToggle is set,
	/// in which case it uses pad value 1024. The part is returned so callers can adjust it.
	/// </summary>
	public static MenuParts Sub_BackButton(MenuPortItem item, bool bExternalToggle = false)
	{
		MenuParts menuParts = MenuParts.CreateButton(32f, 23.5f, -1, (short)(bExternalToggle ? 1024 : PAD_B));
		menuParts.m_externalToggle = bExternalToggle;
		menuParts.ChangeParts(3, false);
		menuParts.AddIcon(4, 0f, 4f, 0f, 11, false, 1.3f);
		menuParts.Build(4, 6, 412.5f, 4f, 34f);
		item.AddParts(menuParts);
		return menuParts;
	}

	public static MenuPortItem Make_ViewVolumeDecision(short port, short type)
	{
		MenuPortItem item = new MenuPortItem(port, type);
		// Receives count points of three floats each, with z negated on read. It sends back one bit
		// per point whose viewport x and y lie strictly between 0 and 1. A count of zero or less
		// sends {2, 0, 0}.
		item.SetTableForCode(0, delegate(short count)
		{
			MenuPort.Param param = item.Receive();
			uint mask = 0u;
			Vector3 position = Vector3.zero;
			Camera camera = MainLoop.m_camera;
			int point = 0;
			int index = 0;
			// index advances by three per point, so point n reads floats 3n, 3n+1 and 3n+2.
			while (point < count)
			{
				position.Set(param.GetFloat(index++), param.GetFloat(index++), 0f - param.GetFloat(index++));
				position = camera.WorldToViewportPoint(position);
				if (0f < position.x && position.x < 1f && 0f < position.y && position.y < 1f)
				{
					mask |= (uint)(1 << point);
				}
				point++;
			}
			// The 32-bit mask is split into low and high 16-bit halves. For example, points 0 and
			// 2 visible give mask 5 and send {2, 5, 0}.
			item.Send(new short[] { 2, (short)(mask & 0xFFFFu), (short)(mask >> 16) });
		});
		return item;
	}

	public static MenuPortItem Make_TitleTouch(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(port, type);
		TapToStart mp = TapToStart.Create();
		menuPortItem.AddParts(mp);
		// Code 0 resets the tap-to-start counter.
		menuPortItem.SetTableForCode(0, delegate
		{
			mp.CountReset();
		});
		return menuPortItem;
	}

	/// <summary>
	/// Builds a window holding one button with id 0, pad value 512 and an external toggle. The
	/// button is parented to the window, and its text (element 1) is mapped to item param 0.
	/// </summary>
	public static MenuPortItem Make_ScopeBack(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(port, type);
		MenuParts menuParts = MenuParts.CreateWindow0(121.25f, 44f);
		MenuParts menuParts2 = MenuParts.CreateButton(100f, 24f, 0, 512);
		menuParts2.m_externalToggle = true;
		menuParts.Build(8, 8, 0f, 0f, 41f);
		menuPortItem.AddParts(menuParts);
		menuParts2.Build(4, 7, 152.5f, 4f, 75f, menuParts.transform);
		menuParts2.AddTextMesh(new Vector3(0f, 4f, 0f), 9.5f, TextAlignment.Center, TextAnchor.MiddleCenter, 1f);
		menuPortItem.SetTableForItemParam(0, 0, menuPortItem.AddParts(menuParts2), 1);
		return menuPortItem;
	}

	/// <summary>
	/// Builds status block no, shifted BATTLE_STATUS_XD units per block. For example, no 2 sits at
	/// x 222. ShakeFrameEx is used instead of ShakeFrame when Boot.s_useFixedUpdate is set. The
	/// block's four text meshes fill params 1 to 4 of row no, and its icon fills param 0. Its
	/// BattleBar fills param 5, and the bar part's element 1 fills param 6.
	/// </summary>
	public static void Sub_BattleUpStatus(MenuPortItem item, short no, Transform parent)
	{
		float x = BATTLE_STATUS_XD * no;
		ShakeFrame shake = ((!Boot.s_useFixedUpdate) ? MenuParts.CreateBuildFrameParts<ShakeFrame>(196, 0, x, 0f, 0f, false, false) : MenuParts.CreateBuildFrameParts<ShakeFrameEx>(196, 0, x, 0f, 0f, false, false));
		MenuParts mp = MenuParts.Create(9);
		MenuParts.APPLY_HERO = 1;
		shake.AddTextMesh(new Vector3(58f, 4f, -34.5f), 8.5f, TextAlignment.Center, TextAnchor.UpperCenter);
		// In language number 1 the second value on this row is right-aligned further out. Other
		// languages keep it left-aligned at 43.5.
		shake.AddTextMesh(new Vector3(17f, 4f, -61f), 8.5f, TextAlignment.Left, TextAnchor.UpperLeft, 1.57f);
		if (GetLangages.m_langagesNumber == 1)
		{
			shake.AddTextMesh(new Vector3(98.5f, 4f, -61f), 8.5f, TextAlignment.Right, TextAnchor.UpperRight, 1.57f);
		}
		else
		{
			shake.AddTextMesh(new Vector3(43.5f, 4f, -61f), 8.5f, TextAlignment.Left, TextAnchor.UpperLeft, 1.55f);
		}
		MenuParts.APPLY_HERO = 1;
		shake.AddTextMesh(new Vector3(57.5f, 4f, -145f), 8f, TextAlignment.Center, TextAnchor.UpperCenter, 1.09f);
		int mix = item.AddParts(shake);
		item.SetTableForItemParam(no, 1, mix, 1);
		item.SetTableForItemParam(no, 2, mix, 2);
		item.SetTableForItemParam(no, 3, mix, 3);
		item.SetTableForItemParam(no, 4, mix, 4);
		MenuParts menuParts = MenuParts.CreateIconTexture(0, 0f, 0f, 0f, 28.800001f);
		menuParts.Build(4, 0, 57f + x, 0f, -15.5f, shake.transform);
		item.SetTableForItemParam(no, 0, item.AddParts(menuParts), 0);
		BattleBar battleBar = new BattleBar(mp.AddBar(0, 4, 8, 0f, 0f, 28f, 66f, 2f));
		mp.AddBar(0, 6, -1, 0f, 0f, 0f, 66f, 2f);
		// When the frame's shake ends, the BattleBar's RedApply runs.
		shake.m_shakeEndCallback = battleBar.RedApply;
		mp.Build(4, 6, 0f, 0f, 0f, null);
		mp.transform.parent = shake.transform;
		mp.transform.localPosition = new Vector3(58f, 4f, -111.915f);
		mix = item.AddParts(mp);
		item.SetTableForItemParam(no, 5, battleBar);
		item.SetTableForItemParam(no, 6, mix, 1);
		shake.transform.parent = parent;
		// The code for row no works as follows. A value of 8 only starts a shake and leaves
		// visibility and color alone. A negative value hides the block. Any other value shows it
		// and passes the value to SetTextColor.
		item.SetTableForCode(no, delegate(short code)
		{
			if (code == 8)
			{
				shake.m_shake = 8;
			}
			else if (code < 0)
			{
				shake.gameObject.SetActiveRecursively(false);
			}
			else
			{
				shake.gameObject.SetActiveRecursively(true);
				shake.SetTextColor(code);
			}
		});
	}

	/// <summary>
	/// A dummy root part holds the four status blocks and a cursor. Code 4 is tied to the root's
	/// part index. Blocks 0 to 3 sit at x 0, 111, 222 and 333 under the root.
	/// </summary>
	public static MenuPortItem Make_BattleUpStatus(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(port, type);
		MenuParts menuParts = MenuParts.CreateBuildDummy(1);
		BattleUpCursor battleUpCursor = MenuParts.Create<BattleUpCursor>(10, true);
		menuPortItem.SetTableForCode(4, menuPortItem.AddParts(menuParts));
		Sub_BattleUpStatus(menuPortItem, 0, menuParts.transform);
		Sub_BattleUpStatus(menuPortItem, 1, menuParts.transform);
		Sub_BattleUpStatus(menuPortItem, 2, menuParts.transform);
		Sub_BattleUpStatus(menuPortItem, 3, menuParts.transform);
		battleUpCursor.AddIcon(0, 0f, 0f, 0f, 2, true, 0.5f);
		battleUpCursor.Build(4, 4, 0f, 0f, 0f, menuParts.transform);
		menuPortItem.AddParts(battleUpCursor);
		// Code 5 hides the cursor when negative. Otherwise it refreshes the cursor and moves it to
		// -200 + 111 × code. For example, code 2 places it at x 22.
		menuPortItem.SetTableForCode(5, delegate(short code)
		{
			if (code < 0)
			{
				battleUpCursor.gameObject.SetActiveRecursively(false);
			}
			else
			{
				battleUpCursor.gameObject.SetActiveRecursively(true);
				battleUpCursor.ForceUpdate();
				battleUpCursor.transform.localPosition = new Vector3(-200f + BATTLE_STATUS_XD * code, 0f, -15f);
			}
		});
		return menuPortItem;
	}

	/// <summary>
	/// ix shifts the icon right and the label left by the same amount. For example, ix 6 puts the
	/// icon at -43 and the label at 18. The label is added after Build because its position is
	/// computed from the built game object. Code buttonId maps to this part, and params 0 and 1 of
	/// that code map to elements 1 and 2.
	/// </summary>
	public static void Sub_BattleAction(MenuPortItem item, short buttonId, int icon, Transform parent, float x, float y, float z, int W = 136, float H = 20f, int ix = 0)
	{
		MenuParts menuParts = MenuParts.CreateButton(W, H, buttonId, PAD_A);
		menuParts.ChangeParts(3, false);
		menuParts.AddIcon(4, -49 + ix, 4f, 0f, icon, false, 0.8f);
		menuParts.Build(4, 7, x, y, z, parent);
		menuParts.AddTextMesh(eIndent.CalcLocalPosition(menuParts.gameObject, 7, 24 - ix, 4f, 16f), 9.5f, TextAlignment.Center, TextAnchor.LowerCenter);
		short mix = item.AddParts(menuParts);
		item.SetTableForCode(buttonId, mix);
		item.SetTableForItemParam(buttonId, 0, mix, 1);
		item.SetTableForItemParam(buttonId, 1, mix, 2);
	}

	public static MenuPortItem Make_BattleRoot(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(port, type);
		MenuParts menuParts = MenuParts.CreateBuildFrameParts(197, 6, 0f, 0f, -2f, false, false);
		menuPortItem.AddParts(menuParts);
		// These offsets equal BATTLE_BUTTON_Y1, BATTLE_BUTTON_Y2 and BATTLE_BUTTON_X. Button 0 is
		// the wide one (341 units), buttons 1 and 2 mirror each other at ±102, and button 3 is
		// smaller, with ix 6.
		Sub_BattleAction(menuPortItem, 0, 10, menuParts.transform, 0f, 4f, 182f, 341, 20f);
		Sub_BattleAction(menuPortItem, 1, 7, menuParts.transform, 102f, 4f, 124f);
		Sub_BattleAction(menuPortItem, 2, 16, menuParts.transform, -102f, 4f, 124f);
		Sub_BattleAction(menuPortItem, 3, 14, menuParts.transform, 149f, 4f, 34f, 109, 23.5f, 6);
		return menuPortItem;
	}

	/// <summary>
	/// Adds a label-only button at the parent's origin and maps its code and param 0 to it. The
	/// transform is returned so the caller can position it.
	/// </summary>
	public static Transform Sub_BattleInfo(MenuPortItem item, short buttonId, Transform parent)
	{
		MenuParts menuParts = MenuParts.CreateButton(136f, 20f, buttonId, PAD_A);
		menuParts.ChangeParts(3, false);
		menuParts.Build(4, 7, 0f, 0f, 0f, parent);
		menuParts.AddTextMesh(new Vector3(0f, 4f, 0f), 9.5f, TextAlignment.Center, TextAnchor.MiddleCenter);
		short mix = item.AddParts(menuParts);
		item.SetTableForCode(buttonId, mix);
		item.SetTableForItemParam(buttonId, 0, mix, 1);
		return menuParts.transform;
	}
}
