/*
 * Runs a per-enemy behavior tree that subclasses build, and supplies the sensing and bookkeeping
 * that its routines and conditions read through their controller reference. Start fixes the delay,
 * the player target and the area of interest along z, then calls BuildBehaviorTree, so subclasses
 * can already use target and character. In each unpaused frame, Update advances pathfinding and
 * then ticks the root once the trigger state, stun lock and start delay allow it; LateUpdate then
 * clears the one-frame flags. Line-of-sight, targeting, cone and obstacle queries are physics
 * casts around the object's position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AIController : MonoBehaviour {
    public Character character;
    public float StartDelay = 1.0f;
    /// <summary>
    /// Looping root sequence created in Start and handed to BuildBehaviorTree; Update calls Execute
    /// on it in each eligible frame.
    /// </summary>
    private Routine Root;
    public bool Activated;
    public bool RandomizeDelay = true;
    private Vector3 pathfindingGoal;
    public bool CurrentlyPathfinding = false;

    //Movement
    private int nextWaypointDistance = 3;
    private int currentWaypoint = 0;

    private Vector3 ShuffleDir = new Vector3(0, 0, 0);
    private float ShuffleTimer;

    public LayerMask MovementBlockers;
    public LayerMask SightBlockers;

    //Behaviors
    public Routine TriggerBehavior;
    public bool WaitUntilTriggered;
    public TriggerState State = TriggerState.UNTRIGGERED;
    public Vector3 TriggerGoal;
    public Transform TriggerQue;
    public float AOIForward = 0;
    public float AOIBack = 0;
    /// <summary>
    /// Offsets that set the area of interest in Start: AOIForward is the anchor z minus
    /// ForwardBoundry and AOIBack is the anchor z plus BackwardsBoundry, so an anchor z of 20 gives
    /// 13 to 24.
    /// </summary>
    public float ForwardBoundry = 7;
    public float BackwardsBoundry = 4;
    public bool StayWithinBoundries;

    //Combat
    public bool DebugOutput = false;
    public bool interrupting = false;
    private bool hitWall = false;
    /// <summary>
    /// Set by TakeDamage and cleared in LateUpdate, so it stays true from the hit until the end of
    /// that frame.
    /// </summary>
    public bool WasHit = false;
    public Damager HitSource;
    
    private Vector2 searchArea = new Vector2(12.8f, 12.8f);
    public Character target;
    public Vector3 TargetPoint;
    public bool ReachedGoal = false;
    public AudioSource aSource;

    /// <summary>
    /// Replaced in Start with the character's center offset; both the ray origin and the direction
    /// in checkLineOfSight start from position plus this offset.
    /// </summary>
    private Vector3 LOSOffset = new Vector3(0, 1, 0);

    /// <summary>
    /// A negative value makes checkLineOfSight skip the distance limit.
    /// </summary>
    private float MaxSightDistance = 200f;
    public float ObstacleCheckHeight = 5f;


    private void Start() {
        if(RandomizeDelay) {
            // Picks a delay uniformly between zero and the configured value, so 1.0 becomes
            // anything from 0 to 1 and enemies placed together start on different frames.
            StartDelay = UnityEngine.Random.Range(0.0f, StartDelay);
        }

        character = gameObject.GetComponent<Character>();
        target = Player.instance.GetComponent<Character>();
        aSource = gameObject.GetComponent<AudioSource>();

        Root = new Routine(RoutineType.SEQUENCE);
        Root.controller = this;
        Root.loop = true;
        LOSOffset = character.GetCenterOffset();

        // With WaitUntilTriggered the area is anchored on the trigger goal, otherwise on the spawn
        // position; in both cases the TriggerQue marker object is destroyed after it is read.
        if (WaitUntilTriggered) {
            if(TriggerQue != null) {
                TriggerGoal = TriggerQue.position;
                Destroy(TriggerQue.gameObject);
            }

            AOIForward = TriggerGoal.z - ForwardBoundry;
            AOIBack = TriggerGoal.z + BackwardsBoundry;
        } else {
            if (TriggerQue != null) {
                Destroy(TriggerQue.gameObject);
            }

            AOIForward = transform.position.z - ForwardBoundry;
            AOIBack = transform.position.z + BackwardsBoundry;
        }

        target = Player.instance.gameObject.GetComponent<Character>();
        // Called last so overrides see character and target already assigned; subclasses read
        // target.transform while building.
        BuildBehaviorTree(Root);
    }

    // Update is called once per frame
    void Update() {
        if (!GameManager.Paused()) {
            // PathToGoal runs before Root.Execute, so a ReachedGoal set here is visible to
            // routines in the same frame before LateUpdate clears it.
            if (CurrentlyPathfinding) {
                PathToGoal();
            }

            // The tree is ticked only when triggering isn't required or the state has left
            // UNTRIGGERED, and never while stun locked; the start delay counts down only under the
            // same conditions.
            if (WaitUntilTriggered == false || State != TriggerState.UNTRIGGERED) {
                if (character.StunLocked() == false) {
                    if (StartDelay > 0) {
                        StartDelay -= Time.deltaTime;
                    } else {
                        Root.Execute();
                    }
                }
            }

            // Cleared at the end of every unpaused frame, so interrupting holds only for the
            // Update in which something set it.
            interrupting = false;
        }
    }


    /// <summary>
    /// Runs after every Update and resets the flags that mark events of the current frame.
    /// </summary>
    private void LateUpdate() {
        WasHit = false;
        hitWall = false;
        ReachedGoal = false;
    }

    
    /// <summary>
    /// Needs a NavMeshAgent on this object and does nothing without one. Within 0.5 units of the
    /// agent's goal it stops pathfinding and flags ReachedGoal for this frame.
    /// </summary>
    public void PathToGoal() {
        if(GetComponent<UnityEngine.AI.NavMeshAgent>() == null) {
            return;
        }

        if (GetComponent<UnityEngine.AI.NavMeshAgent>().remainingDistance < 0.5f) {
            CurrentlyPathfinding = false;
            ReachedGoal = true;
        }
    }
    

    /// <summary>
    /// Empty by default; subclasses add their routines under the looping root sequence.
    /// </summary>
    public virtual void BuildBehaviorTree(Routine root) {

    }


    private void findCover() {
        for(float x = gameObject.transform.position.x - searchArea.x; x < gameObject.transform.position.x + searchArea.x; x += 1.6f) {
            for(float y = gameObject.transform.position.y - searchArea.y; y < gameObject.transform.position.y + searchArea.y; y += 1.6f) {
                if (checkLineOfSight(new Vector2(x, y)) == true) {

                }
            }
        }
    }

    
    /// <summary>
    /// Without a TriggerBehavior the controller goes straight to TRIGGERED and skips the TRIGGERING
    /// phase.
    /// </summary>
    public void TriggerActivate() {
        if(TriggerBehavior != null) {
            State = TriggerState.TRIGGERING;
        } else {
            State = TriggerState.TRIGGERED;
        }
    }


    private void findLineOfSight(Vector2 location) {


    }

    private void spreadOut() {
    
    }


    private void stop() {
        gameObject.SendMessage("setMovement", new Vector2(0f, 0f));
    }

    private void flee() {

    }

    private void shoot() {

    }

    private void punch() {

    }


    /// <summary>
    /// Casts from the character's center toward the target on SightBlockers only, between
    /// ignoreRaycast and stopIgnoreRaycast messages to this object. A ray that hits nothing counts
    /// as sight, and so does a ray whose first hit carries a Character. Beyond MaxSightDistance it
    /// returns false without casting: a target 150 units away is cast for, one 250 away is not.
    /// </summary>
    public bool checkLineOfSight() {
        gameObject.SendMessage("ignoreRaycast");

        bool hitPlayer = false;

        Vector3 direction = target.transform.position - (transform.position + LOSOffset);

        if (direction.magnitude < MaxSightDistance || MaxSightDistance < 0)
        {
            RaycastHit rh;
            Physics.Raycast(transform.position + gameObject.GetComponent<Character>().GetCenterOffset(), direction, out rh, direction.magnitude, SightBlockers);

            if (rh.collider != null)
            {
                if (rh.collider.gameObject.GetComponent<Character>() != null)
                {
                    hitPlayer = true;
                }
            }
            else
            {
                hitPlayer = true;
            }
        }
        
        gameObject.SendMessage("stopIgnoreRaycast");

        return hitPlayer;
    }


    /// <summary>
    /// Casts toward Location over MaxSightDistance on the default layers. Unlike the public
    /// overload, a ray that hits nothing returns false, so the result is true only when the first
    /// hit is a Character.
    /// </summary>
    private bool checkLineOfSight(Vector3 Location) {
        gameObject.SendMessage("ignoreRaycast");

        bool hitPlayer = false;

        RaycastHit rh;
        Physics.Raycast(transform.position + gameObject.GetComponent<Character>().GetCenterOffset(), Location - transform.position, out rh, MaxSightDistance, Physics.DefaultRaycastLayers);

        if (rh.collider != null) {
            if (rh.collider.gameObject.GetComponent<Character>() != null) {
                hitPlayer = true;
            }
        }

        gameObject.SendMessage("stopIgnoreRaycast");

        return hitPlayer;
    }


    public void DestroyThis() {
        Destroy(gameObject);
    }


    /// <summary>
    /// Scans a 100-unit sphere on mask and keeps the nearest Character whose direction lies within
    /// about 36.9 degrees of world +Z (dot product above 0.8). On success it replaces target; on
    /// failure target is left as it was.
    /// </summary>
    public bool PickTarget(LayerMask mask) {

        Collider[] PotentialTargets = Physics.OverlapSphere(transform.position, 100, mask);
        Transform tar = null;
        float targetDistance = 100;
        float targetHeading = 0;

        foreach (Collider c in PotentialTargets) {
            targetHeading = Vector3.Dot((c.transform.position - transform.position).normalized, new Vector3(0, 0, 1));

            if(targetHeading > 0.8) {
                if(c.gameObject.GetComponent<Character>() != null) {
                    if(tar == null) {
                        tar = c.transform;
                        targetDistance = Vector3.Distance(c.transform.position, transform.position);
                    } else if (Vector3.Distance(c.transform.position, transform.position) < targetDistance) {
                        tar = c.transform;
                        targetDistance = Vector3.Distance(c.transform.position, transform.position);
                    }
                }
            }

        }

        if (tar != null) {
            target = tar.gameObject.GetComponent<Character>();
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Returns radians with y negated, so positive angles point toward negative y.
    /// </summary>
    private float angleToTarget(GameObject target) {
        Vector2 direction = target.transform.position - transform.position;
        return Mathf.Atan2(-direction.y, direction.x);
    }


    /// <summary>
    /// Overlap sphere of radius area on layers. Colliders without a Character are dropped, and a
    /// character with several matching colliders appears once per collider.
    /// </summary>
    public List<Character> GetCharactersInArea(float area, LayerMask layers) {
        Collider[] PotentialTargets = Physics.OverlapSphere(transform.position, area, layers);
        List<Character> Targets = new List<Character>();

        foreach (Collider c in PotentialTargets) {
            if (c.gameObject.GetComponent<Character>() != null) {
                Targets.Add(c.gameObject.GetComponent<Character>());
            }
        }

        return Targets;
    }

    /// <summary>
    /// angleRange is an offset from a dot product, not an angle: a character passes when the cosine
    /// between Direction and it exceeds 1 - angleRange, so 0.3 needs more than 0.7, about 45.6
    /// degrees either side. A character at this exact position has a zero direction, giving a dot
    /// of 0, so it passes only when angleRange exceeds 1.
    /// </summary>
    public List<Character> GetCharactersInCone(Vector3 Direction, float angleRange, float distance, LayerMask layers) {
        List<Character> Targets = GetCharactersInArea(distance, layers);
        List<Character> Results = new List<Character>();

        foreach(Character c in Targets) {
            Vector3 direction = c.transform.position - transform.position;
            if (1 - angleRange < Vector3.Dot(Direction.normalized, direction.normalized)) {
                Results.Add(c);
            }
        }

        return Results;
    }

    public virtual void TakeDamage(Damager source) {
        HitSource = source;
        WasHit = true;
    }

    public virtual void HitWall() {
        hitWall = true;
    }


    public void SpawnAtPosition(Transform item) {
        Instantiate(item, transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Returns the distance to the first MovementBlockers hit along direction, within the
    /// direction's length. With no hit and gravity on, if a line from 1 above to
    /// ObstacleCheckHeight below the end point finds nothing, it returns the full length to mark a
    /// drop; otherwise it returns -1. So (0,0,3) over open ground gives -1, and over a gap deeper
    /// than 5 it gives 3.
    /// </summary>
    public float CheckObstacle(Vector3 direction) {
        RaycastHit rh;

        if (Physics.Raycast(transform.position, direction, out rh, direction.magnitude, MovementBlockers.value)) {
            return (rh.point - transform.position).magnitude;
        } else if(character.hasGravity == true && Physics.Linecast(new Vector3(transform.position.x + direction.x, transform.position.y + 1, transform.position.z + direction.z), new Vector3(transform.position.x + direction.x, transform.position.y - ObstacleCheckHeight, transform.position.z + direction.z), MovementBlockers.value) == false) {
            return direction.magnitude;
        } else {
            return -1;
        }
    }


    /// <summary>
    /// Private, but Unity's SendMessage can still reach it by name.
    /// </summary>
    private void setCharacter(Character c) {
        character = c;
    }

    private void setCombatTarget(Character t) {
        target = t;
    }


    public virtual void Interrupt() {

    }


    public virtual void HandleInterrupt() {
    
    }
}
