/*
 * Shuffle modes for music playback: default, off, by song or by album.
 */
using UnityEngine;

public enum MP_MusicShuffleMode {
	Default,
	Off,
	Songs,
	Albums
}
