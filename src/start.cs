using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class start : MonoBehaviour
{
    public Animator animator, t1, t2, headphones;
    public AudioSource music;

    private float lerpTime = 3f;
    private float currentLerpTime;
    private bool exiting;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (exiting){
            currentLerpTime += Time.deltaTime;
            // Clamping keeps perc at most 1, so the volume ends at 0 and stays there.
            if (currentLerpTime > lerpTime) {
                currentLerpTime = lerpTime;
            }

            // Example: 1.5 s into the 3 s fade gives perc 0.5 and volume 0.5.
            float perc = currentLerpTime / lerpTime;
            
            music.volume = Mathf.Lerp(1, 0, perc);
        }
    }

    IEnumerator StartGame(){
        exiting = true;

        animator.SetTrigger("obscure");

        // Waiting lerpTime (3 s) lets the music fall silent before the disclaimer shows; the
        // scene loads 8 s after start.
        yield return new WaitForSeconds(lerpTime);
        t1.SetTrigger("disclaimer");
        t2.SetTrigger("disclaimer");
        headphones.SetTrigger("disclaimer");

        yield return new WaitForSeconds(5);
        SceneManager.LoadScene("main");
    }

    public void StartGame2(){
        StartCoroutine(StartGame());
    }
}
