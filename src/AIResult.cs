/*
 * Outcome values for AI steps: succeeded, failed, or still running.
 */
using UnityEngine;

public enum AIResult{
	SUCCESS,
	FAILURE,
	INPROGRESS
}
