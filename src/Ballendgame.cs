/*
 * Launches the ball once after a fixed-step delay, tracks which side last touched it by collision
 * layer, and ends the round when it hits a layer-11 or layer-8 object unless the opposing side
 * holds it. Ending a round sets STOP, freezes the two bodies found by name in Start, shows
 * EndMessage and starts the timeToReset countdown, which FixedUpdate turns into a scene reload.
 */
using UnityEngine;

public class Ballendgame : MonoBehaviour
{
    public CircleCollider2D collision;
    public GameObject EndMessage;
    public Rigidbody2D rbjoueur1;
    public Rigidbody2D rbjoueur2;
    public bool STOP = false;
    /// <summary>
    /// Any value of 1 or less means no countdown; a round end sets it to 200.
    /// </summary>
    public int timeToReset = 1;
    public int timeToActivate = 0;
    public Vector2 FirstGo;
    public Rigidbody2D rb;
    public GameObject ballPlosion;
    public int BallPossess = 0;

    // Start is called before the first frame update
    void Start()
    {
        collision = GetComponent<CircleCollider2D>();
        EndMessage = GameObject.Find("EndMessage");
        rbjoueur1 = GameObject.Find("Tete").GetComponent<Rigidbody2D>();
        rbjoueur2 = GameObject.Find("Tete (3)").GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        timeToActivate++;
        // Fires only on the 100th fixed step; the counter keeps rising afterwards, so the launch
        // never repeats.
        if (timeToActivate == 100)
        {
            FirstGo = new Vector2(Random.Range(-5.0f, 5.0f), 4.0f);
            // The sign of the random x picks the side: a roll of 2.3 gives (4, 4), which is
            // normalized and scaled to about (21.2, 21.2).
            if (FirstGo.x > 0)
            {
                FirstGo.x = 4.0f;
            }
            else
            {
                FirstGo.x = -4.0f;
            }
            FirstGo = FirstGo.normalized * 30.0f;
            rb.AddRelativeForce(FirstGo, ForceMode2D.Impulse);
        }
        if (timeToReset > 1)
        {
            timeToReset--;
            // Starting from 200, the reload happens after 198 fixed steps.
            if (timeToReset == 2)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        // Possession is updated before the end checks, so a hit that changes possession is judged
        // with the new owner.
        if (coll.gameObject.layer == 9)
        {
            BallPossess = 1;
            GetComponent<SpriteRenderer>().color = new Color(0f, 255f, 255f);
            ballPlosion.SetActive(true);
        }
        if (coll.gameObject.layer == 12)
        {
            BallPossess = 2;
            GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 0f);
            ballPlosion.SetActive(true);
        }

        // STOP lets only the first qualifying hit end the round.
        if (STOP == false)
        {
            if (BallPossess != 2)
            {
                if (coll.gameObject.layer == 11)
                {
                    collision.enabled = false;
                    EndMessage.GetComponent<SpriteRenderer>().enabled = true;
                    EndMessage.GetComponent<SpriteRenderer>().color = new Color(0f, 100f, 255f);
                    STOP = true;
                    rbjoueur1.constraints = RigidbodyConstraints2D.FreezeAll;
                    rbjoueur2.constraints = RigidbodyConstraints2D.FreezeAll;
                    timeToReset = 200;
                }
            }

            if (BallPossess != 1)
            {
                if (coll.gameObject.layer == 8)
                {
                    collision.enabled = false;
                    EndMessage.GetComponent<SpriteRenderer>().enabled = true;
                    EndMessage.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 0f);
                    STOP = true;
                    rbjoueur1.constraints = RigidbodyConstraints2D.FreezeAll;
                    rbjoueur2.constraints = RigidbodyConstraints2D.FreezeAll;
                    timeToReset = 200;
                }
            }
        }
    }
}
