// All plays the in-game tracks too
public enum MusicSetting
{
	Off,
	On,
	All
}
