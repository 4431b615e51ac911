/*
 * A numeric stat computed as (baseValue + modifier) × multiplier; for example, base 10, modifier 2
 * and multiplier 1.5 give 18. Multipliers compound, so adding 1.5 then 2 gives 3, and
 * resetModifier sets the modifier and multiplier back to 0 and 1.
 */
using UnityEngine;
[System.Serializable]
public class Stat
{
    public float baseValue;
    public float modifier;
    public float multiplier = 1;
    public Stat(string name, int baseValue)
    {
        this.baseValue = baseValue;
        this.modifier = 0;
    }

	public Stat() {
		
	}

    public virtual float getValue()
    {
        return (baseValue + modifier)*multiplier;
    }

    public virtual void applyMultiplier(Stat source)
    {

    }
    public virtual float getBaseValue()
    {
        return baseValue;
    }


    public virtual float getModifier()
    {
        return modifier;
    }

    public virtual void assignValue(float val)
    {
        this.baseValue = val;
    }

    public virtual void addModifier(float val)
    {
        modifier += val;
    }

    public virtual void addMultiplier(float val)
    {
        multiplier = multiplier * val;
    }

    public virtual void resetModifier()
    {
        modifier = 0;
        multiplier = 1;
    }
}
