/// <summary>
/// Playback states of the music player, from stopped to seeking.
/// </summary>
public enum MP_MusicPlaybackState {
	Stopped,
	Playing,
	Paused,
	MPMInterrupted,
	SeekingForward,
	SeekingBackward
}
