/*
 * Runs a touch screen driven by port messages. The port switches rendering from the main camera to
 * the orthographic overlay camera, owns a behaviour object holding the touch boxes, and routes
 * received commands to it. SlimeTouchBehaviour turns a new touch into the index of the box it hits
 * and sends that index back, and it ticks a CgController every frame. CgController shows animated
 * models only in frames where Draw names them, and it reports through the static s_port which
 * started animations are still running, so s_port must stay set while they exist.
 */
using UnityEngine;

public class SlimeTouchPort : MenuPort
{
  public const int RECEIVE_TOUCH_STATE = 0;
  public const int RECEIVE_CG_DRAW = 1;
  public const int RECEIVE_CG_SET = 2;

  public const int SEND_TOUCH_INDEX = 0;
  public const int SEND_CG_STATE = 1;
  public const int SEND_CG_STOP = 2;

  public static MenuPort s_port;

  private SlimeTouchBehaviour behaviour;

  public SlimeTouchPort(short port, int type) : base(port)
  {
    behaviour = new GameObject("SlimeTouchBehaviour").AddComponent<SlimeTouchBehaviour>();
    s_port = this;

    Camera camera = SceneCamera.s_DSSAOrthoCamera;
    camera.clearFlags = CameraClearFlags.Color;
    camera.backgroundColor = Color.black;
    camera_pos = camera.transform.position;
    // Above aspect 2/3 the visible half height is under 192 units. Moving the camera down by 192
    // minus that half height puts the bottom edge 192 units below the stored position; for
    // example, aspect 0.75 gives half height 171.375 and a shift of 20.625.
    if (1f / 1.5f < camera.aspect) {
      Vector3 temp = camera_pos;
      temp.y -= 192f - camera.orthographicSize;
      camera.transform.position = temp;
    }
    MainLoop.m_camera.enabled = false;
    NativeManager.ReleaseStage();
  }

  /// <summary>
  /// Restores the overlay camera's depth-only clearing and its stored position, and turns the main
  /// camera back on.
  /// </summary>
  public override void Close()
  {
    Object.Destroy(behaviour.gameObject);
    s_port = null;

    Camera camera = SceneCamera.s_DSSAOrthoCamera;
    camera.clearFlags = CameraClearFlags.Depth;
    camera.transform.position = camera_pos;
    MainLoop.m_camera.enabled = true;
  }

  public override void NoticeReceive (MenuPort.Param prm)
  {
    // prm[0] selects the command, and prm[1] to prm[3] carry its arguments.
    switch (prm[0]) {
    case RECEIVE_TOUCH_STATE:
      behaviour.SetTouchState(prm[1] != 0);
      break;
    case RECEIVE_CG_DRAW:
      behaviour.controller.Draw(prm[1]);
      break;
    case RECEIVE_CG_SET:
      behaviour.controller.NormaSet(prm[1], prm[2], prm[3]);
      break;
    }
  }

  Vector3 camera_pos;
}

class SlimeTouchBehaviour : MonoBehaviour
{
  struct BoxInfo
  {
    public Vector3 center;
    public Vector3 size;

    public BoxInfo(Vector3 center, Vector3 size)
    {
      this.center = center;
      this.size = size;
    }
  }

  const int UPDATE_TOUCH = 1;

  /// <summary>
  /// Eight touch areas in three rows (y -75, -114 and -155) in the behaviour object's local space,
  /// each 40 by 30 units.
  /// </summary>
  private readonly BoxInfo[] boxInfo = new BoxInfo[] {
    new BoxInfo(new Vector3( -68f,  -75f), new Vector3(40f, 30f)),
    new BoxInfo(new Vector3(   1f,  -75f), new Vector3(40f, 30f)),
    new BoxInfo(new Vector3(  72f,  -75f), new Vector3(40f, 30f)),
    new BoxInfo(new Vector3( -28f, -114f), new Vector3(40f, 30f)),
    new BoxInfo(new Vector3(  31f, -114f), new Vector3(40f, 30f)),
    new BoxInfo(new Vector3( -68f, -155f), new Vector3(40f, 30f)),
    new BoxInfo(new Vector3(   1f, -155f), new Vector3(40f, 30f)),
    new BoxInfo(new Vector3(  68f, -155f), new Vector3(40f, 30f)),
  };

  public BoxCollider[] box;
  public int updateFlag;
  public CgController controller;

