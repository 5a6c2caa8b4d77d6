/*
 * Builds menu screens for party rows, a map button, town and shop maps, a scrollable world map, a
 * paged twelve-entry button grid with a full-screen backdrop, a message status box and shop lists.
 * Each public Make_ method creates a MenuPortItem, builds MenuParts (frames, windows, buttons,
 * icons, text meshes) at fixed local positions, and registers each with AddParts. The part index
 * that AddParts returns is then wired into SetTableForCode and SetTableForItemParam, so callers
 * reach parts by code and parameter numbers instead of by reference. Some screens bind codes to
 * closures over local state instead, such as page-label visibility or the world map's texture
 * offset. Private Sub_ helpers build repeated rows and buttons, and LoadLargeWorldMap turns raw
 * RGB bytes plus selected overlay patches into a texture.
 */
using System;
using UnityEngine;

public partial class MenuPortItemTable
{
	/// <summary>
	/// Builds a frame with four stacked rows. Each row has an icon, a pair of status icons and
	/// three text meshes, and is bound under codes 0 to 3 by row number.
	/// </summary>
	public static MenuPortItem Make_MemberShift(short port, short type)
	{
		MenuPortItem mpi = new MenuPortItem(port, type);
		MenuParts menuParts = MenuParts.CreateBuildFrameParts(268, 6, 0f, 0f, -2f, true, false);
		menuParts.SetButtonColliderOut(-1, 128);
		mpi.AddParts(menuParts, false);
		// Rows sit at z = 519 - 130 * row, which gives 519, 389, 259 and 129 from top to bottom.
		for (short row = 0; row < 4; row += 1)
		{
			MenuParts menuParts2 = MenuParts.Create(1, false);
			menuParts2.AddIcon(0, 10f, 0f, 0f, 0, false, 0.95f);
			menuParts2.ChangeParts(13, true, false);
			// The material is captured after ChangeParts(13) and before the two icons at x 44 are
			// added. StatusIconChanger later gets this material together with m_list entries 1 and
			// 2.
			Material nowMaterial = menuParts2.m_maker.GetNowMaterial();
			menuParts2.AddIcon(0, 44f, 2f, 0f, 0, false, 1.1f);
			menuParts2.AddIcon(0, 44f, 2f, -18f, 0, false, 1.1f);
			menuParts2.Build(0, 6, 5f, 4f, 519f - 130f * row, menuParts.transform);
			// APPLY_HERO is a static that is set again on every row, right before the row's text
			// meshes are created.
			MenuParts.APPLY_HERO = 1;
			menuParts2.AddTextMesh(new Vector3(63f, 0f, -2f), 9.5f, TextAlignment.Left, TextAnchor.UpperLeft, 1f);
			// The tab size is 5 when the language number is 2 and 8 otherwise.
			menuParts2.AddTextMesh(new Vector3(14f, 0f, -24f), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.02f).GetComponent<TextMesh>().tabSize = (float)((GetLangages.m_langagesNumber != 2) ? 8 : 5);
			menuParts2.AddTextMesh(new Vector3(1f, 4f, -1f), 8.5f, TextAlignment.Left, TextAnchor.UpperLeft, 1f);
			// Parameters 0 to 3 of the row map to entries 0, 3, 4 and 5 of this part. Parameter 4
			// recolours text and parameter 5 swaps status icons.
			short partIndex = mpi.AddParts(menuParts2, false);
			mpi.SetTableForCode(row, partIndex);
			mpi.SetTableForItemParam(row, 0, partIndex, 0);
			mpi.SetTableForItemParam(row, 1, partIndex, 3);
			mpi.SetTableForItemParam(row, 2, partIndex, 4);
			mpi.SetTableForItemParam(row, 3, partIndex, 5);
			mpi.SetTableForItemParamTextColorChanger(row, 4, menuParts2);
			mpi.SetTableForItemParam(row, 5, new MenuPortItemTable.StatusIconChanger(nowMaterial, menuParts2.m_list[1], menuParts2.m_list[2]));
		}
		return mpi;
	}

	public static MenuPortItem Make_MapButton(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(port, type);
		// The window is 112 high for type 0, which makes room for the extra button, and 47 for any
		// other type.
		MenuParts menuParts = MenuParts.CreateWindow0(54f, (float)((type != 0) ? 47 : 112));
		menuParts.Build(8, 8, 2f, 0f, -2f, null);
		menuPortItem.AddParts(menuParts, false);
		MenuPortItemTable.Sub_BackButton(menuPortItem, true).transform.parent = menuParts.transform;
		if (type == 0)
		{
			// This button is added only for type 0. Item parameter (0, 0) is bound to its entry 1.
			MenuParts menuParts2 = MenuParts.CreateButton(32f, 23.5f, -1, 1);
			menuParts2.ChangeParts(3, false, false);
			menuParts2.AddIcon(4, 0f, 4f, 0f, 2, false, 1.2f);
			menuParts2.Build(4, 6, 412.5f, 4f, 100f, menuParts.transform);
			menuPortItem.SetTableForItemParam(0, 0, (int)menuPortItem.AddParts(menuParts2, false), 1);
		}
		return menuPortItem;
	}

