using UnityEngine;

public class PlatformMaster : MonoBehaviour {

	public GameObject[] platforms;
	public Vector3[] possibleLeftPositions;
	public Vector3[] possibleRightPositions;
	public GameObject leftPlatform;
	public GameObject rightPlatform;

	public void UpdatePlatform() {
	}
}
