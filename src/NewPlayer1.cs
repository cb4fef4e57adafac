/*
 * Drives a player mallet from touches in FixedUpdate and hits the puck directly. The touch is
 * chosen the same way as in the other mallet scripts. Each step converts the touch to table
 * coordinates, splits the change since the previous step into three substeps, and moves the mallet
 * along them inside its bounds. It stops at the first substep that comes within 0.25 of the puck,
 * where it shoves and pushes the puck. positions holds a short history of mallet positions, and
 * its oldest entry sets the hit direction and strength.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewPlayer1 : MonoBehaviour
{

    public GameObject DButton;

    public Camera cam2D, cam3D, cam;
    private float yFloor = 1.56f;

    public static bool d3 = false;

    float mt;

    public static int mali;

    /// <summary>
    /// Switches which camera is active and used for touch conversion; Start and Game.DChange call
    /// it.
    /// </summary>
    public void SetD3(bool d)
    {
        d3 = d;
        if (d3)
        {
            cam3D.gameObject.SetActive(true);
            cam2D.gameObject.SetActive(false);
            cam = cam3D;
        }
        else
        {
            cam3D.gameObject.SetActive(false);
            cam2D.gameObject.SetActive(true);
            cam = cam2D;
        }
    }
    bool touching;
    Touch touch;
    Touch touch1;

    Rigidbody body;
    Rigidbody pbody;

    float bx1 = -1.224f;
    float bx2 = 1.224f;
    float bz1 = 1.683f;
    float bz2 = 6.324f;

    float nacc;

    private GameObject puck;
    private LinkedList<Vector2> positions;

    private Vector3 t,t1;

    private float ft;
    private float zmult = 9.5f;
    private float amult = 10f;

    // Use this for initialization
    void Start()
    {
        // Hit strength is 9.5 plus 1.5 per mali index, so mali 2 gives 12.5.
        amult = zmult + mali*1.5f;
        positions = new LinkedList<Vector2>();
        puck = GameObject.Find("Puck01");
        pbody = puck.GetComponent<Rigidbody>();
        body = GetComponent<Rigidbody>();

        positions.AddFirst(new Vector2(transform.position.x, transform.position.z));
        if (Game.nplayer == 1)
            d3 = true;        
        else
            d3 = false;
        SetD3(d3);        
        if (d3)
            cam = cam3D;
        else
            cam = cam2D;
        t = Vector3.zero;
    }
    
    public void FixedUpdate()
    {
        List<Touch> tempTouchList = new List<Touch>(Input.touches);

        // Every 0.1 s the oldest stored position is dropped, on top of the per-step trim below.
        if (Time.time > ft + 0.1f)
        {
            positions.RemoveLast();
            ft = Time.time;
        }
        if (tempTouchList.Count == 0)
        {
            touching = false;
        }
        else
        {
        bool input = false;
        touch = tempTouchList[0];
        if (Game.nplayer == 1 || touch.position.y < Screen.height / 2)
        {
            input = true;
        }
        if (!input && tempTouchList.Count > 1)
        {
            touch = tempTouchList[1];
            if (touch.position.y < Screen.height / 2)
            {
                input = true;
            }
        }
        if (!input)        
        {
            touching = false;
        }
        else
        if (touching)
        {
            Vector2 lastPos = positions.Last.Value;

            nacc -= (nacc > 1f) ? 0.5f : 0;

            t1 = t;
            t = new Vector3(touch.position.x, cam.pixelHeight - touch.position.y, cam.transform.position.y - yFloor);

            t = Camera.main.ScreenToWorldPoint(t);
            t.x *= 1.2f;
            // Depth is stretched four times in the 3D view and not at all in 2D.
            t.z = 1.6f + (2.8f - t.z) * ((d3) ? 4 : 1);

            float dx = t.x - t1.x;
            float dz = t.z - t1.z;

            touch1 = touch;
            float sx = dx / 3;
            float sz = dz / 3;
            // Three equal substeps let the puck check happen along the path and not only at its
            // end.
            for (float i = 1; i <= 3; i++)
            {
                float rx = body.position.x + sx;
                float rz = body.position.z + sz;
                float dist = Vector2.Distance(new Vector2(rx, rz), new Vector2(pbody.position.x, pbody.position.z));
                
                if (rx > bx1 + 0.15f || dx >= 0)
                {
                    if (rx < bx2 - 0.15f || dx <= 0)
                    {
                        if (rz > bz1 + 0.15f || dz >= 0)
                        {
                            // The forward limit is 0.15 past the midline.
                            if (rz < (bz1 + bz2) / 2 + 0.15f || dz <= 0)
                            {
                                body.position = new Vector3(rx, 1.66f, rz);
                            }
                        }
                    }
                }
                if (dist < 0.25f)
                {
                    Vector2 a = new Vector2(transform.position.x, transform.position.z);
                    float moved = Mathf.Abs(Vector2.Distance(a, lastPos));
                    Vector2 malletDir = new Vector2(a.x - lastPos.x, a.y - lastPos.y);
                    Vector2 puckDir = new Vector2(pbody.position.x - lastPos.x, pbody.position.z - lastPos.y);
                    // push multiplies the mallet's move since lastPos and the puck's offset from
                    // lastPos component by component. For example, move (0.1, 0.2) and offset
                    // (0.15, 0.3) give (0.015, 0.06). With moved about 0.224 and amult 10, the
                    // force is about 0.034 in x and 0.168 in z after the 1.25 factor.
                    Vector2 push = Vector2.Scale(malletDir, puckDir);                                        
                    float posx=pbody.position.x + sx*1.5f;
                    float posz=pbody.position.z + sz * 1.5f;
                    // The edge test looks 1.5 substeps ahead while the puck is shifted by 3
                    // substeps, and only the x edges and the near z edge are tested.
                    if (posx > bx1 + 0.15f || dx >= 0)
                    {
                        if (posx < bx2 - 0.15f || dx <= 0)
                        {
                            if (posz > bz1 + 0.15f || dz >= 0)
                            {
                                pbody.position = new Vector3(pbody.position.x + sx*3, 1.66f, pbody.position.z + sz*3);
                            }
                        }
                    }
                    pbody.AddForce(Mathf.Abs(push.x) * amult * moved * (dx < 0 ? -1 : 1), 0, Mathf.Abs(push.y) * amult * moved * (dz < 0 ? -1.25f : 1.25f));
                    // MalletChoc fires at most once every 1.5 s.
                    if (Time.time > mt + 1.5f)
                    {
                        puck.GetComponent<Puck>().MalletChoc();
                        mt = Time.time;
                    }
                    // Only the first contacting substep acts; the rest of the move is skipped.
                    break;
                }
            }
        }
        else
        {
                // Setting ft to 0 forces a history trim on the next step, and t is stored so the
                // next step's delta starts from this touch.
                ft = 0;
                t = new Vector3(touch.position.x, cam.pixelHeight - touch.position.y, cam.transform.position.y - yFloor);
                  
                t = Camera.main.ScreenToWorldPoint(t);
                t.x *= 1.2f;
                t.z = 1.6f + (2.8f - t.z) * ((d3) ? 4 : 1);

                touch1 = touch;
                touching = true;
                nacc = 2.5f;
        }
        }

        // Keeps at most three positions once the current one is added at the front.
        if (positions.Count > 2)
            positions.RemoveLast();
        positions.AddFirst(new Vector2(transform.position.x, transform.position.z));
        transform.rotation = Quaternion.Euler(new Vector3(0, transform.eulerAngles.y, 0));

    }
}
