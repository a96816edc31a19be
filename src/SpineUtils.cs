/*
 * Static helpers for Spine skeletons. They build SD or HD Resources paths for skeleton data and
 * assign it, change scale, time scale and shader, spawn characters by instancing or from a pool,
 * and set layers, sorting orders, idle animations and skins across hierarchies. They also read
 * slot bone positions scaled into the transform's local space. Several setters write to the shared
 * SkeletonDataAsset or its material, so they affect every skeleton using that asset.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using PathologicalGames;

public class SpineUtils : MonoBehaviour
{
	/// <summary>
	/// Written to the data asset by SetDefaultScale.
	/// </summary>
	public const float defaultScale = 0.034f;
	public const float loadingScale = 0.006f;
	public static float spineCharScaleInLobby = 1f;
	public static float spineCharScaleInUpgrade = 2.1f;
	public static float spineCharScaleInCharDetails = 3f;
	public static float spineCampScaleInStage = 0.03f;
	public static int spineLayer = 8;
	public static int nguiLayer = 8;
	public static int spineUIOverLayer = 10;
	// String
	private const string additiveShader = "Custom/SpineAdditive";
	public const string str_die = "die";
	public const string str_ef_bottom = "ef_bottom";
	public const string str_ef_back = "ef_back";
	public const string str_ef_top = "ef_top";
	public const string str_camp_wing = "camp_wing";
	public const string str_camp_horn = "camp_horn";
	public const string str_camp_sandglass = "camp_sandglass";
	public const string str_ef_side = "ef_side";
	//===========================================
	public static void LoadProperSkeletonDataAsset (GameObject obj, string prefix)
	{
		// Builds prefix/Data/<obj name>/<obj name><SD|HD>_SkeletonData. For example, prefix
		// "Char", a GameObject named "A" and the SD setting give "Char/Data/A/ASD_SkeletonData".
		// The loaded asset is assigned to the object's SkeletonAnimation.
		string sdORhd = MyUtils.IsSD () ? "SD" : "HD";

		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		sb.Append (prefix);
		sb.Append ("/Data/");
		sb.Append (obj.name);
		sb.Append ("/");
		sb.Append (obj.name);
		sb.Append (sdORhd);
		sb.Append ("_SkeletonData");

		SkeletonDataAsset skeDataAsset = (SkeletonDataAsset)Resources.Load (sb.ToString ());
		SkeletonAnimation skelAnim = obj.GetComponent<SkeletonAnimation> ();
		skelAnim.skeletonDataAsset = skeDataAsset;
	}

	public static void LoadProperSkeletonDataAsset (GameObject obj, string name, string prefix)
	{
		// Same as above, but the folder comes from name, while the file name still comes from the
		// GameObject's name.
		string sdORhd = MyUtils.IsSD () ? "SD" : "HD";
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		sb.Append (prefix);
		sb.Append ("/Data/");
		sb.Append (name);
		sb.Append ("/");
		sb.Append (obj.name);
		sb.Append (sdORhd);
		sb.Append ("_SkeletonData");

		SkeletonDataAsset skeDataAsset = (SkeletonDataAsset)Resources.Load (sb.ToString ());
		SkeletonAnimation skelAnim = obj.GetComponent<SkeletonAnimation> ();
		skelAnim.skeletonDataAsset = skeDataAsset;
	}

	public static SkeletonAnimation LoadProperSkeletonDataAsset (GameObject obj, string folderName, string name, string prefix)
	{
		// Both folder and file base are given explicitly, and the component is returned so the
		// caller can keep configuring it.
		string sdORhd = MyUtils.IsSD () ? "SD" : "HD";
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		sb.Append (prefix);
		sb.Append ("/Data/");
		sb.Append (folderName);
		sb.Append ("/");
		sb.Append (name);
		sb.Append (sdORhd);
		sb.Append ("_SkeletonData");

		SkeletonDataAsset skeDataAsset = (SkeletonDataAsset)Resources.Load (sb.ToString ());
		SkeletonAnimation skelAnim = obj.GetComponent<SkeletonAnimation> ();
		skelAnim.skeletonDataAsset = skeDataAsset;

		return skelAnim;
	}

	public static Material GetSharedMaterial (GameObject obj, string name, string prefix)
	{
		// Uses the same path rule as the two-name overload but assigns nothing. It returns the
		// first material of the first atlas asset, which is shared with every skeleton using that
		// data.
		string sdORhd = MyUtils.IsSD () ? "SD" : "HD";
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		sb.Append (prefix);
		sb.Append ("/Data/");
		sb.Append (name);
		sb.Append ("/");
		sb.Append (obj.name);
		sb.Append (sdORhd);
		sb.Append ("_SkeletonData");

		SkeletonDataAsset skeDataAsset = (SkeletonDataAsset)Resources.Load (sb.ToString ());
		Material mat = skeDataAsset.atlasAssets [0].materials [0];
		return mat;
	}

	//===========================================
	public static void SetAdditiveShader (GameObject obj)
	{
		SkeletonAnimation skelAnim = obj.GetComponent<SkeletonAnimation> ();
		// Changes the shader on the shared atlas material, so every skeleton using this data asset
		// switches at once.
		skelAnim.skeletonDataAsset.atlasAssets [0].materials [0].shader = Shader.Find (additiveShader);
	}

	public static void SetAdditiveShader (SkeletonAnimation skelAnim)
	{
		skelAnim.skeletonDataAsset.atlasAssets [0].materials [0].shader = Shader.Find (additiveShader);
	}
	//===========================================
	public static void SetDefaultScale (GameObject obj)
	{
		SkeletonAnimation skelAnim = obj.GetComponent<SkeletonAnimation>();
		// Writes to the data asset, not to the component, so every component referencing the same
		// asset shares the scale.
		skelAnim.skeletonDataAsset.scale = defaultScale;
	}

	public static void SetDefaultScale (SkeletonAnimation skelAnim)
	{
		skelAnim.skeletonDataAsset.scale = defaultScale;
	}

	public static void SetScale (GameObject obj, float scale)
	{
		SkeletonAnimation skelAnim = obj.GetComponent<SkeletonAnimation>();
		// The GameObject overload quietly does nothing when there is no SkeletonAnimation; the
		// component overload expects a non-null argument.
		if (skelAnim == null) {
			return;
		}
		skelAnim.skeletonDataAsset.scale = scale;
	}

	public static void SetScale (SkeletonAnimation skelAnim, float scale)
	{
		skelAnim.skeletonDataAsset.scale = scale;
	}

	public static void SetScaleInSkeletonDataAsset (string skelDataPath, float scale)
	{
		// Takes a full Resources path, with no prefix and no SD/HD suffix added.
		SkeletonDataAsset ske = (SkeletonDataAsset)Resources.Load (skelDataPath);
		ske.scale = scale;
	}
	//===========================================
	public static void SetTimeScale (GameObject obj, float scale) {
		SkeletonAnimation skelAnim = obj.GetComponent<SkeletonAnimation> ();
		// Like SetScale, this returns quietly when the object has no SkeletonAnimation.
		if (skelAnim == null) {
			return;
		}

		skelAnim.timeScale = scale;
	}

	public static void SetTimeScale (SkeletonAnimation skelAnim, float scale) {
		skelAnim.timeScale = scale;
	}

	//===========================================
	public static GameObject SpawnChar (string charId, Vector3 pos, float scale, int layer) {
		// Resolves the prefab through the animated character id. The instance is placed at world
		// position pos with uniform scale.
		GameObject charPrefab = MyUtils.GetCharPrefab (MyStrings.GetAnimCharId(charId));
		GameObject go = GameObject.Instantiate (charPrefab, pos, Quaternion.identity);
		go.layer = layer;
		go.transform.localScale = new Vector3 (scale, scale, scale);
		// GetComponentsInChildren includes the root but skips inactive children by default, so
		// only active objects get the layer.
		Transform[] trs = go.GetComponentsInChildren<Transform> ();
		for (int i = 0; i < trs.Length; i++) {
			trs [i].gameObject.layer = layer;
		}
		return go;
	}

	public static GameObject SpawnChar (string charId, Transform parentTr, Vector3 pos, float scale, int layer, string poolName) {
		GameObject charPrefab = MyUtils.GetCharPrefab (MyStrings.GetAnimCharId(charId));
		// Spawns at pos, then reparents and assigns pos again as localPosition, so pos ends up
		// measured in the parent's space.
		Transform tr = PoolManager.Pools [poolName].Spawn (charPrefab.transform, pos, Quaternion.identity);
		GameObject go = tr.gameObject;
		go.layer = layer;
		Transform[] trs = go.GetComponentsInChildren<Transform> ();
		for (int i = 0; i < trs.Length; i++) {
			trs [i].gameObject.layer = layer;
		}
		go.transform.SetParent (parentTr);
		go.transform.localPosition = pos;
		go.transform.localScale = new Vector3 (scale, scale, scale);
		return go;
	}

	public static GameObject SpawnChar (string charId, Transform parentTr, Vector3 pos, float scale, int layer) {
		GameObject charPrefab = MyUtils.GetCharPrefab (MyStrings.GetAnimCharId(charId));
		// Same order as the pool overload, but uses a fresh instance that is not returned to any
		// pool.
		GameObject go = GameObject.Instantiate (charPrefab, pos, Quaternion.identity);
		go.layer = layer;
		Transform[] trs = go.GetComponentsInChildren<Transform> ();
		for (int i = 0; i < trs.Length; i++) {
			trs [i].gameObject.layer = layer;
		}
		go.transform.SetParent (parentTr);
		go.transform.localPosition = pos;
		go.transform.localScale = new Vector3 (scale, scale, scale);
		return go;
	}

	//===========================================
	public static void SetSpineCampLayer (Transform tr, int unityLayer, int sortingOrder) {
		// Gives every active object in the hierarchy the Unity layer, and gives every MeshRenderer
		// the same sorting order, so all its Spine meshes draw together.
		Transform[] trs = tr.gameObject.GetComponentsInChildren<Transform> ();
		for (int i = 0; i < trs.Length; i++) {
			trs [i].gameObject.layer = unityLayer;
			MeshRenderer mrd = trs [i].GetComponent<MeshRenderer> ();
			if (mrd != null) {
				mrd.sortingOrder = sortingOrder;
			}
		}
	}

	/// <summary>
	/// Same behaviour as SetSpineCampLayer: layer on every object, and one sorting order on every
	/// MeshRenderer found.
	/// </summary>
	public static void SetSpineLayer (Transform tr, int unityLayer, int sortingOrder) {
		Transform[] trs = tr.gameObject.GetComponentsInChildren<Transform> ();
		for (int i = 0; i < trs.Length; i++) {
			trs [i].gameObject.layer = unityLayer;
			MeshRenderer mrd = trs [i].GetComponent<MeshRenderer> ();
			if (mrd != null) {
				mrd.sortingOrder = sortingOrder;
			}
		}
	}

	public static void SetSpineLayer (Transform tr, int unityLayer) {
		// Changes only the layer; sorting orders stay as they were.
		Transform[] trs = tr.gameObject.GetComponentsInChildren<Transform> ();
		for (int i = 0; i < trs.Length; i++) {
			trs [i].gameObject.layer = unityLayer;
		}
	}
	//===========================================
	public static void SetSpineScale (Transform tr, float scale) {
		// Sets a uniform local scale on the transform itself, leaving the data asset untouched.
		tr.localScale = new Vector3 (scale, scale, scale);
	}
	//===========================================
	public static void SetIdleLowAnimIfPossible (GameObject obj) {
		// For each skeleton in the hierarchy, "idle-low" is preferred and looped, with a fallback
		// to "idle".
		SkeletonAnimation[] skelAnims = obj.GetComponentsInChildren<SkeletonAnimation>();
		for (int i = 0; i < skelAnims.Length; i++) {
			if (skelAnims [i].skeleton.data.FindAnimation ("idle-low") != null) {
				skelAnims [i].state.SetAnimation (0, "idle-low", true);
			} else {
				skelAnims [i].state.SetAnimation (0, "idle", true);
			}
		}
	}

	public static void SetIdleHighAnimIfPossible (GameObject obj) {
		SkeletonAnimation[] skelAnims = obj.GetComponentsInChildren<SkeletonAnimation>();
		for (int i = 0; i < skelAnims.Length; i++) {
			// Skeletons without an "idle" animation keep whatever they are playing.
			if (skelAnims [i].skeleton.data.FindAnimation ("idle") != null) {
				skelAnims [i].state.SetAnimation (0, "idle", true);
			}
		}
	}
	//===========================================
	public static void SetSkin (GameObject obj, string skinName)
	{
		// Does nothing on an inactive object. Otherwise the first SkeletonAnimation found is used,
		// and the skin changes only if the data defines it, so an unknown name leaves the current
		// skin.
		if (obj.activeInHierarchy == false) {
			return;
		}
		SkeletonAnimation skelAnim = obj.GetComponentInChildren<SkeletonAnimation> ();
		Spine.SkeletonData sd = skelAnim.skeletonDataAsset.GetSkeletonData (true);
		if (sd.FindSkin (skinName) != null) {
			skelAnim.skeleton.SetSkin (skinName);
		}
	}

	public static void SetSkin (SkeletonAnimation skelAnim, string skinName)
	{
		// Checks the component's own active-and-enabled state instead of the GameObject's.
		if (skelAnim.isActiveAndEnabled == false) {
			return;
		}
		Spine.SkeletonData sd = skelAnim.skeletonDataAsset.GetSkeletonData (true);
		if (sd.FindSkin (skinName) != null) {
			skelAnim.skeleton.SetSkin (skinName);
		}
	}
	//===========================================
	public static void ShowMesh (Transform tr) {
		// Turns rendering on for every MeshRenderer on active objects; transforms and animation
		// state are untouched.
		Transform[] trs = tr.gameObject.GetComponentsInChildren<Transform>();
		for (int i = 0; i < trs.Length; i++) {
			MeshRenderer mrd = trs [i].GetComponent<MeshRenderer> ();
			if (mrd != null) {
				mrd.enabled = true;
			}
		}
	}

	public static void HideMesh (Transform tr) {
		// Counterpart of ShowMesh: disables every MeshRenderer found, and objects keep updating.
		Transform[] trs = tr.gameObject.GetComponentsInChildren<Transform>();
		for (int i = 0; i < trs.Length; i++) {
			MeshRenderer mrd = trs [i].GetComponent<MeshRenderer> ();
			if (mrd != null) {
				mrd.enabled = false;
			}
		}
	}
	//===========================================
	public static void SetToSetupPose (GameObject obj) {
		// Resets bones and slots of every skeleton in the hierarchy to their setup pose.
		SkeletonAnimation[] skelAnims = obj.GetComponentsInChildren<SkeletonAnimation>();
		for (int i = 0; i < skelAnims.Length; i++) {
			skelAnims [i].skeleton.SetToSetupPose ();
		}
	}

	public static void SetVehicleToFront (GameObject obj)
	{
		// Transform.Find with a plain name searches only direct children. If there is no "Vehicle"
		// child this does nothing; otherwise the child moves to local z -1.
		Transform tr = obj.transform.Find ("Vehicle");
		if (tr != null) {
			tr.localPosition = new Vector3 (0, 0, -1.0f);
		}
	}

	public static float GetCharScaleWithSize (float oldScale, string sizeStr)
	{
		// For example, an oldScale of 10 gives 8 with "L" and 11 with "S"; any other string
		// returns it unchanged.
		float newS = oldScale;
		if (sizeStr == "L") {
			newS *= 0.8f;
		} else if (sizeStr == "S") {
			newS *= 1.1f;
		}
		return newS;
	}

	public static float GetCharCenterYOffsetForUI (Transform spineTr)
	{
		// Tries the slots "CenterPos-low", then "CenterPos", then "CurrPos". The bone's Y is
		// multiplied by the transform's Y scale, so WorldY 50 at scale 0.034 gives 1.7.
		Slot centerPos = spineTr.GetComponent<SkeletonAnimation> ().skeleton.FindSlot("CenterPos-low");
		if (centerPos == null) {
			centerPos = spineTr.GetComponent<SkeletonAnimation> ().skeleton.FindSlot ("CenterPos");
			if (centerPos == null) {
				centerPos = spineTr.GetComponent<SkeletonAnimation> ().skeleton.FindSlot ("CurrPos");
			}
		}
		float centerY = centerPos.bone.WorldY * spineTr.localScale.y;
		return centerY;
	}

	public static float GetCharCenterYOffset (Transform spineTr)
	{
		// Same as the UI variant, but without the "-low" slot: it tries "CenterPos" first, then
		// "CurrPos".
		Slot centerPos = spineTr.GetComponent<SkeletonAnimation> ().skeleton.FindSlot("CenterPos");
		if (centerPos == null) {
			centerPos = spineTr.GetComponent<SkeletonAnimation> ().skeleton.FindSlot ("CurrPos");
		}
		float centerY = centerPos.bone.WorldY * spineTr.localScale.y;
		return centerY;
	}

	public static float GetCharHitYOffset (Transform spineTr)
	{
		// Reads only the "HitPos" slot, with no fallback.
		Slot hitPos = spineTr.GetComponent<SkeletonAnimation> ().skeleton.FindSlot("HitPos");
		return hitPos.bone.WorldY * spineTr.localScale.y;
	}

	public static float GetCharCurrYOffset (Transform spineTr)
	{
		// Reads the "CurrPos" slot directly, scaled like the other offset helpers.
		Slot currPos = spineTr.GetComponent<SkeletonAnimation> ().skeleton.FindSlot("CurrPos");
		return currPos.bone.WorldY * spineTr.localScale.y;
	}

	public static Vector3 GetSlotPos (Transform tr, string slotName)
	{
		SkeletonAnimation skelAnim = tr.GetComponent<SkeletonAnimation> ();
		Slot currPos = skelAnim.skeleton.FindSlot (slotName);
		// Maps the bone into the parent's space: WorldX 100 at scale 0.03 with localPosition.x 2
		// gives 5. Z comes from the world position.
		float posX = currPos.bone.WorldX * tr.localScale.x + tr.localPosition.x;
		float posY = currPos.bone.WorldY * tr.localScale.y + tr.localPosition.y;
		return new Vector3 (posX, posY, tr.position.z);
	}

	public static Vector3 GetCurrPos (Slot slot, Transform tr)
	{
		// Same mapping as GetSlotPos, for a slot the caller already holds.
		float posX = slot.bone.WorldX * tr.localScale.x + tr.localPosition.x;
		float posY = slot.bone.WorldY * tr.localScale.y + tr.localPosition.y;
		return new Vector3 (posX, posY, tr.position.z);
	}

	public static Transform SpawnUIAnim (string poolName, string animName, Transform tr)
	{
		// Spawns the named pooled prefab under tr and resets its local scale and position, so it
		// sits at the parent's origin at unit scale.
		Transform t = PoolManager.Pools [poolName].Spawn (animName, tr);
		t.localScale = Vector3.one;
		t.localPosition = Vector3.zero;
		return t;
	}

	public static void ResetShaderColor (GameObject go)
	{
		// Sets "_IlluminCol" to opaque black on the first atlas material of each skeleton. The
		// material is shared, so other skeletons using the same data are reset too.
		SkeletonAnimation[] skeletonAnims = go.GetComponentsInChildren<SkeletonAnimation> ();
		for (int i = 0; i < skeletonAnims.Length; i++) {
			Material mat = skeletonAnims [i].skeletonDataAsset.atlasAssets [0].materials [0];
			mat.SetColor ("_IlluminCol", new Color (0, 0, 0, 1));
		}
	}

	public static void ResetShaderColor (SkeletonAnimation skelAnim)
	{
		// Single-component form of the reset above; it changes the same shared material.
		Material mat = skelAnim.skeletonDataAsset.atlasAssets [0].materials [0];
		mat.SetColor ("_IlluminCol", new Color (0, 0, 0, 1));
	}
}