	/// <summary>
	/// Keeps item, root, marker part and map helper in a CityMapState, so that hit testing and
	/// codes 1 to 5 run as methods on that shared object and not as separate closures.
	/// </summary>
	public static MenuPortItem Make_CityMap(short port, short type)
	{
		MenuPortItemTable.CityMapState state = new MenuPortItemTable.CityMapState();
		state.item = new MenuPortItem(port, type);
		state.root = MenuParts.CreateWindow0(430f, 319.5f);
		state.posf = MenuParts.Create(3, false);
		state.imap = null;
		state.root.SetButton(-1, 1);
		// Hit testing on the root window is handed to state.IsHit.
		state.root.m_isHit = new MenuParts.FuncIsHit(state.IsHit);
		state.root.Build(0, 0, -2f, 0f, 2f, null);
		state.item.AddParts(state.root, false);
		state.posf.AddIcon(Vector3.zero, 31, true, 0.5f);
		state.posf.Build(6, 0, 0f, 12f, 0f, null);
		state.item.AddParts(state.posf, false);
		// state.imap is assigned inside the call. The same ICityMap instance is both stored in the
		// state and registered as item parameter (0, 0).
		state.item.SetTableForItemParam(0, 0, state.imap = new MenuPortItemTable.ICityMap(state.item, state.posf, state.root.transform));
		state.item.SetTableForCode(1, new MenuPortItem.FUNC_SetCode(state.SetMarkX));
		state.item.SetTableForCode(2, new MenuPortItem.FUNC_SetCode(state.SetMarkY));
		state.item.SetTableForCode(3, new MenuPortItem.FUNC_SetCode(state.ShowMark));
		state.item.SetTableForCode(4, new MenuPortItem.FUNC_SetCode(state.SetMarkIcon));
		state.item.SetTableForCode(5, new MenuPortItem.FUNC_SetCode(state.ShowMap));
		return state.item;
	}

	public static MenuPortItem Make_ShopMap(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(port, type);
		MenuParts menuParts = MenuParts.CreateWindow0(430f, 319.5f);
		menuParts.Build(0, 0, -2f, 0f, 2f, null);
		menuPortItem.AddParts(menuParts, false);
		// The shop map texture is scaled to 0.99 and parented to the window, so it moves with the
		// window frame and sits inside it.
		MenuParts menuParts2 = MenuParts.CreateFromTexture("Menu/map/shop", true, 0.75f);
		menuParts2.Build(0, 0, 2f, 2f, -2f, null);
		menuParts2.transform.localScale = new Vector3(0.99f, 0.99f, 0.99f);
		menuParts2.transform.parent = menuParts.transform;
		menuPortItem.AddParts(menuParts2, false);
		MenuParts menuParts3 = MenuParts.CreateBuildFrameParts(190, 1, 0f, 4f, 0f, false, false);
		menuParts3.transform.parent = menuParts.transform;
		// Frame 190 holds the map's text meshes. Item parameters (0, 0..3) map to its entries 1 to
		// 4.
		menuParts3.AddTextMesh(1, 0f, 8f, -48f, 9.5f, TextAlignment.Center, TextAnchor.MiddleCenter, 1f).transform.parent = menuParts3.transform;
		menuParts3.AddTextMesh(0, 52f, 8f, -80f, 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.8f).transform.parent = menuParts3.transform;
		menuParts3.AddTextMesh(0, 379f, 8f, -80f, 9f, TextAlignment.Right, TextAnchor.UpperRight, 1.8f).transform.parent = menuParts3.transform;
		// The page label sits at the bottom (z -315.5). It is kept in a local so that the code 1
		// closure can toggle it.
		GameObject page = menuParts3.AddTextMesh(1, 0f, 9f, -315.5f, 9.5f, TextAlignment.Center, TextAnchor.MiddleCenter, 1f);
		short code = menuPortItem.AddParts(menuParts3, false);
		menuPortItem.SetTableForCode(0, code);
		// A nonzero argument shows the page label and zero hides it. The two arrow buttons below
		// are children of the label, so they show and hide with it.
		menuPortItem.SetTableForCode(1, delegate(short visible)
		{
			page.SetActiveRecursively(visible != 0);
		});
		menuPortItem.SetTableForItemParam(0, 0, (int)code, 1);
		menuPortItem.SetTableForItemParam(0, 1, (int)code, 2);
		menuPortItem.SetTableForItemParam(0, 2, (int)code, 3);
		menuPortItem.SetTableForItemParam(0, 3, (int)code, 4);
		menuParts3 = MenuParts.CreateButtonIcon(10, 0, 1f, -1, 4);
		// The arrows are mirrored at x -190 and 190 around the page label. They differ in their
		// icon variant (0 and 1) and their last argument (4 and 8).
		menuParts3.Build(4, 1, -190f, 9f, -311.5f, page.transform);
		menuPortItem.AddParts(menuParts3, false);
		menuParts3 = MenuParts.CreateButtonIcon(10, 1, 1f, -1, 8);
		menuParts3.Build(4, 1, 190f, 9f, -311.5f, page.transform);
		menuPortItem.AddParts(menuParts3, false);
		return menuPortItem;
	}

