public enum ReplaySaveSetting
{
	Off,
	RaceOnly,
	All,
	AllFaster = All
}
