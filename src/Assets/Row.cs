/*
 * While active, a row keeps the first Player touching it, and PoundUp passes its damage to that
 * player. Deactivating clears that player.
 */
using UnityEngine;

public class Row : MonoBehaviour {

	public int damage;

    private Player player;
    private bool _rowIsActive;

	public bool RowIsActive
    {
        get{ return _rowIsActive; }
        set
        {
        	if (!value) {
        		player = null;
        	}
            _rowIsActive = value;
        }
    }

	void OnCollisionStay2D(Collision2D coll) {
		if (coll.transform.tag == "Player" && RowIsActive && player == null) {
			player = coll.transform.GetComponent<Player>();
		}
	}

	public void PoundUp() {
		if (player != null) {
			player.PoundUp(damage);
		}
	}

}
