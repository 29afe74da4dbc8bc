/*
 * Moves a unit along its Simple Waypoint System spline and pauses it for a random time near each
 * waypoint child of the path container. When the unit has passed the last child, it stops the
 * spline and, depending on the selected level, shows the completion button, lowers the count of
 * protected allies still to arrive, or ends the game, once. While the game state is not GamePlay it
 * holds the spline paused and resumes it once play returns. All waypoint checks stop after the
 * unit is found destroyed or dead.
 */
using UnityEngine;

public class MovementScript : MonoBehaviour {

    public GameObject WayPointsparent;
    /// <summary>
    /// Index of the next waypoint child to pause at. It starts at 1, so child 0 never causes a
    /// pause.
    /// </summary>
    private int Stoppoints;
    private float distanceOfPoint;
    private GameManager gameManager;
    /// <summary>
    /// Set once the unit is destroyed or dead. After that Update skips all waypoint and outcome
    /// checks.
    /// </summary>
    private bool oneTime;
    public bool IsAlly;
    /// <summary>
    /// Records that the spline was paused because the game was not in GamePlay, so Resume is called
    /// only once when play returns, and not for a unit found destroyed or dead.
    /// </summary>
    private bool shouldMove;

    public float MinStayValue = 2;
    public float MaxStayValue = 5;

    private int currentLevel;

    // Use this for initialization
    void Start () {

        Stoppoints = 1;

        gameManager = FindObjectOfType<GameManager>();

        // When no container is assigned in the inspector, the splineMove's own path container is
        // used. If neither exists, Update disables this script.
        if (WayPointsparent == null && gameObject.GetComponent<SWS.splineMove>() && gameObject.GetComponent<SWS.splineMove>().pathContainer != null)
        {
            WayPointsparent = gameObject.GetComponent<SWS.splineMove>().pathContainer.transform.gameObject;
        }

        currentLevel = MainMenuManagerNew.SelectedLevel;


    }
	
	// Update is called once per frame
	void Update () {

        if (WayPointsparent == null)
        {
            gameObject.GetComponent<MovementScript>().enabled = false;
            return;
        }

        if (gameManager.CurrentGameState != GameManager.GameState.GamePlay)
        {
            gameObject.GetComponent<SWS.splineMove>().Pause(0f);
            // This runs on every frame outside GamePlay. Setting the flag guarantees the resume
            // below runs on the first frame back in play.
            shouldMove = true;
            return;
        }


        if (shouldMove && !oneTime)
        {
            gameObject.GetComponent<SWS.splineMove>().Resume();
            shouldMove = false;
        }
        

        if (oneTime)
        {
            print("One time ");
        }

        if (!oneTime)
        {
            // Example with 4 children: the unit pauses near children 1, 2 and 3. Once Stoppoints
            // reaches 4, this test fails and the end-of-path branch runs.
            if (WayPointsparent.transform.childCount > Stoppoints)
            {
                distanceOfPoint = Vector3.Distance(transform.position, WayPointsparent.transform.GetChild(Stoppoints).transform.position);
                // The stop radius is drawn again each frame, anywhere from 1 to 2 units.
                if (distanceOfPoint<Random.Range(1.0f,2.0f))
                {
                    gameObject.GetComponent<SWS.splineMove>().Pause(0f);
                    // The index advances before the delayed resume is scheduled, so the same
                    // waypoint cannot trigger a second pause on the next frame.
                    Stoppoints++;
                    Invoke("StartMove", Random.Range(MinStayValue, MaxStayValue));
                }
            }
            else
            {
                GetComponent<SWS.splineMove>().Stop();
                enabled = false;
                if (IsAlly)
                {
                    // Level outcomes: on levels 11, 12 and 15 an ally reaching the end shows the
                    // completion button. On level 17 each ProtectMe ally lowers
                    // MinimumAlliesReachTarget. On level 16 an enemy tank reaching the end sets
                    // isGameOver.
                    if (currentLevel == 11 || currentLevel==12 || currentLevel==15)
                    {

                        if (gameObject.GetComponent<AlliesScript>())
                        {
                            gameManager.GameCompleteButton.SetActive(true);
                        }

                    }
                    
                    else if (currentLevel == 17)
                    {
                        if (gameObject.GetComponent<AlliesScript>())
                        {
                            
                            if (gameObject.GetComponent<AlliesScript>().ProtectMe)
                            {
                                gameManager.MinimumAlliesReachTarget--;
                            }
                            
                        }
                    }
                }
                else
                {
                    if (currentLevel == 16)
                    {
                        if (gameObject.GetComponent<EnemyTankAI>())
                        {
                            gameManager.isGameOver = true;
                        }
                    }
                }

            }
            if (!IsAlly)
            {
                // Non-allies must carry EnemyTankAI, because its component is read here without a
                // null check.
                if (GetComponent<EnemyTankAI>().isDestroyed)
                {
                    oneTime = true;
                    gameObject.GetComponent<SWS.splineMove>().Pause(0f);
                }
            }
            else
            {
                if (gameObject.GetComponent<AlliesScript>())
                {
                    if (!gameObject.GetComponent<AlliesScript>().IsAlive)
                    {
                        gameObject.GetComponent<SWS.splineMove>().Pause(0f);
                        oneTime = true;
                    }
                }
                
            }
        }

    }

    /// <summary>
    /// Called through Invoke after the random stay time from MinStayValue to MaxStayValue. A unit
    /// found destroyed or dead meanwhile stays where it is.
    /// </summary>
    void StartMove()
    {
        if (!oneTime)
            gameObject.GetComponent<SWS.splineMove>().Resume();
    }

}
