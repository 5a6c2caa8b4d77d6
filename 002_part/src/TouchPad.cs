/*
 * Turns a single on-screen touch into a bitmask of virtual pad buttons, which other code reads
 * through the static fields m_press and m_toggle. Each frame, RawPads copies the first touch into
 * a RawPad, which tracks the held state and a one-frame start edge. TouchPad's factUpdate then
 * casts a camera ray through the touch point and steps the ePadState machine, which decides
 * whether the press belongs to a button, the rotation bar, the movement ring, the debug collider
 * or empty space. While the touch is held, the current state builds that frame's bits; on release,
 * the state produces release-only results and resets to NONE. Awake stores the instance in l_self
 * for the static methods, and Start creates the buttons before installing factUpdate.
 */
using UnityEngine;

/// <summary>
/// タッチパッド
/// </summary>
public class TouchPad : MonoBehaviour
{
    /// <summary>
    /// Update and FixedUpdate each call one of these. Both start as the empty noworkMethod, and
    /// Start replaces exactly one of them with factUpdate.
    /// </summary>
    private delegate void UpdateMethod();
    
    /// <summary>
    /// Gesture state kept in l_state. It is chosen from NONE on the first pressed frame, advanced
    /// on later pressed frames, and set back to NONE on every released frame.
    /// </summary>
    public enum ePadState
    {
        NONE,
        MOVE_BEGIN,
        MOVE,
        MOVE_BEGIN2,
        MOVE2,
        ROT_OR_FLICK,
        KEY,
        ROT_L,
        ROT_R,
        PRESS_WAIT,
        PPOS,
        ANY,
    };

    // State
    private ePadState l_state = ePadState.NONE;

    /// <summary>
    /// Width of the rotation bar, and also the visible world width that AdjustCameraOrtho produces
    /// (2 × l_orthoImm).
    /// </summary>
    public const float SCREEN_WIDTH_SIZE = 450.0f;

    /// <summary>
    /// One bit per virtual button, so several can be held at once by ORing them into m_press and
    /// m_toggle.
    /// </summary>
    public const int PAD_NONE = 0x00;
    public const int PAD_U    = 0x01;
    public const int PAD_D    = 0x02;
    public const int PAD_L    = 0x04;
    public const int PAD_R    = 0x08;
    public const int PAD_BL   = 0x10;
    public const int PAD_BR   = 0x20;
    public const int PAD_FL   = 0x40;
    public const int PAD_FR   = 0x80;
    public const int PAD_ANY  = 0x100;
    public const int PAD_A    = 0x200;
    public const int PAD_B    = 0x400;
    public const int PAD_X    = 0x800;
    public const int PAD_Y    = 0x1000;
    public const int PAD_START  = 0x2000;
    public const int PAD_SELECT = 0x4000;
    public const int PAD_DEBUG = 0x8000;
    public const int PAD_UDLR = PAD_U | PAD_D | PAD_L | PAD_R;
    public const int PAD_BLR = PAD_BL | PAD_BR;
    public const int PAD_ALL = PAD_UDLR | PAD_BLR;
    /// <summary>
    /// SetPadPos shifts even values (the edges) sideways when the pad is rescaled. The position
    /// button cycles (pos + 1) &amp; 3, so CENTER_LEFT → RIGHT → CENTER_RIGHT → LEFT → CENTER_LEFT.
    /// </summary>
    public const int PAD_POS_LEFT = 0;
    public const int PAD_POS_CENTER_LEFT = 1;
    public const int PAD_POS_RIGHT = 2;
    public const int PAD_POS_CENTER_RIGHT = 3;

    /// <summary>
    /// Half of the visible width. AdjustCameraOrtho sets orthographicSize = 225 / aspect, so
    /// half-width = size × aspect = 225 for any aspect.
    /// </summary>
    public const float l_orthoImm = 225.0f;

    public Collider m_siColDebug;           // デバッグコリジョン
    public Collider m_siColMove;            // 移動コリジョン(アプリケーション座標系)
    public Transform m_siMovePad;           // 移動IconRoot
    public Renderer m_siMoveCurNormal;      // move current normal
    public Transform m_siMoveCurBS;         // move current bs
    public Renderer m_siMoveCurLight;       // move current light
    public Transform m_siMoveDirs;          // move directions
    public Renderer m_siMoveDirLight;       // move directions on
    public Renderer m_siMoveDirNormal;      // move directions normal

    /// <summary>
    /// m_press holds this frame's bits. m_toggle holds the bits that were not in the previous
    /// m_press, plus any m_externalToggle.
    /// </summary>
    public static int m_press = PAD_NONE;
    public static int m_toggle = PAD_NONE;
    /// <summary>
    /// Other code can OR bits in here. They are merged into m_toggle on the next unlocked
    /// factUpdate and then cleared, so they survive locked frames.
    /// </summary>
    public static int m_externalToggle = PAD_NONE;
    /// <summary>
    /// Camera ray through the touch point, refreshed on every pressed frame. GetPressRay and
    /// GetToggleRay hand out whatever factUpdate last stored here.
    /// </summary>
    public static Ray m_pressRay = new Ray();
    public static Camera m_camera;
    /// <summary>
    /// Gates every renderer this class enables. It is only read here.
    /// </summary>
    public static bool m_bVisible = true;
    /// <summary>
    /// Updated only on frames with no touch. m_bToggleESC is true when GetKeyDown reports Escape on
    /// this untouched frame but did not on the previous one.
    /// </summary>
    public static bool m_bPressESC = false;
    public static bool m_bToggleESC = false;
    public static RawPads m_pad = new RawPads();

    private UpdateMethod l_updateMethod = noworkMethod;
    private UpdateMethod l_fixedupdateMethod = noworkMethod;

