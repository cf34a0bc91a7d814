// Stand-in for NGUI, the UI plug-in: labels keep their text and colour, and cameras are found by
// layer. NGUI's OnClick, OnPress and OnDrag are sent by the host with SendMessage.
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
}

public class UIAnchor : MonoBehaviour {}

public class UnitHUD : MonoBehaviour {
	public Transform target;
}

public class UICamera : MonoBehaviour {
	// The active UI camera whose culling mask holds the layer.
	public static UICamera FindCameraForLayer(int layer) {
		return Engine.All<UICamera>().FirstOrDefault(u => u.GetComponent<Camera>() != null && (u.GetComponent<Camera>().cullingMask & (1 << layer)) != 0);
	}
}

public static class NGUITools {
	// The active camera whose culling mask holds the layer.
	public static Camera FindCameraForLayer(int layer) {
		return Engine.All<Camera>().FirstOrDefault(c => (c.cullingMask & (1 << layer)) != 0);
	}
}
