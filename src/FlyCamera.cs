/*
 * Moves a free camera each frame from CnControls axes: the movement axes push it along its forward
 * and right vectors, and the look axes pitch and yaw it, with pitch clamped.
 */
using UnityEngine;

    public class FlyCamera : MonoBehaviour
    {
        private float _camH;
        public float _camV;
        [SerializeField] public string horizontalAxisMove = "Horizontal";
        [SerializeField] public string verticalAxisMove = "Vertical";

        [SerializeField] public string horizontalAxisRotate = "MouseTouchX";
        [SerializeField] public string verticalAxisRotate = "MouseTouchY";

        [SerializeField] private Vector2 cameraMinMaxAngle = new Vector2(-45,60);

        private void Update()
        {
            float VerticalMove = CnControls.CnInputManager.GetAxis(verticalAxisMove);
            float HorizontalMove = CnControls.CnInputManager.GetAxis(horizontalAxisMove);

            if (CnControls.CnInputManager.GetButton("Jump"))
            {
                // Jump multiplies movement by 30. Movement is not scaled by frame time, so the
                // speed is per frame.
                VerticalMove *= 30f;
                HorizontalMove *= 30f;
            }
            // _camV accumulates pitch and is clamped to cameraMinMaxAngle (-45 to 60 degrees by
            // default), while _camH is only this frame's yaw change, added to the current yaw.
            _camV -= CnControls.CnInputManager.GetAxis(verticalAxisRotate) * Time.deltaTime;
             _camH =  CnControls.CnInputManager.GetAxis(horizontalAxisRotate) * Time.deltaTime;


            _camV = Mathf.Clamp(_camV, cameraMinMaxAngle.x, cameraMinMaxAngle.y);
            transform.rotation = Quaternion.Euler(_camV, transform.rotation.eulerAngles.y + _camH, 0);

            transform.position += transform.forward * VerticalMove + 
                transform.right * HorizontalMove; 
                
        }
        
    }
