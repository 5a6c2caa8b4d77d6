/*
 * Exchanges per-frame data with a native game core through shared buffers and applies the commands
 * it returns to Unity objects. Init hands the four buffers to the native side through
 * NativeCall.GameInit. Each Update queues events (camera position, finished animations) into
 * m_input, ends them with -1 and calls NativeCall.GameUpdate. It then reads back a command stream
 * of ints from m_output and floats from m_output_float, dispatching each command id through
 * m_cmd_tbl until a negative id. Every handler pulls its own arguments in a fixed order, and slot
 * arrays keep loaded characters, icons, meshes and models between frames.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using UnityEngine;

static class NativeManager
{
	/// <summary>
	/// Handlers take no parameters and read their arguments from the output streams. A command id
	/// is used directly as an index into m_cmd_tbl, so the table's order is the protocol and must
	/// match the native side.
	/// </summary>
	delegate void NativeCmd();
	/// <summary>
	/// Event ids written into m_input by Update, each followed by its payload ints.
	/// </summary>
	const int ID_CAMERA_XYZ = 0x0000;
	const int ID_ANIM_END = 0x0001;

	// コマンド表
    static NativeCmd[] m_cmd_tbl = new NativeCmd[]
    {
		cmd_fld_load,
		cmd_fld_color,
		cmd_fld_alpha,
		cmd_fld_pos,
		cmd_fld_rot,
		cmd_fld_common_anim,
		cmd_fld_event_anim,
		cmd_fld_on_off,
		cmd_fld_etc,
		cmd_back_color,
		cmd_fade,
		cmd_camera,
		cmd_camera_sub,
		cmd_chara_load,
		cmd_chara,
		cmd_chara_on_off,
		cmd_chara_shadow,
		cmd_chara_sleep_pose,
		cmd_chara_sleep_near,
		cmd_chara_pose,
		cmd_rise_icon_load,
		cmd_rise_icon,
		cmd_mesh_load,
		cmd_mesh,
		cmd_mesh_on_off,
		cmd_mesh_shader,
		cmd_mesh_color,
		cmd_mesh_tex_offset,
		cmd_mesh_ortho,
		cmd_field_load,
		cmd_field,
		cmd_field_symbol,
		cmd_field_scale,
		cmd_fbx_load,
		cmd_fbx,
		cmd_map_color_rate,
		cmd_screen_effect,
		cmd_se_play,
		cmd_se_stop,
		cmd_bgm,
		cmd_particle,
	};

    /// <summary>
    /// Set from bits 8 and up of the cmd_fld_load argument; cmd_field_load resets it to 0.
    /// </summary>
    static int m_camera_mode = 0;
    /// <summary>
    /// Set by cmd_camera. Update reads it before GameUpdate to send the camera position and again
    /// after the commands to choose a full billboard refresh.
    /// </summary>
    static int m_camera_flag = 0;
    static int[] m_input = new int[1024];
    static int[] m_output = new int[8192];
    static float[] m_output_float = new float[8192];
    /// <summary>
    /// Pointers to ANSI strings, indexed by the low byte of the cmd_fld_load argument.
    /// </summary>
    static IntPtr[] m_string = new IntPtr[32];
    public static FldObject m_fld = new FldObject();
    /// <summary>
    /// True while m_fld holds a loaded map; it gates Term, animation-end checks, m_fld.Update and
    /// where cmd_map_color_rate sends its color.
    /// </summary>
    static bool m_fld_load = false;
    /// <summary>
    /// Reset to -1 on each map load; the value 0 turns on the extra positioning step at the end of
    /// Update.
    /// </summary>
    static int m_fld_etc = -1;
    /// <summary>
    /// Animations awaiting an end event: values below 4096 are map common animation numbers, and
    /// values with bit 4096 are model slot numbers from cmd_fbx.
    /// </summary>
    static List<int> m_anim_list = new List<int>();

	// ゲーム情報取得
    public static void Init()
    {
        NativeCall.GameInit(m_input, m_output, m_output_float, m_string);
    }
    public static void ResetNativePacket()
    {
        NativeCall.ResetNativePacket(m_input, m_output, m_output_float, m_string);
    }

    /// <summary>
    /// Cursors into m_input, m_output and m_output_float; Update resets all three after GameUpdate.
    /// </summary>
    static int m_input_offset = 0;
    static int m_output_offset = 0;
    static int m_float_offset = 0;

	static Chara[] m_chara = new Chara[40];
	static Riseup[] m_rise = new Riseup[16];
	/// <summary>
	/// Update only hides and billboards the first 24 of these 40 slots.
	/// </summary>
	static MeshChara[] m_dssa = new MeshChara[40];
	static FbxObject[] m_model = new FbxObject[16];

	static void cmd_fld_load()
	{
		// Low byte selects the map name string, bits 8 and up give the camera mode. Example:
		// 0x0203 gives mode 2 (InitCamera(0), fixed camera) and string 3.
		int i = GetInt();

		// カメラモード
		int cm = i >> 8;
		m_camera_mode = cm;
		Global.InitCamera(cm & 1);
		if (cm == 2) { // ＥＸバトルは固定カメラ
			SceneCamera.SetTargetCamera(false);
		}

		// Characters are dropped before the new map loads; later cmd_chara_load calls refill the
		// slots.
		CharaTerm();

		string map_name = "map/" + GetString(i & 255);
		Debug.Log("map_name = ["+map_name+"] : "+cm);
        if (m_fld_load)
        {
            m_fld.Term();
        }
        // Pending animation ids refer to the previous map, so they are discarded.
        m_anim_list.Clear();
		m_fld.Load(map_name);
		m_fld_load = true;
		m_fld_etc = -1;
		// ＳＤバトルのサイズを調整
		if (cm == 1) {
			m_fld.SetDispScale(6,6,6);
		}

		BackColor.SetColor(m_fld.GetMapEtc().bg_color, 0);

		Chara.SetSleepNear(0,0);
		Chara.SetPriorityShader(0);

		Cleaner.Cleaning();
	}

	static void cmd_fld_etc()
	{
		int i = GetInt();
		// Bit 30 sets the priority shader and bit 29 calls FixProblems, both with the low 16 bits.
		// Any other value is stored whole, so 0 enables the special positioning step in Update.
		if (btst(i,1<<30)) {
			Chara.SetPriorityShader(i&65535);
		} else if (btst(i,1<<29)) {
			m_fld.FixProblems(i&65535);
		} else {
			m_fld_etc = i;
		}
	}

	static void cmd_field_load()
	{
		int i = GetInt();
		Debug.Log("cmd_field_load("+i+")");
		// A positive value starts field mode, unloading any map and returning the camera to mode
		// 0; zero or below releases the field. Both paths clear characters.
		if (i > 0) {
			if (m_fld_load) {
				m_fld_load = false;
				m_fld.Term();
			}
			if (m_camera_mode != 0) {
				// フィールドのときはカメラモードを通
				m_camera_mode = 0;
				Global.InitCamera(0);
			}
			Field.Init();
		} else {
			Field.Release();
		}

		CharaTerm();

		Cleaner.Cleaning();
	}

	static void cmd_field()
	{
		// Layout: startX, startY, width, a count, then that many ints copied straight from
		// m_output, then two floats. Array.Copy bypasses GetInt, so the cursor is advanced by
		// hand.
		int startX = GetInt();
		int startY = GetInt();
		int width = GetInt();
		int[] idx = new int[GetInt()];
		Array.Copy(m_output,m_output_offset,idx,0,idx.Length);
		m_output_offset += idx.Length;

		float x = GetFloat();
		float z = GetFloat();
		Field.SetPosition(x,z);
		Field.SetIndexList(startX,startY,width,idx);
	}

	static void cmd_field_symbol()
	{
		int c = GetInt();
		// Below 32768 the low byte is the symbol, c>>8 the second argument, and three floats
		// follow. At 32768 and above, bit 4096 reads scale and priority floats; otherwise bit
		// 16384 gives visibility. Example: 49157 shows symbol 5.
		if (c < 32768) {
			float x = GetFloat();
			float y = GetFloat();
			float z = GetFloat();
			Field.SetSymbol(c&255,c>>8,x,y,z);
			Field.SetSymbolVisible(c&255,true);
		} else if (btst(c,4096)) {
			Field.SetSymbolScale(c&255,GetFloat());
			Field.SetSymbolPrio(c&255,GetFloat());
		} else {
			Field.SetSymbolVisible(c&255,btst(c,16384));
		}
	}

	static void cmd_field_scale()
	{
		int c = GetInt();
		// A non-negative value is a character slot to float; a negative one reads a scale float.
		if (c >= 0) {
			Field.SetFloatingObject(m_chara[c].m_chara);
		} else {
			Field.SetScale(GetFloat());
		}
	}

	static void cmd_fld_common_anim()
	{
		int i = GetInt();
		// Low 16 bits are the animation, the rest the second argument; only values of 2 or more
		// are tracked for an end event.
		m_fld.SetCommonAnimation(i&65535,i>>16);
		Debug.Log("SetCommonAnimation("+(i&65535)+") num = "+(i>>16));
		if ((i>>16) < 2) {
			return;
		}
		m_anim_list.Add(i&65535);
	}

	static void cmd_fld_event_anim()
	{
		int i = GetInt();
		// Values from 16384 up carry a camera number in their low 14 bits.
		if (i < 16384) { // eventAnim
			m_fld.SetEventAnimation(i);
		} else { // cameraAnim
			m_fld.SetCameraNo(i&16383,0);
		}
		Debug.Log("SetEventAnimation("+i+") num = "+m_fld.GetEventAnimationNum());
	}

	static void cmd_fld_alpha()
	{
		int i = GetInt();
		// Low 16 bits, bits 16 to 23 and bits 24 up become the three arguments.
		m_fld.SetMapObjAlpha(i&65535,i>>16&255,i>>24);
	}

	static void cmd_fld_pos()
	{
		int i = GetInt();
		m_fld.SetMapObjPos(i,GetVector3());
	}

	static void cmd_fld_rot()
	{
		int i = GetInt();
		Vector3 v3;
		v3.x = GetFloat();
		v3.y = GetFloat();
		// Only X and Y are read; Z rotation is always 0.
		v3.z = 0;
		m_fld.SetMapObjRot(i,v3);
	}

	static void cmd_fld_on_off()
	{
		int i = GetInt();
		m_fld.SetMapObjOnOff(i&65535,i>>16);
	}

	static void cmd_fld_color()
	{
		m_fld.calculateExecSepia();
	}

	///////////////////////////////////////////////
	// キャラクターコマンド

	static void cmd_chara_load()
	{
		// Slot, then id. A non-negative id creates a character, and bit 4096 of the id makes it a
		// hidden field-mode character. A negative id releases the slot.
		int slot = GetInt();
		int c = GetInt();
		if (c >= 0) {
			Chara chara = new Chara(c);
			if (btst(c,4096)) {
				chara.m_billboard_request = false;
				chara.SetFieldMode();
				chara.SetVisible(false);
			}
			m_chara[slot] = chara;
		} else {
			m_chara[slot].Release();
			m_chara[slot] = null;
		}
	}

	static void cmd_chara()
	{
		int i = GetInt();
		// Low byte is the slot. Flag bits 2048 to 32768 each add an argument group read in this
		// order: scale, RGBA, position, pattern, field position. Arguments are read even when the
		// slot is empty, which keeps both streams aligned.
		Chara chara = m_chara[i&255];
		if (btst(i,2048)) {
			float scale = GetFloat();
			if (chara != null) {
				chara.SetScale(scale);
			}
		}
		if (btst(i,4096)) {
			Color color;
			color.r = GetFloat();
			color.g = GetFloat();
			color.b = GetFloat();
			color.a = GetFloat();
			if (chara != null) {
				chara.SetColor(color);
			}
		}
		if (btst(i,8192)) {
			Vector3 v3 = GetVector3();
			if (chara != null) {
				chara.SetPosition(v3);
				// Requests a billboard update so Update re-faces the character even when the
				// camera did not move.
				chara.m_billboard_request = true;
			}
		}
		if (btst(i,16384)) {
			int pat = GetInt();
			if (chara != null) {
				chara.SetPattern(pat&255, pat>>8);
			}
		}
		if (btst(i,32768)) {
			Vector3 v3 = GetVector3();
			if (chara != null) {
				chara.SetFieldPosition(v3);
			}
		}
	}

	static void cmd_chara_on_off()
	{
		Chara chara = m_chara[GetInt()];
		chara.SetVisible(GetInt() == 0 ? false : true);
	}

	static void cmd_chara_shadow()
	{
		int i = GetInt();
		Chara chara = m_chara[i&255];
		// Mask 768 means "bit 8 or 9 present" and bit 8 is the value. Example: 515 hides the
		// shadow of slot 3. Mask 3072 and bit 1024 work the same way.
		if (btst(i,768)) {
			chara.SetShadowVisible(btst(i,256));
		}
		if (btst(i,3072)) {
			chara.SetSeparateShadow(btst(i,1024));
		}
		if (btst(i,4096)) {
			chara.SetShadowPosition(GetVector3());
		}
		if (btst(i,8192)) {
			chara.SetShadowAlpha(GetFloat());
		}
		if (btst(i,16384)) {
			chara.SetFieldShadowPosition(GetVector3());
		}
	}

	static void cmd_chara_sleep_pose()
	{
		int i = GetInt();
		Chara chara = m_chara[i&255];
		// Same present/value pattern as the shadow bits; the direction comes from bits 12 and up.
		if (btst(i,768)) {
			chara.SetSleepPose(btst(i,256));
		}
		if (btst(i,1024)) {
			chara.SetSleepDir(i>>12);
		}
	}

	static void cmd_chara_sleep_near()
	{
		Chara.SetSleepNear(GetInt(),GetInt());
	}

	static void cmd_chara_pose()
	{
		int i = GetInt();
		m_chara[i&255].SetTexture(i>>8);
	}

	///////////////////////////////////////////////
	// FBX コマンド

	static void cmd_fbx_load()
	{
		int slot = GetInt();
		int fbx = GetInt();
		Debug.Log("cmd_fbx_load("+slot+") : "+fbx);
		if (fbx >= 0) {
			// New models start rotated 180 degrees around Y.
			m_model[slot] = new FbxObject(fbx);
			m_model[slot].SetRotation(new Vector3(0,180,0));
		} else {
			m_model[slot].Release();
			m_model[slot] = null;
		}
	}

	static void cmd_fbx()
	{
		int i = GetInt();
		FbxObject model = m_model[i&255];
		// Same 768 visibility pattern, then optional scale, color, position, rotation and
		// animation. Starting an animation queues slot|4096 so Update can report its end.
		if (btst(i,768)) {
			model.SetVisible(btst(i,256));
		}
		if (btst(i,2048)) {
			model.SetScale(GetVector3());
		}
		if (btst(i,4096)) {
			Color color;
			color.r = GetFloat();
			color.g = GetFloat();
			color.b = GetFloat();
			color.a = GetFloat();
			model.SetColor(color);
		}
		if (btst(i,8192)) {
			model.SetPosition(GetVector3());
		}
		if (btst(i,16384)) {
			model.SetRotation(GetVector3());
		}
		if (btst(i,32768)) {
			model.PlayAnimation(GetInt());
			m_anim_list.Add((i&255)|4096);
		}
	}

	///////////////////////////////////////////////
	// 上昇気流コマンド

	static void cmd_rise_icon_load()
	{
		int slot = GetInt();
		int rise = GetInt();
		// Only slots below 16 are stored, and slots 15 and above also switch pad blinking.
		// Example: slot 20 with rise 3 only turns blinking on.
		if (slot < 16) {
			if (rise >= 0) {
				m_rise[slot] = new Riseup(rise);
			} else {
				m_rise[slot].Release();
				m_rise[slot] = null;
			}
		}
		if (slot >= 15) {
			TouchPad.SetPadBlink(rise >= 0);
		}
	}

	static void cmd_rise_icon()
	{
		// Reads slot, position and one alpha float; RGB stays white.
		Riseup rise = m_rise[GetInt()];
		rise.SetPosition(GetVector3());
		Color color;
		color.r = 1;
		color.g = 1;
		color.b = 1;
		color.a = GetFloat();
		rise.m_material.color = color;
		rise.m_billboard_request = true;
	}

	///////////////////////////////////////////////
	// メッシュコマンド

	static void cmd_mesh_load()
	{
		int slot = GetInt();
		int dssa = GetInt();
		if (dssa >= 0) {
			// Ids of 1000 and above pass 3 as the second argument, others pass 1.
			m_dssa[slot] = new MeshChara(dssa, dssa>=1000 ? 3 : 1);
			m_dssa[slot].m_material.color = new Color(1,1,1,1);
		} else {
			m_dssa[slot].Release();
			m_dssa[slot] = null;
		}
	}

	static void cmd_mesh()
	{
		// Reads slot, position and a vertex count. Each vertex has UV and XYZ floats, and an alpha
		// int is read on every fourth vertex and shared by that group. Then num*6/4 indices are
		// copied raw, e.g. 8 vertices give 12 indices.
		MeshChara dssa = m_dssa[GetInt()];
		dssa.SetPosition(GetVector3());
		int num = GetInt();
		Vector3[] vertices = new Vector3[num];
		Vector2[] uv = new Vector2[num];
		Color32[] colors = new Color32[num];
		Color32 clr = Color.white;
		for (int i = 0; i < num; i++){
			uv[i].x = GetFloat();
			uv[i].y = GetFloat();
			vertices[i].x = GetFloat();
			vertices[i].y = GetFloat();
			vertices[i].z = GetFloat();
			if ((i & 3) == 0){
				clr.a = (byte)GetInt();
			}
			colors[i] = clr;
		}
		int[] tri = new int[num * 6 / 4];
	    Array.Copy(m_output, m_output_offset, tri, 0, tri.Length);
	    m_output_offset += tri.Length;

		Mesh m = dssa.m_mesh2;
		m.Clear();
		m.vertices = vertices;
		m.uv = uv;
		m.colors32 = colors;
		m.triangles = tri;

		// Swaps meshes: the filter shows the newly filled one, and m_mesh2 takes the old one for
		// the next call.
		dssa.m_mesh2 = dssa.m_meshFilter.mesh;
		dssa.m_meshFilter.mesh = m;

		// Update hides the first 24 meshes before running commands, so they show only in frames
		// that send cmd_mesh or a visible cmd_mesh_on_off.
		dssa.SetVisible(true);
	}

	static void cmd_mesh_on_off()
	{
		MeshChara dssa = m_dssa[GetInt()];
		dssa.SetVisible(GetInt() == 0 ? false : true);
	}

	static void cmd_mesh_shader()
	{
		int i = GetInt();
		m_dssa[i&255].SetShader(i>>8);
	}

	static void cmd_mesh_color()
	{
		MeshChara dssa = m_dssa[GetInt()];
		Vector3 v3;
		v3.x = GetFloat();
		v3.y = GetFloat();
		v3.z = GetFloat();
		Color color;
		color.r = v3.x;
		color.g = v3.y;
		color.b = v3.z;
		color.a = 1;
		dssa.SetColor(color);
	}

	static void cmd_mesh_tex_offset()
	{
		// The floats come before the slot int, which works because ints and floats have separate
		// cursors.
		float tx = GetFloat();
		float ty = GetFloat();
		MeshChara dssa = m_dssa[GetInt()];
		dssa.SetTextureOffset(tx,ty);
	}

	static void cmd_mesh_ortho()
	{
		MeshChara dssa = m_dssa[GetInt()];
		dssa.m_chara.gameObject.layer = 11; // エフェクトレイヤー
	}

	///////////////////////////////////////////////
	// カメラコマンド

	static void cmd_camera()
	{
		// Bits 1, 2 and 4 select position, target and angle vectors; the flag is set even if none
		// is present.
		int c = GetInt();
		if (btst(c,1)) {
			SceneCamera.SetPosition(GetVector3());
		}
		if (btst(c,2)) {
			SceneCamera.SetTarget(GetVector3());
		}
		if (btst(c,4)) {
			SceneCamera.SetAngleDeg(GetVector3());
		}
		m_camera_flag = 1;
	}

	static void cmd_camera_sub()
	{
		// Bit 128 turns the target camera off.
		int c = GetInt();
		if (btst(c,1)) {
			SceneCamera.SetNear(GetFloat());
		}
		if (btst(c,2)) {
			SceneCamera.SetFar(GetFloat());
		}
		if (btst(c,4)) {
			SceneCamera.SetFOV2(GetFloat());
		}
		if (btst(c,16)) {
			SceneCamera.SetYOffset(GetFloat());
		}
		if (btst(c,32)) {
			SceneCamera.SetLookDownAdjust(GetFloat());
		}
		if (btst(c,128)) { // ターゲットカメラのみ
			SceneCamera.SetTargetCamera(false);
		}
	}

	///////////////////////////////////////////////
	// フェードコマンド

	static void cmd_fade()
	{
		// Low 11 bits are the speed and bit 16384 picks the front layer. Bit 4096 fades out,
		// colored with 2048 (three floats), white with 8192, otherwise black; without it, fade in.
		// Example: 4126 fades out black at speed 30.
		int i = GetInt();
		Fade.SetLayer(btst(i,16384) ? Fade.frontLayerNo : Fade.bgLayerNo);
		int spd = i & 2047;
		if (btst(i,4096)) {
			if (btst(i,2048)) {
				Color color;
				color.r = GetFloat();
				color.g = GetFloat();
				color.b = GetFloat();
				color.a = 1;
				Fade.SetFadeOutColor(spd,color);
			} else if (btst(i,8192)) {
				Fade.SetFadeOutWhite(spd);
			} else {
				Fade.SetFadeOutBlack(spd);
			}
		} else {
			Fade.SetFadeIn(spd);
		}
	}

	static void cmd_map_color_rate()
	{
		Color color;
		color.r = GetFloat();
		color.g = GetFloat();
		color.b = GetFloat();
		color.a = 1;
		// A loaded map gets the tint, otherwise the field does.
		if (m_fld_load) {
			m_fld.SetMaterialColor(color);
		} else {
			Field.SetColor(color);
		}
	}

	static void cmd_back_color()
	{
		Color ex_color;
		ex_color.r = GetFloat();
		ex_color.g = GetFloat();
		ex_color.b = GetFloat();
		ex_color.a = 1;
		Color in_color;
		in_color.r = GetFloat();
		in_color.g = GetFloat();
		in_color.b = GetFloat();
		in_color.a = 1;
		BackColor.SetColor(ex_color,in_color,0);
	}

	///////////////////////////////////////////////
	// スクリーンエフェクト

	static void cmd_screen_effect()
	{
		Debug.Log("cmd_screen_effect()");
		Capture.ScreenEffect(GetInt());
	}

	///////////////////////////////////////////////
	// サウンドコマンド

	static void cmd_se_play()
	{
		Sound.PlaySE(GetInt());
	}

	static void cmd_se_stop()
	{
		Sound.StopSE(GetInt());
	}

	static void cmd_bgm()
	{
		int i = GetInt();
		// Values from 16384 up stop BGM using their low 14 bits.
		if (i < 16384) {
			Sound.PlayBGM(i);
		} else {
			Sound.StopBGM(i&16383);
		}
	}

	///////////////////////////////////////////////
	// パーティクルコマンド

	static void cmd_particle()
	{
		int i = GetInt();
		// Low byte picks the function; it receives the whole word, upper bits included.
		ParticleSystem.s_funcs[i&255](i);
	}



	///////////////////////

	public static MeshChara GetMeshChara(int index) {
		return m_dssa[index];
	}
	public static void ReleaseStage()
	{
        // Same teardown as cmd_fld_load and cmd_field_load use, without loading anything new.
        if (m_fld_load)
        {
            m_fld_load = false;
            m_fld.Term();
        }
        CharaTerm();

        Cleaner.Cleaning();
    }

    static bool btst(int value, int mask)
    {
        return (value & mask) != 0;
    }

    public static void SetInt(int i)
    {
        // Appends to the event buffer sent with the next GameUpdate.
        m_input[m_input_offset++] = i;
    }
    static int GetInt()
    {
        return m_output[m_output_offset++];
    }
    /// <summary>
    /// Public counterparts that read from the same cursors as the private ones.
    /// </summary>
    public static int GetIntEx()
    {
        return m_output[m_output_offset++];
    }
    static float GetFloat()
    {
        return m_output_float[m_float_offset++];
    }
    public static float GetFloatEx()
    {
        return m_output_float[m_float_offset++];
    }
    static string GetString(int i)
    {
        return Marshal.PtrToStringAnsi(m_string[i]);
    }

    static void CharaTerm()
    {
        for (int i = 0; i < m_chara.Length; i++){
            if (m_chara[i] != null){
				m_chara[i].Release();
				m_chara[i] = null;
            }
        }
	}

	/// <summary>
	/// Reads X, Y, Z in that order from the float stream.
	/// </summary>
	static Vector3 GetVector3()
	{
		Vector3 v3;
		v3.x = GetFloat();
		v3.y = GetFloat();
		v3.z = GetFloat();
		return v3;
	}

	public static void Update()
	{
		// カメラ座標をPVRにシステム上のみで送る為の処理
		if (m_camera_flag > 0) {
			// Cleared before the commands run, so a cmd_camera this frame sets it again for the
			// billboard step below.
			m_camera_flag = 0;
			SetInt(ID_CAMERA_XYZ);
			// Sent as fixed point times 4096 with Z negated; x = 1.5 becomes 6144.
			SetInt((int)(SceneCamera.s_camera_pos.x * 4096));
			SetInt((int)(SceneCamera.s_camera_pos.y * 4096));
			SetInt((int)(SceneCamera.s_camera_pos.z * -4096));
		}

		// アニメーションの終了通知
		if (m_fld_load) {
			List<int> list = null;
			// Ended ids are collected and removed after the loop, since removing during foreach
			// would throw.
			foreach (int i in m_anim_list) {
				bool ended = false;
				if (i < 4096) {
					if (m_fld.IsCommonAnimationEnd(i) != 0) {
						ended = true;
					}
				} else if (m_model[i&255] != null) {
					ended = m_model[i&255].IsEndAnimation();
				}
				if (ended) {
					if (list == null) {
						list = new List<int>();
					}
					list.Add(i);
					SetInt(ID_ANIM_END);
					SetInt(i);
				}
			}
			if (list != null) {
				foreach (int i in list) {
					m_anim_list.Remove(i);
				}
			}
		}

		// 終端コード埋めて コマンド情報をゲーム本体に送る
		SetInt(-1);
        // m_output[0] carries Global.Flag to the native side, and the first int read afterwards is
        // the new flag.
        m_output[0] = Global.Flag;
		NativeCall.GameUpdate(TouchPad.m_press, TouchPad.m_toggle);

		// コマンド呼び出し
		m_output_offset = 0;
		// Reading restarts at index 0, and the next frame's events are written from index 0.
		m_float_offset = 0;
		m_input_offset = 0;
		Global.Flag = GetInt();
		for (int i = 0; i < 24; i++) {
			if (m_dssa[i] != null) {
				m_dssa[i].SetVisible(false);
			}
		}
		// Any negative id ends the stream.
		for (;;) {
			int cmd = GetInt();
			if (cmd < 0){
				break;
			}
			m_cmd_tbl[cmd]();
		}

		// 1/30hz : カメラが動いているとき
		// 1/60hz : カメラが動いていないとき or 座標を請求しているとき
		if (m_camera_flag > 0) {
			// When the camera moved, every character and icon is re-faced; otherwise only those
			// that requested it.
			SceneCamera.Update();
			Chara.UpdateBillboardShadows();
			foreach (Chara chara in m_chara) {
				if (chara != null) {
					chara.SetBillboard();
				}
			}
			foreach (Riseup rise in m_rise) {
				if (rise != null) {
					rise.SetBillboard();
				}
			}
		} else {
			foreach (Chara chara in m_chara) {
				if (chara != null && chara.m_billboard_request) {
					chara.SetBillboard();
				}
			}
			foreach (Riseup rise in m_rise) {
				if (rise != null && rise.m_billboard_request) {
					rise.SetBillboard();
				}
			}
		}

		for (int i = 0; i < 24; i++) {
			if (m_dssa[i] != null) {
				m_dssa[i].SetBillboard();
			}
		}

		if (m_fld_load) {
			m_fld.Update();
			// Places character 0 relative to map object 38, offsetting 0.3 along its up axis. When
			// that offset's Z is positive, Y is scaled by z/0.212 and the point is pushed forward;
			// e.g. z = 0.212 leaves Y unchanged and moves it 0.15 forward.
			if (m_fld_etc == 0) { // 聚楽第、三日月ビルボード付き
				Transform t = m_fld.m_map_objs[38].model;
				if (t != null) {
					Vector3 v3 = t.rotation * Vector3.up * 0.3f;
					Vector3 pos = t.position;
					if (v3.z >= 0.0001f) {
						v3.y = v3.y * v3.z / 0.212f;
						pos += v3;
						pos += t.rotation * Vector3.forward * (v3.z*0.15f/0.212f);
					}
					if (m_chara[0] != null) {
						m_chara[0].SetPosition(pos);
						m_chara[0].SetBillboard();
					}
				}
			}
		}

		// Sound gets its system update only while the BGM state is non-zero.
		if (Sound.s_bgmState != 0) {
			Sound.SystemUpdate();
		}
	}
}
