/*
 * Runs the tutorial as a numbered sequence of steps held in IndexToActivePanel, starting at 0.
 * Each call to OnPannelCloseBtnClick advances one step and reconfigures panels, buttons, arrows
 * and objectives for it. Some steps wait for a UI button, while Update polls a completion
 * condition for steps 2, 5, 9, 11 and 12 and advances on its own, mostly after an Invoke delay.
 * IsFunctionCalledWating keeps a delayed advance from being scheduled again on every frame while
 * it is pending. The last step stores a tutorial-done flag and loads another scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialManager : MonoBehaviour {


    public GameManager gameManager;
    public Transform  PositionToCheckPosts;
    public ValuesSettingScript valuesSettingScript;
    private HeliWeapons heliWeapons;
    public Text GeneralMessageTxt;

    public GameObject gamePlaypanel, CalibrationPanel, GeneralMessagePanel, ButtonHelpPanel1, ButtonHelpPanel2, 
    RingObj, ClickToCompleteBox, objective1, Objective2, Objective3, Objective4, bulletFireButton, 
    BombFireButton, MissileFireButton, buyMoreMissilesPanel, boostBtn, forwardBtnArrow, 
    NitroBtnArrow, BulletFireArrow,BombFireArrow, missileFireArrow, loadingPanel, ForwardBtnObj,
    NitroBtnObj, TiltIconAniObj, HeliDirectionArrow,buyMissileArrow;

    private GameObject player;
    /// <summary>
    /// Set when a delayed advance or the buy-missile panel has been scheduled; steps 9, 11 and 12
    /// and buyMoreMissiles clear it again.
    /// </summary>
    private bool IsFunctionCalledWating;
    /// <summary>
    /// Current step; it stays 0 until the first close-button press moves it to 1.
    /// </summary>
    private int IndexToActivePanel;
    /// <summary>
    /// Shared message text, written to GeneralMessageTxt after every step change; steps that don't
    /// set it keep showing the previous step's text.
    /// </summary>
    private string MessageString;

    // Use this for initialization
    void Start () {

        CalibrationPanel.SetActive(true);
        gamePlaypanel.SetActive(false);
        GeneralMessagePanel.SetActive(false);
        ButtonHelpPanel1.SetActive(false);
        ButtonHelpPanel2.SetActive(false);
        ClickToCompleteBox.SetActive(false);
        objective1.SetActive(false);
        Objective2.SetActive(false);
        Objective4.SetActive(false);
        
        player = GameObject.FindGameObjectWithTag("Player");
        heliWeapons = FindObjectOfType<HeliWeapons>();
        
        boostBtn.SetActive(false);
        forwardBtnArrow.SetActive(false);
        NitroBtnArrow.SetActive(false);
        BulletFireArrow.SetActive(false);
        BombFireArrow.SetActive(false);
        missileFireArrow.SetActive(false);
        IsFunctionCalledWating = false;
        HeliDirectionArrow.SetActive(false);
    }
	
    /// <summary>
    /// Keeps the player's Crosshair enabled exactly while the gameplay panel is active, writing
    /// only when the two disagree.
    /// </summary>
    private void LateUpdate()
    {
        if(gamePlaypanel.activeSelf)
        {
            if(!player.GetComponent<Crosshair>().enabled)
            { 
                player.GetComponent<Crosshair>().enabled = true;
            }
        }else{
            if(player.GetComponent<Crosshair>().enabled)
            { 
                 player.GetComponent<Crosshair>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Runs from a delayed Invoke in step 9; the activeSelf check keeps a second call from stopping
    /// the helicopter again.
    /// </summary>
    private void buyMissielPnlActive()
    {
        if(!buyMoreMissilesPanel.activeSelf)
        {
            buyMoreMissilesPanel.SetActive(true);
            stopTheHeli();
            gamePlaypanel.SetActive(false);
        }
    }
    
	void Update () {
		
        switch(IndexToActivePanel)
        {
            case 2:
                    // Step 2 ends once RingObj has no children left; it advances first and then
                    // moves the player to PositionToCheckPosts for step 3.
                    if(RingObj.transform.childCount <= 0)
                    {
                        OnPannelCloseBtnClick();
                        player.transform.position = PositionToCheckPosts.position;
                        player.transform.rotation = PositionToCheckPosts.rotation;
                    }
                    break;

            case 5:
                    // Step 5 waits until the counted check posts reach the GameManager total, then
                    // advances 1.5 s later.
                    if(valuesSettingScript.getNumberOfCheckPosts() >= gameManager.totalCheckPosts && !IsFunctionCalledWating)
                    {
                        // Invoke looks the method up by name, so renaming OnPannelCloseBtnClick or
                        // the other invoked methods breaks these delayed calls without a compile
                        // error.
                        Invoke("OnPannelCloseBtnClick",1.5f);
                        IsFunctionCalledWating = true;
                        print("there");
                    }
                    break;
            case 9:
                    print ("waiting for missile to finish");
                    // The empty-missile check comes first, so it wins when both conditions hold.
                    // With the medium rockets used up, the buy panel opens after 2 s and the step
                    // holds until buyMoreMissiles refills them and clears the guard. With the
                    // tanks reaching their total, step 10 follows after 2 s.
                    if(heliWeapons.RocketsMedium <= 0 && !IsFunctionCalledWating)
                    {
                        Invoke("buyMissielPnlActive",2);
                        IsFunctionCalledWating = true;
                    }else if(valuesSettingScript.getNumberOfTanks() >= gameManager.totalTanks && !IsFunctionCalledWating)
                    {
                        IsFunctionCalledWating = true;
                        Invoke("OnPannelCloseBtnClick",2);
                    }
                    break;
            case 11: 
                        // Step 11 advances 1 s after GameManager reports no required supplies
                        // left.
                        if(gameManager.RequiredSupples<=0 && !IsFunctionCalledWating)
                        {
                            IsFunctionCalledWating = true;
                            Invoke("OnPannelCloseBtnClick",1);
                        }
                        break;
            case 12:
                        // Step 12 needs both the warship and enemy helicopter counts to reach
                        // their totals before advancing.
                        if(valuesSettingScript.getNumberOfWarships() >= gameManager.TotalWarships && valuesSettingScript.GetNumberOfEnemyHeli() >= gameManager.TotalEnemiesHeli && !IsFunctionCalledWating)
                        {
                            Invoke("OnPannelCloseBtnClick",1.5f);
                            IsFunctionCalledWating = true;
                        }
                        break;
           
            
        }
    }

    /// <summary>
    /// Advances one step and applies that step's UI state; it is called by close buttons, by
    /// Update's polls and by itself, and ends by copying MessageString into the message text.
    /// </summary>
    public void OnPannelCloseBtnClick()
    {
        IndexToActivePanel++;
        print("index    "+IndexToActivePanel);
        switch(IndexToActivePanel)
        {
            case 1:         GeneralMessagePanel.SetActive(true);
                            MessageString = "Try to move and get all stars, Arrow will help you.";
                            bulletFireButton.SetActive(false);
                            BombFireButton.SetActive(false);
                            break;
                            
            case 2:         GeneralMessagePanel.SetActive(false);
                            forwardBtnArrow.SetActive(false);
                            TiltIconAniObj.SetActive(true);
                            NitroBtnObj.SetActive(false);
                            gameManager.CurrentGameState = GameManager.GameState.GamePlay;
                            ButtonHelpPanel1.SetActive(false);
                            gamePlaypanel.SetActive(true);
                          
                            // Seven seconds later, TiltIconAnimDisable hides the tilt hint and
                            // shows the forward button with its arrow.
                            Invoke("TiltIconAnimDisable",7);
                            break;
            
            case 3:         NitroBtnArrow.SetActive(false);
                            ButtonHelpPanel2.SetActive(true);
                            gamePlaypanel.SetActive(false);
                            ForwardBtnObj.SetActive(true);
                            NitroBtnObj.SetActive(true);
                            // Halts the helicopter while the help panel replaces the gameplay
                            // panel.
                            stopTheHeli();
                            break;
            
            case 4:         MessageString = "Tapping the attack button to destroy targeted enemy. Try destroying watchtowers"; 
                            GeneralMessagePanel.SetActive(true);
                            ButtonHelpPanel2.SetActive(false);
                            bulletFireButton.SetActive(true);
                            break;

            case 5:         objective1.SetActive(true);
                            GeneralMessagePanel.SetActive(false);
                            gamePlaypanel.SetActive(true);
                            BulletFireArrow.SetActive(true);
                            BombFireButton.SetActive(false);
                            break;

           case 6:          GeneralMessagePanel.SetActive(false);
                            BombFireArrow.SetActive(false);
                            stopTheHeli();
                            MessageString = "Outstanding! \n Looks like you're a natural when it comes to flying helicopters. Looking forward to your performance.";
                            GeneralMessagePanel.SetActive(true);
                            gamePlaypanel.SetActive(false);
                            objective1.SetActive(false);
                            stopTheHeli();
                            // Steps 6 and 7 advance again at once: a call reaching 6 runs 7 and
                            // then 8 before returning, so the tutorial settles on step 8's panel
                            // and message.
                            OnPannelCloseBtnClick();
                            break;

            case 7:         GeneralMessagePanel.SetActive(false);
                            ClickToCompleteBox.SetActive(true);
                            OnPannelCloseBtnClick();
                            break;

            case 8:         ClickToCompleteBox.SetActive(false);
                            GeneralMessagePanel.SetActive(true);
                            MessageString = "Lets go to the battle field to test the equipped missiles. \n Try to distroy the tanks with guided missiles.";
                            break;

            case 9:         missileFireArrow.SetActive(true);
                            bulletFireButton.SetActive(false);
                            BombFireButton.SetActive(false);
                            MissileFireButton.SetActive(true);
                            heliWeapons.IsMidiumMissile = true;
                            // Step 9 arms exactly three medium missiles; Update watches this count
                            // to decide between the buy panel and finishing the step.
                            heliWeapons.RocketsMedium = 3;
                            GeneralMessagePanel.SetActive(false);
                            gamePlaypanel.SetActive(true);
                            Objective2.SetActive(true);
                            // Clears the guard left set by step 5, so step 9's own checks can
                            // schedule.
                            IsFunctionCalledWating = false;
                            break;
            case 10:        GeneralMessagePanel.SetActive(false);
                            stopTheHeli();
                            Objective2.SetActive(false);
                            gamePlaypanel.SetActive(false);
                            stopTheHeli();
                            GeneralMessagePanel.SetActive(true);
                            MessageString = "Excellent!. Now attack the enemy base with missiles, bombs and machine gun. \n Destroy them and collect the mission plan." ;

                            break;
            case 11:        GeneralMessagePanel.SetActive(false);
                            gamePlaypanel.SetActive(true);
                            bulletFireButton.SetActive(true);
                            BombFireButton.SetActive(true);
                            MissileFireButton.SetActive(true);
                            Objective3.SetActive(true);
                            IsFunctionCalledWating = false;
                            break;

            case 12:        GeneralMessagePanel.SetActive(false);
                            Objective3.SetActive(false);
                            gamePlaypanel.SetActive(true);
                            GeneralMessagePanel.SetActive(false);
                            CalibrationPanel.SetActive(false);
                            Objective4.SetActive(true);
                            IsFunctionCalledWating = false;
                            break;

            case 13:        GeneralMessagePanel.SetActive(false);
                            gamePlaypanel.SetActive(false);
                            GeneralMessagePanel.SetActive(true);
                            Objective4.SetActive(false);
                            MessageString = "Your training is complete. Lets get back to game.";
                            stopTheHeli();
                            // Saved before the final step, so the flag is on disk as soon as the
                            // training is reported complete.
                            PlayerPrefs.SetInt("tutorial",1);
                            PlayerPrefs.Save();
                            break;

             case 14:        GeneralMessagePanel.SetActive(false);
                             loadingPanel.SetActive(true);
                             // Loads the scene two build indices earlier, for example from index 4
                             // to 2; this depends on the scene order in the build settings.
                             SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 2); 
                            break;

        }
        GeneralMessageTxt.text = MessageString;

    }
    /// <summary>
    /// Refills to eight medium missiles, closes the buy panel and clears the guard so step 9's
    /// checks run again.
    /// </summary>
    public void buyMoreMissiles()
    {
        heliWeapons.RocketsMedium = 8;
        buyMoreMissilesPanel.SetActive(false);
        gamePlaypanel.SetActive(true);
        IsFunctionCalledWating = false;
        buyMissileArrow.SetActive(false);
    }
    /// <summary>
    /// Clears the helicopter's nitro, forward and backward flags, and passes three button codes to
    /// GameManager.OnBtnClick.
    /// </summary>
    private void stopTheHeli()
    {
        player.GetComponent<HeliController>().IsNitro = false; 
        player.GetComponent<HeliController>().IsForward = false;
        player.GetComponent<HeliController>().isBackword = false;
        gameManager.OnBtnClick(18);
        gameManager.OnBtnClick(8);
        gameManager.OnBtnClick(21);

    }

    /// <summary>
    /// Hides a hint arrow when its button is used; codes 1 to 5 map to forward, nitro, bullet, bomb
    /// and missile, and other codes do nothing.
    /// </summary>
    public void OnHideBtn(int BtnNumber)
    {
         switch(BtnNumber)
         { 
             case 1:        forwardBtnArrow.SetActive(false);
                            HeliDirectionArrow.SetActive(true);
                            break;
             case 2:        NitroBtnArrow.SetActive(false);
                            break;
             // Only the first bullet press, while its arrow is still up, schedules the bomb hint 8
             // s later; later presses find the arrow hidden.
             case 3:        if(BulletFireArrow.activeSelf)
                            {
                                Invoke("BombFireArrowTrue",8);
                            }
                             BulletFireArrow.SetActive(false);
                            break;
             case 4:        BombFireArrow.SetActive(false);
                            break;
             case 5:        missileFireArrow.SetActive(false);
                            break;
         }
    }

    private void TiltIconAnimDisable()
    {
        TiltIconAniObj.SetActive(false);
        forwardBtnArrow.SetActive(true);
        ForwardBtnObj.SetActive(true);
    }

    private void nitroBtnArrowTrue()
    {
        stopTheHeli();
        NitroBtnObj.SetActive(true);
        ForwardBtnObj.SetActive(false);
        NitroBtnArrow.SetActive(true);
    }

    /// <summary>
    /// Swaps the bullet button for the bomb button and its arrow, then brings the bullet button
    /// back 8 s later, so both are shown about 16 s after the first bullet press.
    /// </summary>
    private void BombFireArrowTrue()
    {
         bulletFireButton.SetActive(false);
        gameManager.OnBtnClick(8);
         BombFireButton.SetActive(true);
         BombFireArrow.SetActive(true);
        Invoke("bulletFireButtonTrue",8);

    }

    private void bulletFireButtonTrue()
    {
        bulletFireButton.SetActive(true);
    }
}
