/*
 * Acts only while the target is in sight. A selector picks among three guarded options. It chases
 * under CheckDistance(ComeCloserDistance, ActiveDistance) plus a second line-of-sight check, and
 * backs up under CheckDistance with GetFurtherDistance as the upper argument. Otherwise it
 * strafes, turning toward the target and holding a relative height band. Each strafe leg is
 * followed by a stop, a shot and a wait for the attack.
 */
using UnityEngine;

public class SideToSideShooter : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        Routine actionSelector = new Routine(RoutineType.SELECTOR);
        root.Add(actionSelector, new CheckLineOfSight());
        Routine strafeAction = new Routine(RoutineType.PARALELL);
        actionSelector.Add(new Chase(this.target.transform, 0.5f),
            new CheckDistance(this.ComeCloserDistance, this.ActiveDistance),
            new CheckLineOfSight());
        actionSelector.Add(new BackUp(this.target.transform, 0.5f), new CheckDistance(-1f, this.GetFurtherDistance));
        // The strafe guard reuses GetFurtherDistance (default 10) and ComeCloserDistance (default
        // 50), the same values the BackUp and Chase guards use.
        actionSelector.Add(strafeAction, new CheckDistance(this.GetFurtherDistance, this.ComeCloserDistance));
        Routine strafeSequence = new Routine(RoutineType.SEQUENCE);
        strafeAction.Add(new TurnTowards(this.target.transform, 0.5f, 200f));
        strafeAction.Add(strafeSequence);
        strafeAction.Add(new MoveToRelativeHeight(this.RelHeightMin, this.RelHeightMax));
        // The two legs are Vector2(0.5, 0) and Vector2(-0.5, 0), mirror images. Both last
        // StrafeTime, which has no initializer and so is 0 unless set.
        strafeSequence.Add(new MoveDirectionAction(new Vector2(0.5f, 0f), this.StrafeTime));
        strafeSequence.Add(new WaitUntilStopped());
        strafeSequence.Add(new ShootAtTarget());
        strafeSequence.Add(new WaitUntilDoneAttacking());
        strafeSequence.Add(new MoveDirectionAction(new Vector2(-0.5f, 0f), this.StrafeTime));
        strafeSequence.Add(new WaitUntilStopped());
        strafeSequence.Add(new ShootAtTarget());
        strafeSequence.Add(new WaitUntilDoneAttacking());
    }

    public float StrafeTime;

    public float ComeCloserDistance = 50f;

    public float GetFurtherDistance = 10f;

    public float ActiveDistance = 200f;

    public float RelHeightMin = 15f;

    public float RelHeightMax = 30f;
}