    /// <summary>
    /// Set in Awake. Every static method dereferences it, so none may run before Awake.
    /// </summary>
    private static TouchPad l_self = null;
    private static int l_inputMode = 0;
    /// <summary>
    /// Reused per state: the start distance from the pad center in MOVE_BEGIN and MOVE_BEGIN2, and
    /// the press x in ROT_OR_FLICK.
    /// </summary>
    private static float l_rotStart = 0.0f;
    /// <summary>
    /// X/Z world position where the current press began, for the ANY and MOVE_BEGIN checks and as
    /// the floating center in MOVE2.
    /// </summary>
    private static Vector2 l_prsStart = Vector2.zero;
    /// <summary>
    /// True while the press has not turned into a move or rotation. A release while it is still
    /// true yields PAD_ANY, or PAD_BLR on the bar.
    /// </summary>
    private static bool l_NoMove = false;
    private MenuParts l_RotBar;
    private MenuParts l_btPadPos;
    private MenuParts l_btCommand;
    private MenuParts l_btMap;
    private MenuParts l_btTalk;
    /// <summary>
    /// Button captured on the pressing frame. l_bHit follows whether the ray is still on it, and
    /// the release only fires while l_bHit is true.
    /// </summary>
    private MenuParts l_hitButton;
    private bool l_bHit = false;
    /// <summary>
    /// Lock value seen on the previous frame, so factUpdate reacts only when the lock changes.
    /// </summary>
    private bool l_bSystemLock = false;
    /// <summary>
    /// The last applied IsTouchDir result. SetInputMode stores its inverse so that the next
    /// factUpdate sees a mismatch and re-applies pad and button visibility.
    /// </summary>
    private bool l_bEnablePad = false;
    private static int l_padPos = PAD_POS_CENTER_LEFT;
    /// <summary>
    /// Index into c_PadScaleTBL, so it must be 0, 1 or 2.
    /// </summary>
    private static int l_padSize = 1;
    /// <summary>
    /// Blink animation: l_padBlinkTime runs between 0 and MOVE_WAIT_TIME, and l_padBlinkFlip says
    /// whether it is falling.
    /// </summary>
    private static bool l_padBlink = false;
    private static bool l_padBlinkFlip = false;
    private static float l_padBlinkTime = 0.0f;

    // scalePad
    private static float[] c_PadScaleTBL = new float[]{ 1.225f, 1.0f, 0.775f };

    /// <summary>
    /// Movement thresholds in world units at scale 1.0. SetPadPos copies them into the s_ fields
    /// multiplied by the size's scale, e.g. size 0 gives a ring limit of 56 × 1.225 = 68.6.
    /// </summary>
    private const float c_MoveRingLimit = 56.0f;
    private const float c_MoveReversLimit = 8.0f;
    private const float c_MoveBeginLimit = 16.0f;
    private const float c_MoveThreshold = 10.0f;
    private const float c_AnyThreshold = 8.0f;
    private const float c_padColRad = 95.0f;
    private const float c_PadBaseScaleXY = 0.63f;
    
    private static float s_MoveRingLimit = c_MoveRingLimit;
    private static float s_MoveReversLimit = c_MoveReversLimit;
    private static float s_MoveBeginLimit = c_MoveBeginLimit;
    private static float s_MoveThreshold = c_MoveThreshold;
    private static float s_AnyThreshold = c_AnyThreshold;

    // rot
    private const float c_RotThreshold = 8.0f;
    /// <summary>
    /// A bar press whose hit x is below −160 or above 160 counts as the left or right end. Anything
    /// between is the rotate-or-flick middle.
    /// </summary>
    private const float ROT_ICONSIZE = 0.85f;
    private const float ROT_PRESS_HIT_X = 160.0f;

    // move
    private const float MOVE_WAIT_TIME = 0.5f;
    /// <summary>
    /// MOVE_WAIT_TIME is the blink half-period; factUpdate uses it for the knob blink.
    /// </summary>
    private const float MOVE_WAIT_PARAM = 2.0f;
    private const float MOVE_LIMIT_ALPHA = 0.4f;
    
    // btn
    private const int c_btnUpspc = -12;
    /// <summary>
    /// Button layout. SetPadPos multiplies the X values by fSign to mirror the buttons to the side
    /// opposite the pad's half.
    /// </summary>
    private const float c_btnTalkScale = 0.775f;
    private const float c_btnSwapScale = 0.55f;
    private const float c_btnCMD_Y = 278.0f;
    private const float c_btnTalkY = 188.0f;
    private const float c_btnSwapY = 104.5f;
    private const float c_btnCMD_X = 44.0f;
    private const float c_btnTalkX = 39.5f;
    private const float c_btnSwapX = 35.0f;
    private const int c_btnDepth = -32;

    private const float c_padPosX = 120.0f;
    private const float c_padPosY = 134.5f;
    /// <summary>
    /// Farthest the movement knob icon is drawn from the pad center, scaled with the pad size.
    /// </summary>
    private const float c_moveNakaLimit = 36.5f;
    private static float s_moveNakaLimit = c_moveNakaLimit;

    /// <summary>
    /// Eight directions indexed from angle −180° (left) upward in 45° steps, in the X/Z plane.
    /// MoveCheck converts the drag angle into an index here.
    /// </summary>
    static readonly int[] c_padDirTable = {
				PAD_L    , PAD_L|PAD_D    , PAD_D  , PAD_D|PAD_R,
				PAD_R, PAD_R|PAD_U, PAD_U , PAD_U|PAD_L
			};

    /// <summary>
    /// A tap on the bar middle gives PAD_BLR on release only when |l_rotStart| &lt; 20. In that
    /// state l_rotStart holds the press x, so the press must begin within 20 units of x = 0.
    /// </summary>
    private const float c_rotResetWidth = 20.0f;

    /// <summary>
    /// Values for l_inputMode. SetInputMode picks which buttons are active for each mode.
    /// </summary>
    private const int MODE_NORMAL = 0;
    private const int MODE_SUGOROKU_A = 1;
    private const int MODE_SUGOROKU_B = 2;
    private const int MODE_SCOPE = 3;
    private const int MODE_SPECIAL_MODE = 4;
    
