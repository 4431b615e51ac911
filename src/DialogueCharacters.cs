/*
 * Holds a dialogue character's name, portrait file and sound file. GetCharacter maps a CharacterID
 * to such a record and returns null for any id without a case.
 */
using UnityEngine;


internal class DialogueCharacterInfo {
	public string Name;
	public string PortraitFile;
	public string SfxFile;
	
	
	public DialogueCharacterInfo(string Name, string portraitFile, string SfxFile) {
		this.Name = Name;
		PortraitFile = portraitFile;
		this.SfxFile = SfxFile;
	}
}
internal class DialogueCharacters {
	private string DialoguePortraitPath = "Portraits";
	private string DialogueSfxPath = "DialogueSounds";
	public DialogueCharacters() {
	}
	
	public static DialogueCharacterInfo GetCharacter(CharacterID id) {
		switch(id) {
		}
		return null;
	}
}
