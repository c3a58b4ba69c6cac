/*
 * Declares named states for info fetching, quartile progress, readiness, playback events, pausing,
 * a missing ad and errors.
 */
namespace Adman
{
	public enum AdmanState
	{
		Initial,
		FetchingInfo,
		FirstQuartile,
		Midpoint,
		SecondQuartile,
		ThirdQuartile,
		ReadyForPlayback,
		MissingAd,
		PlaybackAction,
		Playing,
		Rewind,
		Paused,
		Impression,
		PlaybackStarted,
		PlaybackResumed,
		PlaybackStopped,
		PlaybackCompleted,
		Error
	}
}
