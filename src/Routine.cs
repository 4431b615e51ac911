/*
 * Runs a list of child components under one of five strategies chosen by type: sequence, selector,
 * iterator, priority or parallel. AIComponent's Execute calls Run each tick. Run first ticks the
 * parallel actions, may then stop for an interrupt, and then walks behaviors starting at index.
 * Index is kept between ticks, so when a child of a sequence, selector or iterator answers in
 * progress, the routine returns at once and resumes at that same child on the next tick. The Add
 * overloads link children to this routine by setting their parent and controller.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Routines are the "composition" part of the composite design pattern.
/// 
/// When executed, a routine will execute its behavior according to its
/// routineType.
/// 
/// </summary>
public class Routine : AIComponent
{
    public RoutineType type;
    /// <summary>
    /// Position of the child to tick next; it is kept between ticks so that a running child is
    /// resumed, and set back to 0 when a pass ends.
    /// </summary>
    public int index = 0;
    public ArrayList behaviors = new ArrayList();
    public bool loop;
    /// <summary>
    /// When true and the controller reports interrupting, Run calls the controller's
    /// HandleInterrupt and fails, leaving index where it was.
    /// </summary>
    public bool Interruptable = false;

    public Routine(RoutineType type)
    {
        this.type = type;
    }

    /// <summary>
    /// Each child gets the routine's controller as it is at the moment of the call, so assign the
    /// controller before adding children.
    /// </summary>
    public override AIComponent Add(AIComponent component)
    {
        behaviors.Add (component);
        component.parent = this;
        component.controller = this.controller;
        return this;
    }

    /// <summary>
    /// Adds an AIComponent behavior with conditions.
    /// </summary>
    /// <returns>Returns itself.</returns>
    /// <param name="component">Component to be added.</param>
    /// <param name="conditions">Conditions for the behavior.</param>
    public AIComponent Add(AIComponent component, params Condition[] conditions)
    {
        // Parent and controller are set before the conditions are attached, because AddCondition
        // copies the component's controller into each condition.
        component.parent = this;
        component.controller = this.controller;
        foreach (Condition c in conditions)
        {
            component.AddCondition(c);
        }
        behaviors.Add(component);
        return this;
    }

    protected override AIResult Initialize ()
    {
        base.Initialize ();
        // Clears the routine's own conditions each time it starts, after the base has started and
        // linked the parallel actions.
        foreach (Condition c in this.conditions) {
            c.Reset ();
        }
        return AIResult.SUCCESS;
    }
    /// <summary>
    /// Add the specified component and condition.
    /// </summary>
    /// <param name="component">Component being added.</param>
    /// <param name="condition">Condition of the component.</param>
    public AIComponent Add(AIComponent component, Condition condition)
    {
        component.parent = this;
        component.controller = this.controller;
        component.AddCondition(condition);
        behaviors.Add(component);
        return this;
    }

    /// <summary>
    /// Runs the routine.
    /// </summary>
    /// <returns>The result of the routine.</returns>
    protected override AIResult Run()
    {
        AIResult result = AIResult.FAILURE;
        AIComponent current;
        
        // Parallel actions are ticked before the interrupt check, so they still run on a tick that
        // is then interrupted.
        if (parallelActions.Count > 0) {
            foreach (AIComponent action in parallelActions) {
                action.Execute ();
            }
        }
        if (Interruptable && controller.interrupting) {
            controller.HandleInterrupt ();
            return AIResult.FAILURE;
        }
        switch (type)
        {
            // Succeeds only if every child succeeds in order; the first failing child ends the
            // pass with FAILURE, and an empty list succeeds. Example with A, B, C: A succeeds and
            // B answers in progress, so the routine returns in progress with index 1, and the next
            // tick starts at B.
            case RoutineType.SEQUENCE:
                {
                    result = AIResult.SUCCESS;
                    while (result == AIResult.SUCCESS && index < behaviors.Count)
                    {
                        current = (behaviors[index]) as AIComponent;
                        if (current.CheckConditions())
                        {
                            result = current.Execute();
                        }
                        else
                        {
                            result = AIResult.FAILURE;
                        }

                        if (result == AIResult.INPROGRESS)
                        {
                            return AIResult.INPROGRESS;
                        }
                        else
                        {                            
                            index++;
                        }
                    }
                    index = 0;                    
                    return result;
                }
            // Stops at the first child that does not fail and returns its result; if all children
            // fail, or there are none, the result is FAILURE.
            case RoutineType.SELECTOR:
                {
                    result = AIResult.FAILURE;
                    while (result == AIResult.FAILURE && index < behaviors.Count)
                    {
                        current = (behaviors[index]) as AIComponent;
                        if (current.CheckConditions())
                        {
                            result = current.Execute();
                        }
                        else
                        {
                            result = AIResult.FAILURE;
                        }

                        if (result == AIResult.INPROGRESS)
                        {
                            return AIResult.INPROGRESS;
                        }
                        else
                        {                                                        
                            index++;
                        }
                    }
                    index = 0;
                    return result;
                }
            // Ticks every child in turn whatever each returns and reports the last child's result;
            // with no children it reports in progress.
            case RoutineType.ITERATOR:
                {
                    result = AIResult.INPROGRESS;
                    while (index < behaviors.Count)
                    {
                        current = (behaviors[index]) as AIComponent;
                        if (current.CheckConditions())
                        {
                            result = current.Execute();
                        }
                        else
                        {
                            result = AIResult.FAILURE;
                        }

                        if (result == AIResult.INPROGRESS)
                        {
                            return AIResult.INPROGRESS;
                        }
                        else
                        {                            
                            index++;
                        }
                    }
                    index = 0;
                    return result;
                }
            case RoutineType.PRIORITY:
                {
                    // Every tick picks again: the child with the highest priority among those whose
                    // conditions pass, the first one on a tie (priorities are always 0 for now), and
                    // fails when none passes.
                    AIComponent best = null;
                    int maxScore = -1;
                    for (index = 0; index < behaviors.Count; index++)
                    {
                        current = behaviors[index] as AIComponent;
                        if (current.CheckConditions() && current.CalculatePriority() > maxScore)
                        {
                            best = current;
                            maxScore = current.CalculatePriority();
                        }
                    }
                    index = 0;
                    // The chosen child's result, in progress included, becomes the routine's
                    // result through the break below.
                    result = best == null ? AIResult.FAILURE : best.Execute();
                    break;
                }
                
            // Ticks every child whose conditions pass, ignores their results and always answers in
            // progress, so this routine does not end through its children.
            case RoutineType.PARALELL:
                {
                    while (index < behaviors.Count)
                    {
                        current = (behaviors[index]) as AIComponent;
                        if (current.CheckConditions())
                        {
                            current.Execute();
                        }

                        index++;
                    }
                    index = 0;
                    return AIResult.INPROGRESS;
                }
        }

        // Only the priority case and a type that matches no case reach here; a type that matches
        // no case returns FAILURE.
        return result;
    }

    protected override AIResult End()
    {
        // Resets the routine's conditions when it finishes, so their checks start fresh on a later
        // run.
        foreach (Condition condition in conditions)
        {
            condition.Reset();
        }
        return base.End();
    }


    public virtual void Generate()
    {

    }

}
