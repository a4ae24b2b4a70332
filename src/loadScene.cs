/*
 * Makes this object a tap target that loads myScene. Update ignores input while a load runs, or
 * until inactiveTillSecond has passed since Awake or Start. After that, a press and release within
 * 30 pixels counts as a tap, and a raycast from GUI_CAM checks that it hit this object. loadLevel
 * plays a sound, asks myBlend to blend in, waits myDelay, then records scene names in publicVars.
 * It then loads either myScene or a loading scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class loadScene : MonoBehaviour
{

    bool mouseDown;
    Vector2 startMousePos;
    public Camera GUI_CAM;
    public float myDelay;
    public float inactiveTillSecond;
    public string myScene = "";
    public GameObject myBlend;
    private bool isLoading;
    private float inActiveTill;
    public AudioClip myPlaySound;
    public bool gostraight;
    public string force_scene = "";

    public virtual void Awake()
    {
        isLoading = false;
        inActiveTill = inactiveTillSecond + Time.realtimeSinceStartup;
    }

    public virtual void Start()
    {
        isLoading = false;
        inActiveTill = inactiveTillSecond + Time.realtimeSinceStartup;
    }

    public virtual void Update()
    {
        if (isLoading)
            return;
        if (!(Time.realtimeSinceStartup >= inActiveTill))
            return;
        if (Input.GetMouseButton(0))
        {
            if (!mouseDown)
            {
                mouseDown = true;
                startMousePos = Input.mousePosition;
            }
        }
        else
        {
            if (!mouseDown)
                return;
            mouseDown = false;
            // A release 40 pixels from the press point counts as a drag and loads nothing.
            if (!(Vector2.Distance(startMousePos, Input.mousePosition) <= 30))
                return;
            Ray ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit, 100) && hit.transform.gameObject == this.gameObject)
                StartCoroutine(loadLevel());
        }
    }

    public virtual IEnumerator loadLevel()
    {
        // The guards are repeated here because loadLevel is public and can be started by other
        // code, not only by a tap.
        if (isLoading)
            yield break;
        if (!(Time.realtimeSinceStartup >= inActiveTill))
            yield break;
        if (publicVars.soundEnabled && myPlaySound != null)
            AudioSource.PlayClipAtPoint(myPlaySound, this.gameObject.transform.position);
        // Setting isLoading before the delay stops Update from starting a second load during the
        // wait.
        isLoading = true;
        if (myBlend != null)
            myBlend.SendMessage("blendIn", null, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(myDelay);
        if (myScene == "Monster_Selection")
            publicVars.gameDisabled = false;
        if (!string.IsNullOrEmpty(force_scene))
            publicVars.previousScene = force_scene;
        else
            publicVars.previousScene = publicVars.myNextScene;
        // With gostraight false, the scene named loadlevelscene is loaded instead, with myScene
        // left in publicVars.myNextScene.
        if (gostraight)
            Application.LoadLevel(myScene);
        else
        {
            if (string.IsNullOrEmpty(force_scene) && !string.IsNullOrEmpty(publicVars.myNextScene))
                publicVars.previousScene = publicVars.myNextScene;
            publicVars.myNextScene = myScene;
            Application.LoadLevel("loadlevelscene");
        }
        isLoading = false;
    }
}
