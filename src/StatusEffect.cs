/*
 * A timed effect with a type, an amount and a duration. Update counts the duration down and
 * returns true once it reaches zero. Reset restores the amount given to the constructor.
 * GenerateDescription builds a label for the type, followed by the remaining time.
 */
using UnityEngine;

public class StatusEffect
{
	public EffectType type;
	public float Amount;
	public float Duration;
	public float DefaultValue;
	
	
	public StatusEffect(EffectType t, float amt, float dur)
	{
		type = t;
		Amount = amt;
		DefaultValue = amt;
		Duration = dur;
	}
	
	public bool Update()
	{
		Duration -= Time.deltaTime;
		if(Duration <= 0)
			return true;
		return false;
	}
	
	public void Reset()
	{
		Amount = DefaultValue;
	}
	
	public string GenerateDescription()
	{
		string desc = string.Empty;
		
		switch(type)
		{
		case EffectType.SPEED_MULT:
			desc = "Speed Multiplier: x" + Amount;
			break;
			
		case EffectType.DAMAGE_MULT:
			desc = "Damage Multiplier: x" + Amount;
			break;
			
		case EffectType.HALLUCINATION:
			desc = "Hallucinations";
			break;
			
		case EffectType.POISON:
			desc = "Poison";
			break;
		
		case EffectType.IMPROVED_FALL:
			desc = "Improved Fall: x" + Amount;
			break;
		
		case EffectType.ENERGY_DRAIN:
			desc = "Energy Drain: " + Amount + "/s";
			break;
		
		case EffectType.DASH_MULT:
			desc = "Dash Multiplier: " + Amount;
			break;
		}
		
		desc += "\n   Duration:" + GetDurationText();
				
		return desc;
	}
	
	/// <summary>
	/// Minutes appear only from 60 seconds up, and seconds only when the whole-second remainder is
	/// above 0. For example, 125.7 gives "2m5s", 60 gives "1m" and 0.5 gives an empty string.
	/// </summary>
	public string GetDurationText()
	{
		string text = string.Empty;
		if(Duration >= 60)
			text += Mathf.FloorToInt(Duration / 60) + "m";
		if(Mathf.FloorToInt(Duration) % 60 > 0)
			text += Mathf.FloorToInt(Duration) % 60 + "s";
		
		return text;
	}
	
}
