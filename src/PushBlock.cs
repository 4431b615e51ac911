/*
 * Lets the player push a block with the first Rewired player's movement axes. While player is set,
 * FixedUpdate disables the player's CharacterController and drives the block's Rigidbody from
 * whichever axis dominates. It also holds the player's local position at PlayerRelativePosition.
 * EndGrab undoes all of this, and it runs either on the let-go button or when the player pulls
 * back on a block that cannot move back.
 */
using UnityEngine;
using Rewired;

public class PushBlock : MonoBehaviour
{
	public Vector2 Movement;
	private string Horizontal = "Move Horizontal";
	private string Vertical = "Move Vertical";

    public string LetGo = "Interact";

	public Transform player;

    /// <summary>
    /// Input source for player 0, fetched in Awake.
    /// </summary>
    Rewired.Player p;

    public float MoveSpeed = 10;

    public ParticleSystem PushEffect;

    public bool CanForward = true;
    public bool CanBack = true;
    public bool CanLateral = true;

    public Transform VisualObject;
    public float ShakeMag;

    public AudioSource pushSound;

    public Vector3 PlayerRelativePosition;

	void Awake ()
    {
        p = ReInput.players.GetPlayer(0);
    }

    void Start()
    {
        pushSound = GetComponent<AudioSource>();
    }

	void FixedUpdate () 
	{
        if(player != null)
        {
            player.GetComponent<CharacterController>().enabled = false;

            // Physics is switched on each step while grabbed, with continuous detection so a fast
            // push does not tunnel through walls.
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Continuous;
            // An axis counts only if it exceeds twice the other. Horizontal 0.9 against vertical
            // 0.3 moves the block sideways, while 0.5 against 0.3 falls through to the idle
            // branch.
            if (Mathf.Abs(p.GetAxis(Horizontal)) > Mathf.Abs(p.GetAxis(Vertical) * 2))
            {
                if (CanLateral == true)
                {
                    // Sideways movement uses only the sign, so it always runs at full MoveSpeed;
                    // forward and back movement scales with the stick value.
                    GetComponent<Rigidbody>().velocity = player.right * Mathf.Sign(p.GetAxis(Horizontal)) * MoveSpeed;
                    PushEffect.Play();
                    if (!pushSound.isPlaying)
                    {
                        pushSound.Play();
                    }

                    VisualObject.localPosition = new Vector3(Random.Range(-ShakeMag, ShakeMag), 0, Random.Range(-ShakeMag, ShakeMag));
                }

            }
            else if (Mathf.Abs(p.GetAxis(Vertical)) > Mathf.Abs(p.GetAxis(Horizontal) * 2))
            {
                // CanForward and CanBack gate each direction separately.
                if ((p.GetAxis(Vertical) > 0 && CanForward) || (Mathf.Sign(p.GetAxis(Vertical)) < 0 && CanBack))
                {
                    GetComponent<Rigidbody>().velocity = player.forward * p.GetAxis(Vertical) * MoveSpeed;
                    player.GetComponentInChildren<Animator>().Play("PushForward");

                    if (!pushSound.isPlaying)
                    {
                        pushSound.Play();
                    }
                    PushEffect.Play();

                    VisualObject.localPosition = new Vector3(Random.Range(-ShakeMag, ShakeMag), 0, Random.Range(-ShakeMag, ShakeMag));
                }
                else if (p.GetAxis(Vertical) < 0 && !CanBack)
                {
                    // Pulling back on a block that cannot move back releases it instead.
                    EndGrab();

                    if (pushSound.isPlaying)
                    {
                        pushSound.Stop();
                    }
                }

            }
            else
            {
                // With no dominant axis the block stops and its shake offset is cleared.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                player.GetComponentInChildren<Animator>().Play("PushIdle");
                PushEffect.Stop();

                VisualObject.localPosition = Vector3.zero;
            }

            // Checked again because EndGrab above may already have cleared player.
            if (player != null)
            {
                player.localPosition = PlayerRelativePosition;
            }

            if (player != null && p.GetButtonDown(LetGo))
            {
                 EndGrab();
            }
        }
    }

    void EndGrab()
    {
        // Reverses the grab: controls return to the player, the block becomes kinematic with
        // discrete detection again, and player is cleared so FixedUpdate stops acting.
        player.GetComponent<CharacterController>().enabled = true;
        player.SetParent(null);

        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Discrete;

        player.GetComponentInChildren<Animator>().Play("Idle");
        player.gameObject.GetComponent<ControlSwitcher>().OutsideControl = false;
        gameObject.GetComponent<PushBlock>().player = null;
        PushEffect.Stop();
    }

    public void SetPlayerPosition(Vector3 position)
    {
        PlayerRelativePosition = position;
    }

    public void StopMovement()
    {

    }
}
