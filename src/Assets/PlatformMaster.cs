/*
 * UpdatePlatform moves each side's platform to a position picked at random from that side's list.
 */
using UnityEngine;

public class PlatformMaster : MonoBehaviour {

	public GameObject[] platforms;
	public Vector3[] possibleLeftPositions;
	public Vector3[] possibleRightPositions;
	public GameObject leftPlatform;
	public GameObject rightPlatform;

	public void UpdatePlatform() {
		// Random.Range with int bounds excludes the maximum, so any index from 0 to Length-1 can
		// be chosen.
		leftPlatform.transform.position = possibleLeftPositions[Random.Range(0, possibleLeftPositions.Length)];
		rightPlatform.transform.position = possibleRightPositions[Random.Range(0, possibleRightPositions.Length)];
	}
}
