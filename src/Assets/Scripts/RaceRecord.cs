// raceTime is in frames; int.MaxValue when the entry is empty
[System.Serializable]
public struct RaceRecord
{
	public int raceTime;
	public string gamerTag;
}
