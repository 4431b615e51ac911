/*
 * Runs an elevator as a state machine. Interacting starts CALLING for CallTime seconds, then
 * OPENING slides the doors apart over 0.5 seconds and disables the solid blocker. EnterElevator
 * starts CLOSING, which slides the doors back over 0.5 seconds and then moves the player to
 * Target. States advance only inside Update.
 */
using UnityEngine;

public class ElevatorOperation : InteractiveObject {

    public Transform LeftDoor;
    [HideInInspector]
    public Vector3 LeftDoorStart;
    public Transform RightDoor;
    [HideInInspector]
    public Vector3 RightDoorStart;
    float doorTimer;
    public Transform Target;

    public Transform SolidCollider;

    public AIController Enemy;

    float timer;
    public float CallTime;

    public ElevatorState State = ElevatorState.CLOSED;


    public override void Start()
    {
        // Captured once as the closed positions that both door lerps measure from.
        LeftDoorStart = LeftDoor.position;
        RightDoorStart = RightDoor.position;

        base.Start();
    }

    public override void Update()
    {

        switch(State)
        {
            case ElevatorState.CALLING:
                {
                    timer -= Time.deltaTime;
                    if(timer <= 0)
                    {
                        State = ElevatorState.OPENING;
                        // Both door phases last 0.5 seconds, which is why the lerp parameter
                        // multiplies doorTimer by 2.
                        doorTimer = 0.5f;
                    }
                    break;
                }
            case ElevatorState.OPENING:
                {
                    doorTimer -= Time.deltaTime;
                    // t = 1 - doorTimer*2 goes from 0 to 1; at doorTimer 0.25 each door is 3 units
                    // out, the left along its right axis and the right the opposite way.
                    // Vector3.Lerp clamps t, so the final frame's overshoot lands exactly 6 units
                    // out.
                    LeftDoor.position = Vector3.Lerp(LeftDoorStart, LeftDoorStart + LeftDoor.right * 6, 1 - doorTimer * 2);
                    RightDoor.position = Vector3.Lerp(RightDoorStart, RightDoorStart - RightDoor.right * 6 , 1 - doorTimer * 2);

                    if (doorTimer <= 0)
                    {

                        // The blocker is turned off only once the doors are fully open.
                        SolidCollider.gameObject.SetActive(false);
                        State = ElevatorState.OPEN;
                    }

                    break;
                }
            case ElevatorState.CLOSING:
                {

                    doorTimer -= Time.deltaTime;
                    // Here t = doorTimer*2 falls from 1 to 0, bringing the doors from 6 units out
                    // back to their start.
                    LeftDoor.position = Vector3.Lerp(LeftDoorStart, LeftDoorStart + LeftDoor.right * 6, doorTimer * 2);
                    RightDoor.position = Vector3.Lerp(RightDoorStart, RightDoorStart - RightDoor.right * 6, doorTimer * 2);

                    if (doorTimer <= 0)
                    {
                        // The player is moved to Target only after the doors have shut.
                        Player.instance.transform.position = Target.position;
                        State = ElevatorState.CLOSED;
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Starts the closing phase from any state, with the same 0.5 second timer as opening.
    /// </summary>
    public void EnterElevator()
    {
        State = ElevatorState.CLOSING;
        doorTimer = 0.5f;
    }

    public override void OnInteract(Character character)
    {
        base.OnInteract(character);
        State = ElevatorState.CALLING;
        // Interacting in any state restarts the call countdown.
        timer = CallTime;
    }
}
