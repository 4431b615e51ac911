using UnityEngine;

/// <summary>
/// Spearman that wakes on line of sight, then repositions twice and makes a spear rush.
/// </summary>
public class Spearmen : AIController
{
    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);
        // Starts untriggered; the first line of sight sets TRIGGERED.
        this.State = TriggerState.UNTRIGGERED;
        Routine routine = new Routine(RoutineType.SELECTOR);
        root.Add(routine);
        Routine routine2 = new Routine(RoutineType.PARALELL);
        Routine routine3 = new Routine(RoutineType.ITERATOR);
        Routine routine4 = new Routine(RoutineType.PARALELL);
        Routine routine5 = new Routine(RoutineType.SELECTOR);
        routine.Add(routine2, new ConditionTrigger(TriggerState.TRIGGERED));
        routine.Add(new SetTriggeredState(TriggerState.TRIGGERED), new CheckLineOfSight());
        routine2.Add(routine3);
        // The same move step is added twice, so there are two movement steps before each attack.
        routine3.Add(routine4);
        routine3.Add(routine4);
        routine4.Add(routine5);
        routine4.Add(new TurnTowards(Player.instance, 0.5f, 300f));
        // Each movement step is cut off after MovementTime.
        routine4.AddCondition(new TimerCondition(this.MovementTime));
        routine5.Add(new Chase(Player.instance, this.MovementTime), new CheckDistance(this.ComeCloserDistance, -1f));
        // Chase beyond ComeCloserDistance, back up within BackUpDistance, otherwise strafe.
        routine5.Add(new BackUp(Player.instance, this.MovementTime), new CheckDistance(-1f, this.BackUpDistance), new TimerCondition(2f));
        routine5.Add(new Strafe(Player.instance, this.MovementTime));
        Routine routine6 = new Routine(RoutineType.ITERATOR);
        routine3.Add(routine6);
        routine6.Add(new WaitUntilStopped());
        // The animation names are written in full here; the AttackTelegraphAnim and AttackAnim
        // fields are not read.
        routine6.Add(new SetAnimation(0.3f, "SpearTelegraph"));
        routine6.Add(new SetAnimation(0.01f, "SpearAttack"));
        Routine routine7 = new Routine(RoutineType.PARALELL);
        // The rush drives forward at 100 for ChargeTime while turning at a low TurnRate, so the
        // target can step aside.
        routine6.Add(routine7, new TimerCondition(this.ChargeTime));
        routine7.Add(new DebugMessage("Charge and turn"));
        routine7.Add(new TurnTowards(Player.instance, 1f, this.TurnRate));
        routine7.Add(new MoveDirectionAction(new Vector2(0f, 100f), 1f));
        routine6.Add(new SetAnimation(0.01f, "Idle"));
    }

    public float ComeCloserDistance = 25f;

    public float BackUpDistance = 5f;

    public float MovementTime = 0.7f;

    public string AttackTelegraphAnim = "SpearTelegraph";

    public string AttackAnim = "SpearAttack";

    public float ChargeTime = 1f;

    public float TurnRate = 20f;
}
