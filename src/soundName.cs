/// <summary>
/// Indexes into MusicAndSoundController.sounds for the calls that name their sound.
/// </summary>
public static class soundName
{
	public const int arrowHit = 4;
}
