using UnityEngine;

// the score display that PlayerOSD holds; no mode of this game shows a score
public class ScoreOSD : MonoBehaviour
{
}
