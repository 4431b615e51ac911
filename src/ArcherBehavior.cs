/*
 * Builds one sequence that runs only while the target is in sight and no more than MaxDistance
 * away. It optionally turns to face, records the target location and aim ratio, shoots at the
 * recorded point or at the target itself, then waits until the attack ends before the looping root
 * repeats it.
 */
using UnityEngine;

public class ArcherBehavior : AIController {

    public AudioClip ChargeSound;
    public int MaxDistance = 70;
    public bool TurnToFace = true;
    public bool AttackPoint = true;

    public ArcherBehavior() {

    }

    public override void BuildBehaviorTree(Routine root) {
        base.BuildBehaviorTree(root);

        Routine ActionCharge = new Routine(RoutineType.SEQUENCE);
        root.Add(ActionCharge);

        ActionCharge.AddCondition(new CheckLineOfSight());
        ActionCharge.AddCondition(new CheckDistance(-1, MaxDistance));

        if (TurnToFace) {
            ActionCharge.Add(new TurnTowards(target.transform, 1.0f, 360));
        }
        ActionCharge.Add(new SetTargetLocation());
        ActionCharge.Add(new SetAimRatio());

        if (AttackPoint) {
            ActionCharge.Add(new ShootAtTargetPoint());
        } else {
            ActionCharge.Add(new ShootAtTarget());
        }

        ActionCharge.Add(new WaitUntilDoneAttacking());
    }
}
