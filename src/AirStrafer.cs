/*
 * Sets up a flying enemy whose actions all require line of sight and are chosen by distance to the
 * target. It chases while holding relative height between ComeCloserDistance and ActiveDistance,
 * backs up inside GetFurtherDistance, and strafes in between. Strafing runs alongside turning
 * toward the target, holding height and, when GunObject is set, aiming the gun; the strafe
 * sequence moves, waits to stop, shoots and waits for the attack to end.
 */
using UnityEngine;

public class AirStrafer : AIController {

    public float ComeCloserDistance = 50;
    public float GetFurtherDistance = 10;
    public float StrafeTime = 0;
    public float ActiveDistance = 200;

    public float RelHeightMin = 15;
    public float RelHeightMax = 30;

    public Transform GunObject;

    public AirStrafer() {

    }

    public override void BuildBehaviorTree(Routine root) {
        base.BuildBehaviorTree(root);


        //----------ACTION----------------
        Routine ActionSelector = new Routine(RoutineType.SELECTOR);
        root.Add(ActionSelector, new CheckLineOfSight());
        //----------Default Action----------------
        Routine GetCloser = new Routine(RoutineType.PARALELL);
        Routine StrafeAction = new Routine(RoutineType.PARALELL);
        // CheckDistance bounds are inclusive, so with the defaults a target exactly 50 away passes
        // both this and the strafe condition, and one at 10 passes both the back-up and strafe
        // conditions.
        ActionSelector.Add(GetCloser, new CheckDistance(ComeCloserDistance, ActiveDistance), new CheckLineOfSight());

        GetCloser.Add(new Chase(target.transform, 0.5f));
        GetCloser.Add(new MoveToRelativeHeight(RelHeightMin, RelHeightMax));

        ActionSelector.Add(new BackUp(target.transform, 0.5f), new CheckDistance(-1, GetFurtherDistance));
        ActionSelector.Add(StrafeAction, new CheckDistance(GetFurtherDistance, ComeCloserDistance));

        Routine Strafe = new Routine(RoutineType.SEQUENCE);
        StrafeAction.Add(new TurnTowards(target.transform, 0.5f, 200));
        StrafeAction.Add(Strafe);
        StrafeAction.Add(new MoveToRelativeHeight(RelHeightMin, RelHeightMax));

        if (GunObject != null) {
            StrafeAction.Add(new OrientGun(GunObject));
        }

        Strafe.Add(new Strafe(target.transform, 0.5f));
        Strafe.Add(new WaitUntilStopped());
        Strafe.Add(new ShootAtTarget());
        Strafe.Add(new WaitUntilDoneAttacking());
    }
}
