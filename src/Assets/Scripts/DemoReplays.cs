using UnityEngine;

// the demo replays shipped with the game, one a level
public class DemoReplays : MonoBehaviour
{
	public TextAsset[] raceGravitationDemoReplays;
}