	/// <summary>
	/// Decodes a raw 1024 x 1024 RGB asset into a texture and then overlays the patches picked by
	/// the bits of flag.
	/// </summary>
	private static Texture2D LoadLargeWorldMap(short flag)
	{
		Texture2D texture2D = new Texture2D(1024, 1024, TextureFormat.RGB24, false);
		// 1048576 is 1024 * 1024 pixels. The byte array is read 3 bytes per pixel, so the asset
		// must hold at least 3145728 bytes, or the reads go out of range.
		Color32[] array = new Color32[1048576];
		TextAsset textAsset = (TextAsset)Resources.Load("Menu/map/dq5ds_lmap0");
		byte[] bytes = textAsset.bytes;
		int i = 0;
		int num = 0;
		while (i < 1048576)
		{
			// Bytes come in r, g, b order with no padding, and alpha is forced to 255. Unity's
			// SetPixels32 fills rows from the bottom up, so array index i becomes pixel (i % 1024,
			// i / 1024).
			array[i].r = bytes[num++];
			array[i].g = bytes[num++];
			array[i].b = bytes[num++];
			array[i].a = byte.MaxValue;
			i++;
		}
		// The source asset is unloaded as soon as the pixel array holds its data, before the
		// patches run.
		Resources.UnloadAsset(textAsset);
		bytes = null;
		for (int j = 0; j < MenuPortItemTable.c_mapDiff.Length; j++)
		{
			// Bit j of flag selects c_mapDiff[j], and patches are applied in ascending bit order.
			// For example, flag 5 (binary 101) applies patches 0 and 2.
			if (((int)flag & 1 << j) != 0)
			{
				MenuPortItemTable.c_mapDiff[j].Apply(array);
			}
		}
		texture2D.SetPixels32(array);
		array = null;
		// SetPixels32 changes only the CPU copy of the pixels, and Apply uploads them to the GPU.
		texture2D.Apply();
		return texture2D;
	}

	/// <summary>
	/// Codes 1 and 2 write into the shared pos and use map, which only code 0 assigns. Code 0 must
	/// therefore run before the map can be scrolled.
	/// </summary>
	public static MenuPortItem Make_WorldLargeMap(short port, short type)
	{
		Vector2 pos = Vector2.zero;
		MenuPortItem item = new MenuPortItem(port, type);
		MenuParts menuParts = MenuParts.CreateWindow0(430f, 319.5f);
		MenuParts pos0 = MenuParts.Create(3, false);
		MenuParts map = null;
		// Code 0 passes its argument straight to LoadLargeWorldMap as the overlay bit mask. It
		// then builds the map part that codes 1 and 2 scroll.
		item.SetTableForCode(0, delegate(short flag)
		{
			Texture2D texture2D = MenuPortItemTable.LoadLargeWorldMap(flag);
			map = MenuParts.CreateFromTextureWindow(texture2D, 256, 192);
			map.Build(0, 0, 2f, 12f, -2f, null);
			map.transform.localScale = new Vector3(0.99f, 0.99f, 0.99f);
			// A texture scale of (0.25, 0.1875) shows 256 x 192 of the 1024 x 1024 texels, which
			// matches the 256 x 192 window size given above.
			map.renderer.material.SetTextureScale("_MainTex", new Vector2(0.25f, 0.1875f));
			item.AddParts(map, false);
			// The texture is added to the map part's m_uol list together with the part.
			map.m_uol.Add(texture2D);
		});
		item.SetTableForCode(1, delegate(short posx)
		{
			// 0.125 is half of the 0.25 window width, which centres the view on posx. For example,
			// posx 512 gives an offset of 0.375, so the view spans 0.375 to 0.625 around 0.5.
			pos.x = (float)posx / 1024f - 0.125f;
			map.renderer.material.SetTextureOffset("_MainTex", pos);
		});
		item.SetTableForCode(2, delegate(short posy)
		{
			// 0.09375 is half of the 0.1875 window height, which centres the view at posy / 1024 -
			// 1. For example, posy 512 gives an offset of -0.40625.
			pos.y = (float)posy / 1024f - 1f + 0.09375f;
			map.renderer.material.SetTextureOffset("_MainTex", pos);
		});
		menuParts.Build(0, 0, -2f, 0f, 2f, null);
		item.AddParts(menuParts, false);
		pos0.AddIcon(Vector3.zero, 31, true);
		// The position marker is parented to the window and does not move with the texture offset.
		pos0.Build(6, 1, 0f, 16f, -168.75f, null);
		pos0.transform.parent = menuParts.transform;
		item.AddParts(pos0, false);
		return item;
	}

