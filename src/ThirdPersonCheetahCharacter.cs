using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace AssemblyCSharp
{
    /// <summary>
    /// The cheetah's mover. CheetahController sets the multipliers for walking and running; the
    /// axes turn the cheetah and move it, unless the camera is animating an eat or a drink.
    /// </summary>
    public class ThirdPersonCheetahCharacter : MonoBehaviour
    {
        public float m_MoveSpeedMultiplier = 1;
        public float m_AnimSpeedMultiplier = 1;
        public bool Slop;
        public bool AnimatingCam;

        Animator anim;
        private float m_GroundCheckDistance = 1;

        void Start()
        {
            anim = GetComponent<Animator>();
        }

        void FixedUpdate()
        {
            RaycastHit hitInfo;
            Slop = Physics.Raycast(transform.position + (Vector3.up * 0.1f), Vector3.down, out hitInfo, m_GroundCheckDistance) && hitInfo.normal != Vector3.up;
            anim.speed = m_AnimSpeedMultiplier;
            if (AnimatingCam)
            {
                return;
            }
            Vector3 move = new Vector3(CrossPlatformInputManager.GetAxis("Horizontal") + Input.GetAxis("Horizontal"), 0, CrossPlatformInputManager.GetAxis("Vertical") + Input.GetAxis("Vertical"));
            if (move != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(move);
                transform.position = transform.position + move * (m_MoveSpeedMultiplier * Time.deltaTime);
            }
        }
    }
}
