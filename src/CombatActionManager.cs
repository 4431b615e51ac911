/*
 * Provides 2D combat movement and sight helpers for a character, working in the XY plane with
 * Physics2D and steering by sending setMovement messages to its own object. Character and target
 * arrive through the private setCharacter and setCombatTarget methods, which Unity's SendMessage
 * can reach, and the sight checks need target set first. The movement helpers aim at the target's
 * angle plus random offsets scaled by Utilities.RandomSign().
 */
using UnityEngine;

public class CombatActionManager : MonoBehaviour {

    private Character character;
    private Character target;

    //Movement
    private Vector2 pathfindingGoal;
    private int nextWaypointDistance = 3;
    private int currentWaypoint = 0;

    private Vector2 ShuffleDir = new Vector2(0, 0);
    private float ShuffleTimer;

    private Vector2 searchArea = new Vector2(12.8f, 12.8f);

	private void Start () {
		
	}
	
	private void Update () {
		
	}


    private void moveTowards(GameObject target) {
        // angleToTarget negates y and the -sin here undoes that, so with zero offset the vector
        // points at the target; the π/6 term turns it by 30 degrees times the sign.
        float angle = angleToTarget(target) + Mathf.PI / 6 * Utilities.RandomSign();
        Vector2 direction = new Vector2(Mathf.Cos(angle), -Mathf.Sin(angle));

        // The direction is normalized and then scaled to 1000, while shuffle uses 100.
        gameObject.SendMessage("setMovement", direction.normalized * 1000);
    }

    private void moveAway(GameObject target) {
        // Adding π turns the base direction away from the target before the 30-degree offset.
        float angle = angleToTarget(target) + Mathf.PI + Mathf.PI / 6 * Utilities.RandomSign();
        Vector2 direction = new Vector2(Mathf.Cos(angle), -Mathf.Sin(angle));

        gameObject.SendMessage("setMovement", direction.normalized * 1000);
    }

    /// <summary>
    /// Keeps one sideways direction for a second. When the timer runs out it picks a new one 90
    /// degrees off the line to the target, plus a 30-degree tilt, and it sends setMovement on every
    /// call.
    /// </summary>
    private void shuffle(GameObject target) {
        if (ShuffleTimer <= 0) {
            float angle = angleToTarget(target) + Mathf.PI / 2 * Utilities.RandomSign() + Mathf.PI / 6 * Utilities.RandomSign();
            ShuffleDir = new Vector2(Mathf.Cos(angle), -Mathf.Sin(angle));
            ShuffleTimer = 1.0f;
        } else {
            ShuffleTimer -= Time.deltaTime;
        }

        gameObject.SendMessage("setMovement", ShuffleDir.normalized * 100);
    }


    private void findCover() {
        for(float x = gameObject.transform.position.x - searchArea.x; x < gameObject.transform.position.x + searchArea.x; x += 1.6f) {
            for(float y = gameObject.transform.position.y - searchArea.y; y < gameObject.transform.position.y + searchArea.y; y += 1.6f) {
                if (checkLineOfSight(new Vector2(x, y)) == true) {

                }
            }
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


    public bool checkLineOfSight() {
        gameObject.SendMessage("ignoreRaycast");

        bool hitPlayer = false;
        // Casts from this object toward the target with no length or layer limit; the result is
        // true only when the first collider hit has a Character.
        RaycastHit2D rh = Physics2D.Raycast((Vector2) transform.position, (Vector2)(target.transform.position - transform.position));

        if (rh.collider != null) {
            if (rh.collider.gameObject.GetComponent<Character>() != null) {
                hitPlayer = true;
            }
        }

        // Puts the object on layer 0, Unity's Default layer, before sending stopIgnoreRaycast.
        gameObject.layer = 0;
        gameObject.SendMessage("stopIgnoreRaycast");

        return hitPlayer;
    }


    private bool checkLineOfSight(Vector2 Location) {
        bool hitPlayer = false;

        gameObject.SendMessage("ignoreRaycast");

        // Casts from Location toward the target, testing whether a character would be seen from
        // that spot.
        RaycastHit2D rh = Physics2D.Raycast(Location, (Vector2) (target.transform.position - (Vector3) Location));

        if (rh.collider != null) {
            if (rh.collider.gameObject.GetComponent<Character>() != null) {
                hitPlayer = true;
            }
        }

        gameObject.layer = 0;
        gameObject.SendMessage("stopIgnoreRaycast");

        return hitPlayer;
    }

    private float angleToTarget(GameObject target) {
        Vector2 direction = target.transform.position - transform.position;
        return Mathf.Atan2(-direction.y, direction.x);
    }

    private void setCharacter(Character c) {
        character = c;
    }

    private void setCombatTarget(Character t) {
        target = t;
    }


    public void setPathfinderGoal(Vector2 goal) {

    }
}