	/// <summary>
	/// Builds one list button under bid. Language 1 gets a 168-wide button with its text at -93.5,
	/// and other languages get 160 with text at -85.5. The GameObject is returned so the caller can
	/// toggle it.
	/// </summary>
	private static GameObject Sub_MonsterEncyclopediaButton(MenuPortItem item, Transform parent, short bid, float x, float y)
	{
		MenuParts menuParts;
		if (GetLangages.m_langagesNumber == 1)
		{
			menuParts = MenuParts.CreateButton(168f, 14f, bid, 16);
			menuParts.Build(4, 4, x, 4f, y, parent);
			menuParts.AddTextMesh(new Vector3(-93.5f, 4f, 0.5f), 9f, TextAlignment.Left, TextAnchor.MiddleLeft, 1f);
		}
		else
		{
			menuParts = MenuParts.CreateButton(160f, 14f, bid, 16);
			menuParts.Build(4, 4, x, 4f, y, parent);
			menuParts.AddTextMesh(new Vector3(-85.5f, 4f, 0.5f), 9f, TextAlignment.Left, TextAnchor.MiddleLeft, 1f);
		}
		short code = item.AddParts(menuParts, false);
		item.SetTableForCode(bid, code);
		// Parameters (bid, 0) and (bid, 1) map to the button's text entries 0 and 1.
		item.SetTableForItemParam(bid, 0, (int)code, 0);
		item.SetTableForItemParam(bid, 1, (int)code, 1);
		return menuParts.gameObject;
	}

	public static MenuPortItem Make_MonsterEncyclopedia(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(port, type);
		MenuParts menuParts = MenuParts.CreateBuildFrameParts(265, 6, 0f, 0f, -2f, false, false);
		MenuParts menuParts2 = MenuParts.CreateButton(120f, 14f, 12, 2048);
		// blist entries 0 to 11 hold the grid buttons and entries 12 to 14 hold the three header
		// texts. Code 13 toggles the two groups against each other.
		GameObject[] blist = new GameObject[15];
		// m_externalToggle is set on the bid-12 button before it is built.
		menuParts2.m_externalToggle = true;
		short partIndex = menuPortItem.AddParts(menuParts, false);
		MenuParts.SetTextColor((blist[12] = menuParts.AddTextMesh(4, -192f, 8f, 151.5f, 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.78f)).renderer, Id.E_COLOR.black);
		MenuParts.SetTextColor((blist[13] = menuParts.AddTextMesh(4, 8.5f, 8f, 151.5f, 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.78f)).renderer, Id.E_COLOR.black);
		MenuParts.SetTextColor((blist[14] = menuParts.AddTextMesh(4, 198f, 8f, 151.5f, 9f, TextAlignment.Right, TextAnchor.UpperRight, 1.78f)).renderer, Id.E_COLOR.black);
		// Header texts are frame entries 1 to 3 and are exposed as parameters (12, 2..4).
		// Parameters (12, 0..1) below point at the button instead.
		menuPortItem.SetTableForItemParam(12, 2, partIndex, 1);
		menuPortItem.SetTableForItemParam(12, 3, partIndex, 2);
		menuPortItem.SetTableForItemParam(12, 4, partIndex, 3);
		menuParts2.Build(4, 6, 189f, 4f, 32.5f, menuParts.transform);
		menuParts2.AddTextMesh(new Vector3(0f, 4f, 0f), 9f, TextAlignment.Center, TextAnchor.MiddleCenter, 1f);
		partIndex = menuPortItem.AddParts(menuParts2, false);
		menuPortItem.SetTableForCode(12, partIndex);
		menuPortItem.SetTableForItemParam(12, 0, partIndex, 0);
		menuPortItem.SetTableForItemParam(12, 1, partIndex, 1);
		MenuParts menuParts3 = MenuParts.CreateButtonIcon(10, 0, 0.9f, 0, 4);
		// Two arrow icons sit at x -152 and 152 under the bid-12 button, so they move with it.
		menuParts3.Build(4, new Vector3(-152f, 4f, 0f), menuParts2.transform);
		menuPortItem.AddParts(menuParts3, false);
		menuParts3 = MenuParts.CreateButtonIcon(10, 1, 0.9f, 0, 8);
		menuParts3.Build(4, new Vector3(152f, 4f, 0f), menuParts2.transform);
		menuPortItem.AddParts(menuParts3, false);
		short row = 0;
		short id = 0;
		// Six rows of two give ids 0 to 11. Even ids go at x -103.5 and odd ids at 103.5, and rows
		// sit at y 140, 84, 28, -28, -84, -140.
		while (row < 6)
		{
			float y = 140f - 56f * row;
			blist[id] = MenuPortItemTable.Sub_MonsterEncyclopediaButton(menuPortItem, menuParts.transform, id, -103.5f, y);
			id += 1;
			blist[id] = MenuPortItemTable.Sub_MonsterEncyclopediaButton(menuPortItem, menuParts.transform, id, 103.5f, y);
			id += 1;
			row += 1;
		}
		MenuPortItemTable.Sub_BackButton(menuPortItem, false).transform.parent = menuParts.transform;
		// The backdrop quad spans x from -1 to 1 and y from -0.89 * aspect to +0.89 * aspect.
		float num5 = 0.89f * Camera.main.aspect;
		GameObject gameObject = new GameObject();
		MeshFilter meshFilter = gameObject.AddComponent<MeshFilter>();
		Mesh mesh = meshFilter.mesh;
		MeshRenderer meshRenderer = gameObject.AddComponent<MeshRenderer>();
		Texture2D texture2D = (Texture2D)Resources.Load("Menu/map/encyclopedia");
		Material material = new Material(Shader.Find("Custom/BackOrtho"));
		material.mainTexture = texture2D;
		meshRenderer.material = material;
		mesh.vertices = new Vector3[]
		{
			new Vector3(-1f, -num5, 0f),
			new Vector3(1f, -num5, 0f),
			new Vector3(1f, num5, 0f),
			new Vector3(-1f, num5, 0f)
		};
		// The v coordinate is 1 at the bottom vertices and 0 at the top, which flips the texture
		// vertically relative to the vertex layout.
		mesh.uv = new Vector2[]
		{
			new Vector2(0f, 1f),
			new Vector2(1f, 1f),
			new Vector2(1f, 0f),
			new Vector2(0f, 0f)
		};
		mesh.subMeshCount = 1;
		// The two triangles (0, 1, 2) and (2, 3, 0) cover the quad from its four corners.
		mesh.SetTriangles(new int[]
		{
			0,
			1,
			2,
			2,
			3,
			0
		}, 0);
		menuParts2 = MenuParts.AttachMenuParts(gameObject, 0, 0f, 0f, 0f);
		// The material, renderer, mesh and filter that were created here are handed to the part's
		// m_uol list.
		menuParts2.m_uol.Adds(new UnityEngine.Object[]
		{
			material,
			meshRenderer,
			mesh,
			meshFilter
		});
		// The backdrop is parented to the main camera with no rotation and pushed 20 units along
		// its forward axis, so it follows the camera as a full-view background.
		menuParts2.transform.parent = Camera.main.transform;
		menuParts2.transform.localPosition = Vector3.zero;
		menuParts2.transform.localRotation = Quaternion.identity;
		menuParts2.transform.Translate(0f, 0f, 20f);
		menuPortItem.AddParts(menuParts2, false);
		BackColor.SetColor(Color.black, 0);
		menuPortItem.SetTableForCode(13, delegate(short code)
		{
			bool flag = code != 0;
			short i;
			// A nonzero code shows the entry buttons (0 to 11) and hides the header texts (12 to
			// 14). Zero does the reverse. i carries over from the first loop into the second.
			for (i = 0; i < 12; i += 1)
			{
				blist[i].SetActiveRecursively(flag);
			}
			flag = !flag;
			while (i < 15)
			{
				blist[i].SetActiveRecursively(flag);
				i += 1;
			}
		});
		return menuPortItem;
	}

