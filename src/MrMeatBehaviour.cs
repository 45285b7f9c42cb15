/*
 * Runs an enemy character on top of the A* Pathfinding AIPath mover. A coroutine loop calls IA
 * every timeEachIAUpdate seconds: it raycasts from the eyes toward the player, checks field of
 * view and distance, and switches behaviour through ChangeState. ChangeState sets canMove,
 * endReachedDistance and an animation, and may schedule a timed Finish callback. Destinations go
 * through TryToSetTargetPosition, which checks graph connectivity and parks the wanted state in
 * nextState until OnPathComplete applies it; OnTargetReached chooses what follows on arrival.
 * Reported noise builds up in currentNoiseDistance and decays over time. Being shot turns the
 * joints into a ragdoll, and FinishRagDoll restores the pose and restarts the loops.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using Pathfinding;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
public class MrMeatBehaviour : AIPath {
    /// <summary>
    /// Assigned in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static MrMeatBehaviour instance;

    /// <summary>
    /// Tracked in animState so SetAnimation can skip a repeat request; NONE is written on reset so
    /// the next request always plays, and OPENING is only set directly by OpeningDoor.
    /// </summary>
    public enum MrMeatAnimation {
        NONE,
        IDLE,
        RUN,
        WALK,
        ATTACK,
        OPENING,
        LOOKING,
        WALK_FAST,
        SCARE
    };

    public enum MrMeatState {
        NONE,
        IDLE,
        LOOKING_AROUND,
        SEEN_PLAYER,
        FOLLOWING_PLAYER,
        GO_TO_HIDE,
        FOLLOWING_LAST_SEEN_POSITION,
        FOLLOWING_LAST_HEARD_POSITION,
        RANDOM_WAY,
        ATTACK,
        HEAR_NOISE,
        DEAD
    };

    public MrMeatAnimation animState;

    /// <summary>
    /// The property setter is a plain assignment, so writing state skips everything ChangeState
    /// does (animation, canMove, timed callbacks); direct writes are used where that setup must be
    /// bypassed.
    /// </summary>
    public MrMeatState _state;
    public MrMeatState state {
        get {
            return _state;
        }

        set {
            _state = value;
        }
    }
    /// <summary>
    /// State requested by TryToSetTargetPosition; OnPathComplete applies it through ChangeState
    /// once needChange is set and a path arrives.
    /// </summary>
    public MrMeatState nextState;
    /// <summary>
    /// Maximum length of the sight raycast in IA.
    /// </summary>
    public float distanceToSeePlayer = 10;

    public float timeEachIAUpdate = 0.2f;
    /// <summary>
    /// Index 0 is the origin of the ground raycast in FinishRagDoll, so the list order matters.
    /// </summary>
    [SerializeField] public List<RagDollItem> ragdollJoints;
    /// <summary>
    /// Snapshot of the player's feet, taken on sighting or when a chase starts;
    /// StartFollowingLastSeenPosition(false) reuses it without refreshing.
    /// </summary>
    public Vector3 targetPosition;
    public Vector3 lastNoisePosition;
    /// <summary>
    /// Last random destination snapped to the graph; StartRandomWay with placeType.NONE walks to it
    /// again.
    /// </summary>
    public Vector3 currentRandomPosition;

    public Animation anim;
    public Transform eyesTrans;

    public ContainerBehaviour lastDoor;
    public LayerMask layersToCheckifSeePlayer;
    public LayerMask layersToCheckDoors;
    public float distanceToPlayer;

    public float lastTimeSeenPlayer;

    /// <summary>
    /// Accumulated loudness, decayed by 0.5 per second in NoiseBehaviour and clamped to 0–50.
    /// </summary>
    public float currentNoiseDistance;
    /// <summary>
    /// Distance from this character to the latest counted noise when it was reported: above 6 it
    /// pauses before going, below 1 it may attack on arrival.
    /// </summary>
    public float noiseDistanceToNunAtNoiseMoment;
    public bool canSeePlayer;
    public bool sawPlayerHiding; //vio al player esconderse  
    public bool isInFov;
    /// <summary>
    /// When set, AttackPlayer switches to following instead of attacking.
    /// </summary>
    public bool cantAttack;
    /// <summary>
    /// True while OpeningDoor runs; keeps CheckDoorInFront from starting a second one.
    /// </summary>
    public bool openingDoor;
    public bool needChange;
    /// <summary>
    /// While true, StartRandomWay ignores the requested place type and uses common zones; a
    /// successful route request clears it.
    /// </summary>
    public bool lastRandomWayFailed;
    /// <summary>
    /// Name of the idle clip last played; its length times the FinishIdle delay.
    /// </summary>
    private string lastIdle = "idle1";

    [Header("Speed")]
    public float characterSpeed;
    public Jugador jugador;
/// <summary>
/// When true, IA does no sight checks, and OnEnterHiddenZone and the noise arrival case never
/// attack.
/// </summary>
public bool ghostMode = true;

    public enum MrMeatTarget {
        NONE,
        PLAYER,
        RANDOM,
        DOOR,
        NOISE,
        LAST_SEEN_PLAYER_POSITION
    };

    [Header("Sleep Time")]
    public float sleepTime = 40;
    public SkinnedMeshRenderer eyesSkinned;

    /// <summary>
    /// Starts no coroutines itself; DoingIA and NoiseBehaviour are started by ResetMrMeat and
    /// FinishRagDoll.
    /// </summary>
    private void Awake() {
        instance = this;
        ghostMode = EstadoJuego.estadoJuego.dificultad == EstadoJuego.Dificultad.Fantasma;
        AdsManager.instance.OnStopGhostModeAds();
        AdsManager.instance.OnStartGhostMode();
        // Fills the controller field inherited from the mover; FinishRagDoll and OnShoot toggle
        // it.
        controller = GetComponent<CharacterController>();
        jugador = FindObjectOfType<Jugador>();
        // Stores the rest pose first, so later restores return the bones to this animated layout.
        UpdateRagDollInfo();
        SetPlayerCollisionWithBones(false);
        new AndroidJavaClass("com.example.ucad.ADManager").CallStatic("ShowBanner");
    }

    /// <summary>
    /// Records each joint's local position and rotation for FinishRagDoll and makes the bodies
    /// kinematic, so the animation, not physics, drives them.
    /// </summary>
    public void UpdateRagDollInfo() {
        foreach (RagDollItem ri in ragdollJoints) {
            ri.localeuler = ri.rb.transform.localEulerAngles;
            ri.localpos = ri.rb.transform.localPosition;
            ri.rb.isKinematic = true;
            ri.rb.collisionDetectionMode = CollisionDetectionMode.Discrete;
        }
    }

    /// <summary>
    /// Passing false tells physics to ignore collisions between layers 16 and 8, true re-enables
    /// them; with an empty ragdollJoints list no call is made.
    /// </summary>
    public void SetPlayerCollisionWithBones(bool collision) {
        foreach (RagDollItem ri in ragdollJoints) {
            Physics.IgnoreLayerCollision(16, 8, !collision);
        }
    }

    public void OnSawPlayerHidding() {
        sawPlayerHiding = true;
    }

    /// <summary>
    /// Blend shape 0 at weight 0 means open eyes (true), at 100 closed eyes (false).
    /// </summary>
    public void SetBlendShape(bool open) {
        eyesSkinned.SetBlendShapeWeight(0, open ? 0 : 100);
    }

    /// <summary>
    /// Started by name from the shot handlers, so StopCoroutine("FinishRagDoll") there can restart
    /// the 45-second wait when hit again.
    /// </summary>
    public IEnumerator FinishRagDoll() {
        yield return new WaitForSeconds(45);
        controller.enabled = true;
        SetBlendShape(true);
        //BUSCAR UN PUNTO EN EL NAVMESH para colocar al meat
        Vector3 spawnPos;
        RaycastHit hit;
        // The ray starts 0.5 above the first joint and is 1.5 long, so it finds ground down to 1.0
        // below the joint; if nothing is found, a random common position is used.
        if (Physics.Raycast(ragdollJoints[0].rb.transform.position + (Vector3.up) * 0.5f, -Vector3.up, out hit, 1.5f, layersToCheckDoors)) {
            spawnPos = hit.point;
        } else {
            spawnPos = PositionsController.instance.GetRandomAvailableComunPosition().position;
        }
        gameObject.transform.position = spawnPos;
        foreach (RagDollItem ri in ragdollJoints) {
            ri.rb.transform.localEulerAngles = ri.localeuler;
            ri.rb.transform.localPosition = ri.localpos;
            ri.rb.isKinematic = true;
        }

        SetPlayerCollisionWithBones(false);
        SetAnimation(MrMeatAnimation.IDLE,"idle1");
        lastDoor = null;
        sawPlayerHiding = false;
        currentNoiseDistance = 0;

        lastTimeSeenPlayer = Time.time;
        // State must leave DEAD first, because ChangeState ignores calls while DEAD; clearing
        // animState makes SetAnimation play the idle clip, not skip it.
        state = MrMeatState.NONE;
        nextState = MrMeatState.NONE;
        animState = MrMeatAnimation.NONE;
        ChangeState(MrMeatState.IDLE);
        // Started by string so string-based StopCoroutine calls elsewhere can reach them.
        StartCoroutine("DoingIA");
        StartCoroutine("NoiseBehaviour");

    }

    /// <summary>
    /// Heights more than 1.5 apart give the full 3D distance plus 5, otherwise the flat distance.
    /// Example: (0,0,0) to (3,2,4) gives √29 ≈ 5.39 + 5 = 10.39; with y = 1 instead it gives 5.
    /// </summary>
    public float GetDistanceBetween(Vector3 f, Vector3 t) {//Usar este ya que usa la diferencia de alturas en caso de problemas erwo
        if (Mathf.Abs(f.y - t.y) > 1.5f) {
            return Vector3.Distance(f, t) + 5f;
        }
        t.y = 0;
        f.y = 0;
        return Vector3.Distance(f, t);
    }

    /// <summary>
    /// Sets HEAR_NOISE directly and stops moving; movement resumes only once the new path completes
    /// and ChangeState(FOLLOWING_LAST_HEARD_POSITION) sets canMove.
    /// </summary>
    public IEnumerator HeardNoiseRoutine() {
        ResolveOpeningDoor();
        transform.DOKill();

        state = MrMeatState.HEAR_NOISE;
        canMove = false;
        // Only a noise more than 6 away gets the 1–1.5 s idle pause; closer noises are followed at
        // once.
        if (noiseDistanceToNunAtNoiseMoment > 6) {
            SetAnimation(MrMeatAnimation.IDLE);
            yield return new WaitForSeconds(Random.Range(1f, 1.5f));
        }
        StartFollowingHeardPosition();
    }

    public void OnHitPlayer() {
        jugador.OnHitMoment();
    }

    /// <summary>
    /// Stops audio, tweens, every coroutine (including the AI and noise loops) and pending Invokes
    /// before going limp, so no scheduled callback moves the body.
    /// </summary>
    public void OnShoot(Transform bone) {
        // The alert fires only on the first shot; later shots while already DEAD just restart the
        // ragdoll timer.
        if (state != MrMeatState.DEAD) {
FindObjectOfType<AvisoPsicopataDespierte>().Activar();
        }
        
        MasterAudio.StopAllSoundsOfTransform(transform);
        transform.DOKill();
        canMove = false;
        StopAllCoroutines();
        CancelInvoke();
        BlockMrMeat();
        state = MrMeatState.DEAD;
        anim.Stop();
        controller.enabled = false;
        foreach (RagDollItem ri in ragdollJoints) {
            ri.rb.isKinematic = false;
            ri.rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        }
        foreach (RagDollItem ri in ragdollJoints) {
            if (ri.rb.transform == bone) {
                // Only the joint matching the hit bone is pushed, along the player's facing with a
                // 10 m/s velocity change whatever its mass.
                ri.rb.AddForce(PlayerMovement.instance.transform.forward.normalized * 10, ForceMode.VelocityChange);
            }
        }
        SetPlayerCollisionWithBones(true);
        SetBlendShape(false);
        StopCoroutine("FinishRagDoll");
        StartCoroutine("FinishRagDoll");
    }

    /// <summary>
    /// Same ragdoll sequence as OnShoot, but the hit joint gets an impulse of 1, so the push
    /// depends on that body's mass.
    /// </summary>
    public void OnShootTranquilizer(Transform bone) {
        if (state != MrMeatState.DEAD) {
FindObjectOfType<AvisoPsicopataDespierte>().Activar();
        }
        MasterAudio.StopAllSoundsOfTransform(transform);
        transform.DOKill();
        canMove = false;
        StopAllCoroutines();
        CancelInvoke();
        BlockMrMeat();
        state = MrMeatState.DEAD;
        anim.Stop();
        controller.enabled = false;
        foreach (RagDollItem ri in ragdollJoints) {
            ri.rb.isKinematic = false;
            ri.rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        }
        foreach (RagDollItem ri in ragdollJoints) {
            if (ri.rb.transform == bone) {
                ri.rb.AddForce(PlayerMovement.instance.transform.forward.normalized * 1, ForceMode.Impulse);
            }
        }
        SetPlayerCollisionWithBones(true);
        SetBlendShape(false);
        StopCoroutine("FinishRagDoll");
        StartCoroutine("FinishRagDoll");
    }

    /// <summary>
    /// State stays ATTACK after the clip; ChangeState and IA both return early there, so it is left
    /// only through a direct write such as ResetMrMeat, BlockMrMeat or a shot.
    /// </summary>
    public IEnumerator Attacking() {
        CancelInvoke();
        canMove = false;
        anim.Play("attack");
        jugador.Morir(true);
        // Flattened to this character's height so LookAt turns only around the vertical axis.
        var lookPosition = PlayerMovement.instance.transform.position;
        lookPosition.y = transform.position.y;
        transform.LookAt(lookPosition);
        yield return new WaitForSeconds(anim["attack"].length);
        SetAnimation(MrMeatAnimation.IDLE, "idle1");
    }

    public IEnumerator NoiseBehaviour() {
        while (true)//Se ejecuta cada cierto tiempo y va bajando el current Noise Distance
        {
            yield return new WaitForSeconds(1f);
            // Example: an accumulated 3 falls to 0 after 6 seconds.
            currentNoiseDistance -= 0.5f;
            currentNoiseDistance = Mathf.Clamp(currentNoiseDistance, 0f, 50f);
        }
    }

    /// <summary>
    /// Returns early in NONE and ATTACK. A connected target is used directly and the state change
    /// waits for OnPathComplete. Otherwise the nearest graph node decides: if reachable and within
    /// 6 of the target, the original point is still used; otherwise the request falls back to idle
    /// or flags a failed random walk.
    /// </summary>
    public void TryToSetTargetPosition(Vector3 p, MrMeatState ds = MrMeatState.NONE) {//Destination State altera el estado cuando usa este metodo
        if (state == MrMeatState.NONE || state == MrMeatState.ATTACK) {
            return;
        }
        if (IsWay(GetFeetPosition(), p)) {
            //Vamos directo porque hay camino
            lastRandomWayFailed = false;
            destination = p;
            nextState = ds;
            needChange = true;
        } else {
            Vector3 nearP = GetNearestPointToTarget(p);
            // Vector3.zero is the value GetNearestPointToTarget returns when there is no walkable
            // nearest node.
            if (nearP != Vector3.zero)// esta en posiciones permitidas cerca
            {
                if (IsWay(GetFeetPosition(), nearP)) {
                    Debug.Log("SI hay camino (AUNQUE NO EXACTO) para: " + ds.ToString());
                    // Example: nearest node 4 from the target, so the target is kept; 10 away, so
                    // the request is dropped.
                    if (GetDistanceBetween(p, nearP) < 6f) { //6 para ignorar un puente no mas
                        destination = p;
                        nextState = ds;
                        lastRandomWayFailed = false;
                    } else { //Esta lejos, posiblemente tiene que atravesar todo el nivel y es ilogico
                             //ademas de hacer todo mucho mas complejo
                        if (ds == MrMeatState.RANDOM_WAY) {
                            lastRandomWayFailed = true;
                        } else {
                            ChangeState(MrMeatState.IDLE);
                        }
                    }
                } else //si entra por aca significa que su destino está fuera del AREA y no se puede llegar a él
                {
                    if (ds == MrMeatState.RANDOM_WAY) {
                        lastRandomWayFailed = true;
                        ChangeState(MrMeatState.IDLE);
                    } else {
                        // For chase requests the current state is kept, so the chase goes on with
                        // the old destination, unless it has just switched to SEEN_PLAYER, which
                        // drops to idle.
                        if (ds == MrMeatState.FOLLOWING_PLAYER || //Si le siguen aunque haya perdido el camino
                             !jugador.playerIsHiddenFromEnemie || //Si el player no esta escondido
                            ds == MrMeatState.FOLLOWING_LAST_SEEN_POSITION)//O si le siguen a la ultima posicion
                             {
                            if (state == MrMeatState.SEEN_PLAYER) {// Si lo acaba de ver
                                ChangeState(MrMeatState.IDLE);
                            }
                        } else {
                            ChangeState(MrMeatState.IDLE);
                        }
                    }
                }
            } else //No hay manera de llegar donde quiere ir. vuelve a Idle
            {
                if (ds == MrMeatState.RANDOM_WAY) {
                    lastRandomWayFailed = true;
                }
                ChangeState(MrMeatState.IDLE);
            }
        }
    }

    /// <summary>
    /// Runs from Invoke, so it checks the state is still IDLE. The two independent draws give 50%
    /// common zone toward this character, 25% room near it and 25% common zones.
    /// </summary>
    public void FinishIdle() {
        if (state == MrMeatState.IDLE) {
            if (Random.value > 0.5f) {
                StartRandomWay(placeType.COMUN_ZONE_TO_MRMEAT);
            } else if (Random.value > 0.5f) {
                StartRandomWay(placeType.ROOM_NEAR_MRMEAT);
            } else {
                StartRandomWay(placeType.COMUN_ZONES);
            }
        }
    }

    public void FinishLookingAround() {
        if (state == MrMeatState.LOOKING_AROUND) {
            StartRandomWay(placeType.NEAR_PLAYER);
        }
    }

    /// <summary>
    /// Still seeing the player after the scare clip means a live chase; otherwise it heads to the
    /// player's current position as the last seen target.
    /// </summary>
    public void FinishSeenPlayer() {
        if (state == MrMeatState.SEEN_PLAYER) {
            if (canSeePlayer) {
                StartFollowingPlayer();
            } else {
                StartFollowingLastSeenPosition();
            }
        }
    }

    /// <summary>
    /// The name-based stop works because OpeningDoor is started by name; clearing the flag lets
    /// CheckDoorInFront open the next door.
    /// </summary>
    public void ResolveOpeningDoor() {
        StopCoroutine("OpeningDoor");
        lastDoor = null;
        openingDoor = false;
    }

    /// <summary>
    /// Ignored in ATTACK and DEAD. States without a case (NONE, HEAR_NOISE, GO_TO_HIDE) only store
    /// the state and kill tweens.
    /// </summary>
    public void ChangeState(MrMeatState desiredState) {
        if (state == MrMeatState.ATTACK || state == MrMeatState.DEAD) {
            return;
        }
        if (openingDoor) {
            ResolveOpeningDoor();
        }

        state = desiredState;
        transform.DOKill();
        switch (state) {
            case MrMeatState.IDLE:
                canMove = false;
                endReachedDistance = 0.3f;
                SetAnimation(MrMeatAnimation.IDLE);
                // The guard keeps a repeat IDLE request from stacking another timer. lastIdle is
                // read after SetAnimation, so with a 3 s clip the delay is 3–6 s.
                if (!IsInvoking("FinishIdle")) {
                    Invoke("FinishIdle", (anim[lastIdle].length * Random.Range(1f, 2f)));
                }

                break;
            case MrMeatState.LOOKING_AROUND:
                canMove = false;
                endReachedDistance = 0.3f;
                SetAnimation(MrMeatAnimation.LOOKING);
                if (!IsInvoking("FinishLookingAround")) {
                    Invoke("FinishLookingAround", anim["idle3"].length);
                }

                break;
            case MrMeatState.FOLLOWING_LAST_HEARD_POSITION:
                canMove = true;
                endReachedDistance = 0.6f;
                SetAnimation(MrMeatAnimation.RUN);

                break;
            // Has no IsInvoking guard, unlike idle and looking, so each entry schedules its own
            // FinishSeenPlayer.
            case MrMeatState.SEEN_PLAYER:
                targetPosition = jugador.feetPosition.position;
                lastTimeSeenPlayer = Time.time;
                canMove = false;
                var lookPosition = PlayerMovement.instance.transform.position;
                lookPosition.y = transform.position.y;
                transform.LookAt(lookPosition);
                SetAnimation(MrMeatAnimation.SCARE);
                MasterAudio.PlaySound3DFollowTransformAndForget("mrmeat_angry", eyesTrans);
                Invoke("FinishSeenPlayer", anim["scare"].length);
                break;
            case MrMeatState.RANDOM_WAY:
                canMove = true;
                endReachedDistance = 0.5f;
                SetAnimation(MrMeatAnimation.WALK);

                break;
            case MrMeatState.FOLLOWING_PLAYER:
                canMove = true;
                endReachedDistance = 0.4f;
                SetAnimation(MrMeatAnimation.RUN);
                break;
            case MrMeatState.FOLLOWING_LAST_SEEN_POSITION:
                canMove = true;
                endReachedDistance = 0.6f;
                transform.DOKill();
                SetAnimation(MrMeatAnimation.RUN);
                break;
        }
    }

    /// <summary>
    /// RUN is remapped by difficulty before the repeat check is recorded: easy gives WALK, normal
    /// gives WALK_FAST. RUN and WALK_FAST use the same clip and differ only in NormalizeSpeed.
    /// </summary>
    public void SetAnimation(MrMeatAnimation newAnimation, string animName = "", bool forceChange = false) {
        if (!forceChange && animState == newAnimation) {
            return;
        }

        if (newAnimation == MrMeatAnimation.RUN) {
            if(EstadoJuego.estadoJuego.dificultad == EstadoJuego.Dificultad.Facil) {
                newAnimation = MrMeatAnimation.WALK;
            } else if(EstadoJuego.estadoJuego.dificultad == EstadoJuego.Dificultad.Normal) {
newAnimation = MrMeatAnimation.WALK_FAST;
            }
            
        }
        animState = newAnimation;
        switch (animState) {
            case MrMeatAnimation.IDLE:
                string clipName = "";
                if (animName != "") {
                    clipName = animName;
                } else {
                    // Integer Random.Range excludes the upper bound, so this picks idle1 or idle2
                    // only.
                    clipName = "idle" + Random.Range(1, 3);
                }
                lastIdle = clipName;
                anim.CrossFade(clipName);
                break;
            case MrMeatAnimation.RUN:
                anim.CrossFade("walk_fast");
                break;
            case MrMeatAnimation.WALK:
                anim.CrossFade("walk");
                break;
            case MrMeatAnimation.ATTACK:
                anim.CrossFade("attack");
                break;
            case MrMeatAnimation.LOOKING:
                anim.CrossFade("idle3");
                break;
            case MrMeatAnimation.SCARE:
                anim.CrossFade("scare");
                break;case MrMeatAnimation.WALK_FAST:
                anim.CrossFade("walk_fast");
                break;
        }
    }

    /// <summary>
    /// Returns the graph's nearest point when that node is walkable, otherwise zero.
    /// </summary>
    public Vector3 GetNearestPointToTarget(Vector3 p) {
        //Si retorna cero (0,0,0) quiere decir que no hay punto cercano en laACTUAL zona (area de graph)
        var hit = AstarPath.active.GetNearest(p);
        if (hit.node != null) {
            if (!hit.node.Walkable) {
                return Vector3.zero;
            }
            return hit.position;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Waits 0.25 s before the first tick, then calls IA at a fixed interval until stopped by a
    /// StopAllCoroutines.
    /// </summary>
    public IEnumerator DoingIA() {
        yield return new WaitForSeconds(0.25f);
        while (true) {
            IA();
            yield return new WaitForSeconds(timeEachIAUpdate);
        }
    }

    public enum placeType {
        NONE,
        NEAR_PLAYER,
        ROOM_NEAR_MRMEAT,//DEL MRMEAT
        COMUN_ZONES,
        NEAR_NOISE,
        COMUN_ZONE_TO_MRMEAT
    }

    /// <summary>
    /// A previous failure overrides placeType with COMUN_ZONES. NONE reuses currentRandomPosition;
    /// other types pick one random point from the chosen PositionData and snap it to the nearest
    /// graph position before requesting the route.
    /// </summary>
    public void StartRandomWay(placeType placeType = placeType.COMUN_ZONES) {
        PositionData newPosition = null;
        if (lastRandomWayFailed) {
            placeType = placeType.COMUN_ZONES;
        }
        switch (placeType) {
            case placeType.COMUN_ZONES:
                newPosition = PositionsController.instance.GetRandomComunZoneTo(GetFeetPosition());
                break;
            case placeType.ROOM_NEAR_MRMEAT:
                newPosition = PositionsController.instance.GetNearRoomTo(GetFeetPosition());
                break;
            case placeType.NEAR_PLAYER:
                newPosition = PositionsController.instance.GetRoomNearPlayer();
                break;
            case placeType.NEAR_NOISE:
                newPosition = PositionsController.instance.GetNearRoomTo(lastNoisePosition);
                break;
            case placeType.COMUN_ZONE_TO_MRMEAT:
                newPosition = PositionsController.instance.GetComunZoneTo(GetFeetPosition());
                break;
        }
        if (placeType == placeType.NONE) {
            TryToSetTargetPosition(currentRandomPosition, MrMeatState.RANDOM_WAY);
        } else {
            Transform random = newPosition.points[Random.Range(0, newPosition.points.Count)];
            //Aca un raycast en Y para saber si la posicion está aceptada en el area
            //Si no lo está, buscar la posicion mas cercana y si es válida, darselo
            var hit = AstarPath.active.GetNearest(random.position);
            currentRandomPosition = hit.position;
            TryToSetTargetPosition(currentRandomPosition, MrMeatState.RANDOM_WAY);
        }
    }

    /// <summary>
    /// A noise more than 5 from the last one clears the total. Noise counts only in the calm and
    /// searching states listed. It triggers when the total exceeds this character's distance to the
    /// previous noise. Example: total 3, a new noise of 6 nearby, previous noise 8 away: 9 &gt; 8,
    /// so it reacts.
    /// </summary>
    public void AddNoise(Vector3 n, float dist, string noiseName = "") {
        bool canGenereRandomWay = false;
        if (Vector3.Distance(lastNoisePosition, n) > 5f)//Si está lejos del ultimo ruido, desperdiciar los niveles de ruido anteriores
        {
            currentNoiseDistance = 0;
        }

        if (state == MrMeatState.RANDOM_WAY || state == MrMeatState.IDLE || state == MrMeatState.FOLLOWING_LAST_SEEN_POSITION
            || state == MrMeatState.FOLLOWING_LAST_HEARD_POSITION || state == MrMeatState.LOOKING_AROUND || state == MrMeatState.HEAR_NOISE) {
            canGenereRandomWay = true;
        }
        if (canGenereRandomWay) {
            currentNoiseDistance += dist;

            noiseDistanceToNunAtNoiseMoment = GetDistanceBetween(n, transform.position);
            // Measured before lastNoisePosition is overwritten, so the threshold is the distance
            // to the previous noise.
            float lastNoiseDist = GetDistanceBetween(lastNoisePosition, transform.position);
            lastNoisePosition = n;
            if (currentNoiseDistance > lastNoiseDist) {
                StartCoroutine("HeardNoiseRoutine");
            }
        }
    }

    /// <summary>
    /// Example with characterSpeed 4: WALK ≈ 1.82, WALK_FAST 4, RUN 4, 6 on Dificil and 8 on
    /// Extrema. Other animation states leave maxSpeed unchanged.
    /// </summary>
    public void NormalizeSpeed() {
        if (animState == MrMeatAnimation.RUN) {
            if(EstadoJuego.estadoJuego.dificultad == EstadoJuego.Dificultad.Extrema) {
                maxSpeed = characterSpeed * 2f;
            } else if (EstadoJuego.estadoJuego.dificultad == EstadoJuego.Dificultad.Dificil) {
                maxSpeed = characterSpeed * 1.5f;
            } else {
                maxSpeed = characterSpeed;
            }
            
        }else if (animState == MrMeatAnimation.WALK) {
            maxSpeed = characterSpeed/2.2f;
        } else if (animState == MrMeatAnimation.WALK_FAST) {
            maxSpeed = characterSpeed;
        }
    }

    public void UpdateSpeed() {
        NormalizeSpeed();//Cache con la animación de correr o caminar o lo que sea... y asi ponerle velocidades diferentes
    }

    /// <summary>
    /// NONE makes TryToSetTargetPosition ignore requests, but ChangeState still accepts a new state
    /// from NONE.
    /// </summary>
    public void BlockMrMeat() {
        StopAllCoroutines();
        state = MrMeatState.NONE;
        canMove = false;
    }

    /// <summary>
    /// Order per tick: distance and speed, then door check, then sight, then per-state follow-up.
    /// Sight updates canSeePlayer only outside ghost mode.
    /// </summary>
    public void IA() {
        if (state == MrMeatState.ATTACK || state == MrMeatState.DEAD) {
            return;
        }
        distanceToPlayer = GetDistanceBetween(jugador.feetPosition.position, GetFeetPosition());
        UpdateSpeed();
        //ver si hay no hay puerta delante para abrir y así improvisar el navmesh
        CheckDoorInFront();
        RaycastHit hit;

        var rayOrigin = eyesTrans.position;//Origen RaycastOriginPos(Mirar si ve al player
        // Aims 0.3 below the player's eyes; any collider on the mask that is not tagged Jugador
        // hides the player.
        var rayDir = PlayerMovement.instance.eyesTrans.position - Vector3.up * 0.3f - rayOrigin;
        if(!ghostMode) {
            if (Physics.Raycast(rayOrigin, rayDir, out hit, distanceToSeePlayer, layersToCheckifSeePlayer))
            {
                if (hit.collider.tag == "Jugador") {
                    canSeePlayer = true;
                } else {
                    canSeePlayer = false;
                }
            } else {
                canSeePlayer = false;
            }

            if (canSeePlayer) {
                //Determinar si el meat puede ver al player dependiendo del FOV
                if (IsInFOV()) {
                    if (state != MrMeatState.SEEN_PLAYER && state != MrMeatState.FOLLOWING_PLAYER) {
                        // A fresh sighting (over 10 s since the last) while the player faces this
                        // character plays the scare first; on Extrema, under 5 away it scares,
                        // otherwise it chases at once. Other sightings chase, or attack within
                        // 1.5.
                        if (IsInPlayersFOV() && Time.time - lastTimeSeenPlayer > 10) {
                            //Cuando lo vio, siga aún asi
                            if (EstadoJuego.estadoJuego.dificultad == EstadoJuego.Dificultad.Extrema) {
                                if (distanceToPlayer < 5) {
                                    ChangeState(MrMeatState.SEEN_PLAYER);
                                } else {
                                    ChangeState(MrMeatState.FOLLOWING_PLAYER);
                                }
                            } else {
                                ChangeState(MrMeatState.SEEN_PLAYER);
                            }


                        } else //Ver a una distancia nula y no verlo a él
                          if (distanceToPlayer > 1.5f) {
                            StartFollowingPlayer();
                        } else {
                            AttackPlayer();
                        }
                    }
                } else //No puede ver
                {
                    // Outside its field of view, the player is still noticed within 2.5.
                    if (distanceToPlayer < 2.5f) {
                        if (state != MrMeatState.SEEN_PLAYER && state != MrMeatState.FOLLOWING_PLAYER) {
                            StartFollowingPlayer();
                        }
                    }
                }
            }
        }
        switch (state) {
            case MrMeatState.FOLLOWING_PLAYER:
                if (canSeePlayer) {
                    lastTimeSeenPlayer = Time.time;
                }
                // The grace period is redrawn every tick from 0.5–2 s, so losing sight ends the
                // chase after a varying delay.
                if (!canSeePlayer && (Time.time - lastTimeSeenPlayer > Random.Range(0.5f, 2f))) {
                    StartFollowingLastSeenPosition();
                } else {
                    if (canSeePlayer && distanceToPlayer < 1.5f) {
                        AttackPlayer();
                    } else {
                        TryToSetTargetPosition(jugador.feetPosition.position,MrMeatState.FOLLOWING_PLAYER);
                    }
                }

                break;
            case MrMeatState.FOLLOWING_LAST_HEARD_POSITION:
                // Once within 1 of the noise, schedules UnStuckFollowingNoisePosition once after 1
                // s.
                if (GetDistanceBetween(lastNoisePosition, GetFeetPosition()) < 1f) {
                    if (!IsInvoking("UnStuckFollowingNoisePosition")) {
                        Invoke("UnStuckFollowingNoisePosition", 1f);
                    }
                }
                break;
        }
    }

    public void OnEnterHiddenZone() {
        if(!ghostMode) {
AttackPlayer(true);
        }
    }

    /// <summary>
    /// IsPathPossible only checks that both nearest nodes share a connected area; no path is
    /// computed. Returns false with no active graph or missing nodes.
    /// </summary>
    public bool IsWay(Vector3 from, Vector3 to) { //Conprueba que sea posible llegar
        if (AstarPath.active != null) {

            NNInfo hitStart = AstarPath.active.GetNearest(from, NNConstraint.Default);
            NNInfo hitEnd = AstarPath.active.GetNearest(to, NNConstraint.Default);

            if (hitStart.node == null) { return false; }
            if (hitEnd.node == null) { return false; }

            if (PathUtilities.IsPathPossible(hitStart.node, hitEnd.node)) {
                return true;
            }
            return false;
        }
        return false;


    }

    public void StartFollowingHeardPosition() {
        TryToSetTargetPosition(lastNoisePosition, MrMeatState.FOLLOWING_LAST_HEARD_POSITION);
    }

    public void StartFollowingPlayer() {
        lastTimeSeenPlayer = Time.time;
        targetPosition = jugador.feetPosition.position;
        TryToSetTargetPosition(targetPosition, MrMeatState.FOLLOWING_PLAYER);
    }
    public void StartFollowingLastSeenPosition(bool updatePlayerPosition = true) {
        if (updatePlayerPosition) {
            targetPosition = jugador.feetPosition.position;
        }
        TryToSetTargetPosition(targetPosition, MrMeatState.FOLLOWING_LAST_SEEN_POSITION);
    }

    /// <summary>
    /// Casts 0.5 ahead from 0.3 above the feet, toward the mover's current steering target at that
    /// height, so only a door on the route is opened.
    /// </summary>
    public void CheckDoorInFront() {
        RaycastHit hit;

        Vector3 origin = GetFeetPosition() + Vector3.up * 0.3f;
        Vector3 target = steeringTarget;
        target.y = origin.y;
        Vector3 dir = target - origin;
        if (Physics.Raycast(origin, dir, out hit, 0.5f, layersToCheckDoors)) {
            if (hit.collider.gameObject.GetComponent<ContainerBehaviour>()) {
                ContainerBehaviour cb = hit.collider.gameObject.GetComponent<ContainerBehaviour>();
                if (cb.interactableByEnemie)//Si es interactuable
                {
                    if (cb.type == ContainerBehaviour.containerType.DOOR && cb.state == ContainerBehaviour.containerState.CLOSED)//Tipo puerta y esta cerrada
                    {
                        if (!openingDoor) //Si ya no está abriendo la puerta...
                        {
                            openingDoor = true;
                            lastDoor = cb;
                            StartCoroutine("OpeningDoor"); //Abrir puerta y ya
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// If the player was seen within the last second, the door opens at once with no clip;
    /// otherwise it idles, plays "open" and idles again. Movement resumes at run or walk speed to
    /// suit the state.
    /// </summary>
    public IEnumerator OpeningDoor() {
        //Que abra la puerta, bueno será reutilizar el sistema de puertas del player para no comernos la poca batería XD

        float timeSinceSeen = Time.time - lastTimeSeenPlayer;

        bool openedLookingtoPlayer = false;
        if (timeSinceSeen > 1f) {
            openedLookingtoPlayer = true;
        }
        canMove = false;
        if (openedLookingtoPlayer) {
            SetAnimation(MrMeatAnimation.IDLE, "idle1");
            yield return new WaitForSeconds(anim["idle1"].length / 2);
            string clipName = "open";
            anim.Play(clipName);
            animState = MrMeatAnimation.OPENING;
            yield return new WaitForSeconds(anim[clipName].length);
            SetAnimation(MrMeatAnimation.IDLE, "idle1");
        } else {
            OnOpenDoorEvent();
            SetAnimation(MrMeatAnimation.IDLE, "idle1");
        }
        yield return new WaitForSeconds(anim["idle1"].length / 2);

        canMove = true;
        openingDoor = false;
        if (state == MrMeatState.FOLLOWING_PLAYER || state == MrMeatState.FOLLOWING_LAST_SEEN_POSITION || state == MrMeatState.FOLLOWING_LAST_HEARD_POSITION) {
            SetAnimation(MrMeatAnimation.RUN);
        } else {
            SetAnimation(MrMeatAnimation.WALK);
        }
        // During a random walk, the same door action is called again 1.3 s after moving on.
        if (state == MrMeatState.RANDOM_WAY) {
            yield return new WaitForSeconds(1.3f);
            lastDoor.accion_comun_con_enemigo(false); //Cerrar puerta siempre para que no al terminar de verlo a él, vuelva a ver nada
        }
    }

    /// <summary>
    /// Acts only while a door opening is in progress and a door is recorded.
    /// </summary>
    public void OnOpenDoorEvent() {
        if (openingDoor) {
            if (lastDoor != null) {
                lastDoor.accion_comun_con_enemigo(false);//Abre la puerta en este caso
            }
        }
    }

    /// <summary>
    /// Vector3.Angle returns 0–180, so this tests angle ≤ 90: the front half-space. Idle and
    /// looking use the eyes' facing, other states the body's. A player straight behind gives 180,
    /// so false.
    /// </summary>
    public bool IsInFOV() {
        float angle = 0;
        if (state == MrMeatState.LOOKING_AROUND || state == MrMeatState.IDLE) {
            angle = Vector3.Angle(jugador.transform.position - eyesTrans.position, eyesTrans.forward);

        } else {
            angle = Vector3.Angle(jugador.transform.position - transform.position, transform.forward);
        }
        if (angle >= -90 && angle <= 90) {
            isInFov = true;
            return true;
        } else {
            isInFov = false;
            return false;
        }
    }

    /// <summary>
    /// True when this character lies within 70 degrees of the player's facing, a 140-degree cone.
    /// </summary>
    public bool IsInPlayersFOV() {
        float angle = Vector3.Angle((transform.position - jugador.transform.position), jugador.transform.forward);

        if (angle >= -70f && angle <= 70) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs on arrival; ATTACK and DEAD skip the state logic but still call the base.
    /// </summary>
    public override void OnTargetReached() {
        if (state == MrMeatState.ATTACK || state == MrMeatState.DEAD) {
            base.OnTargetReached();
            return;
        }
        switch (state) {
            case MrMeatState.FOLLOWING_PLAYER:
                StartRandomWay(placeType.NEAR_PLAYER);
                break;
            case MrMeatState.FOLLOWING_LAST_SEEN_POSITION:
                ChangeState(MrMeatState.LOOKING_AROUND);
                break;
            case MrMeatState.FOLLOWING_LAST_HEARD_POSITION:
                // A non-null currentFastHidding makes it search the area instead of closing in.
                if (jugador.currentFastHidding != null) {
                    ChangeState(MrMeatState.LOOKING_AROUND);
                } else
                 if ((noiseDistanceToNunAtNoiseMoment < 1 && !PlayerMovement.instance.standup && distanceToPlayer < 1.2f)) //Si está cerca que pille por supuesto
                {
                    //Cerca al player
                    if (!ghostMode && canSeePlayer) {
                        AttackPlayer();
                    } else {
                        StartRandomWay(placeType.NEAR_NOISE);
                    }
                } else {
                    StartRandomWay(placeType.NEAR_NOISE);
                }
                break;

            case MrMeatState.RANDOM_WAY:
                ChangeState(MrMeatState.IDLE);
                break;
        }
        base.OnTargetReached();
    }

    /// <summary>
    /// Applying nextState only after the path is ready makes the animation and canMove change once
    /// there is a route.
    /// </summary>
    protected override void OnPathComplete(Path newPath) {
        base.OnPathComplete(newPath);
        if (needChange) {
            ChangeState(nextState);
            needChange = false;
        }
    }
    private string lastSurface;
    /// <summary>
    /// While dead, the mover's simulated position is pinned to the transform and the base is
    /// skipped, so pathing does not move the ragdoll.
    /// </summary>
    public override void FinalizeMovement(Vector3 nextPosition, Quaternion nextRotation) {
        if (state == MrMeatState.DEAD) {
            simulatedPosition = transform.position;
            return;
        }
        base.FinalizeMovement(nextPosition, nextRotation);
    }

    /// <summary>
    /// Does nothing when the player cannot control. StopAllCoroutines also ends DoingIA and
    /// NoiseBehaviour; only ResetMrMeat and FinishRagDoll restart them.
    /// </summary>
    public void AttackPlayer(bool destroyHide = false) {
        if (!PlayerMovement.instance.canControl) {
            return;
        }
        if (cantAttack) {
            StartFollowingPlayer();
            return;
        }
        if (state == MrMeatState.ATTACK) {
            return;
        }
        state = MrMeatState.ATTACK;
        transform.DOKill();
        StopAllCoroutines();
        StartCoroutine("Attacking");
    }

    /// <summary>
    /// Unknown tags fall back to wood, as do steps taken before any contact.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit) {
        Collider col = hit.collider;
        if (col == null) {
            return;
        }
        if (col.tag == "wood") {
            lastSurface = "wood";
        } else if (col.tag == "agua") {
            lastSurface = "water";
        } else if (col.tag == "Escalera") {
            lastSurface = "stairs";
        } else {
            lastSurface = "wood";
        }
    }

    public void OnStep() {
        if (string.IsNullOrEmpty(lastSurface)) {
            lastSurface = "wood";
        }
        // The clip name is built from the surface, so each surface needs a matching "_footstep"
        // sound.
        MasterAudio.PlaySound3DAtVector3(lastSurface + "_footstep", GetFeetPosition());
    }

    /// <summary>
    /// Same reset as FinishRagDoll without the 45 s wait or bone restore, placed at a random common
    /// position; state is cleared first so ChangeState is not blocked by ATTACK or DEAD.
    /// </summary>
    public void ResetMrMeat() {

        CancelInvoke();
        StopAllCoroutines();
        lastDoor = null;
        sawPlayerHiding = false;
        currentNoiseDistance = 0;
        var newPos = PositionsController.instance.GetRandomAvailableComunPosition();
        transform.position = newPos.position;

        lastTimeSeenPlayer = Time.time;
        state = MrMeatState.NONE;
        nextState = MrMeatState.NONE;
        animState = MrMeatAnimation.NONE;
        ChangeState(MrMeatState.IDLE);
        StartCoroutine("DoingIA");
        StartCoroutine("NoiseBehaviour");
    }

}
