/*
 * Walks a dialogue tree from a trigger through typed text, a choice moved with UIVertical, and a
 * branch that gives an item and sets a global flag. The tree ends on an END node that closes the
 * UI and ends the dialogue.
 */
using UnityEngine;
using Xunit;

public class DialogueTests : LevelTest
{
	/// <summary>
	/// Each node is spoken by Guide; next lists the IDs of the nodes that follow, one per option on
	/// a CHOICE node.
	/// </summary>
	static DialogueNode Node (int id, DialogueType type, string[] text, params int[] next)
	{
		return new DialogueNode (type, "Guide", text, next) { ID = id };
	}

	[Fact]
	public void J47_DialogueTreeWithAChoiceAFlagAndAnItem ()
	{
		DialogueTree tree = new DialogueTree ();
		tree.Nodes.Add (Node (0, DialogueType.TEXT, new[] { "Hello.", "Take this?" }, 1));
		tree.Nodes.Add (Node (1, DialogueType.CHOICE, new[] { "Yes", "No" }, 2, 3));
		DialogueNode give = Node (2, DialogueType.TEXT, new[] { "Here you go." }, 4);
		give.ItemGiven = ItemDB.instance.list[2];
		give.SetFlag = GlobalFlag.Boss1Activation;
		tree.Nodes.Add (give);
		tree.Nodes.Add (Node (3, DialogueType.TEXT, new[] { "Suit yourself." }, 4));
		tree.Nodes.Add (Node (4, DialogueType.END, new string[0]));
		Engine.Build (() => Scenes.Add<DialogueTrigger> (Scenes.Make ("Guide"), t => { t.Tree = tree; t.Delay = 0.1f; }));
		DialogueHandler dialogue = DialogueHandler.Instance;

		// The trigger waits out its 0.1 s delay and starts typing the first line, so the box holds
		// only a prefix of it.
		Engine.Step (8);
		Assert.True (GameManager.InDialogue);
		Assert.True (dialogue.UI.activeSelf);
		Assert.Equal ("Guide", dialogue.NameBox.text);
		Assert.False (dialogue.DoneTyping);
		Assert.StartsWith (dialogue.DialogueBox.text, "Hello.");
		Assert.NotEqual ("Hello.", dialogue.DialogueBox.text); // still typing

		Press ("Select"); // finishes the typing
		Assert.Equal ("Hello.", dialogue.DialogueBox.text);
		// Once a line is fully shown, Select moves on; the next Select finishes typing the new
		// line.
		Press ("Select"); // the next line
		Press ("Select");
		Assert.Equal ("Take this?", dialogue.DialogueBox.text);
		Press ("Select"); // the choice
		Assert.Equal ("> Yes\n  No\n", dialogue.DialogueBox.text);
		// Each move is pushed and then released over two steps, so one push moves the cursor one
		// row.
		input.SetAction ("UIVertical", -1f); Engine.Step (); input.SetAction ("UIVertical", 0f); Engine.Step ();
		Assert.Equal ("  Yes\n> No\n", dialogue.DialogueBox.text);
		input.SetAction ("UIVertical", 1f); Engine.Step (); input.SetAction ("UIVertical", 0f); Engine.Step ();
		Press ("Select");
		Assert.True (GameManager.GetGlobalFlag (GlobalFlag.Boss1Activation));
		Assert.Same (ItemDB.instance.list[2], player.GetComponent<Inventory> ().ItemList[0].Item);

		// Two more presses read out the line that was given and reach END.
		Press ("Select");
		Press ("Select");
		Assert.False (GameManager.InDialogue);
		Assert.False (dialogue.UI.activeSelf);
	}
}