	/// <summary>
	/// Builds a 140 x 72 status box whose position eIndent.CalcPosition derives from the message
	/// window.
	/// </summary>
	public static MenuPortItem Make_MessageStatus(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(port, type);
		MenuParts menuParts = MenuParts.Create(4, false);
		menuParts.AddSquare(Vector3.zero, 0, true, 140f, 72f);
		menuParts.ChangeParts(1, false, false);
		menuParts.AddIcon(0, 12f, 2f, -6f, 3, false, 0.95f);
		menuParts.Build(0, eIndent.CalcPosition(MenuMessage.m_window.gameObject, 0, -2f, 0f, 94f), null);
		menuParts.AddTextMesh(new Vector3(105f, 4f, -21f), 9.5f, TextAlignment.Center, TextAnchor.UpperCenter, 1f);
		menuParts.AddTextMesh(new Vector3(15f, 4f, -49f), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1f);
		menuPortItem.AddParts(menuParts, false);
		// Parameters (0, 0..2) refer to part index 0 as a literal, not to AddParts' return value,
		// and map to entries 1 to 3.
		menuPortItem.SetTableForItemParam(0, 0, 0, 1);
		menuPortItem.SetTableForItemParam(0, 1, 0, 2);
		menuPortItem.SetTableForItemParam(0, 2, 0, 3);
		menuPortItem.SetTableForItemParamTextColorChanger(0, 3, menuParts);
		return menuPortItem;
	}