  protected void Awake()
  {
    box = new BoxCollider[boxInfo.Length];
    for (int i = 0; i < boxInfo.Length; i++) {
      BoxCollider bc = gameObject.AddComponent<BoxCollider>();
      bc.center = boxInfo[i].center;
      bc.size = boxInfo[i].size;
      bc.isTrigger = true;
      // The boxes start disabled; SetTouchState turns them and the touch check on together.
      bc.enabled = false;
      box[i] = bc;
    }

    controller = new CgController();
    controller.Setup();
  }

  protected void OnDestroy()
  {
    for (int i = 0; i < box.Length; i++) {
      Destroy(box[i]);
      box[i] = null;
    }
    box = null;
    controller.Clean();
    controller = null;
  }

  protected void Update ()
  {
    if ((updateFlag & UPDATE_TOUCH) != 0) {
      // Only the first touch counts, and only in the frame it begins. The boxes are tested in
      // array order, and the first hit's index is sent.
      if (Input.touchCount != 0 && Input.touches[0].phase == TouchPhase.Began) {
        Vector2 pos = Input.touches[0].position;
        Ray ray = SceneCamera.s_DSSAOrthoCamera.ScreenPointToRay(
                                                                new Vector3(pos.x, pos.y));
        for (int i = 0; i < box.Length; i++) {
          RaycastHit info;
          if (box[i].Raycast(ray, out info, float.MaxValue)) {
            SlimeTouchPort.s_port.Send(new short[] { SlimeTouchPort.SEND_TOUCH_INDEX, ((short)i) });
            break;
          }
        }
      }
    }
    controller.Update();
  }

  public void SetTouchState (bool state) {
    for (int i = 0; i < box.Length; i++) {
      box[i].enabled = state;
    }
    if (state)
      updateFlag |= UPDATE_TOUCH;
    else
      updateFlag &= ~UPDATE_TOUCH;
  }
}

class CgController
{
  struct CgInfo
  {
    public string filename;
    public WrapMode wrapMode;

    public CgInfo(string filename, WrapMode wrapMode)
    {
      this.filename = filename;
      this.wrapMode = wrapMode;
    }
  }

  const int SLIME_CG_null = 0;
  const int SLIME_CG_gameStart = 1;
  const int SLIME_CG_gameOver = 2;
  const int SLIME_CG_ase = 3;
  const int SLIME_CG_norma0 = 4;
  const int SLIME_CG_norma1 = 5;
  const int SLIME_CG_norma2 = 6;
  const int SLIME_CG_norma3 = 7;
  const int SLIME_CG_max = 8;
  /// <summary>
  /// These board values overlap the norma slot numbers but name textures: NormaSet maps 4, 5 and 6
  /// to tex 0, 1 and 2.
  /// </summary>
  const int SLIME_CG_board_sl = 4;
  const int SLIME_CG_board_bs = 5;
  const int SLIME_CG_board_mt = 6;

  /// <summary>
  /// NormaSet ids 8 to 11 select the four norma slots 4 to 7.
  /// </summary>
  const int NORMA0 = 8;
  const int NORMA_MAX = 4;

  readonly string DATA_PATH = "SlimeTouch/";
  private readonly CgInfo[] cgInfo = new CgInfo[] {
    new CgInfo(null, WrapMode.Once),
    new CgInfo("start_p", WrapMode.Once),
    new CgInfo("gameover_p", WrapMode.Once),
    new CgInfo("ase_p", WrapMode.Loop),
    new CgInfo("board_p", WrapMode.Once),
    new CgInfo("board_p", WrapMode.Once),
    new CgInfo("board_p", WrapMode.Once),
    new CgInfo("board_p", WrapMode.Once)
  };

  private GameObject[] cg;
  private Animation[] anim;
  private AnimationState[] stat;
  private Renderer[][] render;
  private Material[] mat;
  private Texture2D[] tex;
  private int drawBit;
  private int playBit;
  private int sentPlayBit;

  public CgController() {}

