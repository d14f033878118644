/*
 * Slides a popup panel in and out with iTween and fades the shared transback backdrop.
 * SingletonClass flags choose its entry height and exit route: islifeactive or
 * issharescreenactive, iswardrobeactive, or neither. Each button starts tweens whose oncomplete
 * callbacks, named as strings, deactivate panels and clear flags when the slide ends, so those
 * method names must match the strings. GotoPlayscene is the exit that re-enables the joystick and
 * unpauses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIPopupSceneManager : MonoBehaviour
{
    SingletonClass gameManager = SingletonClass.GetInstance();
    public GameObject shop;
    public GameObject transback;
    public GameObject ATMsceneinplay;
    Vector3 healthscreenpos;
    float fadetime = .5f;

    public GameObject Gamequitpopup;
    Vector3 popuppostion;


    public GameObject wardrobescene;
    public GameObject Wardrobeback;

    void OnEnable()
    {

        // In life or share mode the panel stops at y 0; otherwise it stops at y 260.
        if (gameManager.islifeactive || gameManager.issharescreenactive)
        {
            Debug.Log("We are inside the 1st Function of POPUPSCENE manager");
            popuppostion = ATMsceneinplay.transform.localPosition;
            transback.SetActive(true);

            StartCoroutine(transparentspritefadin(fadetime, transback));
            Debug.Log("we are inside the popup itween 1");
            iTween.MoveTo(this.gameObject, iTween.Hash("y", 0, "time",0.25, "easeType", "linear"));
        }
        else {
            Debug.Log("We are inside the 2nd Function of POPUPSCENE manager");
            transback.SetActive(true);

            StartCoroutine(transparentspritefadin(fadetime, transback));

            iTween.MoveTo(this.gameObject, iTween.Hash("y", 260, "time", 0.25, "easeType", "linear"));            
        }
    }
    void OnShop_buttonClick()
    {
        // In life or share mode Gamequitpopup shows and the panel slides down to -900, where
        // GotoShop clears islifeactive.
        if (gameManager.islifeactive || gameManager.issharescreenactive)
        {
            Gamequitpopup.SetActive(true);
            transback.SetActive(false);

            iTween.MoveTo(this.gameObject, iTween.Hash("y", -900, "time",0.25, "easeType", "linear", "oncomplete", "GotoShop", "oncompletetarget", this.gameObject));
        }

        else if (gameManager.iswardrobeactive)
        {
            // In wardrobe mode both this panel and the wardrobe slide up, and OpenShop runs on
            // each completion; its second run repeats the same deactivations.
            shop.SetActive(true);
            StartCoroutine(transparentspritefadout(2.5f, Wardrobeback));
            transback.SetActive(false);

           
            iTween.MoveTo(this.gameObject, iTween.Hash("y", 1100, "time", 0.25, "easeType", "linear", "oncomplete", "OpenShop", "oncompletetarget", this.gameObject));
            iTween.MoveTo(wardrobescene, iTween.Hash("y", 800, "time", 0.25, "easeType", "linear", "oncomplete", "OpenShop", "oncompletetarget", this.gameObject));
        }
        else
        {
            shop.SetActive(true);
            StartCoroutine(transparentspritefadout(.3f, transback));
            // With no oncompletetarget, iTween calls Shopwindow on ATMsceneinplay itself and
            // Closehealthwindow on this object.
            iTween.MoveTo(ATMsceneinplay, iTween.Hash("y", 800, "time",0.25, "easeType", "linear", "oncomplete", "Shopwindow"));
            iTween.MoveTo(this.gameObject, iTween.Hash("y", 1100, "time", 0.25, "easeType", "linear", "oncomplete", "Closehealthwindow"));
        }
           
    }

    void OpenShop()
    {
        wardrobescene.SetActive(false);
        Wardrobeback.SetActive(false);
        this.gameObject.SetActive(false);
        transback.SetActive(false);
    }

    void GotoShop()
    {
        gameManager.islifeactive = false;
        // Parks the panel at y 1100, the height the other exits slide to, before hiding it.
        this.gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 1100, this.gameObject.transform.localPosition.z);
        this.gameObject.SetActive(false);
    }

    void GotoPlayscene()
    {
        // Undoes the pause and joystick disabling done when lives ran out; both tweens in the life
        // branch of OnRevert_buttonClick call it.
        GameObject JoystickOBJ = GameObject.FindWithTag("CF_Joystick");
        JoystickOBJ.transform.GetComponent<TouchController>().enabled = true;
        
        gameManager.gamePause = false;
        this.gameObject.SetActive(false);
        ATMsceneinplay.SetActive(false);
        transback.SetActive(false);
    }
    void Gotowardrobescene()
    {
        this.gameObject.SetActive(false);
        transback.SetActive(false);
        gameManager.iswardrobeactive = false;

    }

    /// <summary>
    /// The ClosepopScene slide below runs only when neither the life nor the wardrobe flag is set,
    /// so it does not replace their slide of the same object.
    /// </summary>
    void OnRevert_buttonClick()
    {
        if (gameManager.islifeactive)
        {
            StartCoroutine(transparentspritefadout(2.5f, transback));
            iTween.MoveTo(this.gameObject, iTween.Hash("y", 1100, "time",0.25, "easeType", "linear", "oncomplete", "GotoPlayscene", "oncompletetarget", this.gameObject));

            iTween.MoveTo(ATMsceneinplay, iTween.Hash("y", 760, "time", 0.25, "easeType", "linear", "oncomplete", "GotoPlayscene", "oncompletetarget", this.gameObject));
        }
        else if(gameManager.iswardrobeactive)
        {
            StartCoroutine(transparentspritefadout(2.5f, transback));
            iTween.MoveTo(this.gameObject, iTween.Hash("y", 1100, "time", 0.25, "easeType", "linear", "oncomplete", "Gotowardrobescene", "oncompletetarget", this.gameObject));

            
        }
        else
        {
            StartCoroutine(transparentspritefadout(2.5f, transback));
            iTween.MoveTo(this.gameObject, iTween.Hash("y", 1100, "time", 0.25, "easeType", "linear", "oncomplete", "ClosepopScene", "oncompletetarget", this.gameObject));
        }
    }

    void Shopwindow()
    { Debug.Log("we are inside the Shopwindow function --->" + transback);
        transback.SetActive(false);
        this.gameObject.SetActive(false);

        Debug.Log("We enter the shopwindow healthscreen");
    }


    /// <summary>
    /// Lowers alpha from 1 to 0 over time seconds, e.g. 0.5 at 1.25 s of a 2.5 s fade, then pins it
    /// at 0.
    /// </summary>
    IEnumerator transparentspritefadout(float time, GameObject aSprGameObject)
    {

        SpriteRenderer bgSprite = null;
        float t = 0.0f;
        while (t < time)
        {
            Debug.Log("the sprite is:" + bgSprite);
            float nt = Mathf.Clamp01(t / time);
            float colorVal = Mathf.Lerp(1f, 0f, nt);
            bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
            bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal);
            yield return null;
            t += tk2dUITime.deltaTime;
        }

        bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, 0f);
    }

    /// <summary>
    /// Raises alpha from 0 to 1 over time seconds on tk2dUITime.deltaTime, then pins it at 1.
    /// </summary>
    IEnumerator transparentspritefadin(float time, GameObject aSprGameObject)
    {

        SpriteRenderer bgSprite = null;
        float t = 0.0f;
        while (t < time)
        {

            float nt = Mathf.Clamp01(t / time);
            float colorVal = Mathf.Lerp(0f, 1f, nt);
            bgSprite = aSprGameObject.GetComponent<SpriteRenderer>();
            bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, colorVal);
            yield return null;
            t += tk2dUITime.deltaTime;
        }

        bgSprite.color = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, 1f);
    }

    void Closehealthwindow()
    {
        transback.SetActive(false);
        ATMsceneinplay.SetActive(false);
        this.gameObject.SetActive(false);
   }
    void ClosepopScene()
    {
       
        this.gameObject.SetActive(false);
        // Only the exit of OnRevert_buttonClick taken when neither flag is set reaches this,
        // clearing IsAtminPlayactive.
        gameManager.IsAtminPlayactive = false;
        transback.SetActive(false);
    }
}
