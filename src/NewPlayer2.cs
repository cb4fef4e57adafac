/*
 * Moves a mallet toward touches in the upper half of the screen and pushes the puck when the
 * mallet gets close to it. Each FixedUpdate converts the chosen touch to a world point and
 * compares it with the point from the previous step. It moves the Rigidbody in three bounded
 * substeps and keeps a short history of mallet positions. The newest entry in that history is the
 * origin for the push's direction and strength.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NewPlayer2 : MonoBehaviour {
  public Camera cam2D;
  public Camera cam3D;
  public Camera cam;
  public static bool d3 = false;
  float mt;
  public static int mali;
  float zmult = 9.5f;
  float amult = 10f;
  bool touching;
  Touch touch;
  Touch touch1;
  Rigidbody body;
  Rigidbody pbody;
  float nacc;
  GameObject puck;
  LinkedList<Vector2> positions;
  Vector3 t;
  Vector3 t1;
  float ft;

  float yFloor = 1.56f;
  float bx1 = -1.224f;
  float bx2 = 1.224f;
  float bz1 = 1.683f;
  float bz2 = 6.324f;

  void Start() {
    // Push strength grows with mali: for mali 2 it is 9.5 + 3 = 12.5, replacing the field's
    // initial 10.
    amult = zmult + mali * 1.5f;
    positions = new LinkedList<Vector2>();
    puck = GameObject.Find("Puck01");
    pbody = puck.GetComponent<Rigidbody>();
    body = transform.GetComponent<Rigidbody>();
    positions.AddFirst(new Vector2(transform.position.x, transform.position.z));
    
    d3 = false;
    cam = cam2D;
  }

  void FixedUpdate() {
    List<Touch> touches = new List<Touch>(Input.touches);

    // About every 0.1 s an extra entry is dropped, on top of the trim at the end of each step.
    if (Time.time > ft + 0.1f) {
      positions.RemoveLast();
      ft = Time.time;
    }

    if (touches.Count > 0) {
      bool input = false;
      touch = touches[0];
      Debug.Log(touch.position.y);
      // Only a touch above the screen's midline counts; the second touch is tried when the first
      // is in the lower half.
      if (touch.position.y > Screen.height / 2) {
        input = true;
      }
      if (!input && touches.Count > 1) {
        touch = touches[1];
        if (touch.position.y > Screen.height / 2) {
          input = true;
        }
      }

      if (input) {
        // The first frame of a touch only records its world point in the else branch, so movement
        // starts from the next frame's delta.
        if (touching) {
          Vector2 firstPos = positions.First.Value;
          if (positions.Count > 2) {
            positions.RemoveLast();
          }
          nacc = nacc - (nacc > 1f ? 0.5f : 0);

          t1 = t;
          // Y is flipped against the camera's pixel height, and the depth is the camera's height
          // above the floor at yFloor.
          t = new Vector3(touch.position.x, cam.pixelHeight - touch.position.y, cam.transform.position.y - yFloor);
          t = Camera.main.ScreenToWorldPoint(t);
          t.x *= 1.2f;
          // With factor 1, a world z of 2.0 becomes 1.6 + 0.8 = 2.4; the factor is 4 when
          // NewPlayer1.d3 is set.
          t.z = 1.6f + (2.8f - t.z) * (NewPlayer1.d3 ? 4 : 1);

          float dx = t.x - t1.x;
          float dz = t.z - t1.z;
          touch1 = touch;

          float sx = dx / 3;
          float sz = dz / 3;

          // Three substeps let the puck check run at intermediate positions during a fast swipe.
          for(int i = 1; i <= 3; i++) {
            float rx = body.position.x + sx;
            float rz = body.position.z + sz;

            float dist = Vector2.Distance(new Vector2(rx, rz), new Vector2(pbody.position.x, pbody.position.z));
            // A step is taken only if it stays 0.15 inside the x bounds and between the table's
            // mid z ((1.683 + 6.324) / 2 ≈ 4.00) and bz2, or if it moves back inward.
            if(rx > bx1 + 0.15f || dx >= 0) {
            if(rx < bx2 - 0.15f || dx <= 0) {
            if(rz > (bz2 + bz1) / 2 - 0.15f || dz >= 0) {
            if(rz < bz2 - 0.15f || dz <= 0) {
              body.position = new Vector3(rx, 1.66f, rz);
            }}}}
            if(dist < 0.25f) {
              Vector2 a = new Vector2(transform.position.x, transform.position.z);
              float moved = Mathf.Abs(Vector2.Distance(a, firstPos));

              Vector2 malletDir = new Vector2(a.x - firstPos.x, a.y - firstPos.y);
              Vector2 puckDir = new Vector2(pbody.position.x - firstPos.x, pbody.position.z - firstPos.y);
              // AddForce multiplies each component by the sign of the puck's offset, so the force
              // follows the mallet's motion. For example, malletDir.x -0.1 and puckDir.x -0.2 give
              // 0.02, times -1.
              Vector2 push = Vector2.Scale(malletDir, puckDir);

              float posx = pbody.position.x + sx * 1.5f;
              float posz = pbody.position.z + sz * 1.5f;
              if(posx > bx1 + 0.15f || dx >= 0) {
              if(posx < bx2 - 0.15f || dx <= 0) {
              if(posz < bz2 - 0.15f || dz <= 0) {
                pbody.position = new Vector3(pbody.position.x + sx * 3, 1.66f, pbody.position.z + sz * 3);
              }}}
              
              pbody.AddForce(push.x * amult * Time.deltaTime * moved * (pbody.position.x < firstPos.x ? -1 : 1), 0, push.y * Time.deltaTime * amult * moved * (pbody.position.z < firstPos.y ? -1.25f : 1.25f));

              // The hit sound plays at most once per 1.5 s, and break ends the substeps after a
              // hit.
              if (Time.time > mt + 1.5f) {
                puck.GetComponent<Puck>().MalletChoc();
                mt = Time.time;
              }
              break;
            }
          }
        }
        else {
          t = new Vector3(touch.position.x, cam.pixelHeight - touch.position.y, cam.transform.position.y - yFloor);
          t = Camera.main.ScreenToWorldPoint(t);
          t.x *= 1.2f;
          t.z = 1.6f + (2.8f - t.z) * (NewPlayer1.d3 ? 4 : 1);
          touch1 = touch;
          touching = true;
          nacc = 2.5f;
        }
      }
      else {
        touching = false;
      }
    }
    else {
      touching = false;
    }

    // Caps the history at three entries, newest first.
    if (positions.Count > 2) {
      positions.RemoveLast();
    }
    positions.AddFirst(new Vector2(transform.position.x, transform.position.z));
    transform.rotation = Quaternion.Euler(new Vector3(0f, transform.eulerAngles.y, 0f));
  }

  public void SetD3(bool d) {
    d3 = d;
    if (d3) {
      cam3D.gameObject.SetActive(true);
      cam2D.gameObject.SetActive(false);
      cam = cam3D;
    }
    else {
      cam3D.gameObject.SetActive(false);
      cam2D.gameObject.SetActive(true);
      cam = cam2D;
    }
  }
}
