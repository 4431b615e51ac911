/*
 * Plays a scripted sequence of shots, each with its own duration. During a shot the main camera is
 * moved and turned, timed events act on actors picked by index into references, dialogue lines are
 * shown through the DialogueHandler singleton, and global flags are switched. Awake decides
 * whether the object stays active. OnEnable and Start begin shot 0, and FixedUpdate runs each shot
 * and advances to the next. After the last shot, EndCutscene restores music, saves a checkpoint if
 * asked and destroys the object. SkipCutscene applies the end state of every remaining shot at
 * once, and GameManager.InCutscene is set while playing and cleared on end or destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using Rewired;
using UnityEngine.UI;

[System.Serializable]
public class CutsceneDialogue {
	public string Name;
	public string Text;
	public Sprite Image;
	public float Timer;
	public float ButtonPrompt;

	/// <summary>
	/// Starts Name and Text as empty strings rather than null.
	/// </summary>
	public CutsceneDialogue(){
		Name = string.Empty;
		Text = string.Empty;
	}
}

[System.Serializable]
public class CameraCommand {
	public CameraCommandType LookType;
	public CameraCommandType MoveType;
	public float FOV = -1;
	public float FogDistance= -1;
	public bool followTarget;
	public int targetCueMove;
	public int targetCueLook;
	public bool CosMovementCurve;
	public Vector3 StartPosition;
	public Vector3 EndPosition;
	public Quaternion StartDirection;
	public Quaternion EndDirection;
	public float distancce;
}


[System.Serializable]
public class CutsceneObjectReference {
	public string tag;
	public Transform target;
	public bool IsPrefab;

	public CutsceneObjectReference(){
		tag = string.Empty;
	}
}

[System.Serializable]
public class CutsceneEvent {
	public CutsceneEventType command;
	public int actor;
	public Vector3 target;
	public Vector3 DirectMoveStartPosition = new Vector3();
	public float Orientation;
	public bool setOrientation;
	public float Delay;
	public bool Executed;
	public string AnimationName;
	public AudioClip Sfx;
	public float Magnitude;
}

[System.Serializable]
public class CutsceneShot {
	public CameraCommand cameraCommand;
	public float time;
	public List<CutsceneEvent> CutsceneCommands = new List<CutsceneEvent>();
	public List<CutsceneDialogue> Dialogue = new List<CutsceneDialogue>();
	public List<GlobalFlag> TurnOnFlags = new List<GlobalFlag>();
	public List<GlobalFlag> TurnOffFlags = new List<GlobalFlag>();
	public string Identifier = string.Empty;
}

[System.Serializable]
public class Cutscene : MonoBehaviour
{
	[HideInInspector]
	public List<CutsceneObjectReference> references = new List<CutsceneObjectReference>();
	[HideInInspector]
	public List<CutsceneShot> Shots = new List<CutsceneShot>();
	
	[HideInInspector]	
	public int index;
	[HideInInspector]
	public float timer;
	[HideInInspector]
	public float CameraRotateSpeed;
	[HideInInspector]
	public float CameraMoveSpeed;
	
	/// <summary>
	/// Set in Start to the cutscene that last started.
	/// </summary>
	public static Cutscene CurrentCutscene;
	
	[HideInInspector]
	public Vector3 ShotStartLocation;
	[HideInInspector]
	public Quaternion ShotStartRotation; 
	
	/// <summary>
	/// Index of the dialogue line currently shown in this shot. When it equals the shot's Dialogue
	/// count, every line has been read.
	/// </summary>
	private int DialogueIndex = 0;
	
	public Rewired.Player p;
	public DialogueHandler DialogueHolder;
	public Transform DialoguePanel;
	public Text DialogueBox;
	/// <summary>
	/// Rewired action name polled by CheckNext to advance dialogue or end the shot.
	/// </summary>
	public string Next = "Select";
	public string End = "Escape";
	public bool CanSkipShot = true;
	public bool CanSkipCutscene = true;
	public bool HasCheckpoint = false;
	public bool NoMusic = false;
	public bool HasMusic = false;
	public bool RevertMusic = true;
	/// <summary>
	/// Shot index at which Music starts. The default of -1 never matches, because index starts at
	/// 0.
	/// </summary>
	public int MusicOnShot = -1;
	public AudioClip Music;
	public AudioClip IntroMusic;
	private AudioClip OldMusic;
	public Transform Placeholder;
	public bool PlayOnStart = false;
	
	public float OldFOV;
	public float OldFogDistance;
	
	public Transform VictoryScreen;
	
	
	/// <summary>
	/// The checks run in order. Each of the first three can deactivate the object: not PlayOnStart,
	/// its PersistantObject already destroyed, or a checkpoint active. A FlagObject reporting
	/// active then reactivates it, overriding all three.
	/// </summary>
	void Awake()
	{
		p = ReInput.players.GetPlayer(0);
		
		if(!PlayOnStart)
			gameObject.SetActive(false);
		
		if(transform.GetComponent<PersistantObject>() != null)
			if(transform.GetComponent<PersistantObject>().CheckDestroyed())
				gameObject.SetActive(false);
		
		if(GameManager.CheckpointActive)
			gameObject.SetActive(false);
		
		if(gameObject.GetComponent<FlagObject>() != null)
			if(gameObject.GetComponent<FlagObject>().CheckActive())
				gameObject.SetActive(true);
	}
	
	// Use this for initialization
	void Start ()
	{
		GameManager.InCutscene = true;
		
		OldFOV = Camera.main.fieldOfView;
		OldFogDistance = RenderSettings.fogEndDistance;
		StartShot(Shots[0]);
		Time.timeScale = 1.0f;
		CurrentCutscene = this;
	}
	
	/// <summary>
	/// Reads the dialogue UI from the DialogueHandler singleton on each enable, then starts the
	/// first shot.
	/// </summary>
	void OnEnable() {
		GameManager.InCutscene = true;
		DialogueHolder = DialogueHandler.Instance;
		DialoguePanel = DialogueHolder.UI.transform;
		DialogueBox = DialogueHolder.DialogueBox;
		StartShot(Shots[0]);
	}
	
	/// <summary>
	/// Makes FrameOne run once, on the first FixedUpdate. OnDestroy also requires it before
	/// restoring camera, fog and music.
	/// </summary>
	public bool FrameOneDone = false;
	/// <summary>
	/// Records the camera's clip so it can be restored later. With HasMusic and IntroMusic, the
	/// intro plays as a one-shot and Music is scheduled on the DSP clock to start when the intro's
	/// length has passed. With HasMusic but no intro, Music plays at once. NoMusic stops the camera
	/// audio, and only when HasMusic is false.
	/// </summary>
	public void FrameOne() {
		FrameOneDone = true;
		
		OldMusic = Camera.main.GetComponent<AudioSource>().clip;
		
		if(HasMusic) {
			if(IntroMusic != null) {
				Camera.main.GetComponent<AudioSource>().clip = Music;
				Camera.main.GetComponent<AudioSource>().Stop();
				Camera.main.GetComponent<AudioSource>().PlayOneShot(IntroMusic);
				Camera.main.GetComponent<AudioSource>().PlayScheduled(AudioSettings.dspTime+IntroMusic.length);
			}else if(Music != null) {
				Camera.main.GetComponent<AudioSource>().clip = Music;
				Camera.main.GetComponent<AudioSource>().Play();
			}
		}else if(NoMusic) {
			Camera.main.GetComponent<AudioSource>().Stop();
		}
	}
	
	void FixedUpdate ()
	{
		
		if(!FrameOneDone)
			FrameOne();
		
		if(p.GetButtonDown("Pause"))
			DialogueHolder.OpenPauseMenu();
		
		// && binds tighter than ||, so the shot ends when its timer has run out and every line has
		// been read, or when CheckNext returns true. Short-circuiting means CheckNext, and so the
		// Next button, is only checked while the first part is false. Example: a 3-second shot
		// with two lines keeps running after 3 seconds until both lines are dismissed.
		if(timer <= 0 && DialogueIndex >= Shots[index].Dialogue.Count || CheckNext())
		{
			DialogueIndex = 0;
			
			// Snaps the camera (where it moves or looks to an absolute end) and actors to their final
			// placement, so a skipped shot ends where it would have finished.
			if(Shots[index].cameraCommand.MoveType == CameraCommandType.ABSOLUTE)
				Camera.main.transform.position = Shots[index].cameraCommand.EndPosition;
			if(Shots[index].cameraCommand.LookType == CameraCommandType.ABSOLUTE)
				Camera.main.transform.rotation = Shots[index].cameraCommand.EndDirection;
			
			// Puts each moved actor at its target and applies the set yaw (Y euler angle only).
			// This way an ended or skipped shot leaves actors where its events would have
			// finished.
			foreach(CutsceneEvent cmd in Shots[index].CutsceneCommands)
			{
				if(cmd.command == CutsceneEventType.TELEPORT || cmd.command == CutsceneEventType.MOVE || cmd.command == CutsceneEventType.DIRECT_MOVE)
				{
					GetActor(cmd.actor).transform.position = cmd.target;
				}
				if(cmd.setOrientation)
					GetActor(cmd.actor).transform.eulerAngles = new Vector3(GetActor(cmd.actor).transform.eulerAngles.x, cmd.Orientation, GetActor(cmd.actor).transform.eulerAngles.z);
			}
			
			
			// The return after EndCutscene is needed because Shots[index] would now be past the
			// end of the list.
			index++;
			if(index < Shots.Count)
				StartShot(Shots[index]);
			else
			{
				EndCutscene();
				return;
			}
		}
		
		CutsceneShot shot = Shots[index];
		
		// Within FixedUpdate, Time.deltaTime is the fixed step.
		timer -= Time.deltaTime;
		
		float t;
		
		// Cosine ease from 0 to 1 over the shot, clamped. At half time, 1 - 0.5 = 0.5, cos(π/2) =
		// 0 and t = 0.5. At a quarter of the time, t = 0.5·(1 - cos(π/4)) ≈ 0.146. The linear
		// branch is not clamped and passes 1 once timer goes negative, but Vector3.Lerp and
		// Quaternion.Slerp clamp t to 0–1.
		if(shot.cameraCommand.CosMovementCurve)
		{
			t = 0.5f * (-Mathf.Cos(Mathf.Clamp01(1-timer/Shots[index].time) * Mathf.PI) + 1);
		}else{
			t = 1 - (timer / Shots[index].time);
		}
		
		//camera look
		switch(shot.cameraCommand.LookType)
		{
			case CameraCommandType.ABSOLUTE:
				//interpolate rotation between start and end
				Camera.main.transform.rotation = Quaternion.Slerp(Shots[index].cameraCommand.StartDirection, Shots[index].cameraCommand.EndDirection, t);
				break;
			// Not interpolated: every frame the camera faces the cue actor, then EndDirection is
			// applied as an extra rotation in the camera's local frame.
			case CameraCommandType.RELATIVE:
				//look at target, interpolate a rotation towards it
				Camera.main.transform.LookAt(GetActor(shot.cameraCommand.targetCueLook));
				Camera.main.transform.rotation *= shot.cameraCommand.EndDirection;
				break;
			case CameraCommandType.STATIC:
			default:
				break;				
		}
		
		//camera move
		switch(shot.cameraCommand.MoveType)
		{
			case CameraCommandType.ABSOLUTE:
					//interpolate camera between start and end over duration
					Camera.main.transform.position = Vector3.Lerp(Shots[index].cameraCommand.StartPosition, Shots[index].cameraCommand.EndPosition, t);
				break;
			// Every frame the camera sits at the cue actor's position plus EndPosition as a
			// world-space offset, so it follows the actor.
			case CameraCommandType.RELATIVE:
					Camera.main.transform.position = GetActor(shot.cameraCommand.targetCueMove).position + shot.cameraCommand.EndPosition;
					break;
			case CameraCommandType.STATIC:
			default:
				break;
		}
		
		//camera post effects
		if(shot.cameraCommand.FOV > 0)
	        Camera.main.fieldOfView = shot.cameraCommand.FOV;
		if(shot.cameraCommand.FogDistance > 0)
	        RenderSettings.fogEndDistance = shot.cameraCommand.FogDistance;
		
		
		// ParseEvent returns at once for events already run and keeps counting down delays for the
		// rest. DIRECT_MOVE actors share the camera's t, so they reach their target as the shot's
		// timer ends.
		foreach(CutsceneEvent cmd in shot.CutsceneCommands)
		{
			ParseEvent(cmd);
			if(cmd.command == CutsceneEventType.DIRECT_MOVE) {
				GetActor(cmd.actor).transform.position = Vector3.Lerp(cmd.DirectMoveStartPosition, cmd.target, t);
			}
		}
	}
	
	
	private bool CheckNext() {
		if(p.GetButtonDown(Next)) {
			if(!DialogueHandler.Instance.DoneTyping) {
				DialogueHandler.Instance.MoveOn();
				return false;
			}
			
			if(Shots[index].Dialogue.Count > DialogueIndex)
				DialogueIndex++;
			
			DialogueHandler.Instance.BossName.enabled = false;
			
			
			if(Shots[index].Dialogue.Count == DialogueIndex && CanSkipShot)
				return true;
			
			if(Shots[index].Dialogue.Count > 0 && DialogueIndex < Shots[index].Dialogue.Count)
			{
				DialogueHandler.Instance.CurrentName = Shots[index].Dialogue[DialogueIndex].Name;
				if(DialoguePanel != null)
					DialoguePanel.gameObject.SetActive(true);
				DialogueHandler.Instance.NameBox.text = Shots[index].Dialogue[DialogueIndex].Name;
				DialogueHandler.Instance.SetText(Shots[index].Dialogue[DialogueIndex].Text);
				if(Shots[index].Dialogue[DialogueIndex].Image != null)
					DialogueHandler.Instance.PortraitBox.sprite = Shots[index].Dialogue[DialogueIndex].Image;
			}else if(DialoguePanel != null)
				DialoguePanel.gameObject.SetActive(false);
			
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Resets the timer, then records the camera's current pose as the start of interpolation, or
	/// snaps non-STATIC axes to their end pose when time is 0 or less. It then shows the current
	/// dialogue line, runs the events and switches music and flags.
	/// </summary>
	public void StartShot(CutsceneShot shot)
	{
		timer = shot.time;
		
		if(shot.time > 0)
		{
			shot.cameraCommand.StartPosition = Camera.main.transform.position;
			shot.cameraCommand.StartDirection = Camera.main.transform.rotation;
			CameraMoveSpeed = (Camera.main.transform.position - shot.cameraCommand.EndPosition).magnitude / shot.time;
		}
		else
		{
			
			if(shot.cameraCommand.MoveType != CameraCommandType.STATIC)
				Camera.main.transform.position = shot.cameraCommand.EndPosition;
			
			if(shot.cameraCommand.LookType != CameraCommandType.STATIC)
				Camera.main.transform.rotation = shot.cameraCommand.EndDirection;
			
			shot.cameraCommand.StartPosition = Camera.main.transform.position;
			shot.cameraCommand.StartDirection = Camera.main.transform.rotation;
		}
		
		// Reads Shots[index] and DialogueIndex rather than the shot argument. FixedUpdate resets
		// DialogueIndex to 0 and updates index before calling, so the shot's first line is shown.
		if(Shots[index].Dialogue.Count > 0)
		{
			DialogueHandler.Instance.NameBox.text = Shots[index].Dialogue[DialogueIndex].Name;
			DialogueHandler.Instance.SetText(Shots[index].Dialogue[DialogueIndex].Text);
			DialogueHandler.Instance.CurrentName = Shots[index].Dialogue[DialogueIndex].Name;
			if(Shots[index].Dialogue[DialogueIndex].Image != null)
				DialogueHandler.Instance.PortraitBox.sprite = Shots[index].Dialogue[DialogueIndex].Image;
			if(DialoguePanel != null)
				DialoguePanel.gameObject.SetActive(true);
		}
		else if(DialoguePanel != null)
			DialoguePanel.gameObject.SetActive(false);
		
		
		// Events with no delay run immediately. For DIRECT_MOVE, the start position is read after
		// ParseEvent, so a move that lands on the same frame is not included in the lerp start.
		foreach(CutsceneEvent cmd in shot.CutsceneCommands)
		{
			ParseEvent(cmd);
			
			if(cmd.command == CutsceneEventType.DIRECT_MOVE) {
				cmd.DirectMoveStartPosition = GetActor(cmd.actor).transform.position;
			}
		}
		
		if(MusicOnShot == index) {
			Camera.main.GetComponent<AudioSource>().clip = Music;
			Camera.main.GetComponent<AudioSource>().Play();
		}
		
		// Flags are turned on before flags are turned off, so a flag listed in both ends up off.
		foreach(GlobalFlag f in shot.TurnOnFlags)
			GameManager.SetGlobalFlag(f, true);
		
		foreach(GlobalFlag f in shot.TurnOffFlags)
			GameManager.SetGlobalFlag(f, false);
		
	}
	
	/// <summary>
	/// GetActor is resolved before the Executed check. Delay is decremented in the event itself, so
	/// the action runs on the first call after it reaches 0 or less.
	/// </summary>
	public void ParseEvent(CutsceneEvent evnt)
	{
		Transform actor = GetActor(evnt.actor);
		
		if(evnt.Executed)
			return;
		
		if(evnt.Delay > 0)
		{
			evnt.Delay -= Time.deltaTime;
			return;
		}
		
		evnt.Executed = true;
		
		switch(evnt.command)
		{
			case CutsceneEventType.MOVE:
					actor.gameObject.SendMessage("FindPath", evnt.target, SendMessageOptions.DontRequireReceiver);
					break;
			case CutsceneEventType.TELEPORT:
					actor.transform.position = evnt.target;					
					actor.gameObject.SendMessage("CancelPath", SendMessageOptions.DontRequireReceiver);
					break;
			case CutsceneEventType.ANIMATION:
					actor.GetComponentInChildren<Animator>().Play(evnt.AnimationName);
					break;
			case CutsceneEventType.INSTANTIATE:
					// On first use of a prefab reference, the clone replaces the reference's
					// target and IsPrefab is cleared. Later events with this actor index act on
					// the instance.
					if(references[evnt.actor].IsPrefab)
					{
						references[evnt.actor].target = Instantiate(actor, evnt.target, Quaternion.identity);
						references[evnt.actor].IsPrefab = false;
					}
					else
						Instantiate(actor, evnt.target, Quaternion.identity);
					break;
			case CutsceneEventType.ACTIVATION:
					actor.gameObject.SetActive(true);
					break;
			case CutsceneEventType.CLONE:
					Instantiate(actor, evnt.target, Quaternion.identity);
					break;
			case CutsceneEventType.DESTROY:
					actor.gameObject.SendMessage("PersistantObjectDestruction");
					Destroy(actor.gameObject);
					break;
			case CutsceneEventType.SOUND_EFFECT:
					this.gameObject.GetComponent<AudioSource>().PlayOneShot(evnt.Sfx); 
					break;
			case CutsceneEventType.SCREEN_SHAKE:
					Camera.main.SendMessage("AngleShake", evnt.Magnitude);
					Camera.main.SendMessage("PositionShake", evnt.Magnitude/2f);
					// Clearing Executed makes the shake repeat on every call while the shot runs,
					// not just once.
					evnt.Executed = false;
					break;
			case CutsceneEventType.SET_MUSIC:
					Camera.main.GetComponent<AudioSource>().clip = evnt.Sfx;
					Camera.main.GetComponent<AudioSource>().Play();
					break;
			case CutsceneEventType.NEXT_SCENE:
					GameManager.InCutscene = false;
					Destroy(this.gameObject);
					GameManager.GoToLevel(evnt.AnimationName);
				break;
			case CutsceneEventType.DISPLAY_NAME:
				DialogueHandler.Instance.BossName.enabled = true;
				// Each '-' in the character's DisplayName becomes a line break.
				DialogueHandler.Instance.BossName.text = actor.gameObject.GetComponent<Character>().DisplayName.Replace("-", "\n");
				break;
			case CutsceneEventType.SEND_MESSAGE:
					actor.gameObject.SendMessage(evnt.AnimationName);
					break;
		}
	}
	
	/// <summary>
	/// Returns the first reference whose tag matches.
	/// </summary>
	public Transform GetActor(string name)
	{
		foreach(CutsceneObjectReference objRef in references)
		{
			if(objRef.tag == name)
				return objRef.target;
		}
		
		//dangerous
		return null;
	}
	
	/// <summary>
	/// An id outside references throws.
	/// </summary>
	public Transform GetActor(int id) {
		return references[id].target;
	}
	
	/// <summary>
	/// The persistent-object record is kept if play mode is ending or rooms are switching.
	/// </summary>
	public void OnDestroy() {
		GameManager.InCutscene = false;
		GameManager.InMenu = false;
		if(Application.isPlaying && !GameManager.SwitchingRooms)
			if(transform.GetComponent<PersistantObject>() != null)
				transform.GetComponent<PersistantObject>().PersistantObjectDestruction();
			
		// Camera and fog are restored only when the object is destroyed outside a level load, after
		// it has played (FrameOne recorded the music; Start the FOV and fog).
		if(!Application.isLoadingLevel && FrameOneDone) {
			if(Camera.main != null)
				Camera.main.fieldOfView = OldFOV;
			RenderSettings.fogEndDistance = OldFogDistance;
			
			// Reverts through CameraBase only if this cutscene changed the camera's clip and
			// RevertMusic is set.
			if(HasMusic && Camera.main != null && OldMusic != Camera.main.GetComponent<AudioSource>().clip && RevertMusic) {
				Camera.main.GetComponent<CameraBase>().RevertMusic();
			}
		}
	}
	
	/// <summary>
	/// Runs every shot from the current index without timing. It applies flags, final positions,
	/// yaw, animations, activations and any DESTROY not yet executed; other event kinds are not
	/// replayed. A NEXT_SCENE event shows VictoryScreen, saves a checkpoint if needed and destroys
	/// the object, returning without EndCutscene.
	/// </summary>
	public void SkipCutscene() {
		while(index < Shots.Count) {
			foreach(GlobalFlag f in Shots[index].TurnOnFlags)
				GameManager.SetGlobalFlag(f, true);
			foreach(GlobalFlag f in Shots[index].TurnOffFlags)
				GameManager.SetGlobalFlag(f, false);
			foreach(CutsceneEvent evnt in Shots[index].CutsceneCommands) {
				if(evnt.command == CutsceneEventType.TELEPORT || evnt.command == CutsceneEventType.MOVE || evnt.command == CutsceneEventType.DIRECT_MOVE)
				{
					GetActor(evnt.actor).transform.position = evnt.target;
				}
				if(evnt.setOrientation)
					GetActor(evnt.actor).transform.eulerAngles = new Vector3(GetActor(evnt.actor).transform.eulerAngles.x, evnt.Orientation, GetActor(evnt.actor).transform.eulerAngles.z);
				
				if(evnt.command == CutsceneEventType.ANIMATION)
				{
					GetActor(evnt.actor).GetComponentInChildren<Animator>().Play(evnt.AnimationName);
				}
				
				if(evnt.command == CutsceneEventType.ACTIVATION)
					GetActor(evnt.actor).gameObject.SetActive(true);
				
				if(evnt.command == CutsceneEventType.NEXT_SCENE) {
					GameManager.InCutscene = false;
					GameManager.InMenu = true;
					Time.timeScale = 1;
					VictoryScreen.gameObject.SetActive(true);
					if(gameObject.GetComponent<PersistantObject>() != null) {
						gameObject.GetComponent<PersistantObject>().PersistantObjectDestruction();
					}
					if(HasCheckpoint) {
						GameManager.CheckpointActive = true;
						GameManager.Save();
						GameManager.CheckpointActive = false;
					}
					Destroy(this.gameObject);
					return;
				}
				
				if(evnt.command == CutsceneEventType.DESTROY && !evnt.Executed)
				{
					GetActor(evnt.actor).gameObject.SendMessage("PersistantObjectDestruction");
					Destroy(GetActor(evnt.actor).gameObject);
				}
				
			}
			index++;
		}
		EndCutscene();
	}
	
	/// <summary>
	/// Ends playback normally: music is fixed up, the persistent object is marked destroyed, a
	/// checkpoint is saved if HasCheckpoint, then the object is destroyed.
	/// </summary>
	public void EndCutscene() {
		GameManager.InCutscene = false;
		GameManager.InMenu = false;
		
		AudioSource cameraAudio = Camera.main.GetComponent<AudioSource>();
		
		// Stops the intro one-shot, which may still be playing: FrameOne set Music as the clip to follow it.
		if(IntroMusic != null && cameraAudio.clip == Music) {
			cameraAudio.Stop();
		}
		
		// Restores the clip recorded in FrameOne, but only when HasMusic changed it and
		// RevertMusic is set.
		if(HasMusic && OldMusic != Camera.main.GetComponent<AudioSource>().clip && RevertMusic) {
			cameraAudio.clip = OldMusic;
			cameraAudio.Play();
		}
		
		// Makes sure the camera audio resumes its current clip if nothing is playing after the
		// checks above.
		if(cameraAudio.isPlaying == false) {
			cameraAudio.Play();
		}
		
		if(gameObject.GetComponent<PersistantObject>() != null) {
			gameObject.GetComponent<PersistantObject>().PersistantObjectDestruction();
		}
		
		// CheckpointActive is raised only for the duration of Save.
		if(HasCheckpoint) {
			GameManager.CheckpointActive = true;
			GameManager.Save();
			GameManager.CheckpointActive = false;
		}
		
		Destroy(this.gameObject);
		
	}
	
}
