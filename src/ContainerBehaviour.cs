/*
 * Drives a door or drawer that opens and closes with DOTween tweens. Initialize snaps the
 * transform to the pose for startingState and makes the collider solid. Each call to
 * accion_comun_con_enemigo plays a sound, starts a tween toward the opposite pose and marks the
 * state OPENING or CLOSING. The tween's completion callback, OnFinishAction, then settles the
 * state to OPENED or CLOSED. Doors tween their local rotation, while drawers tween one local
 * position axis chosen by axisType.
 */
using DG.Tweening;
using UnityEngine;

public class ContainerBehaviour : Elemento
{
    public PositionPlace place;
    
    public containerType type;
    public enum containerType { DOOR, DRAWER }
    public enum AxisType { FORWARD, RIGHT }
    /// <summary>
    /// OPENING and CLOSING mark a tween in progress, and a toggle only starts a tween from OPENED
    /// or CLOSED.
    /// </summary>
    public enum containerState
    {
        OPENED = 0,
        CLOSED = 1,
        CLOSING = 2,
        OPENING = 3
    }
    public containerState state;
    public containerState startingState;

    /// <summary>
    /// The transform that gets rotated or moved. Initialize falls back to this object's own
    /// transform when none is assigned.
    /// </summary>
    public Transform trans;

    /// <summary>
    /// Local Euler angles for each pose. Initialize applies them to drawers too, but toggling only
    /// tweens them for doors.
    /// </summary>
    public Vector3 rotationOpened;
    public Vector3 rotationClosed;

    [Header("Drawer properties")]
    public float drawerOpened;
    public float drawerClosed;

    public AxisType axisType;

    public Collider mCollider;

    /// <summary>
    /// Durations in seconds of the opening and closing tweens.
    /// </summary>
    public float actionTime = 0.5f;
    public float closeTime = 0.5f;

    public AnimationCurve openCurve;
    public AnimationCurve closeCurve;

    /// <summary>
    /// MasterAudio sound name. An empty value only logs a warning.
    /// </summary>
    public string soundClip;

    public override void Initialize()
    {
        if (this.trans == null)
        {
            this.trans = transform;
        }

        // Any starting state other than CLOSED, including OPENING or CLOSING, gets the opened
        // pose.
        if (startingState == containerState.CLOSED)
        {
            trans.localEulerAngles = rotationClosed;

            if (this.type == containerType.DRAWER)
            {
                if (this.axisType == AxisType.FORWARD)
                {
                    // Only the slide axis is replaced, and the other two coordinates are kept.
                    trans.localPosition = new Vector3(this.trans.localPosition.x, this.trans.localPosition.y, this.drawerClosed);
                }
                else if (this.axisType == AxisType.RIGHT)
                {
                    this.trans.localPosition = new Vector3(this.drawerClosed, this.trans.localPosition.y, this.trans.localPosition.z);
                }
            }
        }
        else
        {
            trans.localEulerAngles = rotationOpened;

            if (this.type == containerType.DRAWER)
            {
                if (this.axisType == AxisType.FORWARD)
                {
                    trans.localPosition = new Vector3(this.trans.localPosition.x, this.trans.localPosition.y, this.drawerOpened);
                }
                else if (this.axisType == AxisType.RIGHT)
                {
                    this.trans.localPosition = new Vector3(this.drawerOpened, this.trans.localPosition.y, this.trans.localPosition.z);
                }
            }
        }
        state = startingState;

        // Uses a collider on this object when one exists, otherwise keeps whatever collider was
        // assigned in the inspector.
        if (GetComponent<Collider>())
        {
            mCollider = GetComponent<Collider>();
        }

        asignar_accion(Accion.Agarrar, true);

        // Starts solid, because SetColliders(true) clears isTrigger.
        SetColliders(true);
    }

    /// <summary>
    /// Toggles the container. If the state is OPENING or CLOSING, no tween starts, but the sound
    /// still plays and the action is still set to SinAccion.
    /// </summary>
    public override void accion_comun_con_enemigo(bool byPlayer = true)
    {
        if (string.IsNullOrEmpty(soundClip))
        {
            Debug.LogWarning("El contenedor " + name + " no tiene sonido");
        }
        else
        {
            DarkTonic.MasterAudio.MasterAudio.PlaySound3DFollowTransformAndForget(soundClip, transform);
        }

        if (state == containerState.OPENED)
        {
            // When something other than the player triggers it, the collider becomes a trigger for
            // the tween's duration, and OnFinishAction restores it.
            if (!byPlayer)
            {
                SetColliders(false);
            }

            // Stops any running tween on the transform so that two tweens never drive it at once.
            trans.DOKill();

            switch (type)
            {
                case containerType.DOOR:
                    trans.DOLocalRotate(rotationClosed, closeTime, RotateMode.Fast).SetEase(closeCurve).OnComplete(OnFinishAction);
                    break;
                case containerType.DRAWER:
                    if (this.axisType == AxisType.FORWARD)
                    {
                        trans.DOLocalMoveZ(drawerClosed, closeTime).SetEase(closeCurve).OnComplete(OnFinishAction);
                    }
                    else if (this.axisType == AxisType.RIGHT)
                    {
                        trans.DOLocalMoveX(drawerClosed, closeTime).SetEase(closeCurve).OnComplete(OnFinishAction);
                    }
                    break;
            }
            // OnFinishAction reads this to decide which end state to settle on.
            state = containerState.CLOSING;
        }
        else if (state == containerState.CLOSED)
        {
            if (!byPlayer)
            {
                SetColliders(false);
            }

            trans.DOKill();

            switch (type)
            {
                case containerType.DOOR:
                    trans.DOLocalRotate(rotationOpened, actionTime, RotateMode.Fast).SetEase(openCurve).OnComplete(OnFinishAction);
                    break;
                case containerType.DRAWER:
                    if (this.axisType == AxisType.FORWARD)
                    {
                        trans.DOLocalMoveZ(drawerOpened, actionTime).SetEase(openCurve).OnComplete(OnFinishAction);
                    }
                    else if (this.axisType == AxisType.RIGHT)
                    {
                        this.trans.DOLocalMoveX(drawerOpened, actionTime).SetEase(openCurve).OnComplete(OnFinishAction);
                    }
                    break;
            }

            state = containerState.OPENING;
        }
        asignar_accion(Accion.SinAccion, true);
    }

    /// <summary>
    /// Tween completion callback that resolves the in-progress state, makes the collider solid
    /// again and offers the Agarrar action again.
    /// </summary>
    public virtual void OnFinishAction()
    {
        if (state == containerState.OPENING)
        {
            state = containerState.OPENED;
        }
        else if (state == containerState.CLOSING)
        {
            state = containerState.CLOSED;
        }
        SetColliders(true);

        asignar_accion(Accion.Agarrar, true);
    }

    /// <summary>
    /// Passing true makes the collider solid (isTrigger false), and false turns it into a trigger.
    /// Nothing happens when there is no collider.
    /// </summary>
    public void SetColliders(bool s)
    {
        if (mCollider != null)
        {
            mCollider.isTrigger = !s;
        }
    }
}
