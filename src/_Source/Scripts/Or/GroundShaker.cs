/*
 * Builds and animates a ground made of rows. Ticking makeRows, even in edit mode, spawns rows
 * every 0.5 units starting at rowX. ShakeIt finds the row nearest this object's x and sends two
 * waves outward, one to the left and one to the right. Each wave raises successive rows to falling
 * heights. Each row rises, calls its Row's PoundUp at the top, then sinks back; it is marked
 * active, with a damage value, while moving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StateInfo
{
	public int waveLength = 7;
	public float waveExtraHeight = 2;
}

[ExecuteInEditMode]
public class GroundShaker : MonoBehaviour {

	public bool makeRows;
	public bool shakeIt;
	public GameObject rowPrefab;
	public Transform groundParent;
	public GameObject[] rows;
	public float rowY;
	public float rowX = -12.5f;
	public float waveRaiseSpeed = 2;
	/// <summary>
	/// Indexed by the game manager's bossState cast to int, so it needs an entry for each state
	/// value used.
	/// </summary>
	public StateInfo[] groundStateInfo = new StateInfo[3];

	void Update(){

		//make rows
		if (makeRows) {
			makeRows = false;
			// With rowX -12.5: RoundToInt(50) + 1 = 51 rows, spanning x -12.5 to 12.5.
			int nrRows = Mathf.RoundToInt (-rowX * 4) + 1;
			rows = new GameObject[nrRows];
			Vector3 rowPos = Vector3.zero;
			rowPos.x = rowX;
			rowPos.y = rowY;
			for (int i = 0; i < rows.Length; i++) {
				rows [i] = Instantiate (rowPrefab, rowPos, Quaternion.identity, groundParent);
				rows [i].name = "Row: " + i;
				rowPos.x += 0.5f;
			}
		}

		// find closest row
		if (shakeIt) {
			shakeIt = false;
			ShakeIt ();
		}
	}

	public void ShakeIt(){
		float closestValue = -1;
		int closestId = 0;
		for(int i = 0; i < rows.Length; i++){
			float pos1 = rows [i].transform.position.x;
			float pos2 = transform.position.x;
			float dist = pos2 - pos1;
			if (dist < 0)
				dist *= -1;

			// The -1 sentinel means no row has been measured yet, so the first row is taken. On
			// ties the earlier row wins.
			if (closestValue == -1 || dist < closestValue) {
				closestValue = dist;
				closestId = i;
			}
		}
		WaveGround (closestId);
	}

	void WaveGround(int startRowId){
		// Both waves start three rows from the center. For a closest id of 20, the left wave
		// starts at 17 and the right at 23, so rows 18 to 22 stay still.
		startRowId -= 3;
		StartCoroutine (Wave (startRowId, -1));
		startRowId += 6;
		StartCoroutine (Wave (startRowId, 1));
	}

	IEnumerator Wave(int startRowId, int dir){
		int bossStateId = (int)GameManager.Instance.bossState;
		int wLength = groundStateInfo [bossStateId].waveLength;
		float wExtraH = groundStateInfo [bossStateId].waveExtraHeight;

		// The clamp keeps the height lookup in range when the start lies past either end. The loop
		// bounds then skip the rows that do not exist.
		float waveH = rows [Mathf.Clamp (startRowId, 0, rows.Length - 1)].transform.position.y + wExtraH;
		if (dir < 0) {
			for (int i = 0; i > -wLength && i + startRowId >= 0; i--) {
				StartCoroutine (MoveRow (rows [i + startRowId].transform, waveH));
				// The target drops linearly. With wExtraH 2 and wLength 7, rows aim at +2, +1.71,
				// +1.43 and so on above the start row's height, one row every 0.1 s.
				waveH -= wExtraH / wLength;
				yield return new WaitForSeconds (0.1f);
			}
		} else {
			for (int i = 0; i < wLength && i + startRowId < rows.Length; i++) {
				StartCoroutine (MoveRow (rows [i + startRowId].transform, waveH));
				waveH -= wExtraH / wLength;
				yield return new WaitForSeconds (0.1f);
			}
		}
	}

	IEnumerator MoveRow(Transform row, float yEndPos){
		float yStartPos = row.position.y;
		Vector3 rowPos = row.position;
		float t = 0;
		Row r = row.GetComponent<Row> ();
		// Damage is the rise rounded up; for example, a rise of 1.71 gives 2.
		r.damage = Mathf.CeilToInt (yEndPos - yStartPos);
		r.RowIsActive = true;

		while (t < 1) {
			// Lerp clamps t, so overshooting 1 here, or going below 0 on the way down, still ends
			// exactly at the target or start height.
			t += Time.deltaTime * waveRaiseSpeed;
			yield return 0;
			rowPos.y = Mathf.Lerp (yStartPos, yEndPos, t);
			row.position = rowPos;
		}

		r.PoundUp ();

		while (t > 0) {
			t -= Time.deltaTime * waveRaiseSpeed;
			yield return 0;
			rowPos.y = Mathf.Lerp (yStartPos, yEndPos, t);
			row.position = rowPos;
		}

		r.RowIsActive = false;
	}
}