    /// <summary>
    /// Acts only on an actual change and restarts the blink cycle. If the direction ring is
    /// currently shown, it swaps the plain knob for the blink and light pair, or back.
    /// </summary>
    public static void SetPadBlink(bool bBlink)
    {
        if (l_padBlink != bBlink) {
            l_padBlink = bBlink;
            l_padBlinkTime = 0.0f;
            l_padBlinkFlip = false;
            // ブリンク有効化に伴うアクティベーション更新
            if (l_self.m_siMoveDirs.renderer.enabled) {
                // 一旦方向を触っているか判定して
                l_self.m_siMoveCurNormal.enabled = (m_bVisible && !l_padBlink);
                l_self.m_siMoveCurBS.renderer.enabled = (m_bVisible && l_padBlink);
                l_self.m_siMoveCurLight.enabled = (m_bVisible && l_padBlink);
            }
        }
    }

    /// <summary>
    /// Acts only when the active state changes. Clearing m_press and m_toggle keeps the last bits
    /// from persisting while the inactive object runs no updates.
    /// </summary>
    public static void SetActivity(bool bEnable)
    {
        if (l_self.gameObject.active != bEnable) {
            l_self.gameObject.SetActiveRecursively(bEnable);
            m_press = m_toggle = 0;
        }
    }

