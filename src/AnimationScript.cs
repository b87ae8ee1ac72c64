/*
 * Starts the main menu: it plays the menu music and reveals three children of this object's third
 * child one after another, at 0, 1.0 and 1.8 seconds. Escape calls MelrovikAds.getExitAd with
 * "MainMenu", and showLevelSelection swaps this menu for the level selector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelderixAdSdk;

//This Script is used to hide the start animtion when the start button is pressed
public class AnimationScript : MonoBehaviour
{

    public GameObject levelSelector;
    public AudioSource mainMenuSound;
    public AudioSource buttonSound;

    private void Start()
    {
        mainMenuSound.Play();
        startAnimation();
    }

   private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MelrovikAds.getExitAd("MainMenu");
        }
    }

    public void startAnimation()
    {
        transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
        StartCoroutine(startOtherAnimations());
    }

    IEnumerator startOtherAnimations()
    {
        yield return new WaitForSeconds(1.0f);
        transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
    }

    public void showLevelSelection()
    {
        mainMenuSound.Stop();
        buttonSound.Play();
        levelSelector.SetActive(true);
        // Deactivating this object also stops the reveal coroutine if it is still waiting.
        gameObject.SetActive(false);
    }
}
