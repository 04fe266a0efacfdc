using UnityEngine;

// GameManager.Awake counts these for the best score.
public class BonusBall : MonoBehaviour {
}
