// the menus and the name tables index it from 0
public enum GameMode
{
	Race,
	Dogfight,
	PodHunter
}
