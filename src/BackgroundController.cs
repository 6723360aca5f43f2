/*
 * Scrolls a background strip downward at a speed chosen from PlayerController.globalSpeed and
 * wraps it from y = -16 back to 16. Once BgSwitch is called, a timed BgChange sequence raises one
 * flag per biome over 260 seconds, switches snow particles and the shared winter flag, and reports
 * an achievement. Each flag is consumed at the next wrap, where a coroutine swaps the textures of
 * the three renderers in steps timed by the scroll speed. A globalSpeed of 0 stops the scroll and
 * every running coroutine, including the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundController : MonoBehaviour { 

    public float speed;         
    private float moveBg;

    private Transform _tr;

    public Texture[] backgrounds;   
    public GameObject snowParticles;

    public Renderer _rend1;
    public Renderer _rend2;
    public Renderer _rend3;

    public PlayServicesController _gpg; 

    // Use this for initialization
    void Start ()
    {
        // The sequence stays idle until BgSwitch sets canSwitch, and the winter flag and snow are
        // reset for a new run.
        canSwitch = false;
        PlayerController.winter = false;
        snowParticles.SetActive(false);

        _tr = transform;

        // All three renderers start on texture 0, which ChangeSandCor restores at the end of a
        // cycle.
        _rend1.material.mainTexture = backgrounds[0];   
        _rend2.material.mainTexture = backgrounds[0];
        _rend3.material.mainTexture = backgrounds[0];
        
        changeGreen = false;
        changeYellow = false; 
        changeWhite = false; 
        changeExtraWhite = false; 
        changeSand = false; 
    }
    
    private bool changeGreen;
    private bool changeYellow;
    private bool changeWhite;
    private bool changeExtraWhite;
    private bool changeSand;

    private bool canSwitch;

    // Update is called once per frame
    void Update () {

        if (canSwitch)
        {
            // BgChange clears canSwitch before its first wait, so only one sequence starts, and it
            // sets the flag again at its end so the cycle repeats.
            StartCoroutine(BgChange());      
        }

        if (PlayerController.globalSpeed == 0)  
        {
            speed = 0;

            // This halts the biome sequence and any texture swap partway through; canSwitch stays
            // false, so the sequence does not restart unless BgSwitch is called again.
            StopAllCoroutines();  
        }
        if (PlayerController.globalSpeed == 1)  
        {
            speed = 12; 
        }
        if (PlayerController.globalSpeed == 2)  
        {
            speed = 22; 
        }
    }

    private void BgSwitch()
    {
        canSwitch = true; 
    }

    void LateUpdate()
    {
        // Example: at speed 12 and 60 frames per second the strip moves 0.2 units per frame, so
        // the 32-unit lap takes about 2.7 seconds.
        moveBg = speed * Time.deltaTime;   
        _tr.Translate(Vector3.down * moveBg, Space.World);

        // The biome flags are checked only here, so a change always waits for the next wrap.
        if (_tr.position.y <= -16)
        {
            if (changeGreen)
            {
                StartCoroutine(ChangeGreenCor()); 
            }
            if (changeYellow)
            {
                StartCoroutine(ChangeYellowCor()); 
            }
            if (changeWhite)
            {
                StartCoroutine(ChangeWhiteCor()); 
            }
            if (changeExtraWhite)
            {
                StartCoroutine(ChangeExtraWhiteCor()); 
            }
            if (changeSand)
            {
                StartCoroutine(ChangeSandCor()); 
            }

            // Only y jumps, with x and z kept; any overshoot below -16 is dropped.
            _tr.position = new Vector3(_tr.position.x, 16, _tr.position.z);   
        }
    }

    IEnumerator BgChange()
    {
        canSwitch = false;

        yield return new WaitForSeconds(45);
        // Counted from the start of the sequence: green at 45 s, yellow at 110 s, white at 175 s,
        // snow on at 177 s, extra white at 222 s, winter at 225 s, and sand with snow and winter
        // off at 260 s.
        changeGreen = true;

        yield return new WaitForSeconds(65);
        changeYellow = true;

        yield return new WaitForSeconds(65);
        changeWhite = true;
        _gpg.AchievmentTen();

        yield return new WaitForSeconds(2);
        snowParticles.SetActive(true);

        yield return new WaitForSeconds(45);
        changeExtraWhite = true;

        yield return new WaitForSeconds(3);
        PlayerController.winter = true;
        yield return new WaitForSeconds(35);
        snowParticles.SetActive(false);
        changeSand = true;
        PlayerController.winter = false;
        canSwitch = true;
    }



    IEnumerator ChangeGreenCor()
    {
        changeGreen = false;   

        // Renderer 1 gets the transition texture first, then renderer 2 gets the new biome
        // texture, and finally renderers 1 and 3 get it too.
        _rend1.material.mainTexture = backgrounds[1];  
        // Any speed other than exactly 12, such as 22, halves both waits: 0.25 s and 1 s instead
        // of 0.5 s and 2 s.
        if(speed == 12)    
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);   
        }
        _rend2.material.mainTexture = backgrounds[2];  
        if (speed == 12)
        {
            yield return new WaitForSeconds(2);
        }
        else
        {
            yield return new WaitForSeconds(1);   
        }
        _rend1.material.mainTexture = backgrounds[2];   
        _rend3.material.mainTexture = backgrounds[2]; 
    }

    /// <summary>
    /// Same steps as ChangeGreenCor, using textures 3 and 4.
    /// </summary>
    IEnumerator ChangeYellowCor()
    {
        changeYellow = false;   
        
        _rend1.material.mainTexture = backgrounds[3];  
        if (speed == 12)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);   
        }
        _rend2.material.mainTexture = backgrounds[4];
        if (speed == 12)
        {
            yield return new WaitForSeconds(2);
        }
        else
        {
            yield return new WaitForSeconds(1);  
        }
        _rend1.material.mainTexture = backgrounds[4];
        _rend3.material.mainTexture = backgrounds[4];
    }

    /// <summary>
    /// Same steps as ChangeGreenCor, using textures 5 and 6.
    /// </summary>
    IEnumerator ChangeWhiteCor()
    {
        changeWhite = false;   
        
        _rend1.material.mainTexture = backgrounds[5];  
        if (speed == 12)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);   
        }
        _rend2.material.mainTexture = backgrounds[6];  
        if (speed == 12)
        {
            yield return new WaitForSeconds(2);
        }
        else
        {
            yield return new WaitForSeconds(1);   
        }
        _rend1.material.mainTexture = backgrounds[6];
        _rend3.material.mainTexture = backgrounds[6];
    }
    
    /// <summary>
    /// Same steps as ChangeGreenCor, using textures 7 and 8.
    /// </summary>
    IEnumerator ChangeExtraWhiteCor()
    {
        changeExtraWhite = false;  
        
        _rend1.material.mainTexture = backgrounds[7];   
        if (speed == 12)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);   
        }
        _rend2.material.mainTexture = backgrounds[8];   
        if (speed == 12)
        {
            yield return new WaitForSeconds(2);
        }
        else
        {
            yield return new WaitForSeconds(1);   
        }
        _rend1.material.mainTexture = backgrounds[8];
        _rend3.material.mainTexture = backgrounds[8];
    }

    /// <summary>
    /// Same steps, with texture 9 as the transition and texture 0 to close the cycle.
    /// </summary>
    IEnumerator ChangeSandCor()
    {
        changeSand = false;   

        _rend1.material.mainTexture = backgrounds[9];  
        if (speed == 12)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.25f);   
        }
        _rend2.material.mainTexture = backgrounds[0];  
        if (speed == 12)
        {
            yield return new WaitForSeconds(2);
        }
        else
        {
            yield return new WaitForSeconds(1); 
        }
        _rend1.material.mainTexture = backgrounds[0];
        _rend3.material.mainTexture = backgrounds[0];
    }
}
