using UnityEngine;
using System.Collections;

/// <summary>
/// Pinch zoom with smoothed size changes; exposes a static instance that MoveCamera_ uses.
/// </summary>
public class ZoomCamera : CondisionZoomMoveCamera
{
    private Coroutine IeZoomStart;
    public static ZoomCamera instan = null;
    private Vector3 posInPutCLick;
    private bool isClickZoom;
    private Coroutine corZoomSmoot;

    [SerializeField]
    [Range(0.01f, 0.999f)]
    float speedZoom = 0.6f;
    [Range(0.01f, 0.5f)]
    [SerializeField]
    float speedZoomSmoot = 0.08f;
    [SerializeField]
    float minZoomSize = 1;
    [SerializeField]
    bool isZoomWhenStartGame = true;
    [SerializeField]
    float timeDelayZoomWhenStartGame = 1;

    // Use this for initialization
    void Start()
    {
        // The first instance wins; later ones never replace it.
        if (instan == null)
            instan = this;
        if (isZoomWhenStartGame)
        {
            IeZoomStart = StartCoroutine(ZoomCameraWhenStart());
        }
    }

    IEnumerator ZoomCameraWhenStart()
    {
        yield return new WaitForSeconds(timeDelayZoomWhenStartGame);
        float maxZoomWhenStart = 3.22f;
        // Maps after the first zoom out to the full size; the first map uses 3.22 and a fixed
        // camera offset.
        if (GameController.instan.mapIndex > 1)
            maxZoomWhenStart = maxZoomSize;
        else cameraZoomMove.transform.localPosition = new Vector3(0, 0.16f, cameraZoomMove.transform.localPosition.z);

        // Ends once it is within epsilon; the Lerp never reaches the target exactly.
        while (Mathf.Abs(cameraZoomMove.orthographicSize - maxZoomWhenStart) > epsilon)
        {
            cameraZoomMove.orthographicSize = Mathf.Lerp(cameraZoomMove.orthographicSize, maxZoomWhenStart, speedZoomSmoot / 10);
            // kiem tra camera di chuyen lien tuc
            SetPosCameraCanUse(cameraZoomMove);
            // This yields roughly once per frame, so the Lerp advances per frame rather than per
            // unit of time.
            yield return new WaitForSeconds(0.0001f);

        }
    }

    // chuyen queen kieu zoom
    public void ResetClickZoom(Vector3 _posMouse)
    {
    }

