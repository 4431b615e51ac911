/*
 * Holds an arena's spawn points and doors for each compass direction and registers itself as the
 * static instance in Start. Spawn places a character and an effect at the chosen point. Warn
 * blinks that point's object and signals its door.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour {

	public static SpawnManager instance;

	public Transform NorthSpawner;
	public Transform WestSpawner;
	public Transform SouthSpawner;
	public Transform EastSpawner;

	public Transform NorthDoor;
	public Transform WestDoor;
	public Transform SouthDoor;
	public Transform EastDoor;

	public Transform CenterSpawner = null;
	// Use this for initialization
	void Start () {
			
		instance = this;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//insta-spawn character and effect
	public void Spawn(Transform character, Transform effect, CARDINALDIRECTIONS direction)
	{
		// Each case needs its spawner assigned. CENTER spawns only the character, with no effect,
		// and any direction without a case spawns nothing.
		switch (direction) {
						case CARDINALDIRECTIONS.NORTH:
			Instantiate(character, NorthSpawner.position, Quaternion.identity);
			Instantiate(effect, NorthSpawner.position, Quaternion.identity);
								break;
						case CARDINALDIRECTIONS.WEST:
			Instantiate(character, WestSpawner.position, Quaternion.identity);
			Instantiate(effect, WestSpawner.position, Quaternion.identity);
								break;
						case CARDINALDIRECTIONS.SOUTH:
			Instantiate(character, SouthSpawner.position, Quaternion.identity);
			Instantiate(effect, SouthSpawner.position, Quaternion.identity);
								break;
						case CARDINALDIRECTIONS.EAST:
			Instantiate(character, EastSpawner.position, Quaternion.identity);
			Instantiate(effect, EastSpawner.position, Quaternion.identity);
			break;
		case CARDINALDIRECTIONS.CENTER:
			Instantiate(character, CenterSpawner.position, Quaternion.identity);
			break;
		}

	}

	/// <summary>
	/// One timer is shared by every direction, so warnings on several sides advance it together.
	/// </summary>
	public float WarningTimer = 0;

	public void Warn(CARDINALDIRECTIONS direction, float time)
	{
		// Each call adds 0.2 and the value wraps above 10, so the floor's parity flips about every
		// five calls. Values from 0.2 to 0.8 show the spawner, and values from 1.2 to 1.8 hide it.
		WarningTimer += 0.2f;
		if (WarningTimer > 10f)
						WarningTimer -= 10f;
		switch (direction) {
				case CARDINALDIRECTIONS.NORTH:
						NorthSpawner.gameObject.SetActive (Mathf.FloorToInt (WarningTimer) % 2 == 0);
			// BossOpen is sent on every call while time is below 0.5, not just once.
			if(time<0.5)
				NorthDoor.gameObject.SendMessage("BossOpen");
								break;
						case CARDINALDIRECTIONS.WEST:
						WestSpawner.gameObject.SetActive (Mathf.FloorToInt (WarningTimer) % 2 == 0);
			if(time<0.5)
				WestDoor.gameObject.SendMessage("BossOpen");
								break;
						case CARDINALDIRECTIONS.SOUTH:
						SouthSpawner.gameObject.SetActive (Mathf.FloorToInt (WarningTimer) % 2 == 0);
			if(time<0.5)
				SouthDoor.gameObject.SendMessage("BossOpen");

								break;
						case CARDINALDIRECTIONS.EAST:
						EastSpawner.gameObject.SetActive (Mathf.FloorToInt (WarningTimer) % 2 == 0);
			if(time<0.5)
				EastDoor.gameObject.SendMessage("BossOpen");

								break;
				}



	}
}
