/*
 * Drives an enemy vehicle with a NavMeshAgent at speed 8 toward attackpoint. Once within 1 unit it
 * switches to firing. It turns its gun toward the object tagged "Enemy" and spawns a bullet every
 * firingrate seconds with random spread. bulethit applies damage, shows engine smoke at 40 health
 * or less, and at zero or below spawns an explosion and destroys the vehicle.
 */
using UnityEngine;
using UnityEngine.AI;


public class enemycar : MonoBehaviour
{
    public GameObject firingposition;
    public GameObject bullet;
    public GameObject firingpositionmain;
    public GameObject attackpoint;
    public GameObject cargun;
    public GameObject enginesmoke;
    public GameObject explosion;
    bool dead;
    public float health = 100;
    public float accuracy;
    public float timer;
    public float firingrate = 1;
    GameObject target;
    public enum CurrentState { firing, moving };
    
    CurrentState state = CurrentState.moving;

    void Start()
    
    {
        // The vehicle's target is the first object tagged "Enemy", found once at Start.
        target = GameObject.FindGameObjectWithTag("Enemy");
        state = CurrentState.moving;
        gameObject.GetComponent<NavMeshAgent>().SetDestination(attackpoint.transform.position);
        gameObject.GetComponent<NavMeshAgent>().speed =8;
    }

   
    void Update()
    {
        if (!dead)
        { 

            if (state == CurrentState.moving)
            {
                if (Vector3.Distance(transform.position, attackpoint.transform.position) < 1)
                {
                    state = CurrentState.firing;
                } 
                
            }
            {
                if (state == CurrentState.firing)
                {
                    Vector3 dir = target.transform.position - transform.position;
                    dir.y = 0;
                    // The turn starts from the vehicle body's rotation, not the gun's. The step
                    // limit is Time.time * 2 degrees, which grows over the session; at 10 seconds
                    // it allows up to 20 degrees.
                    cargun.transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir), (Time.time * 2));
                    timer += Time.deltaTime;
                    // The timer collects frame time and resets on each shot, so a firingrate of 1
                    // gives about one shot per second.
                    if (timer > firingrate)
                    {
                        timer = 0;
                        fireray();
                    }
                }
            }
        }
    }

    public void fireray()
    {
        firingpositionmain.transform.LookAt(GameObject.FindWithTag("Enemy").transform);
        firingposition.transform.Rotate(Random.Range(-accuracy, accuracy), Random.Range(-accuracy, accuracy), 0);
         Instantiate(bullet, firingposition.transform.position, firingposition.transform.rotation);
         firingposition.transform.localEulerAngles = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// Example: from 100 health, two hits of 30 leave 40 and turn on the smoke. A third hit brings
    /// health below zero and destroys the vehicle.
    /// </summary>
    public void bulethit(Vector3 hit, float damage)
    {
        health -= damage;
        if (health <= 40)
        {
            enginesmoke.SetActive(true);
        }
        if (health <= 0 && !dead)
        {
            
            GameObject explosionObj = Instantiate(explosion,transform.position,Quaternion.identity);
            explosionObj.transform.parent = null;
            dead = true;
            Destroy(gameObject);
        }
  
    }       
}
