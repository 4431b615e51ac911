/// <summary>
/// After the first line of sight sets TRIGGERED, a PARALELL branch keeps turning toward
/// Player.instance beside an iterator. The iterator sets invulnerable and hides, waits 2 seconds,
/// then clears invulnerability and pops out. It shoots, waits for the attack and half a second,
/// then hides again.
/// </summary>
public class HideAndShoot : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        // State is reset to UNTRIGGERED on each build, so the hide-and-shoot branch waits for a
        // first CheckLineOfSight success.
        this.State = TriggerState.UNTRIGGERED;
        Routine triggerSelector = new Routine(RoutineType.SELECTOR);
        root.Add(triggerSelector);
        Routine triggered = new Routine(RoutineType.PARALELL);
        Routine hideAndShoot = new Routine(RoutineType.ITERATOR);
        triggerSelector.Add(triggered, new ConditionTrigger(TriggerState.TRIGGERED));
        triggerSelector.Add(new SetTriggeredState(TriggerState.TRIGGERED), new CheckLineOfSight());
        triggered.Add(new TurnTowards(Player.instance, 0.5f, 300f));
        triggered.Add(hideAndShoot);
        // SetInvulnerability is called here with only the bool. It is cleared just before
        // "PopOutShoot" and set at the start of the iterator, ahead of the first "Hide".
        hideAndShoot.Add(new SetInvulnerability(true));
        hideAndShoot.Add(new SetAnimation(0.3f, "Hide"));
        hideAndShoot.Add(new Timer(2f));
        hideAndShoot.Add(new SetInvulnerability(false));
        hideAndShoot.Add(new SetAnimation(0.3f, "PopOutShoot"));
        hideAndShoot.Add(new ShootAtTarget());
        hideAndShoot.Add(new WaitUntilDoneAttacking());
        hideAndShoot.Add(new Timer(0.5f));
        hideAndShoot.Add(new SetAnimation(0.3f, "Hide"));
    }

    public float ComeCloserDistance = 25f;

    public float BackUpDistance = 5f;

    public float MovementTime = 0.7f;
}