    public void Zoom()
    {
        posInPutCLick = Input.mousePosition;
        Vector3 _mouse = cameraZoomMove.ScreenToWorldPoint(posInPutCLick);

        if (Input.touchCount == 2)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // _delta > 0 means the fingers moved closer.
            float currentMagnitude = (touchZero.position - touchOne.position).magnitude;
            float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;

            float _delta = prevMagnitude - currentMagnitude;
            
            // Scales a pixel delta down to orthographic units; a 24 px pinch becomes 2, then 6
            // after the triple in the coroutine.
            _delta = _delta / 12;
            if (_delta != 0)
            {
                // Fingers closing (_delta > 0) increases the size, zooming out.
                StartZoomCameraSmoot(_delta > 0, _mouse, posInPutCLick, _delta);
            }
        }
        SetPosCameraCanUse(cameraZoomMove);
    }

    /// <summary>
    /// Cancels both the smooth zoom and the start zoom so a drag takes control at once.
    /// </summary>
    public void StopIEZoom()
    {
        if (corZoomSmoot != null)
            StopCoroutine(corZoomSmoot);

        if (IeZoomStart != null)
            StopCoroutine(IeZoomStart);
    }

    private void StartZoomCameraSmoot(bool _isZoomOut, Vector3 _mouse, Vector3 _posInputMousePosition, float _delta)
    {
        // gia su la dien kieu tho
        if (isClickZoom == false)
        {
            //gia su do la zoom kieu luu
            if (Input.touchCount < 2 || Input.GetTouch(1).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Canceled)
            {
                return;
            }
        }
        StopIEZoom();
        corZoomSmoot = StartCoroutine(ZoomCameraTypeSmoot(_isZoomOut, isClickZoom, _mouse, _posInputMousePosition, _delta));
        // Click zoom lasts for one request only.
        isClickZoom = false;
    }
    IEnumerator ZoomCameraTypeSmoot(bool _isZoomOut, bool _isClickZoom, Vector3 _mouse, Vector3 _posInputMousePosition, float _plushSizeCamera)
    {
        if (IeZoomStart != null)
        {
            StopCoroutine(IeZoomStart);
        }
        _plushSizeCamera = Mathf.Abs(_plushSizeCamera) * 3;
        float zoomSizeCurrent = cameraZoomMove.orthographicSize;
        // _isZoomOut false means shrinking the size, which is a zoom in.
        if (_isZoomOut == false)
        {
            // gan gia tri thanh moi
            float zoomSizeNew = zoomSizeCurrent - _plushSizeCamera;

            // zoom song kieu zoom
            if (_isClickZoom)
            {
                // thay doi zoom tword pos mouse/camera
                zoomSizeNew = minZoomSize;
            }
            else
            {
                // kiem tra gioi han zoom
                if (zoomSizeNew <= minZoomSize)
                {
                    zoomSizeNew = minZoomSize;
                }
            }
            
            while (Mathf.Abs(cameraZoomMove.orthographicSize - zoomSizeNew) > epsilon)
            {
                if (IeZoomStart != null)
                {
                    StopCoroutine(IeZoomStart);
                }

                // smot zoom camera
                cameraZoomMove.orthographicSize = Mathf.Lerp(cameraZoomMove.orthographicSize, zoomSizeNew, speedZoomSmoot);
                // kiem tra camera di chuyen lien tuc
                Vector3 posCameraCheck = GetPosCameraCanUse(cameraZoomMove);
                if (posCameraCheck != posNull)
                {
                    posCameraCheck.z = zCameraDefault;
                    cameraZoomMove.transform.position = posCameraCheck;
                }
                // xulys hieu ung ZBUG zoom
                else
                {
                    Vector3 mouseNew = cameraZoomMove.ScreenToWorldPoint(_posInputMousePosition);
                    // Inside bounds, the camera shifts toward the pinch point by how far that
                    // point drifted, keeping it roughly under the finger.
                    Vector3 posCameraNew = Vector3.MoveTowards(cameraZoomMove.transform.position, _mouse, Vector2.Distance(_mouse, mouseNew));
                    posCameraNew.z = zCameraDefault;
                    cameraZoomMove.transform.position = posCameraNew;
                    // kiem tra 1 lan nua de thuong ZOOM Cam co lon hon camera can dung
                    SetPosCameraCanUse(cameraZoomMove);
                }
                yield return null;
            }

        }
        else
        {
            // gan gia tri thanh moi
            float zoomSizeNew = zoomSizeCurrent + _plushSizeCamera;

            // zoom song kieu zoom
            if (_isClickZoom)
            {
                // thay doi zoom tword pos mouse/camera
                zoomSizeNew = maxZoomSize;
            }
            else
            {
                // kiem tra gioi han zoom
                if (zoomSizeNew >= maxZoomSize)
                {
                    zoomSizeNew = maxZoomSize;
                }
            }
            
            while (Mathf.Abs(cameraZoomMove.orthographicSize - zoomSizeNew) > epsilon)
            {
                if (IeZoomStart != null)
                {
                    StopCoroutine(IeZoomStart);
                }
                // smot zoom camera
                cameraZoomMove.orthographicSize = Mathf.Lerp(cameraZoomMove.orthographicSize, zoomSizeNew, speedZoomSmoot);
                // kiem tra camera di chuyen lien tuc
                Vector3 posCameraCheck = GetPosCameraCanUse(cameraZoomMove);
                if (posCameraCheck != posNull)
                {
                    posCameraCheck.z = zCameraDefault;
                    cameraZoomMove.transform.position = posCameraCheck;
                }
                // xulys hieu ung ZBUG zoom
                else
                {
                    Vector3 mouseNew = cameraZoomMove.ScreenToWorldPoint(_posInputMousePosition);
                    // Moves the camera away from the pinch point while zooming out, using PosC on
                    // the same drift distance.
                    Vector3 posCameraNew = PosC(_mouse, cameraZoomMove.transform.position, Vector2.Distance(_mouse, mouseNew));
                    posCameraNew.z = zCameraDefault;
                    cameraZoomMove.transform.position = posCameraNew;
                    // kiem tra 1 lan nua de thuong ZOOM Cam co lon hon camera can dung
                    SetPosCameraCanUse(cameraZoomMove);
                }
                yield return null;
            }
        }
        
    }


    
}