	public static MenuPortItem Make_ShopRoot(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(port, type);
		MenuParts menuParts;
		// Language 2 uses frame 224 with its text at (11.5, 184) anchored middle-left. Other
		// languages use frame 223 with the text at (61.5, 186) anchored middle-centre.
		if (GetLangages.m_langagesNumber == 2)
		{
			menuParts = MenuParts.CreateBuildFrameParts(224, 6, 0f, 0f, -2f, false, false);
			menuParts.AddTextMesh(new Vector3(11.5f, 4f, 184f), 9f, TextAlignment.Left, TextAnchor.MiddleLeft, 1.1f);
		}
		else
		{
			menuParts = MenuParts.CreateBuildFrameParts(223, 6, 0f, 0f, -2f, false, false);
			menuParts.AddTextMesh(new Vector3(61.5f, 4f, 186f), 9f, TextAlignment.Left, TextAnchor.MiddleCenter, 1f);
		}
		menuPortItem.SetTableForItemParam(6, 0, (int)menuPortItem.AddParts(menuParts, false), 1);
		// The two shop buttons, ids 0 and 1, are mirrored at x -95.7 and 95.7 on the same row.
		MenuPortItemTable.Sub_ShopButton(menuPortItem, menuParts, 9.5f, 0, -95.700005f, 110.5f, 110f);
		MenuPortItemTable.Sub_ShopButton(menuPortItem, menuParts, 9.5f, 1, 95.700005f, 110.5f, 110f);
		MenuPortItemTable.Sub_ShopAbort(menuPortItem, menuParts, 9.5f);
		return menuPortItem;
	}

	/// <summary>
	/// Builds one shop row under bid. When bNumButton is true, it also adds two narrow buttons to
	/// the row's right.
	/// </summary>
	private static void Sub_ShopBuyButton(MenuPortItem item, MenuParts parent, float y, short bid, bool bNumButton = true)
	{
		MenuParts menuParts = MenuParts.CreateButton(140f, 14f, bid, 16);
		menuParts.ChangeParts(0, false, false);
		menuParts.AddIcon(3, 6f, 4f, 0f, 0, false, 0.75f);
		menuParts.Build(4, 6, 94f, 4f, y, parent.transform);
		// The text starts at -42 for language 1 and at -34 otherwise.
		if (GetLangages.m_langagesNumber == 1)
		{
			menuParts.AddTextMesh(new Vector3(-42f, 4f, 0f), 9f, TextAlignment.Left, TextAnchor.MiddleLeft, 1f);
		}
		else
		{
			menuParts.AddTextMesh(new Vector3(-34f, 4f, 0f), 9f, TextAlignment.Left, TextAnchor.MiddleLeft, 1f);
		}
		short code = item.AddParts(menuParts, false);
		item.SetTableForCode(bid, code);
		// Parameters 0, 1 and 3 map to entries 1, 2 and 0. Parameter 2 is not bound here.
		item.SetTableForItemParam(bid, 0, (int)code, 1);
		item.SetTableForItemParam(bid, 1, (int)code, 2);
		item.SetTableForItemParam(bid, 3, (int)code, 0);
		if (bNumButton)
		{
			// The two narrow buttons share the row's bid and sit at x 127 and 190 relative to the
			// row. They differ in icon (2 and 3) and in their last argument (4 and 8), the same 4
			// and 8 pair the page arrows use.
			MenuParts menuParts2 = MenuParts.CreateButton(2f, 14f, bid, 4);
			menuParts2.ChangeParts(8, false, true);
			menuParts2.AddIcon(4, 0f, 4f, 0f, 2, false, 0.3f);
			menuParts2.Build(4, new Vector3(127f, 4f, 0f), menuParts.transform);
			item.AddParts(menuParts2, false);
			menuParts2 = MenuParts.CreateButton(2f, 14f, bid, 8);
			menuParts2.ChangeParts(8, false, true);
			menuParts2.AddIcon(4, 0f, 4f, 0f, 3, false, 0.3f);
			menuParts2.Build(4, new Vector3(190f, 4f, 0f), menuParts.transform);
			item.AddParts(menuParts2, false);
		}
	}

