/*
 * Each frame, unless the attached Character's onInteractive flag is set, the Character is disabled
 * or the game is paused, this reads player 0's shoot axis through Rewired and drives the sibling
 * WeaponBase. Above 0.5 it holds the weapon and attacks along the object's forward direction,
 * unless WaitForNewPress is set. Below 0.5 it releases the weapon and clears WaitForNewPress.
 */
using UnityEngine;
using Rewired;

public class AttackForwardSimple : MonoBehaviour
{
    public string ShootButton = "Shoot";
    private Rewired.Player p;

    public float PreviousHold;
 
    public LayerMask TargetHit;
    public float MaxDistance = 100;

    public float RecentlyShot;

    public bool WaitForNewPress;

    public Character source;

    void Awake()
    {
        p = ReInput.players.GetPlayer(0);
    }

    void Start()
    {
        source = gameObject.GetComponent<Character>();
    }

	/// <summary>
	/// Returns the first hit on the TargetHit layers within MaxDistance along the main camera's
	/// view line, or the point MaxDistance straight ahead when nothing is hit.
	/// </summary>
	public Vector3 FindTargetPoint()
    {
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, MaxDistance, TargetHit))
        {
            return hit.point;
        }

        return Camera.main.transform.position + (Camera.main.transform.forward * MaxDistance);
    }

	void Update ()
    {
        if(source.onInteractive)
        {
            return;
        }

        if (!GameManager.Paused() && source.enabled)
        {
            if (RecentlyShot > 0)
            {
                RecentlyShot -= Time.deltaTime;
            }

            if (p.GetAxis(ShootButton) > 0.5f)
            {
                gameObject.GetComponent<WeaponBase>().SetHolding(true);
            }
            else
            {
                gameObject.GetComponent<WeaponBase>().SetHolding(false);
            }

            // An axis value of exactly 0.5 releases the hold but leaves WaitForNewPress unchanged.
            if (p.GetAxis(ShootButton) > 0.5f && !WaitForNewPress)
            {
                gameObject.GetComponent<WeaponBase>().Attack(transform.forward.normalized, 0);
            }
            else if (p.GetAxis(ShootButton) < 0.5f)
            {
                WaitForNewPress = false;
            }
        }
    }
}
