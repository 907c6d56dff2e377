/*
 * Repeat modes for music playback, with Default as the first value.
 */
using UnityEngine;

public enum MP_MusicRepeatMode {
	Default,
	None,
	One,
	All
}