	public static MenuPortItem Make_ShopBuy(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(port, type);
		MenuParts parent;
		float headerZ;
		float rowTop;
		float rowPitch;
		float columnZ;
		float columnSpacing;
		// Type 0 uses frame 225 and the taller layout. Type 1 uses frame 226, which starts lower
		// and packs rows closer together.
		if (type == 0)
		{
			parent = MenuParts.CreateBuildFrameParts(225, 6, 0f, 0f, -2f, false, false);
			headerZ = 472f;
			rowTop = 393f;
			rowPitch = 58f;
			columnZ = 404.5f;
			columnSpacing = 3.07f;
		}
		else
		{
			parent = MenuParts.CreateBuildFrameParts(226, 6, 0f, 0f, -2f, false, false);
			headerZ = 321f;
			rowTop = 252f;
			rowPitch = 52f;
			columnZ = 263.5f;
			// The column line spacing is scaled by the row pitch so the column text lines up with
			// the rows: 3.07 * 52 / 58 is about 2.752.
			columnSpacing = 3.07f * rowPitch / 58f;
		}
		if (GetLangages.m_langagesNumber <= 2)
		{
			parent.AddTextMesh(new Vector3(48f, 4f, headerZ), 9f, TextAlignment.Left, TextAnchor.MiddleCenter, 1.25f);
		}
		else
		{
			parent.AddTextMesh(new Vector3(18.5f, 4f, headerZ), 9f, TextAlignment.Left, TextAnchor.MiddleLeft, 1.25f);
		}
		// Three column texts sit at x 192, 252 and 442.5, with the last one right-aligned.
		// Together with the header they are exposed as parameters (6, 0..3), mapped to entries 1
		// to 4.
		parent.AddTextMesh(new Vector3(192f, 4f, columnZ), 9f, TextAlignment.Center, TextAnchor.UpperCenter, columnSpacing);
		parent.AddTextMesh(new Vector3(252f, 4f, columnZ), 9f, TextAlignment.Center, TextAnchor.UpperCenter, columnSpacing);
		parent.AddTextMesh(new Vector3(442.5f, 4f, columnZ), 9f, TextAlignment.Right, TextAnchor.UpperRight, columnSpacing);
		short code = menuPortItem.AddParts(parent, false);
		menuPortItem.SetTableForItemParam(6, 0, (int)code, 1);
		menuPortItem.SetTableForItemParam(6, 1, (int)code, 2);
		menuPortItem.SetTableForItemParam(6, 2, (int)code, 3);
		menuPortItem.SetTableForItemParam(6, 3, (int)code, 4);
		short row = 0;
		while (row < 6)
		{
			// Rows step down by rowPitch from rowTop. Type 0 gives 393, 335 … 103, and type 1 gives 252,
			// 194 … -8.
			MenuPortItemTable.Sub_ShopBuyButton(menuPortItem, parent, rowTop - rowPitch * row, row, true);
			row += 1;
		}
		MenuPortItemTable.Sub_BackButton(menuPortItem, false).transform.parent = parent.transform;
		return menuPortItem;
	}

	/// <summary>
	/// Builds one character card under code no. Parameters 0 to 5 map to entries 1, 4, 5, 6, 0 and
	/// 7, parameter 6 recolours text, and parameter 7 swaps status icons.
	/// </summary>
	private static void Sub_ShopCharaButton(MenuPortItem item, MenuParts parent, short no, float x, float y)
	{
		MenuParts menuParts = MenuParts.CreateButton(128f, 69f, no, 16);
		menuParts.ChangeParts(1, false, false);
		menuParts.AddIcon(0, 10f, 2f, -4f, 0, false, 1f);
		menuParts.ChangeParts(13, true, false);
		// The material is captured after ChangeParts(13), as in Make_MemberShift, but the status
		// icon changer here takes m_list entries 2 and 3.
		Material nowMaterial = menuParts.m_maker.GetNowMaterial();
		menuParts.AddIcon(0, 46f, 2f, 0f, 0, false, 1.1f);
		menuParts.AddIcon(0, 46f, 2f, -18f, 0, false, 1.1f);
		menuParts.Build(4, 7, x, 4f, y, parent.transform);
		MenuParts.APPLY_HERO = 1;
		menuParts.AddTextMesh(new Vector3(24f, 4f, 31f), 9.5f, TextAlignment.Center, TextAnchor.UpperCenter, 1f);
		menuParts.AddTextMesh(new Vector3(-64f, 4f, -3.5f), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.1f);
		menuParts.AddTextMesh(new Vector3(-64f, 4f, -24.5f), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.1f);
		menuParts.AddTextMesh(new Vector3(-75.5f, 4f, 46f), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1f);
		short code = item.AddParts(menuParts, false);
		item.SetTableForCode(no, code);
		item.SetTableForItemParam(no, 0, (int)code, 1);
		item.SetTableForItemParam(no, 1, (int)code, 4);
		item.SetTableForItemParam(no, 2, (int)code, 5);
		item.SetTableForItemParam(no, 3, (int)code, 6);
		item.SetTableForItemParam(no, 4, (int)code, 0);
		item.SetTableForItemParam(no, 5, (int)code, 7);
		item.SetTableForItemParamTextColorChanger(no, 6, menuParts);
		item.SetTableForItemParam(no, 7, new MenuPortItemTable.StatusIconChanger(nowMaterial, menuParts.m_list[2], menuParts.m_list[3]));
	}

