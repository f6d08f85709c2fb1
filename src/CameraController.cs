/*
 * Drives the player's control of a zoom camera. Start sets up the hand hint for the current map,
 * scales the zoom-out limit to the screen aspect and enables camera input after 0.1 s. Each frame,
 * Update runs the ZoomCamera and MoveCamera_ components only when the board, tutorial, settings,
 * hand and purchase states all allow it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CameraController : MonoBehaviour
{
    public static CameraController instan = null;
    [SerializeField]
    float minZoomSize = 1f, maxZoomSize, pixelWidthMap, pixelHeightMap;
    [SerializeField]
    GameObject objHand;
    [SerializeField]
    Transform buttonFireNormal;
    [SerializeField]
    GameObject cameraButton, cameraZoom;
    float screenWith, screenHeigh;
    [SerializeField]
    VibrateCamera vibrateCameraScript;

    bool isMoveCamera;

    #region script
    ZoomCamera zoomCameraScript;
    MoveCamera_ moveCameraScript;


    #endregion
    // Start is called before the first frame update
    void Start()
    {

        // Clearing the field first makes the controller whose Start runs last the static instance,
        // not the first one.
        instan = null;
        if (instan == null)
        {
            instan = this;
        }

        zoomCameraScript = GetComponent<ZoomCamera>();
        moveCameraScript = GetComponent<MoveCamera_>();
        if(GameController.instan.mapIndex==1)
        {
            GameController.instan.isOffHand = false;
            // On map 1 the hand hint appears at the fire button after half a second, and isOffHand
            // stays false, which stops Update from zooming or moving.
            Invoke("SetPositionHand", 0.5f);
        }
        else
        {
            GameController.instan.isOffHand = true;
        }
        
        screenWith = Screen.width;
        screenHeigh = Screen.height;
        // Screen aspect relative to 4:3. For example, 1920x1080 gives 5760/4320 = 1.33, and
        // 1024x768 gives 1.
        float ratioCameraToMap = 3 * screenWith / (screenHeigh * 4);

        // Wider screens lower the zoom-out limit, so a limit of 8 at ratio 1.33 becomes 6. The
        // field is overwritten, so SetDefaultCamera uses the scaled value.
        maxZoomSize = maxZoomSize / ratioCameraToMap;

        // Camera input stays off for the first 0.1 s through isMoveCamera.
        Invoke("CheckMoveCamera", 0.1f);

        cameraZoom.GetComponent<Camera>().orthographicSize = minZoomSize;
    }

    void SetPositionHand()
    {
        objHand.transform.position = buttonFireNormal.position;
        objHand.SetActive(true);
    }

    void CheckMoveCamera()
    {
        isMoveCamera = true;
    }

    public void SetDefaultCamera()
    {
        cameraZoom.transform.localPosition = new Vector3(0, 0, -10);
        // Returns the camera to center at the widest, aspect-scaled view.
        cameraZoom.GetComponent<Camera>().orthographicSize = maxZoomSize;
    }

    // Update is called once per frame
    void Update()
    {
        // Camera input freezes while the board information panel is open.
        if(BoardInformation.instan.gameObject.activeInHierarchy)
        {
            return;
        }

        if (GameController.instan.mapIndex == 1 && Tutorial.instan.isTutorial && Tutorial.instan.choseItemIndex !=0)
        {
            // In map 1's tutorial, once an item is chosen, the camera is pinned to center every
            // frame.
            cameraZoom.transform.localPosition = new Vector3(0, 0, -10);
            return;
        }

        if (!ButtonGame.instan.isSetting && isMoveCamera && GameController.instan.isOffHand)
        {

            // Any object tagged ToBuy suspends both zoom and pan.
            if (!GameObject.FindWithTag("ToBuy"))
            {
                
                zoomCameraScript.Zoom();

                // Panning waits while the camera shake runs, but zoom still applies.
                if (!vibrateCameraScript.isVibrate)
                {
                    moveCameraScript.MoveCam();
                }
            }
           
        }
    }
}
