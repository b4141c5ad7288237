using UnityEngine;

namespace PixelCrushers.DialogueSystem.Examples {
	/// <summary>
	/// Add this to a UI element to have it always face the Camera.main.
	/// Hint: You could modify this script to update an avatar's rotation relative to the
	/// current camera during a conversation.
	/// </summary>
	[AddComponentMenu("Dialogue System/Actor/Always Face Camera")]
	public class AlwaysFaceCamera : MonoBehaviour {

		/// <summary>
		/// When true, the camera is looked at from this object's own height, so only the yaw
		/// changes and the object stays upright.
		/// </summary>
		public bool yAxisOnly = false;

		/// <summary>
		/// This is a Transform var to keep track of which transform we are modifying:
		/// </summary>
		private Transform myTransform;

		void Awake() {
			myTransform = transform;
		}

		void Update() {
			// Camera.main is null when no camera is tagged MainCamera; the rotation then stays as
			// it is.
			if (myTransform != null && Camera.main != null) {
				if (yAxisOnly) {
					myTransform.LookAt(new Vector3(Camera.main.transform.position.x, myTransform.position.y, Camera.main.transform.position.z));
				} else {
					myTransform.LookAt(Camera.main.transform);
				}
			}
		}

	}

}
