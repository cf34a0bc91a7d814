using UnityEngine;

/// <summary>
/// Installing this script on a game object will spawn a new HUD prefab and assign its "target" to the game object.
/// </summary>

[AddComponentMenu("NGUI/Examples/Add Unit HUD")]
public class AddUnitHUD : MonoBehaviour
{
	/// <summary>
	/// Game object that has the "unit HUD" component (see UnitHUD.cs) attached.
	/// </summary>

	public GameObject prefab;

	void Start ()
	{
		if (prefab != null)
		{
			// Uses the UI camera that renders the prefab's layer, so the HUD is drawn by the right
			// camera.
			UICamera cam = UICamera.FindCameraForLayer(prefab.layer);

			if (cam != null)
			{
				GameObject c = cam.gameObject;
				UIAnchor anchor = c.GetComponent<UIAnchor>();
				// If the camera has an anchor, the HUD is parented to the anchor's object instead.
				if (anchor != null) c = anchor.gameObject;

				GameObject go = Instantiate(prefab) as GameObject;
				Transform t = go.transform;
				t.parent = c.transform;

				// Resets the local transform so the HUD's prefab values are not carried over under
				// the new parent.
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;

				UnitHUD unit = go.GetComponent<UnitHUD>();
				// Points the HUD at this object so it follows this unit.
				if (unit != null) unit.target = transform;
			}
			else Debug.LogWarning("No camera found for layer " + LayerMask.LayerToName(prefab.layer), gameObject);
		}
		// Removes only this component once setup is done, whether or not it succeeded.
		Destroy(this);
	}
}