	/// <summary>
	/// Adds a page label with two arrows to parent. Parameter (prmNo, prmSub) is bound to part idex
	/// at position count, and code visNo toggles the label.
	/// </summary>
	private static void Sub_ShopPageing(MenuPortItem item, MenuParts parent, short idex, short prmNo, short prmSub, short visNo)
	{
		// count is read before the page label is added, so it is the list length just before the
		// label is appended.
		int count = parent.m_list.Count;
		GameObject page = parent.AddTextMesh(new Vector3(225f, 4f, 91.5f), 9f, TextAlignment.Center, TextAnchor.MiddleCenter, 1f);
		// Both arrows are children of the page label, so hiding the label through visNo hides them
		// too.
		MenuParts menuParts = MenuParts.CreateButtonIcon(10, 0, 0.9f, -1, 4);
		menuParts.Build(4, 7, -190f, 4f, 91.5f, page.transform);
		item.AddParts(menuParts, false);
		menuParts = MenuParts.CreateButtonIcon(10, 1, 0.9f, -1, 8);
		menuParts.Build(4, 7, 190f, 4f, 91.5f, page.transform);
		item.AddParts(menuParts, false);
		item.SetTableForItemParam(prmNo, prmSub, (int)idex, count);
		item.SetTableForCode(visNo, delegate(short code)
		{
			page.SetActiveRecursively(code != 0);
		});
	}

	public static MenuPortItem Make_ShopBuyInfo(short port, short type)
	{
		MenuPortItem menuPortItem = new MenuPortItem(port, type);
		MenuParts menuParts;
		float headerShift = 0f;
		float charaShift = 0f;
		// Type 1 uses frame 229 and lifts the header texts by 247 and the character cards by 220.
		// The last text, at z 58, stays put for both types.
		if (type == 0)
		{
			menuParts = MenuParts.CreateBuildFrameParts(228, 6, 0f, 0f, -2f, false, false);
		}
		else
		{
			menuParts = MenuParts.CreateBuildFrameParts(229, 6, 0f, 0f, -2f, false, false);
			headerShift = 247f;
			charaShift = 220f;
		}
		if (GetLangages.m_langagesNumber <= 2)
		{
			// Languages 1 and 2 use the centre-anchored header at x 48.5, with size 8.5 for
			// language 1 and 9 for language 2. Other languages use x 18.5 anchored left.
			menuParts.AddTextMesh(new Vector3(48.5f, 4f, 472f - headerShift), (GetLangages.m_langagesNumber != 1) ? 9f : 8.5f, TextAlignment.Left, TextAnchor.MiddleCenter, 1.25f);
		}
		else
		{
			menuParts.AddTextMesh(new Vector3(18.5f, 4f, 472f - headerShift), 9f, TextAlignment.Left, TextAnchor.MiddleLeft, 1.25f);
		}
		menuParts.AddTextMesh(new Vector3(176f, 4f, 497.5f - headerShift), 9f, TextAlignment.Center, TextAnchor.MiddleCenter, 1.25f);
		menuParts.AddTextMesh(new Vector3(140.5f, 4f, 458.5f - headerShift), 9f, TextAlignment.Left, TextAnchor.MiddleLeft, 1.1f);
		menuParts.AddTextMesh(new Vector3(269f, 4f, 472f - headerShift), 9f, TextAlignment.Left, TextAnchor.MiddleLeft, 1.25f);
		menuParts.AddTextMesh(new Vector3(11.5f, 4f, 58f), 9f, TextAlignment.Left, TextAnchor.UpperLeft, 1.25f);
		short code = menuPortItem.AddParts(menuParts, false);
		short param = 0;
		// Parameters (4, 0..4) map to entries 1 to 5 of the frame. For example, param 3 maps to
		// entry 4.
		while (param < 5)
		{
			menuPortItem.SetTableForItemParam(4, param, code, 1 + param);
			param += 1;
		}
		// The page label becomes parameter (4, 5) and its visibility becomes code 4.
		MenuPortItemTable.Sub_ShopPageing(menuPortItem, menuParts, code, 4, 5, 4);
		MenuParts menuParts2 = MenuParts.Create(0, false);
		menuParts2.AddIcon(0, 0f, 0f, 0f, 0, true, 0.9f);
		menuParts2.Build(4, 6, 117f, 4f, 458.5f - headerShift, menuParts.transform);
		menuPortItem.SetTableForItemParam(4, 6, (int)menuPortItem.AddParts(menuParts2, false), 0);
		// Cards are mirrored at x -SHOP_CHARA_X and +SHOP_CHARA_X. Type 0 adds a second row 140
		// lower for four cards, and type 1 has only the top two.
		MenuPortItemTable.Sub_ShopCharaButton(menuPortItem, menuParts, 0, -SHOP_CHARA_X, 345f - charaShift);
		MenuPortItemTable.Sub_ShopCharaButton(menuPortItem, menuParts, 1, SHOP_CHARA_X, 345f - charaShift);
		if (type == 0)
		{
			MenuPortItemTable.Sub_ShopCharaButton(menuPortItem, menuParts, 2, -SHOP_CHARA_X, 205f - charaShift);
			MenuPortItemTable.Sub_ShopCharaButton(menuPortItem, menuParts, 3, SHOP_CHARA_X, 205f - charaShift);
		}
		MenuPortItemTable.Sub_BackButton(menuPortItem, false).transform.parent = menuParts.transform;
		return menuPortItem;
	}
}
