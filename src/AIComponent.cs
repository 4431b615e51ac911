using UnityEngine;
using System.Collections;
/// <summary>
/// A component used by the AIController AI engine.
/// </summary>
public class AIComponent
{
    public AIController controller;
    public ArrayList conditions = new ArrayList();
    public ArrayList priorities = new ArrayList();
    public ArrayList parallelActions = new ArrayList();
    public AIComponent parent;
    public bool inProgress = false;
    public AudioClip sfx = null;

    public AIComponent()
    {

    }

    public AIComponent(AIController controller, AIComponent parent)
    {
        // The parent argument is ignored; parent is set by Add and AddParallelAction.
        this.controller = controller;
    }
    /// <summary>
    /// If the AIComponent is a routine, this function adds a new behavior
    /// outside its constructor.
    /// </summary>
    /// <returns>Returns itself.</returns>
    /// <param name="component">Component to add to the behavior.</param>
    public virtual AIComponent Add(AIComponent component)
    {
        return this;
    }

    /// <summary>
    /// Adds a condition to the AIComponent that checks if it should be executed.
    /// </summary>
    /// <param name="c">Condition to be added to the Component.</param>
    public void AddCondition(Condition c)
    {
        // The condition gets the controller it has at this moment; if the controller is assigned
        // later, the condition keeps the old one.
        c.controller = this.controller;
        conditions.Add(c);
    }

    public AIComponent AddParallelAction(AIComponent component)
    {
        parallelActions.Add(component);
        component.parent = this;
        component.controller = controller;
        return this;
    }
    public AIComponent AddSoundEffect(AudioClip snd)
    {
        sfx = snd;
        return this;
    }
    /// <summary>
    /// Checks all the conditions in the AIComponent.
    /// </summary>
    /// <returns><c>true</c>, if all the conditions are checked true, <c>false</c> otherwise.</returns>
    public bool CheckConditions()
    {
        // With no conditions, the loop never runs, so the result stays true.
        bool value = true;
        if (conditions.Count == 0)
        {
            value = true;
        }
        foreach (Condition condition in conditions)
        {
            if (!condition.Check())
            {
                // All conditions are still checked with no early exit, so every Check side effect
                // runs on each call.
                value = false;
            }
            
        }
        if (!value)
        {
            // After any failure, every condition is reset, including the ones that passed.
            foreach (Condition condition in conditions)
            {
                condition.Reset();
            }
        }
        return value;
    }

    public int CalculatePriority()
    {
        // Always zero, so PRIORITY routines never pick by score.
        return 0;
    }

    /// <summary>
    /// If the AIComponent is not in progress, it is initialized.
    /// </summary>
    /// <returns>Returns the result of the initialization.</returns>
    protected virtual AIResult Initialize()
    {
        if (parallelActions.Count > 0) {
            foreach (AIComponent c in parallelActions) {
                // Parallel actions are initialized before parent and controller are set here; the
                // earlier AddParallelAction call is what normally gives them a controller.
                c.Initialize ();
                c.parent = this;
                c.controller = this.controller;
            }
        }
        if (sfx != null && controller.aSource != null) {
            controller.aSource.PlayOneShot (sfx);
        }
        return AIResult.SUCCESS;
    }

    /// <summary>
    /// Ends the AIComponent execution.
    /// </summary>
    /// <returns>The result.</returns>
    protected virtual AIResult End()
    {
        return AIResult.SUCCESS;
    }

    /// <summary>
    /// Execute this instance.
    /// </summary>
    public virtual AIResult Execute()
    {
        if (CheckConditions())
        {
            if (!inProgress)
            {
                // Initialize runs only on the first tick of a run; later ticks while in progress
                // skip it.
                Initialize();
            }

            AIResult result = Run();
            // Parallel actions run after Run on every tick, and their results are ignored.
            if (parallelActions.Count > 0) {
                foreach (AIComponent action in parallelActions) {
                    action.Execute ();
                }
            }
            if (result == AIResult.INPROGRESS)
            {
                inProgress = true;
                
            }
            else
            {
                inProgress = false ;                
                // End runs on both success and failure, so timers refill before the next run.
                End();
                
            }
            return result;
        }
        else
        {           
            // A failing condition does not clear inProgress or call End, so the next pass that
            // succeeds resumes without Initialize.
            return AIResult.FAILURE;
        }
    }

    protected virtual AIResult Run()
    {
        return AIResult.SUCCESS;
    }
}
