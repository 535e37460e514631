using UnityEngine;

public class forceMonster : MonoBehaviour
{
    public Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Adds a random upward push of 0 to 5 in local space every physics step.
        rb.AddRelativeForce(new Vector2(0, Random.Range(0f, 5f)), ForceMode2D.Force);

    }
}
