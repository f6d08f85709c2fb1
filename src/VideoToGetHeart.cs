/*
 * Offers a reward video for extra hearts. Until the popup opens, Update shows a plus button when
 * hearts are below 20 and a video is loaded. OnVideoToAddHeart opens a confirm popup, after which
 * Update raycasts clicks from camera1 to start the AdColony video or dismiss the popup. When the
 * video finishes, heartToAdd hearts are granted and the object deactivates.
 */
using UnityEngine;

public class VideoToGetHeart : MonoBehaviour
{
    [SerializeField]
    Animator aniButtonPlus;
    [SerializeField]
    GameObject objPobUp;

    [SerializeField]
    Camera camera1;
    [SerializeField]
    GameObject objButtonPlus;
    public bool isPobupOn;

    bool isCheckClick;

    public static VideoToGetHeart instan;
    public int numberWatchVieoToAddHeart = 2;
    [SerializeField]
    int heartToAdd = 3;

    BoxCollider box;
    RaycastHit hit;

    // Start is called before the first frame update
    void Start()
    {
        // Keeps the first instance; later copies do not replace it.
        if (instan == null)
        {
            instan = this;
        }

        box = GetComponent<BoxCollider>();
        OnOffButtonPlus(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameController.isEndGame)
        {
            this.gameObject.SetActive(false);
        }

        // Before the popup opens, each frame only refreshes the plus button: 19 hearts shows it
        // and 20 hides it.
        if (!isCheckClick)
        {
            if ( GameController.instan.GetHeart() < 20)
            {
                OnOffButtonPlus(true);
            }
            else
            {
                OnOffButtonPlus(false);
            }
            
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = camera1.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                string nameObj = hit.collider.gameObject.name;
                // Click targets are matched by object name, so the popup's colliders must keep
                // these names.
                if (nameObj == "WatchVideoToAddHeart")
                {
                    OnOffPobUp(false);

                    // Assigning the delegate replaces any earlier callback, so only VideoFinish
                    // runs when this video completes.
                    AdColonyControllerB.instan.addDele = new AdColonyControllerB.AddDelegate(VideoFinish);
                    AdColonyControllerB.instan.ShowAdColony(null);
                }
                else if(nameObj == "NoWatchVideoToAddHeart")
                {
                    // isCheckClick stays true here, so Update keeps handling clicks and no longer
                    // refreshes the plus button.
                    OnOffPobUp(false);
                }
            }
        }
    }

    public void OnOffButtonPlus(bool isOn)
    {
        // A request to show is ignored when no video is loaded, leaving the button as it was;
        // hiding always applies.
        if (isOn && !AdColonyControllerB.instan.IsLoadVideoAdcolony())
        {
            return;
        }

        box.enabled = isOn;
        objButtonPlus.SetActive(isOn);
        aniButtonPlus.enabled = isOn;
    }

    public void OnVideoToAddHeart()
    {
        // Ignored while the settings or the shop are open.
        if (ButtonGame.instan.isSetting || ShopController.instan.isShopOn)
        {
            return;
        }

        isCheckClick = true;
        OnOffPobUp();
    }

    void VideoFinish()
    {
        isCheckClick = false;
        aniButtonPlus.enabled = false;
        objButtonPlus.SetActive(false);
        GameController.instan.SetHelth(heartToAdd);
        this.gameObject.SetActive(false);
    }

    void OnOffPobUp(bool isOn = true)
    {
        isPobupOn = isOn;
        objPobUp.SetActive(isOn);
        // The pause hook is called both when the popup opens and when it closes.
        ButtonGame.instan.PauseGameVideoAddHeart();
    }
}
