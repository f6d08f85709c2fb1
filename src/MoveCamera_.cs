using UnityEngine;

/// <summary>
/// Drag-to-pan for the map camera; MoveCam is meant to be called every frame.
/// </summary>
public class MoveCamera_ : CondisionZoomMoveCamera
{
    private Vector3 positionMouseDown = Vector3.zero;
    private int touchCount;
    private bool isMoveCamera;

    public void MoveCam()
    {
        // quai 1 lan
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.touchCount != touchCount))
        {
            // A change in the finger count starts a new drag anchor, so lifting one finger after a
            // pinch does not make the camera jump.
            touchCount = Input.touchCount;
            positionMouseDown = cameraZoomMove.ScreenToWorldPoint(Input.mousePosition);
            isMoveCamera = false;
        }

        // check smoot khi dang zoom muon move
        if (Input.touchCount >= 2) return;
        // juam giu
        if (Input.GetMouseButton(0))
        {
            // move nhung chua move nhung di chuye xa 1 chut bangw 24 epsilon
            if (isMoveCamera == false && Vector2.Distance(cameraZoomMove.ScreenToWorldPoint(Input.mousePosition), positionMouseDown) > epsilon * 24)
            {
                // Panning starts only after the pointer moves 0.24 world units (24 * epsilon), so
                // taps do not drag the map.
                isMoveCamera = true;
                positionMouseDown = cameraZoomMove.ScreenToWorldPoint(Input.mousePosition);
                // goij ham cap nhat lai vij tri cho click zoom
                ZoomCamera.instan.ResetClickZoom(positionMouseDown);
            }

            if (isMoveCamera == true)
            {
                // dung ham zoom
                if (ZoomCamera.instan != null)
                    ZoomCamera.instan.StopIEZoom();

                /// kiem tra vi tri camera co dung k ==> gan va return;
                Vector3 posCameraCheck = GetPosCameraCanUse(cameraZoomMove);
                // Out of bounds: snap back this frame and skip applying the drag delta.
                if (posCameraCheck != posNull)
                {
                    posCameraCheck.z = zCameraDefault;
                    cameraZoomMove.transform.position = posCameraCheck;
                }
                // keim tra hieu ung kharr
                else
                {
                    // Moving the camera opposite to the pointer's world delta keeps the grabbed
                    // point under the finger.
                    Vector3 pos = cameraZoomMove.ScreenToWorldPoint(Input.mousePosition) - positionMouseDown;
                    Vector3 posToCamera = cameraZoomMove.transform.position - pos;
                    posToCamera.z = zCameraDefault;
                    cameraZoomMove.transform.position = posToCamera;
                    /// xac nhan lan 2
                    SetPosCameraCanUse(cameraZoomMove);
                }
            }


        }
        // bo tay
        if (Input.GetMouseButtonUp(0))
        {
            isMoveCamera = false;
        }

        /// xac nhan lan 3 ket thuc move cam
        SetPosCameraCanUse(cameraZoomMove);

    }
}
