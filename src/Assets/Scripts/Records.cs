// the top ten of each level, saved to Records.dat
[System.Serializable]
public struct Records
{
	public RaceRecord[][] raceGravitationRecords;
}