    /// <summary>
    /// Returns true and copies the stored ray while the touch is held. Otherwise it returns false
    /// and leaves ray unchanged.
    /// </summary>
    public static bool GetPressRay(ref Ray ray)
    {
        if (m_pad.bIsPress) {
            ray = m_pressRay;
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only on the RawPad frame where a touch starts.
    /// </summary>
    public static bool GetToggleRay(ref Ray ray)
    {
        if (m_pad.bIsToggle) {
            ray = m_pressRay;
            return true;
        }
        return false;
    }

    /// <summary>
    /// For an orthographic camera, projectionMatrix[1,1] is 1 / orthographicSize. Read before the
    /// change and multiplied by the new size, it gives new/old, which rescales the debug collider's
    /// local y. Example: size 160 with aspect 1.5 gives a new size of 150 and a rescale of 0.9375.
    /// </summary>
    public static void AdjustCameraOrtho()
    {
        //カメラの正射影焦点距離の1辺半分の長さ
        //X側から計算しない事に注意してな。値が不正確になる予感がするねん．．．．用法用量を守ってないやん．．．．
        Camera camera = l_self.camera;
        float rescale = camera.projectionMatrix[1, 1];
        camera.orthographicSize = l_orthoImm * (1.0f / camera.aspect); // Y側の長さの基準はここから取得するんやで
        rescale *= camera.orthographicSize;
        Vector3 v = l_self.m_siColDebug.transform.localPosition;
        v.y *= rescale;
        l_self.m_siColDebug.transform.localPosition = v;
    }

    public static bool IsTouchPress()
    {
        return m_pad.bIsPress;
    }

    /// <summary>
    /// Stores both values and applies them. pos must be 0–3 and size 0–2, and the buttons created
    /// in Start must already exist.
    /// </summary>
    public static void SetPosPadSize(int pos, int size)
    {
        l_self.SetPadPos(l_padPos = pos, l_padSize = size);
    }

    private static void noworkMethod()
    {
    }

    void Update()
    {
        l_updateMethod();
    }

    void FixedUpdate()
    {
        l_fixedupdateMethod();
    }

    /// <summary>
    /// MODE_NORMAL activates every button. The map button is also active in special mode, the
    /// position button in the sugoroku and special modes, and the rotation bar in every mode above
    /// MODE_SUGOROKU_A. Storing !IsTouchDir() makes the next factUpdate re-apply visibility, which
    /// shows the icons again after IconVisible(false).
    /// </summary>
    public static void SetInputMode(int mode)
    {
        bool bActive = ((l_inputMode = mode) == MODE_NORMAL);
        l_self.l_btCommand.gameObject.SetActiveRecursively(bActive);
        l_self.l_btMap.gameObject.SetActiveRecursively(bActive || (mode == MODE_SPECIAL_MODE));
        l_self.l_btTalk.gameObject.SetActiveRecursively(bActive);
        l_self.l_btPadPos.gameObject.SetActiveRecursively(bActive || (mode == MODE_SUGOROKU_A || mode == MODE_SUGOROKU_B || mode == MODE_SPECIAL_MODE));
        l_self.l_RotBar.gameObject.SetActiveRecursively(bActive || mode > MODE_SUGOROKU_A);
        l_self.l_bEnablePad = !IsTouchDir();
        if (bActive) {
            l_self.IconVisible(false);
        }
    }

    /// <summary>
    /// The map icon also needs IsTouchMap, so it can stay hidden while the other icons show.
    /// </summary>
    private void IconVisible(bool bShow)
    {
        l_btMap.renderer.enabled = (bShow && IsTouchMap());
        l_btCommand.renderer.enabled = bShow;
        l_btTalk.renderer.enabled = bShow;
        l_btPadPos.renderer.enabled = bShow;
    }

    // 無効じゃなかったら
    private static bool IsEnable(int mask = 0)
    {
        // True only when every bit of mask is set in Global.Flag and none of 4, PAD_FL or PAD_FR is.
        // With the default mask = 0, it is true only when those three bits are all clear.
        return (Global.Flag &
            (mask | 4 | PAD_FL | PAD_FR)) == mask;
    }

    /// <summary>
    /// True when Global.Flag has the PAD_BL-valued bit set and none of the bits IsEnable excludes.
    /// </summary>
    private static bool IsTouchRot()
    {
        return IsEnable(PAD_BL);
    }

    /// <summary>
    /// Sugoroku A mode enables the pad whatever the flags say.
    /// </summary>
    private static bool IsTouchDir()
    {
        return IsEnable(8) || (l_inputMode == MODE_SUGOROKU_A);
    }

    private static bool IsTouchMap()
    {
        return IsEnable(PAD_BR);
    }

    /// <summary>
    /// l_self must be set first, because AdjustCameraOrtho and SetVisibleColMove use it.
    /// DontDestroyOnLoad keeps this instance, and so l_self, across scene loads.
    /// </summary>
    void Awake()
    {
        l_self = this;
        m_camera = camera;
        AdjustCameraOrtho();
        SetVisibleColMove(false);
        eIndent.Init();
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// パッドの表示状態を反映
    /// </summary>
    /// <param name="bShow"></param>
    private void SetVisibleColMove(bool bShow)
    {
        //移動方向
        bool bDirIn = ((m_press & PAD_UDLR) != 0);
        // The pad starts hidden. The lit or plain direction ring is chosen by whether m_press
        // holds a direction bit, and the knob shows either the blink pair or the normal renderer.
        m_siColMove.enabled = bShow;
        m_siColMove.renderer.enabled = bShow;
        m_siMoveCurNormal.enabled = (bShow && !l_padBlink);
        m_siMoveCurBS.renderer.enabled = (bShow && l_padBlink);
        m_siMoveCurLight.enabled = (bShow && l_padBlink);
        m_siMoveDirs.renderer.enabled = bShow;
        m_siMoveDirLight.enabled = (bShow && bDirIn);
        m_siMoveDirNormal.enabled = (bShow && !bDirIn);
    }

    /// <summary>
    /// Builds a 40 × 32 button scaled by size; an iconSize of 0 falls back to 1.2. Parenting it to
    /// l_self means SetActivity hides it too. SetPadPos later overwrites the position computed
    /// here.
    /// </summary>
    public static MenuParts CreateMenuButton(short key, int no, int pivotIndent, int posIndent, float x, float y, float z, float size, string name, float iconSize=0)
    {
        MenuParts mp = MenuParts.CreateButton(40.0f * size, 32.0f * size, -1, key);
        if (iconSize == 0.0f) {
            iconSize = 1.2f;
        }
        mp.ChangeParts(3, false, false);
        mp.AddIcon(4, 0.0f, 4.0f, 0.0f, no, false, iconSize);
        mp.Build(pivotIndent, eIndent.CalcScreenPosition(posIndent, x, y, z), null);
        mp.transform.parent = l_self.transform;
        return mp;
    }

    /// <summary>
    /// Runs as a coroutine and waits one frame at a time while the SceneChanging flag is set.
    /// factUpdate is installed only at the end, so Update does nothing until every button exists.
    /// </summary>
    private System.Collections.IEnumerator Start()
    {
        while ((Global.Flag & GlobalFlag.SceneChanging) != 0) {
            yield return 0;
        }
        
        //	コマンド選択表示枠
        l_RotBar = MenuParts.CreateButton(SCREEN_WIDTH_SIZE, 12.0f, -1, 0);
        // Bar icons sit at ±198, beyond the ±160 end thresholds used for hit tests.
        l_RotBar.ChangeParts(3, true, false);
        l_RotBar.AddContiguousIcon(4, 0.0f, 4.0f, 1.0f, 42, 3, 1, false, ROT_ICONSIZE);
        l_RotBar.AddIcon(4, -198.0f, 4.0f, 1.0f, 0, false, ROT_ICONSIZE);
        l_RotBar.AddIcon(4, 198.0f, 4.0f, 1.0f, 1, false, ROT_ICONSIZE);
        l_RotBar.Build(7, eIndent.CalcScreenPosition(7, 0.0f, c_btnDepth, -4), null);
        l_RotBar.transform.parent = transform;

        // map button
        l_btMap =
            CreateMenuButton
            (
             PAD_Y,			// MR_Y -> Map切り替え
             3,				// ステータス
             1, 2,			// 基準
             c_btnCMD_X,	// 座標
             c_btnDepth,
             c_btnUpspc,
             1.0f,
             "Map Button",  // ボタン名
             0.0f
             );

        // command button
        l_btCommand =
            CreateMenuButton
            (
             PAD_X,			// MR_X -> Command切り替え
             4,				// コマンド切り替え
             4, 8,			// 基準
             c_btnCMD_X,	// 座標
             c_btnDepth,
             c_btnCMD_Y,
             1.0f,
             "Command Button",	// ボタン名
             0.0f
             );

        // talk button
        l_btTalk =
            CreateMenuButton
            (
             PAD_B,		// MR_B
             15,
             4, 8,		// 基準
             c_btnTalkX,	// 座標
             c_btnDepth,
             c_btnTalkY,
             c_btnTalkScale,
             "Talk Button",			// ボタン名
             1.0f						// アイコンサイズ
             );

        // pad position button
        l_btPadPos =
            CreateMenuButton
            (
             0, // MR_CANCEL
             17,
             4, 8,			// 基準
             c_btnSwapX,	// 座標
             c_btnDepth,
             c_btnSwapY,
             c_btnSwapScale,
             "PadPos Button",	// ボタン名
             1.0f
             );

        // Applies the stored position and size, then runs factUpdate from exactly one of Update or
        // FixedUpdate, as Boot.s_useFixedUpdate selects.
        SetPadPos(l_padPos, l_padSize);
        if (Boot.s_useFixedUpdate) {
            l_fixedupdateMethod = factUpdate;
        } else {
            l_updateMethod = factUpdate;
        }
    }

    /// <summary>
    /// パッドの座標設定
    /// </summary>
    public void SetPadPos(int pos, int size)
    {
        //左より
        float fx = (pos == PAD_POS_LEFT) ? -c_padPosX : ((pos == PAD_POS_RIGHT) ? c_padPosX : 0.0f);
        float fy = c_padPosY;
        float fSign;
        float fScale = c_PadScaleTBL[size];
        float shift;
        int topIndent, bottomIndent;
        // Right-side positions put the buttons on the left (fSign = 1 with the right-side X
        // values, indents 0 and 6); left-side positions mirror them.
        if ((pos == PAD_POS_RIGHT) || (pos == PAD_POS_CENTER_RIGHT)) {
            fSign = 1.0f;
            topIndent = 0;
            bottomIndent = 6;
        } else {
            fSign = -1.0f;
            topIndent = 2;
            bottomIndent = 8;
        }
        // A smaller pad moves outward and down, a larger one inward and up. Size 2 gives shift =
        // 80 − 62 = 18, so LEFT puts fx at −120 − 18 = −138 and fy at 134.5 − 18 = 116.5. Size 0
        // gives shift −18.
        shift = 80.0f - 80.0f * fScale;
        if((pos & 1) == 0) {
            fx += (shift * fSign);
        }
        fy -= shift;

        // Every drag threshold scales with the pad, so gestures feel the same at any size.
        s_MoveRingLimit = fScale * c_MoveRingLimit;
        s_MoveReversLimit = fScale * c_MoveReversLimit;
        s_MoveBeginLimit = fScale * c_MoveBeginLimit;
        s_MoveThreshold = fScale * c_MoveThreshold;
        s_AnyThreshold = fScale * c_AnyThreshold;
        s_moveNakaLimit = fScale * c_moveNakaLimit;

        ((SphereCollider)m_siColMove.collider).radius = fScale * c_padColRad;
        fScale *= c_PadBaseScaleXY;
        m_siColMove.transform.localScale = new Vector3(fScale, fScale, 1.0f / c_PadScaleTBL[size]);
        m_siColMove.transform.position = eIndent.CalcScreenPosition(7, fx, 0.0f, fy);
        l_btMap.transform.position = eIndent.CalcScreenPosition(topIndent, c_btnCMD_X * fSign, c_btnDepth, c_btnUpspc);
        l_btCommand.transform.position = eIndent.CalcScreenPosition(bottomIndent, c_btnCMD_X * fSign, c_btnDepth, c_btnCMD_Y);
        l_btTalk.transform.position = eIndent.CalcScreenPosition(bottomIndent, c_btnTalkX * fSign, c_btnDepth, c_btnTalkY);
        l_btPadPos.transform.position = eIndent.CalcScreenPosition(bottomIndent, c_btnSwapX * fSign, c_btnDepth, c_btnSwapY);
    }

    /// <summary>
    /// With begin true, decides whether the drag has become a move; with begin false, positions the
    /// knob and ORs a direction bit into prs. Distances are measured in the X/Z plane from
    /// centerPos.
    /// </summary>
    private void MoveCheck(bool begin, ref int prs, Vector3 centerPos)
    {
        Vector3 offset = m_pressRay.origin - centerPos;
        Vector2 v = new Vector2(offset.x, offset.z);
        float mag1 = v.magnitude;
        // diff1 is how much farther from the center the finger is than at the press. mag2 is how
        // far it has moved from the press point.
        if (begin) {
            float diff1 = mag1 - l_rotStart;
            v = new Vector2(m_pressRay.origin.x, m_pressRay.origin.z) - l_prsStart;
            float mag2 = v.magnitude;

            // Scale 1 example: pressing 30 from the center and dragging 9 outward gives mag2 9 > 8
            // and diff1 9 > 8, which is a move. A 9-unit drag along the circle keeps diff1 near 0,
            // mag1 above 10 and mag2 below 16, so it stays in MOVE_BEGIN.
            if ((mag1 > s_MoveRingLimit) ||	// 移動パッドの外周に達した
                ((mag2 > s_MoveReversLimit) && 
                    ((diff1 > s_MoveReversLimit) || 
                    (mag1 < s_MoveThreshold) || 
                    (mag2 > s_MoveBeginLimit))))
                {
                // 移動扱い
                l_NoMove = false;
                l_RotBar.renderer.enabled = false;
                l_state = ePadState.MOVE;
                IconVisible(false);
                // Recursing once with begin false outputs the direction on the same frame the move
                // starts.
                MoveCheck(false, ref prs, centerPos);
            }
        } else {
            // The knob offset is flattened and clamped to s_moveNakaLimit, then lifted to a fixed
            // height of c_MoveThreshold above the pad.
            offset.y = 0;
            offset = Vector3.ClampMagnitude(offset, s_moveNakaLimit);
            offset.y = c_MoveThreshold;
            m_siMovePad.position = m_siColMove.transform.position + offset;
            // Inside the s_MoveThreshold dead zone no direction bit is set and the plain ring is
            // shown.
            if (mag1 > s_MoveThreshold) {
                v = v.normalized;
                // Each 22.5° bucket is shifted by one and halved into 8 sectors. v = (1,0): (0 +
                // 180) / 22.5 = 8 → (9 & 15) >> 1 = 4 → PAD_R. v = (0,1): 12 → 6 → PAD_U. v =
                // (−1,0): 16 → 17 & 15 = 1 → 0 → PAD_L.
                int direction = (int)((Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg + 180.0f) / 22.5f);
                direction = ((direction + 1) & 15) >> 1;
                prs |= c_padDirTable[direction];

                // Rotates the lit ring toward the sector: direction 0 (L) gives 270° and direction
                // 4 (R) gives 90°.
                m_siMoveDirs.localEulerAngles = new Vector3(0.0f, 0.0f, 270.0f - 45.0f * direction);
                m_siMoveDirLight.enabled = m_bVisible;
                m_siMoveDirNormal.enabled = false;
            } else {
                m_siMoveDirLight.enabled = false;
                m_siMoveDirNormal.enabled = m_bVisible;
            }
        }
    }

    private void factUpdate()
    {
        // Any set bit of this Global.Flag mask locks the touch pad.
        bool bLock = ((Global.Flag & 0x30003) != 0);
        
        // Must run first, so that bIsPress below reflects this frame's touch.
        m_pad.Update();

        // タッチパッドのロック情報が切り替わった
        if (l_bSystemLock != bLock) {
            // Assigns and tests in one step. Locking clears the outputs and hides everything;
            // unlocking goes through SetInputMode, which restores the buttons for the current
            // mode.
            if(l_bSystemLock = bLock) {
                // ON
                m_toggle = m_press = PAD_NONE;
                l_btMap.gameObject.SetActiveRecursively(false);
                l_btCommand.gameObject.SetActiveRecursively(false);
                l_btTalk.gameObject.SetActiveRecursively(false);
                l_btPadPos.gameObject.SetActiveRecursively(false);
                l_RotBar.gameObject.SetActiveRecursively(false);
                SetVisibleColMove(false);
            } else {
                // OFF
                SetInputMode(l_inputMode);
            }
        }

        // While locked nothing else runs, so l_state and m_externalToggle keep their values until
        // unlock.
        if (bLock) {
            return;
        }

        // ロック緩んでればパッド処理
        if (l_bEnablePad != IsTouchDir()) {
            bool rot = false;
            l_bEnablePad = !l_bEnablePad;
            if (l_bEnablePad) {
                m_siMovePad.localPosition = Vector3.forward * c_MoveThreshold;
                if (l_state != ePadState.MOVE && l_state != ePadState.MOVE2) {
                    IconVisible(m_bVisible);
                    rot = IsTouchRot() && m_bVisible;
                }
            } else {
                IconVisible(false);
            }
            // Scope mode shows the rotation bar even when the pad is disabled.
            if (l_inputMode == MODE_SCOPE) {
                rot = true;
            }
            SetVisibleColMove(l_bEnablePad && m_bVisible);
            l_btMap.m_button.m_bEnable = l_bEnablePad;
            l_btCommand.m_button.m_bEnable = l_bEnablePad;
            l_btTalk.m_button.m_bEnable = l_bEnablePad;
            l_btPadPos.m_button.m_bEnable = l_bEnablePad;
            
            l_RotBar.renderer.enabled = rot;
            l_RotBar.collider.enabled = rot;
        }

        // パッドが有効でブリンク指定されてて描画ONやったら
        if (l_bEnablePad && l_padBlink && m_bVisible) {
            if (l_padBlinkFlip) {
                l_padBlinkTime -= Time.deltaTime;
                if (l_padBlinkTime < 0.0f) {
                    l_padBlinkTime = -l_padBlinkTime;
                    l_padBlinkFlip = false;
                }
            } else {
                l_padBlinkTime += Time.deltaTime;
                if (l_padBlinkTime > MOVE_WAIT_TIME) {
                    l_padBlinkFlip = true;
                    l_padBlinkTime = 1.0f - l_padBlinkTime;
                }
            }
            float scale = 1.0f + l_padBlinkTime;
            m_siMoveCurBS.localScale = new Vector3(scale, scale, 1.0f);
        }

        // プレスなら
        if (m_pad.bIsPress) {
            int prs = PAD_NONE;
            m_pressRay = m_pad.Ray(camera);
            switch (l_state) {
            // Hit tests run in this order and the first match wins: position button, command
            // button, map button (only if IsTouchMap), talk button, rotation bar, movement ring,
            // debug collider, then empty space.
            case ePadState.NONE:
                RaycastHit raycastHit;
                // ボタン当たり判定
                if (l_btPadPos.m_isHit(ref m_pressRay)) {
                    Sound.PlaySE(300);
                    l_hitButton = l_btPadPos;
                    l_bHit = true;
                    l_state = ePadState.PPOS;
                } else if (l_btCommand.m_isHit(ref m_pressRay)) {
                    Sound.PlaySE(300);
                    l_hitButton = l_btCommand;
                    l_bHit = true;
                    l_state = ePadState.KEY;
                } else if (IsTouchMap() && l_btMap.m_isHit(ref m_pressRay)) {
                    Sound.PlaySE(300);
                    l_hitButton = l_btMap;
                    l_bHit = true;
                    l_state = ePadState.KEY;
                } else if (l_btTalk.m_isHit(ref m_pressRay)) {
                    Sound.PlaySE(300);
                    l_hitButton = l_btTalk;
                    l_bHit = true;
                    l_state = ePadState.KEY;
                } else if (l_RotBar.collider.Raycast(m_pressRay, out raycastHit, float.MaxValue)) {
                    // The bar's left and right ends start a held rotation and hide the pad. The
                    // middle records the press x and waits to see whether a flick follows.
                    if (raycastHit.point.x < -ROT_PRESS_HIT_X) {
                        l_state = ePadState.ROT_L;
                        l_NoMove = false;
                        SetVisibleColMove(false);
                        IconVisible(false);
                    } else {
                        if (raycastHit.point.x > ROT_PRESS_HIT_X) {
                            l_state = ePadState.ROT_R;
                            l_NoMove = false;
                            SetVisibleColMove(false);
                            IconVisible(false);
                        } else {
                            l_rotStart = m_pressRay.origin.x;
                            l_state = ePadState.ROT_OR_FLICK;
                            l_NoMove = true;
                        }
                    }
                }
                else if (m_siColMove.Raycast(m_pressRay, out raycastHit, float.MaxValue)) {
                    // Because the collider radius (95 × scale) exceeds the ring limit (56 ×
                    // scale), a press 70 from the center at scale 1 becomes MOVE at once and sends
                    // a direction on the same frame.
                    Vector3 v = m_pressRay.origin - m_siColMove.transform.position;
                    l_NoMove = true;
                    l_state = ePadState.MOVE_BEGIN;
                    l_prsStart.Set(m_pressRay.origin.x, m_pressRay.origin.z);
                    l_rotStart = new Vector2(v.x, v.z).magnitude;
                    MoveCheck(true, ref prs, m_siColMove.transform.position);
                } else if (m_siColDebug.Raycast(m_pressRay, out raycastHit, float.MaxValue)) {
                    // The press switches the debug collision view; the touch sends nothing to the core.
                    DebugDispColl.DispOnOff();
                    l_state = ePadState.PRESS_WAIT;
                } else {
                    // A press on empty space. It becomes a floating stick if dragged, or a PAD_ANY
                    // tap if released without moving.
                    l_NoMove = true;
                    l_state = ePadState.ANY;
                    l_prsStart.Set(m_pressRay.origin.x, m_pressRay.origin.z);
                }
                break;

            // プレス受付待ち
            case ePadState.PRESS_WAIT:
                // The touch stays here until release and produces no bits.
                break;

            // ANY
            case ePadState.ANY:
                // After moving more than s_AnyThreshold, the tap is cancelled. If the pad is
                // enabled the state becomes a floating stick; otherwise it stays ANY and produces
                // nothing.
                if (l_NoMove) {
                    Vector2 v = new Vector2(m_pressRay.origin.x, m_pressRay.origin.z) - l_prsStart;
                    if (v.magnitude > s_AnyThreshold) {
                        l_NoMove = false;
                        if (l_bEnablePad) {
                            l_state = ePadState.MOVE_BEGIN2;
                        }
                    }
                }
                break;

            // ボタン押下順次
            case ePadState.KEY:
            case ePadState.PPOS:
                // SetPush shows the button pressed only while the finger stays on it; sliding off
                // cancels the release action.
                if (l_hitButton != null) {
                    l_hitButton.SetPush(l_bHit = l_hitButton.m_isHit(ref m_pressRay));
                }
                break;

            case ePadState.MOVE_BEGIN:
                if (l_bEnablePad) {
                    MoveCheck(true, ref prs, m_siColMove.transform.position);
                }
                break;

            case ePadState.MOVE:
                if (l_bEnablePad) {
                    MoveCheck(false, ref prs, m_siColMove.transform.position);
                }
                break;

            // Floating stick centered on the press start. The first direction is sent now and the
            // state moves on to MOVE2.
            case ePadState.MOVE_BEGIN2:
                if (l_bEnablePad) {
                    Vector2 v = new Vector2(m_pressRay.origin.x, m_pressRay.origin.z) - l_prsStart;
                    l_RotBar.renderer.enabled = false;
                    IconVisible(false);
                    l_rotStart = v.magnitude;
                    MoveCheck(false, ref prs, new Vector3(l_prsStart.x, 0, l_prsStart.y));
                    l_state = ePadState.MOVE2;
                }
                break;

            case ePadState.MOVE2:
                if (l_bEnablePad) {
                    MoveCheck(false, ref prs, new Vector3(l_prsStart.x, 0, l_prsStart.y));
                }
                break;

            // PAD_BL is held only while the finger stays on the bar's left end; the right end
            // works the same way with PAD_BR.
            case ePadState.ROT_L:
                if (l_RotBar.collider.Raycast(m_pressRay, out raycastHit, float.MaxValue)) {
                    if (raycastHit.point.x < -ROT_PRESS_HIT_X) {
                        prs |= PAD_BL;
                    }
                }
                break;

            case ePadState.ROT_R:
                if (l_RotBar.collider.Raycast(m_pressRay, out raycastHit, float.MaxValue)) {
                    if (raycastHit.point.x > ROT_PRESS_HIT_X){
                        prs |= PAD_BR;
                    }
                }
                break;

            // Acts only if the previous frame held no bar bits. A flick of more than 8 units sends
            // BL|BR|FR (left) or BL|FL|BR (right), and PRESS_WAIT then makes those bits last for
            // this one frame.
            case ePadState.ROT_OR_FLICK:
                if ((m_press & PAD_BLR) == 0) {
                    float dx = (float)(m_pressRay.origin.x - l_rotStart);
                    if (dx < -c_RotThreshold) {
                        prs |= PAD_BL | PAD_BR | PAD_FR;
                        l_NoMove = false;
                        l_rotStart = c_rotResetWidth * 3.0f;
                        l_state = ePadState.PRESS_WAIT;
                        break;
                    }
                    if (dx > c_RotThreshold) {
                        prs |= PAD_BL | PAD_FL | PAD_BR;
                        l_NoMove = false;
                        l_rotStart = c_rotResetWidth * 3.0f;
                        l_state = ePadState.PRESS_WAIT;
                    }
                }
                break;
            }
            // Rising edge: if the previous frame held U and this one U|R, m_toggle gets R.
            m_toggle = (m_press ^ prs) & prs;
            m_press = prs;
            m_toggle |= m_externalToggle;
            m_externalToggle = PAD_NONE;
        }
        // プレスしてない
        else {
            // Escape is sampled only on frames without a touch.
            bool bESC = Input.GetKeyDown(KeyCode.Escape);
            m_bToggleESC = ((!m_bPressESC) && bESC);
            m_bPressESC = bESC;
            // Release-only outputs set below last one frame, because the next released frame finds
            // l_state at NONE and clears them again.
            m_toggle = m_press = PAD_NONE;

            switch (l_state) {
            case ePadState.PRESS_WAIT:
                break;

            case ePadState.ANY:
                if (l_NoMove) {
                    m_toggle = m_press = PAD_ANY;
                }
                break;

            case ePadState.MOVE_BEGIN:
            case ePadState.MOVE:
            case ePadState.MOVE_BEGIN2:
            case ePadState.MOVE2:
                if (l_NoMove) {
                    m_toggle = m_press = PAD_ANY;
                }
                // Restores the rotation bar, recenters the knob and resets the ring to the resting
                // look.
                l_RotBar.renderer.enabled = IsTouchRot() && m_bVisible;
                l_RotBar.collider.enabled = IsTouchRot() && m_bVisible;
                m_siMovePad.localPosition = Vector3.forward * c_MoveThreshold;
                m_siMoveDirLight.enabled = false;
                m_siMoveDirNormal.enabled = (l_bEnablePad && m_bVisible);
                m_siMoveDirs.localEulerAngles = Vector3.zero;
                IconVisible(l_bEnablePad && m_bVisible);
                break;

            case ePadState.ROT_L:
            case ePadState.ROT_R:
                // Scope mode keeps the pad and button icons hidden after a bar rotation.
                if (l_inputMode != MODE_SCOPE) {
                    SetVisibleColMove(m_bVisible);
                    IconVisible(m_bVisible);
                }
                break;

            case ePadState.ROT_OR_FLICK:
                if (l_NoMove && Mathf.Abs(l_rotStart) < c_rotResetWidth) {
                    m_toggle = m_press = PAD_BLR;
                }
                if (l_inputMode != MODE_SCOPE) {
                    IconVisible(m_bVisible);
                }
                break;

            // ボタン順次開放
            case ePadState.PPOS:	// 位置
                // Cycles to the next pad position, applies it, and sends the new position index
                // through the menu port.
                if (l_bHit) {
                    l_hitButton.SetPush(l_bHit = false);
                    l_hitButton = null;
                    // 位置//
                    SetPadPos(l_padPos = (l_padPos + 1) & 3, l_padSize);
                    MenuPortSystem.Send(MenuPortItemTable.s_yesNoPort, new short[]{ 3, (short)l_padPos });
                }
                break;

            case ePadState.KEY:		// 正規コマンド
                if (l_bHit) {
                    // The button's m_gamepad value becomes both press and toggle for this single
                    // released frame.
                    short k = l_hitButton.m_gamepad;
                    m_toggle = k;
                    m_press = k;
                    l_hitButton.SetPush(l_bHit = false);
                    l_hitButton = null;
                }
                break;
            }

            m_toggle |= m_externalToggle;
            m_externalToggle = PAD_NONE;
            // Every released frame ends the gesture, whatever state it was in.
            l_state = ePadState.NONE;
        }
    }
}

/// <summary>
/// タッチパッドの生のデータを扱うクラス
/// </summary>
public class RawPad
{
    /// <summary>
    /// Copied from the latest Touch each frame.
    /// </summary>
    public int fingerId;            //!< The unique index for the touch.
    public Vector2 position;        //!< The position of the touch in pixel coordinates.
    public Vector2 deltaPosition;   //!< The position delta since last change.
    public float deltaTime;         //!< Amount of time that has passed since the last state change.
    public int tapCount;            //!< The iPhone/iPad tap count for the given finger.
    /// <summary>
    /// Starts as Ended, so a fresh pad counts as released.
    /// </summary>
    public TouchPhase phase = TouchPhase.Ended;//!< Describes the phase of the touch.

    /// <summary>
    /// bPress is true while the touch is held. bToggle is true only on the update where the press
    /// began.
    /// </summary>
    public bool bPress = false;
    public bool bToggle = false;

    // 独自拡張
    public Vector2 beginPosition;   // 押し始めの座標

    public RawPad() {}

    /// <summary>
    /// Goes through the touch setter, so a touch that is already active starts a press with bToggle
    /// set.
    /// </summary>
    public RawPad(Touch t)
    {
        touch = t;
    }

    // プロパティ
    public Touch touch
    {
        // Ended or Canceled releases the press. Any other phase starts a press only if none is
        // active, recording beginPosition and raising bToggle once.
        set {
            fingerId = value.fingerId;
            position = value.position;
            deltaPosition = value.deltaPosition;
            deltaTime = value.deltaTime;
            tapCount = value.tapCount;
            phase = value.phase;
            bToggle = false;

            if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) {
                bPress = false;
            } else {
                if (bPress == false) {
                    beginPosition = position;
                    bPress = bToggle = true;
                }
            }
        }
    }

    /// <summary>
    /// Here only Ended releases an active press, and any other phase starts one.
    /// </summary>
    public void Set(int id, Vector2 pos, Vector2 dpos, float dtime, int tc, TouchPhase touchPhase)
    {
        fingerId = id;
        position = pos;
        deltaPosition = dpos;
        deltaTime = dtime;
        tapCount = tc;
        phase = touchPhase;
        bToggle = false;

        if (bPress == false) {
            if (phase != TouchPhase.Ended) {
                beginPosition = position;
                bPress = bToggle = true;
            }
        } else {
            if (phase == TouchPhase.Ended) {
                bPress = false;
            }
        }
    }

    /// <summary>
    /// Shows the finger id, tap count and phase.
    /// </summary>
    public override string ToString()
    {
        return "finger=" + fingerId + " tapCount=" + tapCount + " " + phase;
    }
}

/// <summary>
/// 生のタッチパッドを集めたクラス
/// </summary>
public class RawPads
{
    /// <summary>
    /// Only one pad is tracked; Update feeds it the first touch.
    /// </summary>
    private RawPad m_pad = new RawPad();

    public RawPads() {}

    public bool bIsPress
    {
        get {
            return m_pad.bPress;
        }
    }

    public bool bIsToggle
    {
        get {
            return m_pad.bToggle;
        }
    }

    /// <summary>
    /// Builds a ray from the camera through the touch's pixel position.
    /// </summary>
    public Ray Ray(Camera cam)
    {
        Vector3 v = m_pad.position;
        v.z = cam.transform.position.z;
        return cam.ScreenPointToRay(v);
    }

    /// <summary>
    /// World-space movement since the last change: the ray origin at the current point minus the
    /// ray origin at position − deltaPosition.
    /// </summary>
    public Vector3 WorldDelta(Camera cam)
    {
        Vector3 a = m_pad.position;
        Vector3 b = m_pad.deltaPosition;
        b = a - b;
        Vector3 c = cam.transform.position;
        a.z = b.z = c.z;
        a = cam.ScreenPointToRay(a).origin;
        b = cam.ScreenPointToRay(b).origin;
        return (a - b);
    }

    /// <summary>
    /// Unlike WorldDelta, this returns begin minus current, so it points back toward where the
    /// press started.
    /// </summary>
    public Vector3 BeginWorldDelta(Camera cam)
    {
        Vector3 a = m_pad.position;
        Vector3 b = m_pad.beginPosition;
        Vector3 c = cam.transform.position;
        a.z = b.z = c.z;
        a = cam.ScreenPointToRay(a).origin;
        b = cam.ScreenPointToRay(b).origin;
        return (b - a);
    }

    /// <summary>
    /// With no touches, press and toggle are cleared but the stored position and phase are kept.
    /// </summary>
    public void Update()
    {
        if (Input.touchCount > 0) {
            m_pad.touch = Input.touches[0];
        } else {
            m_pad.bPress = false;
            m_pad.bToggle = false;
        }
    }
}
