using System.Collections.Generic;

/// <summary>
/// A conversation: its nodes, linked by ID; it starts at the first node.
/// </summary>
[System.Serializable]
public class DialogueTree {

	public List<DialogueNode> Nodes = new List<DialogueNode>();

	/// <summary>
	/// Returns null when no node has the ID.
	/// </summary>
	public DialogueNode GetNode(int ID) {
		foreach(DialogueNode n in Nodes) {
			if(n.ID == ID)
				return n;
		}
		return null;
	}
}
