/*
 * Extends SceneHero for the locally controlled hero with mouse-driven pathfinding, directional
 * movement and a follow camera. updateInput runs from Update unless outOfControlEndTime lies
 * ahead, and it turns a left click or a held button into a raycast and beginPathFinding. That call
 * places a marker effect, writes the FSM's waypoint and sends "run". FixedUpdate calls
 * endPathFinding once the FSM is back in "idle" while a marker exists, and LateUpdate eases the
 * camera towards a point behind the hero. The HERO_INFO_NTF handler is registered on Awake and
 * removed on destroy.
 */
using System;
using UnityEngine;
using MoeOfLegends;

using Schema=Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public class SceneSelfHero : SceneHero
{
    /// <summary>
    /// Zoom 0 maps to minCameraDist and zoom 1 to maxCameraDist; with both angles at their default
    /// of 20 the pitch stays 20 at every zoom.
    /// </summary>
    public float maxCameraDist = 150;
    public float minCameraDist = 50;

    public float maxCameraAngle = 20;
    public float minCameraAngle = 20;

    public Vector3 lookPtOffset = new Vector3(0, 10, 0);

    protected Transform camTr;
    protected GameObject pathFindingGo;

    protected float currentCameraZoom = 1.0f;
    protected float currentCameraDist = 150;
    protected float currentCameraUpAngle = 20;
    protected float currentCameraRotAngle = 180;

    protected bool isLockCamera;
    /// <summary>
    /// float.MaxValue means no held-button repeat is pending.
    /// </summary>
    protected float leftMouseButtonHoldingDownCheckTime = float.MaxValue;
    /// <summary>
    /// Input is skipped until Time.realtimeSinceStartup passes this; the default 0 lets input
    /// through from the start.
    /// </summary>
    protected float outOfControlEndTime;

    public float continuePathFindingTime = 1;
    /// <summary>
    /// Starts far in the past so the first click passes the 0.5 s debounce.
    /// </summary>
    protected float leftMouseDownTime = -float.MaxValue;

    public Action endPathFindingAct;

    #region Properties
    public override bool IsSelf { get { return true; } }
    public bool IsLockZ { get; set; }
    public float XLimitLeft { get; set; }
    public float XLimitRight { get; set; }
    public bool IsLockCamera {
        get { return isLockCamera; }
        // Resetting the hold timer cancels any pending repeat request.
        set {
            leftMouseButtonHoldingDownCheckTime = float.MaxValue;
            isLockCamera = value;
        }
    }
    #endregion

    #region Public methods
    public void setup(PlayMakerObject playMakerObj, MobResourceConf.Info bodyResInfo, Camera cam, bool isLockCamera = true) {
        base.setup(playMakerObj, bodyResInfo);

        camTr = Camera.main.transform;
        IsLockCamera = isLockCamera;

        // rotVec is the horizontal direction from the look point to the camera. Acos gives 0..180,
        // x < 0 mirrors it to a full bearing, and adding 180 turns it to face the hero. Camera due
        // south: dot -1, angle 180, plus 180 gives 360, facing north.
        Vector3 lookPt = CachedTr.position + lookPtOffset;
        Vector3 rotVec = new Vector3(camTr.position.x - lookPt.x, 0, camTr.position.z - lookPt.z).normalized;
        float dot = Vector3.Dot(rotVec, Vector3.forward);
        currentCameraRotAngle = Mathf.Acos(dot) * Mathf.Rad2Deg;
        if (rotVec.x < 0) currentCameraRotAngle = 360 - currentCameraRotAngle;
        currentCameraRotAngle += 180;
        if (IsLockCamera) {
            camTr.rotation = Quaternion.Euler(currentCameraUpAngle, currentCameraRotAngle, 0);
        }
    }

    public override void freeze(bool isFreeze = true) {
        base.freeze(isFreeze);
        leftMouseButtonHoldingDownCheckTime = float.MaxValue;
        leftMouseDownTime = float.MinValue;
    }

    /// <summary>
    /// Snaps with no easing. At zoom 0.5 the distance is 100, measured back along the camera's
    /// forward from lookPtOffset above the hero.
    /// </summary>
    public void pinCamera() {
        currentCameraDist = Mathf.Lerp(minCameraDist, maxCameraDist, currentCameraZoom);
        currentCameraUpAngle = Mathf.LerpAngle(minCameraAngle, maxCameraAngle, currentCameraZoom);
        if (camTr != null) {
            camTr.rotation = Quaternion.Euler(currentCameraUpAngle, currentCameraRotAngle, 0);
            camTr.position = CachedTr.position + lookPtOffset - camTr.forward * currentCameraDist;
        }
    }

    public void stopPathFinding() {
        if (mob == null) return;
        // With the callback cleared first, the later idle-triggered endPathFinding only removes
        // the marker.
        endPathFindingAct = null;
        playMakerObj.PlayMakerFSM.SendEvent("stop");
        mob.stop();
    }

    public void beginMoveDir(Vector3 dir) {
        if (mob == null) return;
        playMakerObj.PlayMakerFSM.SendEvent("run dir");
        mob.moveDir(dir);
    }

    public void endMoveDir() {
        playMakerObj.PlayMakerFSM.SendEvent("stop");
    }
    #endregion

    #region from MonoBehaviour
    internal override void OnEnable() {
        base.OnEnable();
        leftMouseButtonHoldingDownCheckTime = float.MaxValue;
        leftMouseDownTime = float.MinValue;
    }

    protected override void update() {
        base.update();

        if (outOfControlEndTime <= Time.realtimeSinceStartup) {
            updateInput();
        }
    }

    protected override void fixedUpdate() {
        base.fixedUpdate();

        if (pathFindingGo != null && playMakerObj.PlayMakerFSM.Fsm.ActiveStateName == "idle") {
            endPathFinding();
        }
    }

    protected override void lateUpdate() {
        base.lateUpdate();

        updateCamera();
    }

    protected virtual void updateInput() {
        if (playMakerObj.PlayMakerFSM.enabled) {
            // A press within 0.5 s of the previous one is ignored. A press at t = 10 schedules the
            // first hold check for t = 11.
            if (Input.GetMouseButtonDown(0) && (Time.realtimeSinceStartup - leftMouseDownTime > 0.5f)) {
                leftMouseDownTime = Time.realtimeSinceStartup;
                leftMouseButtonHoldingDownCheckTime = Time.realtimeSinceStartup + continuePathFindingTime;
            }
            // While the button stays down, each expired check paths to the point under the cursor
            // and reschedules a second later, e.g. at 11.02, then 12.02. Clicks over NGUI widgets
            // are excluded.
            if (Time.realtimeSinceStartup > leftMouseButtonHoldingDownCheckTime && !UICamera.Raycast(Input.mousePosition)) {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                Physics.Raycast(ray, out hit, float.PositiveInfinity, Util.WALKABLE_LAYER_MASK | Util.PICKABLE_LAYER_MASK);
                if (hit.collider != null) {
                    beginPathFinding(hit.point);
                }
                leftMouseButtonHoldingDownCheckTime = Time.realtimeSinceStartup + continuePathFindingTime;
            }
            Vector2 pos = Input.mousePosition;
            if (pos.x < 0 || pos.x > Screen.width || pos.y < 0 || pos.y > Screen.height) {
                leftMouseButtonHoldingDownCheckTime = float.MaxValue;
            }
            // A release counts as a click only while a check is pending, not after leaving the
            // screen or a lock change cancelled it.
            if (Input.GetMouseButtonUp(0) && leftMouseButtonHoldingDownCheckTime < Time.realtimeSinceStartup + continuePathFindingTime) {
                leftMouseButtonHoldingDownCheckTime = float.MaxValue;
                if (!UICamera.Raycast(Input.mousePosition)) {
                    RaycastHit hit;
                    {
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        Physics.Raycast(ray, out hit, float.PositiveInfinity, Util.WALKABLE_LAYER_MASK | Util.PICKABLE_LAYER_MASK);
                    }
                    if (hit.collider != null) {
                        beginPathFinding(hit.point);
                    }
                }
            }
        }
    }

    private void onWidgetShow(NGUIExtraWidget widget) {
        if (widget.tag == "FunctionWidget") {
            stopPathFinding();
        }
    }

    private void updateCamera() {
        // Follows only when the hero's transform reports a change.
        if (IsLockCamera && camTr != null && playMakerObj.PlayMakerFSM.enabled && CachedTr.hasChanged) {
            Vector3 camPt = CachedTr.position;
            // The camera slides only along its right axis, by the hero's signed distance from the
            // plane through the camera facing right. The x result is clamped to the limits, and z
            // is restored after easing.
            if (IsLockZ) {
                Plane plane = new Plane();
                plane.SetNormalAndPosition(camTr.right, camTr.position);
                float dist = plane.GetDistanceToPoint(camPt);
                camPt = camTr.position + camTr.right * dist;
                camPt.x = Mathf.Clamp(camPt.x, XLimitLeft, XLimitRight);
            } else {
                camPt = CachedTr.position + lookPtOffset - camTr.forward * currentCameraDist;
            }
            float lastPosZ = camTr.position.z;
            // At 60 fps the factor 5 * deltaTime closes about 8% of the remaining gap per frame.
            camTr.position = Vector3.Lerp(camTr.position, camPt, 5 * Time.deltaTime);
            if(IsLockZ) camTr.position = new Vector3(camTr.position.x, camTr.position.y, lastPosZ);
        }
    }

    /// <summary>
    /// Ignored without a mob or while the camera is unlocked. A target within 7.5 units runs the
    /// callback at once without moving.
    /// </summary>
    public void beginPathFinding(Vector3 targetPt, Action endPathFindingAct = null) {
        if (mob == null || !IsLockCamera) return;

        if (Vector3.Distance(targetPt, CachedTr.position) < 7.5f) {
            if (endPathFindingAct != null) endPathFindingAct();
            return;
        }

        this.endPathFindingAct = endPathFindingAct;
        if (pathFindingGo != null) {
            UnityEngine.Object.Destroy(pathFindingGo);
            pathFindingGo = null;
        }
        GameObject obj = Resources.Load("FX/fx_ui_dingJi", typeof(GameObject)) as GameObject;
        if (obj != null) {
            pathFindingGo = UnityEngine.Object.Instantiate(obj) as GameObject;
            pathFindingGo.name = "fx_path_finding_pt";
            pathFindingGo.transform.position = targetPt;
        }

        // The waypoint is written before "run" so the FSM reads the new target.
        playMakerObj.PlayMakerFSM.Fsm.GetFsmVector3("waypoint").Value = targetPt;
        playMakerObj.PlayMakerFSM.SendEvent("run");
    }

    private void endPathFinding() {
        // Copying and clearing the callback before calling it lets a callback that starts a new
        // path keep that path's own callback and marker.
        Action act = endPathFindingAct;
        endPathFindingAct = null;
        UnityEngine.Object.Destroy(pathFindingGo);
        pathFindingGo = null;
        if (act != null) {
            act();
        }
    }

    /// <summary>
    /// Clamped to 0..1, so 0.8 + 0.3 becomes 1; skipped in lock-Z mode. The camera's current yaw is
    /// kept and stored into currentCameraRotAngle.
    /// </summary>
    private void zoom(float delta) {
        if (playMakerObj.PlayMakerFSM.enabled && !IsLockZ) {
            currentCameraZoom += delta;

            if (currentCameraZoom < 0) {
                currentCameraZoom = 0;
            } else if (currentCameraZoom > 1) {
                currentCameraZoom = 1;
            }
            currentCameraDist = Mathf.Lerp(minCameraDist, maxCameraDist, currentCameraZoom);
            currentCameraUpAngle = Mathf.LerpAngle(minCameraAngle, maxCameraAngle, currentCameraZoom);
            if (camTr != null) {
                Vector3 eulerAngles = camTr.eulerAngles;
                camTr.rotation = Quaternion.Euler(currentCameraUpAngle, eulerAngles.y, 0);
                currentCameraRotAngle = eulerAngles.y;
            }
        }
    }
    #endregion

    #region Handlers
    protected override void initialize() {
        base.initialize();
        registerNetworkMessage();
    }

    protected override void terminate() {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage() {
        Util.gameMan.msgMan.addMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Schema.HeroInfoNotify>().deserialize);
    }

    /// <summary>
    /// Returns quietly when the game manager or its message manager is already gone.
    /// </summary>
    private void unregisterNetworkMessage() {
        if (Util.gameMan == null || Util.gameMan.msgMan == null) {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Schema.HeroInfoNotify>().deserialize, true);
    }

    /// <summary>
    /// Logs an error when msg is not a HeroInfoNotify; returns true in either case.
    /// </summary>
    internal bool onHeroInfoNotify(byte majorId, int minorId, object msg) {
        Schema.HeroInfoNotify heroInfoNotify = msg as Schema.HeroInfoNotify;
        if (heroInfoNotify != null) {
        } else {
            Debug.LogError("Receive an interrupted HeroInfoNotify message.");
        }
        return true;
    }
    #endregion
}
