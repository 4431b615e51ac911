using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Rewired;

/// <summary>
/// Shows dialogue: types text out in DialogueBox, plays a DialogueTree node by node on the Select
/// input (text line by line, choices picked with UIVertical), sets flags, gives items, opens the
/// shop, and holds the game in dialogue while a tree runs.
/// </summary>
public class DialogueHandler : MonoBehaviour {

	public static DialogueHandler Instance;

	public GameObject UI;
	public Text DialogueBox;
	public Text NameBox;
	public Image PortraitBox;
	public Text BossName;
	public string CurrentName;

	public bool DoneTyping = true;
	// Letters typed per second.
	public float TypeSpeed = 40f;

	public string SelectButton = "Select";
	public string ChoiceAxis = "UIVertical";

	DialogueTree tree;
	DialogueNode node;
	int line;
	List<DialogueChoice> choices;
	int choice;

	string fullText = string.Empty;
	float typed;
	Rewired.Player p;

	void Awake () {
		Instance = this;
	}

	void Start () {
		p = ReInput.players.GetPlayer(0);
		UI.SetActive(false);
	}

	void Update () {
		if(!DoneTyping) {
			typed += TypeSpeed * Time.unscaledDeltaTime;
			if(typed >= fullText.Length)
				MoveOn();
			else
				DialogueBox.text = fullText.Substring(0, (int)typed);
		}

		if(tree == null)
			return;

		if(node.Type == DialogueType.CHOICE) {
			if(p.GetNegativeButtonDown(ChoiceAxis) && choice < choices.Count - 1) {
				choice++;
				ShowChoices();
			} else if(p.GetButtonDown(ChoiceAxis) && choice > 0) {
				choice--;
				ShowChoices();
			}
		}

		if(!p.GetButtonDown(SelectButton))
			return;
		if(!DoneTyping) {
			MoveOn();
		} else if(node.Type == DialogueType.CHOICE) {
			GoTo(choices[choice].next.next);
		} else if(line < node.Text.Count - 1) {
			line++;
			SetText(node.Text[line]);
		} else {
			// The first link whose flag passes is followed.
			foreach(DialogueNext n in node.Next) {
				if(n.CheckFlag()) {
					GoTo(n.next);
					return;
				}
			}
			EndDialogue();
		}
	}

	public void StartDialogue(DialogueTree dialogue) {
		tree = dialogue;
		UI.SetActive(true);
		ShowNode(tree.Nodes[0]);
	}

	void GoTo(int ID) {
		DialogueNode next = tree.GetNode(ID);
		if(next == null)
			EndDialogue();
		else
			ShowNode(next);
	}

	void ShowNode(DialogueNode n) {
		node = n;
		line = 0;
		GameManager.InDialogue = n.Pause;
		CurrentName = n.Name;
		NameBox.text = n.Name;

		if(n.SetFlag != GlobalFlag.NONE)
			GameManager.SetGlobalFlag(n.SetFlag, true);
		if(n.ItemGiven != null)
			Player.instance.GetComponent<Inventory>().AddItem(n.ItemGiven);

		switch(n.Type) {
		case DialogueType.TEXT:
			SetText(n.Text[0]);
			break;
		case DialogueType.CHOICE:
			choices = n.GetChoiceList();
			choice = 0;
			ShowChoices();
			break;
		case DialogueType.SHOP:
			EndDialogue();
			// The shop sells the goods (the Inventory) of the speaker, the object named as the node's speaker.
			Camera.main.GetComponent<CameraBase>().CreateShop(GameObject.Find(n.Name));
			break;
		case DialogueType.END:
			EndDialogue();
			break;
		}
	}

	void ShowChoices() {
		string text = string.Empty;
		for(int i = 0; i < choices.Count; i++)
			text += (i == choice ? "> " : "  ") + choices[i].text + "\n";
		fullText = text;
		MoveOn();
	}

	void EndDialogue() {
		tree = null;
		node = null;
		UI.SetActive(false);
		GameManager.InDialogue = false;
	}

	/// <summary>
	/// Starts typing the text out.
	/// </summary>
	public void SetText(string text) {
		fullText = text;
		typed = 0;
		DoneTyping = false;
		DialogueBox.text = string.Empty;
	}

	/// <summary>
	/// Shows the whole text at once.
	/// </summary>
	public void MoveOn() {
		typed = fullText.Length;
		DialogueBox.text = fullText;
		DoneTyping = true;
	}

	public void OpenPauseMenu() {
		GameUIController.instance.PauseMenuObject.SetActive(true);
	}
}
