/*
 * Steers the computer mallet with forces each frame. While the puck is in this mallet's half (z
 * above the midline 4.0035) and is not moving toward the other side faster than 1 unit per second,
 * the mallet chases, lines up and shoots. Otherwise it is pulled back to its home point (0, 6.1).
 * The strength amult grows with Game.level, and shot, dvel and ndist carry state across frames so
 * a shot or a push-off lasts several frames.
 */
using UnityEngine;

public class MalletDevice : MonoBehaviour {

    Rigidbody body, pbody;

    public bool shot = false;

    private float amult;

    float bx1 = -1.224f;
    float bx2 = 1.224f;
    float bz1 = 1.683f;
    float bz2 = 6.324f;
    float mz = 6.1f;

    float zmult = 800f;

    public Transform puck;

    int dvel;
    int ndist;

    // Use this for initialization
    void Start () {
        body = GetComponent<Rigidbody>();
        pbody = GameObject.Find("Puck01").GetComponent<Rigidbody>();
        puck = GameObject.Find("Puck01").transform;
        // Gives 800 at level 0, 950 at level 1 and 1100 at level 2.
        amult = zmult +150*Game.level;
    }

    // Update is called once per frame
    void Update () {
        if (pbody.velocity.z > -1f && puck.position.z > (bz1 + bz2) / 2)
        {
                float tx = 0;
                float tz = 0;
                float difx = puck.position.x - transform.position.x;
                if (Mathf.Abs(difx) < 0.01)
                    body.velocity = Vector3.zero;
                float difz = puck.position.z - transform.position.z;
                float dist = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(pbody.position.x, pbody.position.z));
                // Push-off when touching the puck: the first frame sets ndist to 25, and the force
                // repeats while it counts down, 26 frames in all. At amult 800 that is 100
                // sideways away from the puck (scaled by 0.8 to 1.6) and -100 in z.
                if (dist < 0.1f || ndist > 0)
                {
                    tx = amult / 8 * (difx > 0 ? -1 : 1)* Random.Range(0.8f, 1.6f);
                    tz = -amult / 8;
                    if (ndist > 0)
                        ndist--;
                    else
                    if (ndist == 0) ndist = 25;
                }
                else
                if (difz > 0f)
                {
                    // With the puck behind the mallet, it moves sideways toward the puck by a
                    // random factor and toward bz2. Both x branches use the same formula, and
                    // together they skip offsets within 0.01.
                    if (difx > 0.01f)
                    {
                        tx = -amult * difx / 8 * Random.Range(0.5f, 1.9f);
                    }
                    if (difx < -0.01f)
                    {
                        tx = -amult * difx / 8 * Random.Range(0.5f, 1.9f);
                    }
                    tz = (bz2 - transform.position.z) * amult * Random.Range(1,2.9f);
                    // Pushes of 10 or less are dropped.
                    tz = (tz > 10) ? tz : 0;
                    // A nearly still puck is chased directly at five times the strength.
                    if (pbody.velocity.magnitude < 0.1f)
                    {
                        tz = difz * amult * 5;
                        tx = difx * amult * 5;
                    }
                }
                else
                {
                    tx = (puck.position.x - transform.position.x) * amult;
                    // Sideways forces of 100 or less are dropped.
                    tx = (Mathf.Abs(tx) > 100) ? tx : 0;
                    if (difz > -1f && !shot)
                    {
                        float difax = Mathf.Abs(difx);
                        float difmax = 0.05f;
                        int amax;
                        // The alignment tolerance is 0.05, widened to 0.15 when the mallet is
                        // within 0.15 of any table edge.
                        if (transform.position.x < (bx1 + 0.15f) || transform.position.x > (bx2 - 0.15f) || transform.position.z < (bz1 + 0.15f) || transform.position.z > (bz2 - 0.15f))
                            amax = 3;
                        else
                            amax = 1;
                        if (difax < difmax * amax)
                        {
                            // The shot is a -z force of 2.15 to 5 times amult, with x aimed back
                            // toward the center by the puck's x plus the remaining offset. dvel
                            // then stops the mallet 10 frames later.
                            tz = -Random.Range(amult *2.15f, amult * 5);
                            tx = -amult / 35 * puck.position.x + difx * amult / 11f;
                            shot = true;
                            dvel = 10;
                        }
                        else
                        {
                            tx = difx * amult;
                            tz = difz * amult / 5;
                        }
                    }
                    else
                    {
                        tx = difx * amult;
                        tz = difz * amult / 5;
                    }
                    if (dvel > 0)
                    {
                        dvel--;
                        if (dvel == 0)
                            body.velocity = Vector3.zero;
                        if (dvel < -500)
                        {
                            shot = false;
                            dvel = -1;
                        }
                    }
                    float tdist = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(pbody.position.x, pbody.position.z));
                    if (tdist < 0.1f || ndist > 0)
                    {
                        tx = amult / 10 * (difx > 0 ? -1 : 1);
                        tz = -amult / 10;
                        if(ndist>0)
                            ndist--;
                        else
                            if (ndist == 0) ndist = 15;
                    }
                }

                body.AddForce(tx, 0, tz);
        }
        else
        {
                // Returns home with a force proportional to the remaining offset and stops within
                // 0.08 of (0, 6.1).
                float vx = -transform.position.x;
                float vz = mz-transform.position.z;
                float px = vx*amult;
                float pz = vz*amult;
                if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(0, mz)) < 0.08f)
                    body.velocity = Vector3.zero;
                else
                    body.AddForce(px, 0, pz);
        }
        // shot clears once the puck slows below 5 in z or is back in this half, which allows
        // another shot.
        if (Mathf.Abs(pbody.velocity.z) < 5 || puck.position.z > (bz1 + bz2) / 2)
        {
            shot = false;
        }
        // Beyond z 3.6395 (the bound sum divided by 2.2), motion in -z is cancelled.
        if (puck.position.z > (bz1 + bz2) / 2.2f)
        {
            if (body.velocity.z < 0)
            {
                body.velocity = Vector3.zero;
            }
        }
        
        // Keeps only the yaw rotation and pins the height at 1.66 every frame.
        transform.rotation = Quaternion.Euler(new Vector3(0, transform.eulerAngles.y, 0));
        transform.position = new Vector3(transform.position.x, 1.66f, transform.position.z);

    }
}
