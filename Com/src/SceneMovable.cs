/*
 * Base for objects that drive a MOLMob as a child. setup moves the mob's CharacterController shape
 * onto this object, adding a controller here if none exists, and destroys the mob's own. It then
 * parents the mob with an identity local transform and passes this transform and controller to
 * mob.setup along with speed and rotation speed.
 */
using System;
using UnityEngine;

public class SceneMovable : MonoBehaviour
{
    protected Transform cachedTr;

    #region Properties
    /// <summary>
    /// Looks up transform once and reuses it.
    /// </summary>
    public Transform CachedTr {
        get {
            if (cachedTr == null) cachedTr = transform;
            return cachedTr;
        }
    }
    public MOLMob Mob { get { return mob; } }
    #endregion
    
    protected MOLMob mob;
    protected CharacterController controller;

    #region Public methods
    public void setup(MOLMob mob, float speed, float rotationSpeed) {
        this.mob = mob;
        if (mob != null) {
            // The mob is expected to carry a CharacterController whose shape is copied here.
            var otherController = mob.GetComponent<CharacterController>();
            controller = gameObject.GetComponent<CharacterController>();
            if (controller == null) {
                controller = gameObject.AddComponent<CharacterController>();
            }
            controller.center = otherController.center;
            controller.height = otherController.height;
            controller.radius = otherController.radius;
            controller.slopeLimit = otherController.slopeLimit;
            controller.stepOffset = otherController.stepOffset;
            UnityEngine.Object.Destroy(otherController);

            mob.setup(transform, controller);
            mob.transform.parent = transform;
            mob.transform.localPosition = Vector3.zero;
            mob.transform.localRotation = Quaternion.identity;
            mob.transform.localScale = Vector3.one;
            mob.speed = speed;
            mob.rotationSpeed = rotationSpeed;
        } else {
            Debug.LogError("Can't find MOLMob.");
        }
    }
    #endregion

    #region From MonoBehaviour

    /// <summary>
    /// Stops the mob whenever this object is re-enabled.
    /// </summary>
    internal virtual void OnEnable() {
        if (mob != null) {
            mob.stop();
        }
    }

    #endregion
}
