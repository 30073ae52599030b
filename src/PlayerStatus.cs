/*
 * Player states that RadioBass.GetPlayerStatus reports; Loading is checked before the stream's
 * activity.
 */
namespace Webradio2
{
	public enum PlayerStatus
	{
		Stopped,
		Loading,
		Playing
	}
}
