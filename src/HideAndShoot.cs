/// <summary>
/// Turret that becomes active on line of sight, then alternates hiding and popping out to shoot.
/// </summary>
public class HideAndShoot : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        // Starts untriggered; the first line of sight sets TRIGGERED and the cycle begins.
        this.State = TriggerState.UNTRIGGERED;
        Routine routine = new Routine(RoutineType.SELECTOR);
        root.Add(routine);
        Routine routine2 = new Routine(RoutineType.PARALELL);
        Routine composite = new Routine(RoutineType.ITERATOR);
        routine.Add(routine2, new ConditionTrigger(TriggerState.TRIGGERED));
        routine.Add(new SetTriggeredState(TriggerState.TRIGGERED), new CheckLineOfSight());
        // It keeps turning toward the player even while hidden.
        routine2.Add(new TurnTowards(Player.instance, 0.5f, 300f));
        routine2.Add(composite);
        // It stays invulnerable for the hide and the 2-second wait, and is vulnerable only while
        // out shooting.
        composite.Add(new SetInvulnerability(true));
        composite.Add(new SetAnimation(0.3f, "Hide"));
        composite.Add(new Timer(2f));
        composite.Add(new SetInvulnerability(false));
        composite.Add(new SetAnimation(0.3f, "PopOutShoot"));
        composite.Add(new ShootAtTarget());
        composite.Add(new WaitUntilDoneAttacking());
        composite.Add(new Timer(0.5f));
        composite.Add(new SetAnimation(0.3f, "Hide"));
    }

    public float ComeCloserDistance = 25f;

    public float BackUpDistance = 5f;

    public float MovementTime = 0.7f;
}
