/*
 * Builds the menu port items for several screens: a paged list of preset codes, a code display, a
 * decided-item panel, name entry, an empty portal entry and the license viewer. Each Make_ method
 * creates a MenuPortItem, builds MenuParts frames with text meshes, registers them with AddParts,
 * and binds incoming item parameters and codes to those parts through SetTableForItemParam and
 * SetTableForCode. The nested helper classes mostly implement MenuParts.IBase by assigning
 * m_intChanger or m_stringChanger delegates, which turn an incoming int or string into changes on
 * other parts, text meshes or materials. MonsterNamePlate ties into a MonsterMarkList, a fixed
 * pool of twelve mark icons tracked by a bitmask.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// メニュー要素のポートアイテムテーブル
/// </summary>
public partial class MenuPortItemTable
{
	/// <summary>
	/// プリセットコード(PLST)
	/// </summary>
	static public MenuPortItem Make_NetworkPLST(short port, short type)
	{
        // The closure below captures this array reference as it is at build time, so the page
        // handler keeps reading the same array.
        NetConnection.PRESENT_CODE[] plist = NetConnection.s_presentcodeList;
        MenuPortItem item = new MenuPortItem(port, type);
        MenuParts down;
        MenuParts root = MenuParts.CreateBuildFrameParts(293, 6,0,0,-2);

        //プリセットテキスト(002)本体
        TextMesh[,] texts = new TextMesh[2,3];

        //共通テキスト
        root.AddTextMesh(7,0,4,	468,TEXT_SIZE,TextAlignment.Center,TextAnchor.MiddleCenter,1.0f);
        //１つめ
        texts[0,0] = root.AddTextMesh(7,-203,4,434,TEXT_SIZE,TextAlignment.Left,TextAnchor.LowerLeft,1.0f).GetComponent<TextMesh>();
        // Each row of texts holds one preset entry: column 0 gets m_title, column 1 gets m_msg
        // (smaller and indented), and column 2 gets m_code, all filled by the page handler.
        texts[0,1] = root.AddTextMesh(7,-183,4,400,9	,TextAlignment.Left,TextAnchor.LowerLeft,1.3f).GetComponent<TextMesh>();
        texts[0,2] = root.AddTextMesh(7,0,4,319,TEXT_SIZE,TextAlignment.Center,TextAnchor.LowerCenter,1.0f).GetComponent<TextMesh>();
        //２つめ
        texts[1,0] = root.AddTextMesh(7,-203,4,	271,TEXT_SIZE,TextAlignment.Left,TextAnchor.LowerLeft,1.0f).GetComponent<TextMesh>();
        texts[1,1] = root.AddTextMesh(7,-183,4,	238,9	,TextAlignment.Left,TextAnchor.LowerLeft,1.3f).GetComponent<TextMesh>();
        texts[1,2] = root.AddTextMesh(7,0,4,159,TEXT_SIZE,TextAlignment.Center,TextAnchor.LowerCenter,1.0f).GetComponent<TextMesh>();
        // The page counter is the parent of both arrow buttons built below, so deactivating it
        // also hides the arrows.
        TextMesh txPage = root.AddTextMesh(7, 0, 4, 95, TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter, 1.0f).GetComponent<TextMesh>();
		txPage.transform.parent = root.transform;
        short idx = item.AddParts(root);
        // Binds item parameter (0,0) to text 1 of the root frame.
        item.SetTableForItemParam(0,0,idx,1);//テキスト追加

        down = MenuParts.CreateButtonIcon(10,0,1f,-1,4);
 		// The two arrows sit 176 units left and right of the page counter, on the same row.
 		down.Build(4,7,-176,4,95,txPage.transform);
        item.AddParts(down);
        down = MenuParts.CreateButtonIcon(10,1,1f,-1,8);
		down.Build(4,7, 176,4,95,txPage.transform);
        item.AddParts(down);
	
        int pageNo = 0;
        // pmax is the last page index. With 5 entries, 5/2 gives 2 and the odd count keeps it at
        // 2, so pages 0..2 show entries 0-1, 2-3 and 4. With 4 entries, 2 drops to 1, giving pages
        // 0..1.
        int pmax = plist.Length / 2;//TEXTは２項目ずつ表示
		if ((plist.Length & 1) == 0){pmax--;}//偶数の場合1つ減らす
		// A single page (one or two entries) needs no counter or arrows. With no entries pmax is
		// -1, and the handler exits before touching any text.
		if (pmax == 0)
		{//２項目以下なら鉛筆はいらない
			txPage.gameObject.SetActiveRecursively(false);
		}
        // Code slot 0 drives paging: a negative code steps back, a positive code steps forward,
        // and zero redraws the current page. Both directions wrap, so with pmax 2, stepping back
        // from page 0 lands on page 2.
        item.SetTableForCode(0,delegate(short code)
		{
			int i,j;
			if (plist != null && 0 < plist.Length)
			{
				//---------------------
				//表示ページを設定する
				if (code < 0)
				{
					pageNo--;
					if (pageNo < 0){pageNo = pmax;}
				}
				else
				if (code > 0)
				{
					pageNo++;
					if (pageNo > pmax){pageNo = 0;}
				}
				//---------------------
				//指定ページの文字列を設定する
				for (i=0,j=pageNo*2;i < 2;i++,j++)
				{
					// On the last page of an odd-length list the second row runs past the end and
					// is cleared. For example, with 5 entries page 2 fills row 0 from entry 4 and
					// blanks row 1.
					if (j < plist.Length)
					{
						texts[i,0].text = plist[j].m_title;
						texts[i,1].text = plist[j].m_msg;
						texts[i,2].text = plist[j].m_code;
					}
					else
					{
						texts[i,0].text = string.Empty;
						texts[i,1].text = string.Empty;
						texts[i,2].text = string.Empty;
					}
				}
				//---------------------
				//現在のページを表示する
				if (0 < pmax)
				{
					// The counter is one-based, so pageNo 1 with pmax 2 shows "2/3".
					txPage.text = (pageNo + 1) + "/" + (pmax + 1);
				}
				//---------------------
			}
		});

        // The back button is parented under the frame so it moves and hides with it.
        Sub_BackButton(item,false).transform.parent = root.transform;//サブメニュー戻るボタン

        return item;
	}

	/// <summary>
	/// プリセットコード(CODE)
	/// </summary>
	static public MenuPortItem Make_NetworkCODE(short port, short type)
	{
        MenuPortItem item = new MenuPortItem(port, type);
		
        //数字キー本体
        MenuParts root = MenuParts.CreateBuildFrameParts(295,4,0,0,120);

		//プリセットテキスト(003)本体
		short tab = 0;
		string str = string.Empty;
		TextMesh textMesh;
		char c;
		// Each character of the input code is shifted by 0xFF00 - 0x20, which moves printable
		// ASCII into the Unicode full-width forms block. For example, '7' (0x37) becomes U+FF17
		// and 'A' (0x41) becomes U+FF21. Both branches below apply the same offset.
		string choiceWord = NetConnection.s_inputCode;

		for (int i = 0; i < choiceWord.Length; i++)
		{
			c = choiceWord[i];
			int number = c;

			// Characters are separated by two tabs, and every group of four is split by tab, dash,
			// tab. An 8-character code reads as four characters, a dash, then four more; an empty
			// code leaves the text empty.
			if (tab == 4)
			{
				str += "\t-\t";
				tab = 0;
			}
			else
			if (str.Length > 0)
			{
				str += "\t\t";
			}
			if (number < 57)
			{//英数字
				str += (char)(number - 0x20 + 0xff00);
			}
			else
			{//アルファベット
				str += (char)(number - 0x20 + 0xff00);
			}
			tab++;
		}
		textMesh = root.AddTextMesh(new Vector3(-3,4,0),TEXT_SIZE3,TextAlignment.Center,TextAnchor.MiddleCenter).GetComponent<TextMesh>();
		textMesh.text = str;
		// With tabSize 1 each tab is a small fixed gap, which gives the characters even spacing.
		textMesh.tabSize = 1;

        tab = item.AddParts(root);
        return item;
	}

	/// <summary>
	/// 決定アイテム(ITEM)
	/// </summary>
	static public MenuPortItem Make_NetworkITEM(short port, short type)
	{
        MenuPortItem item = new MenuPortItem(port, type);
		
        //決定アイテム本体
        MenuParts root = MenuParts.CreateBuildFrameParts(294, 1,0,0,0);

		//決定アイテム(004)本体
        root.AddTextMesh(1, 0, 4, -132.5f, TEXT_SIZE, TextAlignment.Center, TextAnchor.MiddleCenter);
        root.AddTextMesh(1, 0, 4, -160, TEXT_SIZE, TextAlignment.Center, TextAnchor.LowerCenter, 1.5f);

        short i = item.AddParts(root);
        // Parameters (0,0) and (0,1) fill texts 1 and 2 of the root frame.
        item.SetTableForItemParam(0,0,i,1);//テキスト１
        item.SetTableForItemParam(0,1,i,2);//テキスト２
        return item;
	}

	/// <summary>
    /// 名前入力画面
	/// </summary>
	static public MenuPortItem Make_StartNameEntry(short port, short type)
	{
        MenuPortItem item = new MenuPortItem(port, type);
        MenuParts button;
        short partIndex;
		//---------------
		//テクスチャをフレームにする
		MenuParts root = MenuParts.CreateBuildFrameParts(222, 6,0,0,-2);

		
		{
            root.AddTextMesh(new Vector3(117.5f, 4, 382), 9, TextAlignment.Center, TextAnchor.MiddleCenter);
            root.AddTextMesh(new Vector3(342, 4, 382), 9, TextAlignment.Center, TextAnchor.MiddleCenter);
			//------------------
			//名前テキストリソースをテーブルに設定する
            partIndex = item.AddParts(root);
            // The two name slots take parameters (0,0) and (1,0) and show them in texts 1 and 2 of
            // the root frame.
            item.SetTableForItemParam(0,0,partIndex,1);
            item.SetTableForItemParam(1,0,partIndex,2);
		}
		
		//---------------

        Sub_BackButton(item,false).transform.parent = root.transform;//サブメニュー戻るボタン

		//---------------
		//性別ボタン
		{
            button = MenuParts.CreateButton(120,30,0,PAD_A);
            button.Build(4, new Vector3(120.4f, 4, 212), root.transform);
            button.AddTextMesh(new Vector3(0,4,0.5f),9,TextAlignment.Center,TextAnchor.MiddleCenter);
            // partIndex is reassigned inline so that the next line links code slot 3 to this
            // button rather than to the root frame. The second button does the same for parameter
            // (3,0) and code slot 4.
            item.SetTableForItemParam(2,0,partIndex = item.AddParts(button),1);

			item.SetTableForCode(3,partIndex);

            button = MenuParts.CreateButton(120, 30, 1, PAD_A);
			button.Build(4,new Vector3(331.6f,4,212),root.transform);
			button.AddTextMesh(new Vector3(0,4,0.5f),9,TextAlignment.Center,TextAnchor.MiddleCenter);
            item.SetTableForItemParam(3, 0, partIndex = item.AddParts(button), 1);

            item.SetTableForCode(4, partIndex);
		}
		//---------------
		//キーボードメニュー
        InputName key = new GameObject().AddComponent<InputName>();
        // The keyboard lives on a new, separate GameObject and reaches the menu through m_port.
        key.m_port = item;
        key.Setup(root.m_uol);
		//---------------
        return item;
  	}

	//-------------------------------
	/// <summary>
    /// ポートレートタイトルメニュー
	/// </summary>
	static public MenuPortItem Make_PortalButton(short port, short type)
	{
        // No parts are added; the item is returned empty.
        MenuPortItem item = new MenuPortItem(port, type);
    return item;
	}
    //License
    public static MenuPortItem Make_License(short port, short type)
    {
        MenuPortItem item = new MenuPortItem(port, type);

        // ratio equals 1 on a 9:16 portrait screen and grows on taller screens. For example, 1080
        // wide by 2340 tall gives 2.1667 / 1.7778 ≈ 1.22, so the window height becomes about 731
        // instead of 600.
        double ratio = ((double)Screen.height / (double)Screen.width);
        ratio /= (16.0 / 9.0);

        MenuParts root = MenuParts.CreateBuildVariableWindow(0, 14, 600*(float)ratio, 8, false);
        MenuParts window = MenuParts.CreateWindow0(54,47);

        //text
        LicenseScrollBar scroller = LicenseScrollBar.Create((float)ratio);
        // The license text must exist at this resource path, because a failed load returns null
        // and reading .text would then throw.
        TextAsset asset = Resources.Load("Menu/License_list_A") as TextAsset;
        string textData = asset.text;
        int totalLine = 0;
        int charCount = 0;
        int splitAt = 0;
        float bias = 0;
        var fonsSize = 4.525f;

        // bias is the line height used to place and scroll the text for each language. Languages 1
        // and 2 also scale the font.
        if (GetLangages.m_langagesNumber == 1)
        {
            bias = 13.912499f;
            fonsSize *= 1.05f;
        }
        else if (GetLangages.m_langagesNumber == 2)
        {
            bias = 11.6375f;
            fonsSize *= 0.875f;
        }else if (GetLangages.m_langagesNumber == 0 || GetLangages.m_langagesNumber == 3 || GetLangages.m_langagesNumber == 4)
        {
            // Any language number outside 0..4 leaves bias at 0.
            bias = 13.3f;
        }

        Resources.UnloadAsset(asset);
        // totalLine counts newlines. splitAt becomes the character count up to and including the
        // 244th newline, which is where the text is split between two meshes. A text with fewer
        // than 244 newlines leaves splitAt 0, so everything goes into the second mesh.
        foreach (char ch in textData)
        {
            charCount++;
            if (ch == '\n')
            {
                totalLine++;
                if (totalLine == 244)
                {
                    splitAt = charCount;
                }
            }
        }
        Debug.Log(totalLine);
        window.Build(8, 8, 2, 0, -2);
        scroller.Build(8, new Vector3(-6.75f, 4f, 6.25f), root.transform);
        scroller.transform.localScale = new Vector3(0.8f, 1, 1);
        // The window position is computed in screen layout units before the root is parented to
        // the window.
        root.transform.position = eIndent.CalcScreenPosition(8, 0, 0, 80);
        root.transform.parent = window.transform;

        var fontMesh = root.AddTextMesh(0, 0, -8, 0, fonsSize, TextAlignment.Left, TextAnchor.LowerLeft,1.4f);
        var secondFontMesh = root.AddTextMesh(0, 0, -8, 0, fonsSize, TextAlignment.Left, TextAnchor.LowerLeft,1.4f);
        var firstText = fontMesh.GetComponent < TextMesh>();

        firstText.text = textData.Substring(0,splitAt);

        var secondText = secondFontMesh.GetComponent<TextMesh>();

        secondText.text = textData.Substring(splitAt);

        secondFontMesh.transform.parent = fontMesh.transform;
        // The second mesh is a child of the first and sits 244 line heights lower, so it continues
        // exactly where the first mesh's text ends. For example, with bias 13.3 the offset is
        // -3245.2.
        secondFontMesh.transform.localPosition = new Vector3(0, -bias*244, 0);
        // The scroller moves only the first mesh, and the second follows as its child. m_textH is
        // the total text height minus the start z; for example, 300 lines at bias 13.3 give 3990 -
        // m_textS.
        scroller.m_target = fontMesh.transform;
        scroller.m_textS = fontMesh.transform.position.z;
        scroller.m_textH = totalLine * bias - scroller.m_textS;

        item.AddParts(window);
        item.AddParts(root);
        item.AddParts(scroller);
        Sub_BackButton(item, false).transform.parent = window.transform;//サブメニュー戻るボタン 
        string[] childName = new string[]
        { "プライバシーポリシー",
          "Privacy Policy",
          "개인 정보 보호 정책",
          "隱私條款",
          "隐私条款"};
        // The language number indexes this five-entry table, so it must lie between 0 and 4.
        LicensePolicy.Create(item, childName[GetLangages.m_langagesNumber]);
        return item;

    }
    #region BattleBar
    /// <summary>
    /// Forwards int values to the wrapped bar and remembers the last one. Any string value replays
    /// that stored value to the bar in negated form.
    /// </summary>
    public class BattleBar : MenuParts.IBase
    {
        private MenuParts.IBar m_bar;
        private int m_value;

        public BattleBar(MenuParts.IBar bar)
        {
            m_bar = bar;

            //int

            m_intChanger = delegate(int value)
            {
                m_bar.m_intChanger(m_value = value);
            };

            //string

            m_stringChanger = delegate(string value)
            {//HPゲージ反映
                // The string's content is ignored; receiving any string triggers the reapply.
                RedApply();
            };
        }

        /// <summary>
        /// とりあえず反映
        /// </summary>
        public void RedApply()
        {//HPゲージ反映
            // Sends -(m_value + 1). A stored 30 becomes -31, and any non-negative stored value
            // always yields -1 or less.
            m_bar.m_intChanger(-(m_value + 1));
        }
    }
    #endregion
    #region MonsterMarkList
    public class MonsterMarkList
    {
        /// <summary>
        /// Bit i is set while m_list[i] is shown. The 12 slots fit within the uint.
        /// </summary>
        public uint m_used;
        public MenuParts[] m_list = new MenuParts[12];

        public MonsterMarkList(MenuPortItem item)
        {
            for (int i = 0; i < m_list.Length; i++)
            {
                // Every mark starts hidden and appears only once SetMark claims its slot.
                var mark = MenuParts.Create(6);

                mark.AddIcon(0, 0, 0, 0, 0, true, 0.5f);
                mark.Build(4, 4, 0, 0, 0);
                mark.gameObject.SetActive(false);
                item.AddParts(m_list[i] = mark);
            }
        }

        private static float s_posY = 0;

        /// <summary>
        /// s_posY is static and shared by all lists. It stays 0 until this is called, so it should
        /// run before marks are placed.
        /// </summary>
        public static void CalcMarkY()
        {
            s_posY = eIndent.CalcScreenPosition(1, 0, 0, MONSTER_MARK_Y).z;
        }

        public void Reset()
        {
            foreach (var parts in m_list)
            {
                parts.gameObject.SetActive(false);
            }
            m_used = 0;
        }

        public void DrawDisable()
        {
            Reset();
        }

        /// <summary>
        /// Claims the lowest free slot. When all 12 bits are set, the mark is not placed.
        /// </summary>
        public void SetMark(int id, float x, float y)
        {
            const float POSY = 0;

            for (int i = 0; i < m_list.Length; i++)
            {
                var pow = (uint)(1 << i);

                if ((m_used & pow) == 0)
                {
                    m_used |= pow;
                    m_list[i].gameObject.SetActive(true);
                    // The icon shown is 5 plus the caller's id.
                    m_list[i].m_list[0].m_intChanger(5 + id);
                    // The y argument is applied along z on top of s_posY. For example, s_posY 100
                    // and y 20 give z 120.
                    m_list[i].transform.position = new Vector3(x, POSY, s_posY + y);
                    break;
                }
            }
        }
    }
    #endregion
    #region MonsterNamePlate
    public class MonsterNamePlate
    {
        public int m_id;

        public MonsterMarkList m_markList;
        public Bounds m_name = new Bounds(Vector3.zero, new Vector3(166,1,60));
        public MenuPortItem m_item;
        public MenuParts m_fname;
        public TextMesh m_text;
        public float[] m_size = new float[4];
        public Vector3 m_center = Vector3.zero;
        public float m_nameYpos;
        public float m_yPos;
        public float m_frameHeight;
        public bool m_upper;

        /// <summary>
        /// Puts the plate over the centre of its characters, by turns at the name height (baseline
        /// plus frame height) and at the baseline.
        /// </summary>
        public void Toggle()
        {
            m_upper = !m_upper;
            // The plate is centred on m_center.x and keeps its own height axis.
            m_fname.transform.position = new Vector3(m_center.x, m_fname.transform.position.y, m_upper ? m_nameYpos : m_center.z);
        }

        public MonsterNamePlate(MenuPortItem item, MonsterMarkList marks, int id)
        {
            m_id = id;
            m_item = item;
            m_markList = marks;
            // フレーム追加
            m_fname = MenuParts.CreateBuildVariableWindow(0, 142, MONSTER_NAME_H, 4, false);
            m_text = m_fname.AddTextMesh(new Vector3(-74,4,4), TEXT_SIZE3, TextAlignment.Left, TextAnchor.LowerLeft, 0.6f).GetComponent<TextMesh>();
            m_text.tabSize = MONSTER_NAME_TAB;
            item.AddParts(m_fname);
            // Each plate uses its id both as its code slot and, through SetMark, as its mark icon
            // offset.
            item.SetTableForCode((short)id, ReceiveParameters);//cmd
        }

        /// <summary>
        /// A positive code reads two parameters in a fixed order: first the name string, then the
        /// frame data. Zero or negative codes hide the plate.
        /// </summary>
        private void ReceiveParameters(short code)
        {
            if (code > 0)
            {
                float max = float.MinValue;
                float min = float.MaxValue;

                MenuPort.Param w = m_item.Receive();
                string str;

                // SetActive(true) になったタイミングで、サイズ決まるんじゃない？
                m_fname.gameObject.SetActiveRecursively(true);

                str = w.ConvertString();
                // The name must be non-empty. A leading '^' is stripped, and for language 2 and
                // above it selects the TEXT_SIZE5 font size.
                if (str[0] == '^')
                {
                    str = str.Remove(0, 1);
                    if (GetLangages.m_langagesNumber >= 2)
                    {
                        m_text.characterSize = TEXT_SIZE5 *MenuParts.BIAS_FONT_SIZE;
                    }
                    else
                    {
                        m_text.characterSize = TEXT_SIZE3 * MenuParts.BIAS_FONT_SIZE;
                    }
                }
                else
                {
                    m_text.characterSize = TEXT_SIZE3 * MenuParts.BIAS_FONT_SIZE;
                }
                m_text.text = str;
                // A name containing a line break gets the taller MONSTER_NAME_H frame; a
                // single-line name gets height 18.
                if (str.IndexOf('\n') != -1)
                {
                    m_fname.VariableWindow(0, 142, MONSTER_NAME_H, 4);
                }
                else
                {
                    m_fname.VariableWindow(0, 142, 18, 4);
                }
                //----------------------
                // フレ情報取得
                w = m_item.Receive();
                for (int i = 0; i < m_size.Length; i++)
                {
                    m_size[i] = w[i] * MONSTER_SIZE_BIAS;
                }
                // The low 16 bits come from w[4] and the high 16 bits from w[5]. Each set bit
                // selects a character index, so w[4] = 5 with w[5] = 0 selects characters 0 and 2.
                uint bits = (uint)(w[4] | w[5] << 16);
                
                // The loop ends once bit shifts past bit 31 to zero, so all 32 positions are
                // checked.
                for (uint bit = 1, chara = 0; bit != 0; bit <<= 1, chara++)
                {
                    if ((bits & bit) != 0)
                    {
                        Vector3 charaPos = NativeManager.GetMeshChara((int)chara).m_chara.position;
                        //---------------------
                        // スクリーン座標に変換
                        charaPos = MainLoop.m_camera.WorldToScreenPoint(charaPos);
                        // The character's world position is projected through the main camera to
                        // screen space, then back into the touch pad camera's world space.
                        charaPos = TouchPad.m_camera.ScreenToWorldPoint(charaPos);
                        //---------------------

                        //描画範囲
                        if (min > charaPos.x) min = charaPos.x;
                        if (max < charaPos.x) max = charaPos.x;
                        // min and max track the x spread of all selected characters, while m_yPos
                        // keeps the z of the last selected one.
                        m_yPos = charaPos.z;
						//-----------------
						switch (code)
						{
							// Code 2 places a mark at offset 0 and code 3 at offset 20; code 1
							// places none.
							case 2:
								m_markList.SetMark(m_id, charaPos.x, 0);
								break;
							case 3:
								m_markList.SetMark(m_id, charaPos.x, 20);
								break;
						}
                    }
                }
                //マーカー位置
                float baseY = m_yPos + MONSTER_NAME_Y_OFFSET;

                // The centre x is the midpoint of the spread, so min -50 and max 30 give -10.
                m_center.Set(min + (max - min) * .5f, 0, baseY);
                m_frameHeight = Math.Abs(m_size[1] - m_size[2]);
                // The raised name position sits one frame height, |m_size[1] - m_size[2]|, above
                // the baseline. Toggle switches between the two positions.
                m_nameYpos = baseY + m_frameHeight;
            }
            else
            {
                m_fname.gameObject.SetActiveRecursively(false);
            }
        }
    }
    #endregion
    /// <summary>
    /// 状態異常用
    /// </summary>

    #region Status
    public class StatusIconChanger : MenuParts.IBase
    {
        /// <param name="target">切り替える対象の material</param>
        /// <param name="sinidoku">死毒アイコンの material</param>
        /// <param name="noroi">呪いアイコンの material</param>
        public StatusIconChanger(Material target, MenuParts.IBase sinidoku, MenuParts.IBase noroi)
        {
            m_intChanger = delegate(int value)
            {//状態異常切り替え
                // Bits 0-1 go to the first icon unchanged, bit 2 becomes 0 or 3 for the second
                // icon, and bits 16 and up index s_colorList. For example, 0x10006 gives 2, 3 and
                // colour 1.
                sinidoku.m_intChanger(value & 3);
                noroi.m_intChanger(((value >> 2) & 1) * 3);
                target.color = MenuParts.s_colorList[value >> 16];
            };
        }
    }
    #endregion
    /// <summary>
    /// （100の位と10の位と1の位）
    /// 16進数で100の位まで、
    /// 10進数だと1000?までしか表現できないだめだ、、
    /// とりあえず、2位数までにしよう。
    /// </summary>
    #region itemNumCTRL
    struct NAME_BUTTON_PARAM
    {
        public short num;
        public float start;
        public float diffy;

        public NAME_BUTTON_PARAM(
            short num,
            float start,
            float diffy)
        {
            this.num = num;
            this.start = start;
            this.diffy = diffy;
        }
    }

    class ItemNumCTRL : MenuParts.IBase
    {
        MenuParts.IBase.IntChanger m_num2;
        MenuParts.IBase.IntChanger m_num1;
        public ItemNumCTRL(MenuParts.IBase.IntChanger num2,MenuParts.IBase.IntChanger num1)
        {
            m_num2 = num2;
            m_num1 = num1;
            m_intChanger = Changer;
        }

        /// <summary>
        /// For values above 1, the tens and ones digits are each multiplied by 16, and a zero tens
        /// digit sends 1 instead. So 47 sends 64 and 112, 7 sends 1 and 112, and 123 sends 32 and
        /// 48 because hundreds are dropped. Values 0 and 1 send 1 to both.
        /// </summary>
        private void Changer(int value)
        {//ここで、アイテム番号のテクスチャ切り替え
            if (value > 1)
            {
                int tens = (value / 10) % 10;
                int ones = (value) % 10;
                m_num2(tens == 0 ? 1 : tens * 16);
                m_num1(ones * 16);
            }
            else
            {
                m_num2(1);
                m_num1(1);
            }
        }
    }
    #endregion
    #region icityMap
    /// <summary>
    /// 仲間アイコンの親になるオブジェクト
    /// </summary>
    public class ICityMap : MenuParts.IBase
    {
        public Transform m_self;

        public ICityMap(MenuPortItem item, MenuParts posf, Transform root)
        {
            //-------------

            m_stringChanger = delegate(string value)
            {
                MenuParts map;

                map = MenuParts.CreateFromTexture("Menu/map/" + value,true,0.75f);
                map.Build(0,0,2,12,-2);
                map.transform.localScale = new Vector3(0.99f, 0.99f, 0.99f);
                map.transform.parent = root.transform;
                posf.transform.parent = map.transform;
                item.AddParts(map);

                m_self = map.transform;
            };
        }
    }

    struct MAP_DIFF
    {
        public string m_fname;
        public int m_x, m_y;
        public int m_width;
        public MAP_DIFF(string fname, int x, int y, int width)
        {
            m_fname = fname;
            m_x = x;
            m_y = y;
            m_width = width;
        }
        /// <summary>
        /// Copies RGB triples from the resource into dest, treating dest as rows 1024 pixels wide.
        /// It writes m_width pixels per row from (m_x, m_y) and moves down one row until the source
        /// is used up, leaving alpha untouched. For example, (10, 2) starts at index 2058.
        /// </summary>
        public void Apply(Color32[] dest)
        {
            var txWork = Resources.Load("Menu/map/" + m_fname) as TextAsset;
            byte[] src = txWork.bytes;
            int xy = m_y * 1024 + m_x;
            int srcIndex;

            Resources.UnloadAsset(txWork);

            srcIndex = 0;
            // The source must hold a whole number of rows of 3 * m_width bytes, because a partial
            // row would read past its end.
            while (srcIndex < src.Length)
            {
                int w = 0;
                int pos = xy;

                while (w < m_width)
                {
                    dest[pos].r = src[srcIndex++];
                    dest[pos].g = src[srcIndex++];
                    dest[pos].b = src[srcIndex++];
                    w++;
                    pos++;
                }
                xy += 1024;
            }
            src = null;
        }
    }
    #endregion
    /// <summary>
    /// ベット文章変換
    /// </summary>
    #region IBetText
    public class IBetText : MenuParts.IBase
    {
        public IBetText(TextMesh textMesh)
        {
            // Replaces the tokens @0 to @7 with rich-text colour tags, where @0 closes a tag. For
            // example, "@5Win@0" becomes "<color=#ff4242ff>Win</color>".
            m_stringChanger = delegate(string text)
            {
                var sb = new System.Text.StringBuilder(text,text.Length + (1*600));

                for (int i = 0; i < 8; i++)//8色
                {
                    sb.Replace(s_replace[i, 0], s_replace[i, 1]);
                }
                textMesh.text = sb.ToString();
            };
        }

        static private string[,] s_replace = new string[,]
       {
            { "@0","</color>" },
            { "@1","<color=#ff84ffff>" },
            { "@2", "<color=#31ceffff>" },
            { "@3", "<color=#84ff84ff>" },
            { "@4", "<color=#ffc542ff>" },
            { "@5", "<color=#ff4242ff>" },
            { "@6","<color=#4280ffff>" },
            { "@7","<color=#ffff00ff>" }
       };
    }
    #endregion

    /// <summary>
    /// This delegate matches the signature shared by every Make_ method.
    /// </summary>
    private delegate MenuPortItem Make_FUNC(short port, short type);
}
