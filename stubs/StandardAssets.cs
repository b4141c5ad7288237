// Stand-in for Unity's Standard Assets: CrossPlatformInputManager over Input, and the
// first-person MouseLook (yaw on the body, pitch on the camera, pitch clamped).
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
        public static float GetAxis(string name) { return Input.GetAxis(name); }
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    [System.Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
        public float MinimumX = -90F;
        public float MaximumX = 90F;
        private Quaternion m_CharacterTargetRot;
        private Quaternion m_CameraTargetRot;

        public void Init(Transform character, Transform camera)
        {
            m_CharacterTargetRot = character.localRotation;
            m_CameraTargetRot = camera.localRotation;
        }

        /// <summary>
        /// This stub always clamps pitch and never smooths or locks the cursor, while Standard
        /// Assets' MouseLook clamps only when clampVerticalRotation is set and can also smooth and
        /// lock the cursor.
        /// </summary>
        public void LookRotation(Transform character, Transform camera)
        {
            float yRot = CrossPlatformInputManager.GetAxis("Mouse X") * XSensitivity;
            float xRot = CrossPlatformInputManager.GetAxis("Mouse Y") * YSensitivity;
            m_CharacterTargetRot *= Quaternion.Euler(0f, yRot, 0f);
            float pitch = m_CameraTargetRot.eulerAngles.x;
            if (pitch > 180) pitch -= 360;
            pitch = Mathf.Clamp(pitch - xRot, MinimumX, MaximumX);
            m_CameraTargetRot = Quaternion.Euler(pitch, 0f, 0f);
            character.localRotation = m_CharacterTargetRot;
            camera.localRotation = m_CameraTargetRot;
        }
    }
}
