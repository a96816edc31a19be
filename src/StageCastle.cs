/*
 * Respaces the castle's lane transforms evenly in y when it wakes.
 */
using UnityEngine;

public class StageCastle : MonoBehaviour {

	public Transform castlePivotTr;

	public Transform[] laneTrArray;
	Vector3 _orgPos;

	public float laneYDistance = 1F;
	// Use this for initialization
    public void Awake () {
		_orgPos = gameObject.transform.localPosition;

		float firstLaneTrY = laneTrArray[0].localPosition.y;

		// Lane i gets firstY + laneYDistance * i, e.g. 0.5, 1.5, 2.5. This needs at least one
		// lane.
		for (int i = 0; i < laneTrArray.Length; i++) {
			laneTrArray[i].localPosition = new Vector3(laneTrArray[i].localPosition.x, firstLaneTrY + laneYDistance * i, laneTrArray[i].localPosition.z);
		}
	}
	

}
