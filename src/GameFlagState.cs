/*
 * Game flag identifiers and tri-state values; ON shares TRUE's underlying value.
 */
using UnityEngine;
public enum GameFlags {TESTFLAG, COUNT}
public enum FLAGSTATE {TRUE, FALSE, DEFAULT, ON = TRUE}
