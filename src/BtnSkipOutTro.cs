/*
 * Turns a tap on this object's 3D collider into a single exit: it shows the wellcomClose object,
 * waits 1.68 seconds through CoroutineUtil, loads the Menu scene and sets Time.timeScale back to
 * 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BtnSkipOutTro : MonoBehaviour
{
    [SerializeField]
    GameObject wellcomClose;
    Vector3 mouseDown;
    bool isClick = true;
	void Start ()
    {
	
	}
	
	void Update ()
    {
        // After the first accepted tap all input is ignored, so the exit coroutine starts only
        // once.
        if (isClick == false) return;
        if (Input.GetMouseButtonDown(0))
        {
            mouseDown = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 mouseUp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A press and release less than 0.01 world units apart counts as a tap, so drags are
            // ignored.
            if (Vector2.Distance( mouseDown, mouseUp) < 0.01f)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.gameObject == gameObject)
                    {
                        isClick = false;
                        StartCoroutine(LoadSceneMenu("Menu"));
                    }
                }
            }
        }
	}

    IEnumerator LoadSceneMenu(string nameScene)
    {
        if (wellcomClose.activeInHierarchy == false)
        {
            wellcomClose.SetActive(true);
            yield return StartCoroutine( CoroutineUtil.WaitForRealSeconds(1.68f));
            if (nameScene == "Menu")
            {
                SceneManager.LoadScene(nameScene);
            }
            else
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
        }
        // Time.timeScale is global and is kept across scene loads, so it is reset here, even when
        // wellcomClose was already active and no scene loads.
        Time.timeScale = 1;
        yield return null;
    }
}
