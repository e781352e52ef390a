// the race counts down through the values between RaceCountdownBegin and RaceCountdownGo
public enum GameState
{
	RaceCountdownBegin = 0,
	PreLaunch = 0,
	RaceCountdownGo = 4,
	Launch = 4,
	WaitingForStart = 5,
	RacePrepare = 5,
	GameOn = 6,
	normalGameplay = 6,
	GameOver = 7,
	RaceFinished = 7,
	GameCountdown = 7
}
