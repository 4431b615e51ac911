/*
 * Builds a charge attack gated by line of sight and CheckDistance(-1, MaxDistance). The bot turns
 * toward the target, telegraphs and drives forward for ChargeTime under CheckHitWall(false). It
 * then waits until stopped, fires forward, waits out the attack and pauses 0.5 s.
 */
using UnityEngine;

public class TempleBot : AIController
{
    public bool TurnAfterStop = false;
    public string TurnAnimation;
    public int MaxDistance = 120;
    public float TurnSpeed = 120;
    public float TurnTime = 1f;
    public float ChargeTime = 2f;

    public override void BuildBehaviorTree(Routine root)
    {
        base.BuildBehaviorTree(root);

        Routine sequence = new Routine(RoutineType.ITERATOR);
        root.Add(sequence);
        sequence.AddCondition(new CheckLineOfSight());
        sequence.AddCondition(new CheckDistance(-1, MaxDistance));

        if(TurnAnimation != "")
            sequence.Add(new SetAnimation(0.1f, TurnAnimation));

        sequence.Add(new TurnTowards(target.transform, 0.7f, 360));
        sequence.Add(new SetAnimation(0.2f, "ChargeTelegraph"));

        sequence.Add(new MoveDirectionAction(new Vector2(0,1), ChargeTime),
                        new CheckHitWall(false));

        // With TurnAfterStop set, the bot turns at 270 before stopping and again at TurnSpeed
        // afterwards, each with 0.5 as the second TurnTowards argument.
        if (TurnAfterStop)
        {
            if (TurnAnimation != "")
                sequence.Add(new SetAnimation(0.1f, TurnAnimation));

            sequence.Add(new TurnTowards(target.transform, 0.5f, 270));
        }

        sequence.Add(new WaitUntilStopped());

        if(TurnAfterStop)
        {
            sequence.Add(new TurnTowards(target.transform, 0.5f, TurnSpeed));
        }

        sequence.Add(new ShootForwardAction());

        sequence.Add(new WaitUntilDoneAttacking());

        sequence.Add(new Timer(0.5f));
    }
}
