/*
 * Runs the character-select screen. Arrow buttons or the scroll area move a strip of eight cards
 * spaced 350 units apart. The select button rounds the strip's offset to a card and stores the
 * matching enum value in SingletonClass.typeofcharacter, then slides over to level select. Update
 * shows each arrow only while more cards lie in that direction. The arrow flags ignore new taps
 * until the 0.15 s MoveBy finishes and isactivescroll re-enables them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UISelectCharacterManager : MonoBehaviour
{
    /// <summary>
    /// Values start at 1, so the card at offset 0 is 1 and each 350 further left adds one.
    /// UIPlaySceneManager builds the PlayerCharacter child name from this number.
    /// </summary>
    enum character
    {
        HeroineAfrican = 1,
        HeroineAmerican,
        HeroineIndian,
        HeroineJapnese,
        HeroAfrican,
        HeroAmerican,
        HeroIndian,
        HeroJapnese,

    };

    SingletonClass gameManager = SingletonClass.GetInstance();
    public GameObject LevelSelect;
    public GameObject transback;
    public tk2dUIScrollableArea scrollbarobj;
    public GameObject leftarrow;  
    public GameObject rightarrow;
    public GameObject homescreen;
    /// <summary>
    /// Strip offset sampled each frame in Update; OnSelectButtonClick rounds and reads it.
    /// </summary>
    Vector3 contenlength;
    Vector3 currentcontentlength;
    public GameObject content;
    float fadetime = 2.5f;
    bool Male = false;
    bool Female = false;

    TextMesh textMesh;
    GameObject trail;
    Vector3 pos;
    /// <summary>
    /// Strip offset when the screen opens; it is restored on leaving so the strip reopens in the
    /// same place.
    /// </summary>
    Vector3 contentpos;
    int characterselected;
    bool canClickLeftArrow=true;
    bool canClickRightArrow=true;

    void OnEnable()
    {
        transback.SetActive(true);

        contentpos = scrollbarobj.contentContainer.transform.localPosition;
        pos = this.gameObject.transform.position;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -73, "time", 0.25f, "easeType", "linear", "oncomplete", "bgactive"));

        // Suit and mask choices are reset to 0 every time the screen opens.
        gameManager.suitid = 0;
        gameManager.maskid = 0;
    }
    
    void Update()
    {
        contenlength = scrollbarobj.contentContainer.transform.localPosition;
        // -2200 lies between the seventh card (-2100) and the eighth (-2450), so the right arrow
        // hides only once the strip is past the seventh card.
        if (contenlength.x <= -2200f)
        {
            rightarrow.SetActive(false);
        }
        else
        {
            rightarrow.SetActive(true);
        }
       

        // The left arrow hides when the offset is above -1, which covers the first card allowing
        // for float drift.
        if (contenlength.x > -1f)
        {                                                 
            leftarrow.SetActive(false);
        }
        else
        {
            leftarrow.SetActive(true);
        }                  
    }

    void OnLeft_ArrowButtonClick()
    {
        if (!canClickLeftArrow)
        {
            return;
        }
        // Both arrows are blocked, so a second tap cannot stack another MoveBy before this one
        // ends.
        canClickRightArrow = false;
        canClickLeftArrow = false;

        // Moves the content by one card width; easeOutBack overshoots slightly before settling at
        // the new offset.
        iTween.MoveBy(content, iTween.Hash("x", 350, "easeType", "easeOutBack", "time", 0.15, "oncomplete", "isactivescroll", "oncompletetarget", this.gameObject));
    }

    void OnRight_ArrowButtonClick()
    {
        if (!canClickRightArrow)
        {
            return;
        }
        canClickRightArrow = false;
        canClickLeftArrow = false;

        iTween.MoveBy(content, iTween.Hash("x", -350, "easeType", "easeOutBack", "time", 0.15, "oncomplete", "isactivescroll", "oncompletetarget", this.gameObject));
    }

    void isactivescroll()
    {
        Debug.Log("is scroll is active:----->>>>");
        canClickLeftArrow = true;
        canClickRightArrow = true;
    }

    void OnBackButtonClick()
    {
        // Slides the home screen in and this screen out to x 1150, fading the backdrop;
        // Characteractivehome hides this screen when the home tween ends.
        homescreen.SetActive(true);
        StartCoroutine(transparentspritefadout(fadetime,transback));
        iTween.MoveTo(homescreen, iTween.Hash("x", 0, "time", 0.25f, "easeType", "linear", "oncomplete", "Characteractivehome", "oncompletetarget", this.gameObject));
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 1150, "time", 0.25f, "easeType", "linear", "oncomplete", "active1", "oncompletetarget", this.gameObject));
    }

    void Characteractivehome()
    {
        this.gameObject.SetActive(false);
        transback.SetActive(false);
        // Restores the opening strip offset so the next visit starts from the same card.
        scrollbarobj.contentContainer.transform.localPosition = contentpos;
    }
    void ActiveLevel()
    {
        // Parks the screen at x -1200, its select tween target, before hiding it and restoring the
        // strip.
        this.gameObject.transform.position = new Vector3(-1200, pos.y, pos.z);
        this.gameObject.SetActive(false);
        scrollbarobj.contentContainer.transform.localPosition = contentpos;
    }

    void OnSelectButtonClick()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -1200, "time", 0.25f, "easetype", "linear", "oncomplete", "ActiveLevel", "oncompletetarget", this.gameObject));
        LevelSelect.SetActive(true);
  
        // The offset is taken to the nearest card, a multiple of 350, e.g. -1050 is the fourth
        // card, so a tap while the strip is still moving selects the card it is nearest.
        contenlength.x = Mathf.Round(contenlength.x / 350) * 350;
        // An offset that rounds past -2450, e.g. -2800, matches no branch and leaves
        // typeofcharacter unchanged.
        if (contenlength.x == 0)
        {
            gameManager.typeofcharacter = (int)character.HeroineAfrican;
        }

        else if (contenlength.x == -350)
        {
            gameManager.typeofcharacter = (int)character.HeroineAmerican;

            Debug.Log("we Selected :" + character.HeroineAmerican);
        }
        else if (contenlength.x == -700)
        {
            gameManager.typeofcharacter = (int)character.HeroineIndian;

            Debug.Log("we Selected :" + character.HeroineIndian);
        }
        else if (contenlength.x == -1050)
        {
            gameManager.typeofcharacter = (int)character.HeroineJapnese;

            Debug.Log("we Selected :" + character.HeroineJapnese);
        }
        else if (contenlength.x == -1400)
        {
            gameManager.typeofcharacter = (int)character.HeroAfrican;

            Debug.Log("we Selected :" + character.HeroAfrican);
        }

        else if (contenlength.x == -1750)
        {
            gameManager.typeofcharacter = (int)character.HeroAmerican;

            Debug.Log("we Selected :" + character.HeroAmerican);
        }
        else if (contenlength.x == -2100)
        {
            gameManager.typeofcharacter = (int)character.HeroIndian;

            Debug.Log("we Selected :" + character.HeroIndian);
        }
        else if (contenlength.x == -2450)
        {
            gameManager.typeofcharacter = (int)character.HeroJapnese;
            
            Debug.Log("we Selected :" + character.HeroJapnese);
        }
   }
               
    /// <summary>
    /// Lowers alpha from 1 to 0 over time seconds, e.g. 0.5 halfway through, then pins it at 0.
    /// </summary>
    IEnumerator transparentspritefadout(float time, GameObject aSprGameObject)
    {
        SpriteRenderer bgSprite = null;
        float t = 0.0f;
        while (t < time)
        {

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
    /// Raises alpha from 0 to 1 over time seconds, then pins it at 1.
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

    /// <summary>
    /// Shows level select and hides the backdrop.
    /// </summary>
    void active()
    {
        LevelSelect.SetActive(true);
        transback.SetActive(false);
    }
}
