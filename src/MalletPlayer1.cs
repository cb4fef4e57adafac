/*
 * Moves a player mallet from touch input each frame. In one-player mode the first touch steers it.
 * In two-player mode only a touch in the lower half of the screen does, and the second touch is
 * also checked. The first frame of a touch only records it. Later frames convert the current and
 * previous touch to table coordinates, move the mallet by half the difference when that stays
 * inside its half of the table, and push it with a force of 2000 times the difference.
 */
using UnityEngine;
using System.Collections.Generic;

public class MalletPlayer1 : MonoBehaviour
{

    public Camera cam2D, cam3D, cam;
    private float yFloor = 1.56f;

    public static bool d3 = false;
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

    // Use this for initialization
    void Start()
    {
        pbody = GameObject.Find("Puck01").GetComponent<Rigidbody>();
        body = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // With no touches the method returns early, so the rotation fix at the end is skipped that
        // frame.
        List<Touch> tempTouchList = new List<Touch>(Input.touches);
        if (tempTouchList.Count == 0)
        {
            touching = false;
            return;
        }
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
            // A touch in the other player's half stops this mallet.
            body.velocity = Vector3.zero;
            body.angularVelocity = Vector3.zero;            
        }
        else
        if (touching)
        {
            Vector3 vt = new Vector3(touch.position.x, cam.pixelHeight - touch.position.y, cam.transform.position.y - yFloor);
            vt = Camera.main.ScreenToWorldPoint(vt);
            vt.x *= 1.2f;
            // Screen-to-world is remapped onto the table: x is widened by 1.2, and z becomes 1.6 +
            // (2.8 - z)*4, so world z 2.5 becomes 2.8.
            vt.z = 1.6f + (2.8f - vt.z) * 4;
            nacc -= (nacc > 1f) ? 0.5f : 0;

            Vector3 vg = new Vector3(touch1.position.x, cam.pixelHeight - touch1.position.y, cam.transform.position.y - yFloor);
            vg = Camera.main.ScreenToWorldPoint(vg);
            vg.x *= 1.2f;
            vg.z = 1.6f + (2.8f - vg.z) * 4;

            float px = vt.x - vg.x;
            float pz = vt.z - vg.z;
            float dist = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(pbody.position.x, pbody.position.z));
            Vector3 force = new Vector3(px, 0, pz) * 2000f;

            touch1 = touch;
            
            if (Mathf.Abs(px) + Mathf.Abs(pz) > 0.0000001f)
            {
                if (dist > 0.5f)
                {
                    float rx = body.position.x + px / 2;
                    float rz = body.position.z + pz / 2;
                    // Each edge check only refuses moves that go further past a 0.15 margin; moves
                    // back inward always pass. The forward limit is the midline minus 0.15.
                    if ((rx > bx1 + 0.15f || px >= 0) &&
                        (rx < bx2 - 0.15f || px <= 0) &&
                        (rz > bz1 + 0.15f || pz >= 0) &&
                        (rz < (bz1 + bz2) / 2 - 0.15f || pz <= 0))
                        body.position = new Vector3(body.position.x + px / 2, 1.66f, body.position.z + pz / 2);
                    else
                        Debug.Log("********************" + rx + "  " + rz);
                    if (!(pz > 0 && body.position.z > (bz1 + bz2) / 2))
                        body.AddForce(force);
                }
                else
                {
                   // Within 0.5 of the puck the mallet is not repositioned and only the force is
                   // applied, except when pushing forward past the midline.
                   if ((pz < 0) && (body.position.z < bz1 + 0.15f) || (pz > 0) && (body.position.z> (bz1 + bz2) / 2 - 0.1f))
                        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! " + body.position.z);
                   body.position = new Vector3(body.position.x, 1.66f, body.position.z);
                   if (pz>0 && body.position.z>(bz1 + bz2) / 2)
                        Debug.Log("--------------" + body.position.z);
                   else
                        body.AddForce(force);
                }
            }
            else
                body.velocity = Vector3.zero;
        }
        else
        {
            Vector3 Pos1 = new Vector3(touch.position.x, cam.pixelHeight - touch.position.y, cam.transform.position.y - yFloor);
            Pos1 = cam.ScreenToWorldPoint(Pos1);
            Debug.Log("First Touch: " + Pos1.x + " : " + Pos1.z + "  " + Vector2.Distance(new Vector2(Pos1.x, Pos1.z), new Vector2(transform.position.x, transform.position.z)));

            touch1 = touch;
            touching = true;
            nacc = 2.5f;
        }
        transform.rotation = Quaternion.Euler(new Vector3(0, transform.eulerAngles.y, 0));
    }
}
