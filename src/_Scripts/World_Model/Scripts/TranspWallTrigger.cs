using UnityEngine;

public class TranspWallTrigger : MonoBehaviour {

	[SerializeField]
	private MeshRenderer houseRenderer;
	private Material[] houseMats;
	private Material[] curMats;
	public Material transparentMat;

	void Start() {
		houseRenderer = GetComponentInParent<MeshRenderer>();
		houseMats = houseRenderer.materials;
	} // End of start method

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			houseMats = houseRenderer.materials;
			// The getter returns a fresh copy each time, so curMats keeps the originals for
			// OnTriggerExit to restore.
			curMats = houseRenderer.materials;

			// The renderer needs at least eight materials; slots 0, 3, 4 and 7 become transparent.
			houseMats[0] = transparentMat;
			houseMats[3] = transparentMat;
			houseMats[4] = transparentMat;
			houseMats[7] = transparentMat;

			houseRenderer.materials = houseMats; // Changing material
		} // End of if
	} // End of on Trigger

	void OnTriggerExit(Collider other) {
		if (other.tag == "Player") {
			houseRenderer.materials = curMats;
		} // End of if
	} // End of on Trigger

	public void HideWallsForBuilder() {
		houseMats = houseRenderer.materials;
		curMats = houseRenderer.materials;
		houseMats[0] = transparentMat;
		houseMats[3] = transparentMat;
		houseMats[4] = transparentMat;
		houseMats[7] = transparentMat;
		
		houseRenderer.materials = houseMats; // Changing material
	}

	public void ShowWallsForBuilder() {
		// Restores only after a hide or trigger entry has saved the originals.
		if(curMats != null) { // curMats is not empty
			houseRenderer.materials = curMats;
		}
	}

} // End of Transp Wall
