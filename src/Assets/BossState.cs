/*
 * Defines three boss states, healthy, angry and raging, valued 0 to 2.
 */
using UnityEngine;

public enum BossState {
	healthy,
	angry,
	raging
}
