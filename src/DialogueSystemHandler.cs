/*
 * Data for a branching dialogue graph. Each node pairs Text entries with Next links by index, and
 * each link may be gated by a global flag. GetChoiceList turns a node into the list of choices
 * whose flags currently pass.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
public class DialogueNext {
	public GlobalFlag flag;
	public int next = 0;
	public bool InvertFlag;
	
	public DialogueNext() {
		flag = GlobalFlag.NONE;
	}
	
	public DialogueNext(int next) {
		flag = GlobalFlag.NONE;
		this.next = next;
	}
	
	/// <summary>
	/// NONE always passes. Otherwise the result is the flag's value, inverted when InvertFlag is
	/// set: a cleared flag with InvertFlag passes, and a set flag with InvertFlag fails.
	/// </summary>
	public bool CheckFlag() {
		if(flag == GlobalFlag.NONE)
			return true;
		if((GameManager.flags[(int)flag] && !InvertFlag) || (!GameManager.flags[(int)flag] && InvertFlag))
			return true;
		
		return false;
	}
}

[System.Serializable]
public class DialogueNode {
	public int ID;
	public string Identifier = string.Empty;
	public DialogueType Type;
	public string Name = string.Empty;
	public List<string> Text = new List<string>();
	public List<DialogueNext> Next = new List<DialogueNext>();
	public DialogueTriggers Trigger;
	public bool Pause = true;
	public GlobalFlag SetFlag = GlobalFlag.NONE;
	public ItemBase ItemGiven;
	
	/// <summary>
	/// Starts with one empty text and one ungated link, so Text[0] and Next[0] line up. Overloads
	/// without a next id leave Next empty.
	/// </summary>
	public DialogueNode() {
		Text.Add(string.Empty);
		Next.Add(new DialogueNext());
	}
	
	public DialogueNode(DialogueType t) {
		Type = t;
	}
	
	public DialogueNode(DialogueType t, string n) {
		Type = t;
		Name = n;
	}
	
	public DialogueNode(DialogueType t, string n, string[] txt) {
		Type = t;
		Name = n;
		foreach(string text in txt){
			Text.Add(text);
		}
	}
	
	public DialogueNode(DialogueType t, string n, string txt) {
		Type = t;
		Name = n;
		Text.Add(txt);
	}
	
	public DialogueNode(DialogueType t, string n, string[] txt, int[] nxt) {
		Type = t;
		Name = n;
		foreach(string text in txt)
			Text.Add(text);
		foreach(int id in nxt)
			Next.Add(new DialogueNext(id));
	}
	
	public DialogueNode(DialogueType t, string n, string[] txt, int nxt) {
		Type = t;
		Name = n;
		foreach(string text in txt) {
			Text.Add(text);
		}
		Next.Add(new DialogueNext(nxt));
	}
	
	public DialogueNode(DialogueType t, string n, string txt, int nxt) {
		Type = t;
		Name = n;
		Text.Add(txt);
		Next.Add(new DialogueNext(nxt));
	}
	
	
	/// <summary>
	/// Text[i] pairs with Next[i], so Next must have at least as many entries as Text. Example:
	/// three texts with links gated so that only the first and third pass give a two-choice list.
	/// </summary>
	public List<DialogueChoice> GetChoiceList() {
		List<DialogueChoice> list = new List<DialogueChoice>();
		for(int i = 0; i < Text.Count; i++) {
			if(Next[i].CheckFlag()) {
				list.Add(new DialogueChoice(Text[i], Next[i]));
			}
		}
		return list;
	}
}

public class DialogueChoice {
	public string text;
	public DialogueNext next;
	
	public DialogueChoice(string t, DialogueNext n) {
		text = t;
		next = n;
	}
}