  public void Setup ()
  {
    cg = new GameObject[SLIME_CG_max];
    anim = new Animation[SLIME_CG_max];
    stat = new AnimationState[SLIME_CG_max];
    render = new Renderer[SLIME_CG_max][];
    mat = new Material[SLIME_CG_max];
    tex = new Texture2D[3];

    for (int i = 1; i < SLIME_CG_max; i++) {
      cg[i] = Object.Instantiate(Resources.Load(DATA_PATH + cgInfo[i].filename)) as GameObject;
      anim[i] = cg[i].animation;
      anim[i].wrapMode = cgInfo[i].wrapMode;
      // Each animation is started and then frozen at speed 0, so it stays on its first frame until
      // it is drawn.
      anim[i].Play();
      stat[i] = anim[i][anim[i].clip.name];
      stat[i].speed = 0f;
      render[i] = cg[i].GetComponentsInChildren<Renderer>();
      if (SLIME_CG_norma0 <= i && i <= SLIME_CG_norma3) {
        // Slots 4 to 7 are copies of the same board model, placed 42 units apart in X; the second
        // material of the first renderer takes the board texture.
        mat[i] = cg[i].GetComponentInChildren<Renderer>().materials[1];
        var pos = cg[i].transform.position;
        pos.x += (i - SLIME_CG_norma0) * 42f;
        cg[i].transform.position = pos;
      }
    }
    tex[0] = Resources.Load(DATA_PATH + "board/slime") as Texture2D;
    tex[1] = Resources.Load(DATA_PATH + "board/bes") as Texture2D;
    tex[2] = Resources.Load(DATA_PATH + "board/metal") as Texture2D;
  }

  public void Clean ()
  {
    for (int i = 1; i < SLIME_CG_max; i++) {
      Object.Destroy(cg[i]);
    }
    cg = null;
    anim = null;
  }

  public void Update ()
  {
    int outBit = 0;
    // Slot 0 is empty, so only slots 1 to 7 are processed.
    for (int id = 1; id < SLIME_CG_max; id++) {
      int slotBit = 1 << id;
      bool i_draw = ((drawBit & slotBit) != 0);
      if ((playBit & slotBit) != 0) {
        if (!anim[id].isPlaying) {
          outBit |= 1 << (id & 0x1F);
        }
      }
      for (int j = 0; j < render[id].Length; j++) {
        render[id][j].enabled = i_draw;
      }
      // A slot renders and advances only in frames where Draw named it, because drawBit is cleared
      // below. A playing slot that is not drawn therefore never finishes and stays in playBit.
      stat[id].speed = i_draw ? 1f : 0f;
    }

    drawBit = 0;
    // A change since the last send reports the new state; otherwise only finished slots trigger a
    // stop message. Finished slots and bit 31 are removed before sending, so after NormaSet on
    // slot 5, playBit is 32 plus bit 31, and 32 is sent.
    if (playBit != sentPlayBit) {
      playBit &= ~outBit & 0x7FFFFFFF;
      SlimeTouchPort.s_port.Send(new short[] { SlimeTouchPort.SEND_CG_STATE, ((short)playBit) });
      sentPlayBit = playBit;
    }
    else if (outBit != 0) {
      playBit &= ~outBit & 0x7FFFFFFF;
      SlimeTouchPort.s_port.Send(new short[] { SlimeTouchPort.SEND_CG_STOP, ((short)playBit) });
      sentPlayBit = playBit;
    }
  }

  public void Draw (int i_cg)
  {
    if (SLIME_CG_null < i_cg && i_cg < SLIME_CG_max)
      drawBit |= 1 << (i_cg & 0x1F);
  }

  /// <summary>
  /// Ids outside 8..11 just restart the animation of i_cg, frozen at its start, and mark it as
  /// playing. A board id instead sets a texture and a clip; for example, id 9, i_cg 5 and track 2
  /// give slot 5, tex[1] and the clip "Take 003".
  /// </summary>
  public void NormaSet (int id, int i_cg, int track)
  {
    if (id < NORMA0 || (NORMA0 + NORMA_MAX) <= id) {
      anim[i_cg].Play();
      stat[i_cg].speed = 0f;
      playBit |= 1 << (i_cg & 0x1F);
      return;
    }

    if (i_cg < SLIME_CG_board_sl || SLIME_CG_board_mt < i_cg) {
      return;
    }

    // Tracks 0 to 5 map to the clips Take 001 to Take 006.
    if (track < 0 || 5 < track)
    {
      return;
    }

    id = id - NORMA0 + SLIME_CG_norma0;
    i_cg -= SLIME_CG_board_sl;
    mat[id].mainTexture = tex[i_cg];
    stat[id] = anim[id]["Take " + (track+1).ToString("D3")];
    anim[id].clip = stat[id].clip;
    anim[id].Play();
    stat[id].speed = 0f;
    // Bit 31 makes playBit differ from sentPlayBit, so the next Update sends state even when the slot
    // bit was already set.
    playBit |= 1 << (id & 0x1F) | (1 << 31);
  }
}
