/*
 * Lets the player rearrange their own units by dragging while the fight is paused. A mouse press
 * raycasts against the player layer and selects an idle team-0 unit. Every following frame moves
 * that unit to where the cursor hits the walkable layer. On release, the unit drops into the
 * nearest of six zone transforms: it swaps with the occupant there or moves into an empty cell,
 * and the scene's RedTeam grid for the current wave is updated. setup must supply the FightScene2
 * before Update runs.
 */
using UnityEngine;
using MoeOfLegends;


public class FightFormatter : MonoBehaviour
{
    /// <summary>
    /// The component's own transform is stored on first access, so later reads reuse the field;
    /// CachedGo below does the same for the game object.
    /// </summary>
    private Transform cachedTr;
    public Transform CachedTr
    {
        get
        {
            if (cachedTr == null) { cachedTr = transform; }
            return cachedTr;
        }
    }
    
    private GameObject cachedGo;
    public GameObject CachedGo
    {
        get
        {
            if (cachedGo == null) { cachedGo = gameObject; }
            return cachedGo;
        }
    }

    /// <summary>
    /// This is the unit being dragged. It is non-null from a qualifying press until the next
    /// release, and its IsFormatting flag is true for exactly that span.
    /// </summary>
    public FightUnit2 selectedUnit;

    private FightScene2 fightScene;
    
    /// <summary>
    /// This must run before the first Update, because Update reads fightScene.State without a null
    /// check.
    /// </summary>
    public void setup (FightScene2 fightScene)
    {
        this.fightScene = fightScene;
        name = "formatter";
    }

    internal void Update ()
    {
        // Outside the PAUSING state, all mouse input is ignored, including the drag-follow step at
        // the end.
        if (fightScene.State != FightScene2.FightState.PAUSING)
        {
            return;
        }

        // 检查状态有无变动
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            
            // The ray's length is the camera's far clip distance minus its near clip distance, and
            // it only hits colliders on the player layer.
            if (Physics.Raycast(ray, out hit, Camera.main.farClipPlane - Camera.main.nearClipPlane, Util.PLAYER_LAYER_MASK))
            {
                FightUnit2 unit = hit.transform.GetComponent<FightUnit2>();
                
                // Only team 0 units whose PlayMaker state machine is in "idle" can be picked. Any
                // earlier selection is released first, so at most one unit has IsFormatting set.
                if (unit != null && (int)unit.Team == 0 && unit.PlayMakerObj.PlayMakerFSM.ActiveStateName == "idle")
                {
                    if (selectedUnit != null)
                    {
                        selectedUnit.IsFormatting = false;
                    }
                    selectedUnit = unit;
                    selectedUnit.IsFormatting = true;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0) && selectedUnit != null)
        {
            int slot = selectedUnit.Slot;
            // Squared distances give the same ordering as real distances without a square root.
            // Since any finite distance beats float.MaxValue, a zone is always chosen, and on a
            // tie the lower index wins.
            float distanceSqrValue = float.MaxValue;
            
            // 检查前/后排有无不冲突变动
            for (int i=0; i<6; i++)
            {
                Transform zoneTr = fightScene.RedTeamTrs[i];
                float thisSqrDist = (selectedUnit.CachedTr.position-zoneTr.position).sqrMagnitude;
                if (thisSqrDist < distanceSqrValue)
                {
                    slot = i;
                    distanceSqrValue = thisSqrDist;
                }
            }

            if (slot != selectedUnit.Slot)
            {
                // The dragged unit's dummy, slot and rest pose are saved before they are
                // overwritten, so they can be handed to a displaced unit.
                Transform orgDummy = selectedUnit.DummyTr;
                int orgSlot = selectedUnit.Slot;
                Vector3 orgPosition = selectedUnit.OriginalPosition;
                Quaternion orgRotation = selectedUnit.OriginalRotation;
                int waveIndex = fightScene.RedTeamWaveIndex;

                // An occupied target means a swap: each unit takes the other's dummy, slot,
                // position and rest pose, and both grid cells are rewritten. For example, dropping
                // the slot 1 unit onto an occupied slot 4 puts it at [wave,4] and the old occupant
                // at [wave,1].
                if (fightScene.RedTeam[waveIndex, slot] != null)
                {
                    FightUnit2 oldUnit = fightScene.RedTeam[waveIndex, slot];
                    
                    selectedUnit.DummyTr = oldUnit.DummyTr;
                    selectedUnit.Slot = oldUnit.Slot;
                    selectedUnit.CachedTr.position = selectedUnit.DummyTr.position;
                    selectedUnit.OriginalPosition = oldUnit.OriginalPosition;
                    selectedUnit.OriginalRotation = oldUnit.OriginalRotation;
                    // initializePlayMaker is re-run only after the new slot, position and rest
                    // pose are in place.
                    selectedUnit.initializePlayMaker();
                    fightScene.RedTeam[waveIndex, slot] = selectedUnit;
                    
                    oldUnit.DummyTr = orgDummy;
                    oldUnit.Slot = orgSlot;
                    oldUnit.CachedTr.position = oldUnit.DummyTr.position;
                    oldUnit.OriginalPosition = orgPosition;
                    oldUnit.OriginalRotation = orgRotation;
                    oldUnit.initializePlayMaker();
                    fightScene.RedTeam[waveIndex, orgSlot] = oldUnit;
                }
                else
                {
                    // For an empty target, the unit takes that zone's transform as both its dummy
                    // and its rest pose, and its old grid cell is cleared.
                    selectedUnit.DummyTr = fightScene.RedTeamTrs[slot];
                    selectedUnit.Slot = slot;
                    selectedUnit.CachedTr.position = selectedUnit.DummyTr.position;
                    selectedUnit.OriginalPosition = selectedUnit.DummyTr.position;
                    selectedUnit.OriginalRotation = selectedUnit.DummyTr.rotation;
                    selectedUnit.initializePlayMaker();
                    fightScene.RedTeam[waveIndex, slot] = selectedUnit;
                    fightScene.RedTeam[waveIndex, orgSlot] = null;
                }
                
                // Restrictions are only refreshed when the formation actually changed.
                fightScene.refreshRestriction();
            }
            else
            {
                // If the nearest zone is the unit's own slot, the unit snaps back onto its dummy.
                selectedUnit.CachedTr.position = selectedUnit.DummyTr.position;
            }

            if (selectedUnit != null)
            {
                selectedUnit.IsFormatting = false;
            }
            selectedUnit = null;
        }

        // 如果是拖拽状态，调整player位置
        if (selectedUnit != null)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Camera.main.farClipPlane - Camera.main.nearClipPlane, Util.WALKABLE_LAYER_MASK))
            {
                selectedUnit.CachedTr.position = hit.point;
            }
        }
    }
}
