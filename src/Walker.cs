/*
 * Moves a character with a PolyNav agent while a facing angle turns smoothly toward the agent's
 * travel direction. A walk runs as a small state machine: Walking until the agent reports arrival
 * at the last point or waypoint, then Turning toward the requested facing, then Stopped, when the
 * stored arrived callback runs once. Speed is scaled down for some facings. The Script methods
 * wrap these calls as ScriptEvents that wait until the walker stops or faces the target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PolyNav;

public class Walker : MonoBehaviour {

  public enum States { Stopped, Walking, Turning }
  public States State { get; set; }

  [NonSerialized]
  public bool eightDir = true;
  float currentAngle;
  Directions targetDirection;
  public Directions direction;
  public PolyNavAgent navAgent;
  float currentMaxSpeed;
  float originalMaxSpeed;
  Queue<Vector2> path;
  AnimationManager manager;
  Action arrived;
  /// <summary>
  /// Reflects an override from SetMaxSpeed or MatchSpeed; originalMaxSpeed is read from the agent
  /// in Start.
  /// </summary>
  public bool MaxSpeedOverridden { get { return currentMaxSpeed != originalMaxSpeed; } }
  public void SetMaxSpeed (float max) { currentMaxSpeed = max; }
  public void RestoreMaxSpeed () { currentMaxSpeed = originalMaxSpeed; }

  /// <summary>
  /// Angles are measured clockwise from up, as Atan2(x, y) gives, so values above 180 lie in the
  /// left half.
  /// </summary>
  public bool IsFacingLeft { get { return currentAngle > 180; } }

  public bool Enabled { get { return enabled; } set { enabled = navAgent.enabled = value; } }

  public Vector2 Destination { get; private set; }
  public Vector3 ActualDestination { get { return navAgent.primeGoal; } }

  void Awake () {
    navAgent = gameObject.GetComponent<PolyNavAgent>();
    navAgent.maxForce = 640;
    manager = gameObject.GetComponent<AnimationManager>();
    SetDirection(direction);
  }

  void Start () {
    originalMaxSpeed = currentMaxSpeed = navAgent.maxSpeed;
  }

  void Update () {
    if (State == States.Walking) {
      // Atan2(x, y) gives degrees from up; for example, moving right (1, 0) yields 90.
      RotateTowards(Mathf.Atan2(navAgent.movingDirection.x, navAgent.movingDirection.y) * 180 / Mathf.PI, 8);
    } else if (State == States.Turning) {
      var targetAngle = Util.AngleFromDirection(targetDirection);
      // Turning ends within 5 degrees of the target, or at once when no facing was requested.
      if (targetDirection == Directions.None || Util.AngleDistance(currentAngle, targetAngle) < 5) {
        FinalAction();
      } else {
        RotateTowards(targetAngle, 6);
      }
    }

    direction = Util.DirectionFromAngle(currentAngle, eightDir);

    // Down or None facing runs at 60% of the max speed, diagonals at 80% and all others at full
    // speed; a max of 100 gives 60 when facing down.
    var isVertical = direction == Directions.None || direction == Directions.Down;
    var isDiagonal = direction == Directions.UpLeft || direction == Directions.UpRight || direction == Directions.DownLeft || direction == Directions.DownRight;

    navAgent.maxSpeed = isVertical ? currentMaxSpeed * 0.6f : isDiagonal ? navAgent.maxSpeed = currentMaxSpeed * 0.8f : currentMaxSpeed;
  }

  void RotateTowards (float angle, float speed) {
    currentAngle = Mathf.LerpAngle(currentAngle, angle, speed * Time.deltaTime);
    while (currentAngle < 0) currentAngle += 360;
    while (currentAngle > 360) currentAngle -= 360;
  }

  void FinalAction () {
    State = States.Stopped;
    // The callback is cleared before it runs, so it fires once, and a new walk started inside it
    // can store its own callback.
    if (arrived != null) {
      var temp = arrived;
      arrived = null;
      if (temp != null) temp();
    }

    //override if another WalkTo was called in the above action
    if (State != States.Stopped) return;

    navAgent.Stop();
  }

  public void SetDirection (Directions direction) {
    this.direction = targetDirection = direction;
    currentAngle = Util.AngleFromDirection(direction);
  }

  public void MatchSpeed (Walker target) { currentMaxSpeed = target.currentMaxSpeed; }
  public void UnmatchSpeed () { currentMaxSpeed = originalMaxSpeed; }
  public ScriptEvent ScriptedMatchSpeed (Walker target) { return ScriptEvent.Do(() => MatchSpeed(target)); }
  public ScriptEvent ScriptedUnmatchSpeed () { return ScriptEvent.Do(() => UnmatchSpeed()); }

  public void WalkTo (Vector3 pos, Directions facing = Directions.None, Action arrived = null) { WalkTo(pos.x, pos.y, facing, arrived); }
  public void WalkTo (float x, float y, Directions facing = Directions.None, Action arrived = null) {
    if (manager != null) manager.StopCustom();
    State = States.Walking;
    targetDirection = facing;
    // Drops what is left of an earlier Follow path.
    path = null;
    SetDestination(new Vector2(x, y));
    this.arrived = null;
    // Clearing and then adding keeps only this call's callback; a null argument leaves none.
    this.arrived += arrived;
  }

  public void Follow (Vector2[] path, Directions facing = Directions.None, Action arrived = null) {
    // An empty path changes nothing, and any current walk keeps running.
    if (path.Length == 0) return;
    State = States.Walking;
    targetDirection = facing;
    this.path = new Queue<Vector2>(path);
    SetDestination(this.path.Dequeue());
    this.arrived = null;
    this.arrived += arrived;
  }

  void SetDestination (Vector2 dest) {
    // A target under 1 unit away skips pathing and goes on to the next waypoint, or else straight
    // to turning toward the facing.
    if (Vector2.Distance(new Vector2(transform.position.x, transform.position.y), dest) < 1) {
      if (path != null && path.Count > 0) { SetDestination(path.Dequeue()); return; }
      State = States.Turning;
      return;
    }
    Destination = dest;
    // On success the agent's callback chains to the next queued waypoint or starts the final turn;
    // on failure the walker stops where it stands and the arrived callback does not run.
    navAgent.SetDestination(Destination, (success) => {
      if (success) {
        if (path != null && path.Count > 0) SetDestination(path.Dequeue());
        else {
          State = States.Turning;
          if (manager != null) manager.StopCustom();
        }
      } else {
        State = States.Stopped;
        Destination = transform.position;
      }
    });
  }

  public void TurnTo (Directions facing, Action arrived = null) {
    if (manager != null) manager.StopCustom();
    navAgent.Stop();
    State = States.Turning;
    targetDirection = facing;
    this.arrived = null;
    this.arrived += arrived;
  }

  public void LookAt (Vector3 pos, Action finished = null) { LookAt(pos.x, pos.y, finished); }
  public void LookAt (float x, float y, Action finished = null) {
    navAgent.Stop();
    State = States.Turning;
    targetDirection = Util.DirectionFromAngle(Util.AngleFromVector(new Vector2(x - transform.position.x, y - transform.position.y)), true);
    arrived = null;
    arrived += finished;
  }

  public void Stop () {
    navAgent.Stop();
    Destination = transform.position;
    State = States.Stopped;
  }

  public bool IsStopped () { return State == States.Stopped; }

  // script events
  public ScriptEvent ScriptWalkTo (Transform transform, Directions facing = Directions.None, Action arrived = null) {
    // Completes when the state reaches Stopped, which happens after arrival and the final turn, or
    // after a failed path.
    return ScriptEvent.Do(() => WalkTo(transform.position.x, transform.position.y, facing, arrived)).Until(() => State == States.Stopped);
  }

  public ScriptEvent ScriptWalkTo (Vector3 pos, Directions facing = Directions.None, Action arrived = null) { return ScriptWalkTo(pos.x, pos.y, facing, arrived); }
  public ScriptEvent ScriptWalkTo (float x, float y, Directions facing = Directions.None, Action arrived = null) {
    return ScriptEvent.Do(() => WalkTo(x, y, facing, arrived)).Until(() => State == States.Stopped);
  }

  public ScriptEvent ScriptTurnTo (Directions facing = Directions.None, Action arrived = null) {
    // Completes once the snapped direction equals the facing, or at once for None.
    return ScriptEvent.Do(() => TurnTo(facing, arrived)).Until(() => facing == Directions.None || direction == facing);
  }
}
