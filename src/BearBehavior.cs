/*
 * Builds an iterator for a ground enemy that cycles through a fixed pattern. It turns to face,
 * spends up to 1 second adjusting range, aims and shoots at a recorded point, and turns again. It
 * then telegraphs a leap for up to 2 seconds while turning, leaps forward with ChargeSound, and
 * waits until it stops before the looping root starts over.
 */
using UnityEngine;

public class BearBehavior : AIController {

    public AudioClip ChargeSound;
    public int MaxDistance = 70;
    public int MoveFurtherDistance = 3;
    public int MoveCloserDistance = 10;

    public BearBehavior() {

    }

    public override void BuildBehaviorTree(Routine root) {
        base.BuildBehaviorTree(root);

        Routine ActionCharge = new Routine(RoutineType.ITERATOR);
        root.Add(ActionCharge);

        Routine MoveCloser = new Routine(RoutineType.SELECTOR);
        ActionCharge.Add(new TurnTowards(target.transform, 0.5f, 360));
        ActionCharge.Add(MoveCloser, new TimerCondition(1));

        // Chasing needs at least MoveFurtherDistance (3) between the two and backing up needs at
        // most MoveCloserDistance (10); from 3 to 10 both conditions pass.
        MoveCloser.Add(new Chase(target.transform, 0.5f), new CheckDistance(MoveFurtherDistance, -1));
        MoveCloser.Add(new BackUp(target.transform, 0.5f), new CheckDistance(-1, MoveCloserDistance));

        ActionCharge.Add(new SetTargetLocation());
        ActionCharge.Add(new SetAimRatio());
        ActionCharge.Add(new ShootAtTargetPoint());
        ActionCharge.Add(new WaitUntilDoneAttacking());

        ActionCharge.Add(new TurnTowards(target.transform, 0.5f, 360));

        Routine BuildUp = new Routine(RoutineType.PARALELL);
        // The TimerCondition caps the build-up at 2 seconds, while its Timer child lasts 0.7.
        ActionCharge.Add(BuildUp, new TimerCondition(2));

        BuildUp.Add(new SetAnimation(0.5f, "LeapTelegraph"));
        BuildUp.Add(new TurnTowards(target.transform, 0.5f, 180));
        BuildUp.Add(new Timer(0.7f));

        ActionCharge.Add(new SetAnimation(0.01f, "Leap"));
        ActionCharge.Add(new MoveDirectionAction(new Vector2(0, 2), 0.8f).AddSoundEffect(ChargeSound));
        ActionCharge.Add(new WaitUntilStopped());
    }
}
