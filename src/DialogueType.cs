/*
 * Two enums: modes for showing dialogue, and kinds of dialogue entries.
 */
using UnityEngine;
public enum DialogueMode {TEXT, CHOICE, DISPLAY}
public enum DialogueType {TEXT, CHOICE, SHOP, END}
