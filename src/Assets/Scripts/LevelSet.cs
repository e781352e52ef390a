public enum LevelSet
{
	Gravitation
}
