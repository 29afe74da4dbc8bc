/*
 * Counts down a target zone: while the Player stays inside its trigger for five seconds, the
 * shared timer slider fills. Then the GameManager's target counter drops by one and this object
 * destroys itself; leaving early resets the timer.
 */
using UnityEngine;
using UnityEngine.UI;
public class TargetCountScript : MonoBehaviour
{

    private float daltaTime;
    private float TotalWaitTime;
    private bool IsTimeStart;
    private GameObject TargetTimerbar;
    private GameManager gameManager;
    private Slider SliderTimer;

    // Use this for initialization
    void Start ()
    {
        IsTimeStart = false;
        gameManager = FindObjectOfType<GameManager>();
        TargetTimerbar = gameManager.targetWaitTimerbar; 
        // Expects the timer bar's first child to carry the Slider; the same child is shown and
        // hidden as the player enters and exits.
        SliderTimer = TargetTimerbar.transform.GetChild(0).transform.gameObject.GetComponent<Slider>();
        TotalWaitTime = 5f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(IsTimeStart)
        {
            daltaTime = daltaTime+Time.deltaTime;
            if(daltaTime >= TotalWaitTime)
            {
                gameManager.TargetsCounter =  gameManager.TargetsCounter -1;
                IsTimeStart = false;
                TargetTimerbar.transform.GetChild(0).transform.gameObject.SetActive(false);
                SliderTimer.value = 0;
                Destroy(this.gameObject);
               
            }else{
                 // The slider shows progress as a fraction: 2 s into 5 s gives 0.4.
                 SliderTimer.value = daltaTime/TotalWaitTime;
                    
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            IsTimeStart = true;
            TargetTimerbar.transform.GetChild(0).transform.gameObject.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            IsTimeStart = false;
            // Zeroing here means a return restarts the full five seconds.
            daltaTime = 0;
            TargetTimerbar.transform.GetChild(0).transform.gameObject.SetActive(false);
            SliderTimer.value = 0;
        }
    }
}
