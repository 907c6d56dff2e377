/*
 * Results a native iOS dialog can report, including rate and remind choices.
 */
using UnityEngine;

public enum IOSDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}
