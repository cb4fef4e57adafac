/*
 * Respawns the puck after it stays below table height and plays impact sounds chosen by collider
 * name prefix. Mallet hits record which side touched it last and cancel the pending respawn.
 */
using UnityEngine;

public class Puck : MonoBehaviour {
  bool player;
  float t;
  Rigidbody body;
  public AudioClip malletChoc;
  public AudioClip tableChoc;
  public AudioClip goalChoc;
  public AudioClip publicChoc;
  public AudioSource source;
  public AudioSource source2;

  float z1 = 3.2f;
  float z2 = 4.85f;

  void Start() {
    source.volume = 0.8f;
    body = transform.GetComponent<Rigidbody>();
  }

  void Update() {
    // A t of 0 means no timer is running. After 1.5 s below 1.61 the puck respawns at z 3.2 for
    // Reset(true) or 4.85 for Reset(false).
    if(transform.position.y < 1.61f) {
      if(t == 0) {
        t = Time.time;
      }
      else if(Time.time > t + 1.5f) {
        Reset(!player);
      }
    }
  }

  public void Reset(bool player) {
    t = 0;
    gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
    transform.position = new Vector3(0, 1.69f, player ? z1 : z2);
    transform.rotation = Quaternion.Euler(0f, 0f, 0f);
    gameObject.SetActive(true);
  }



  void OnCollisionEnter(Collision collision) {
    if (collision.collider.name.StartsWith("MP1")) {
      player = true;
      t = 0;
      source.PlayOneShot(malletChoc);
    }
    if (collision.collider.name.StartsWith("MP2")) {
      source.PlayOneShot(malletChoc);
      player = false;
      t = 0;
    }
    if (collision.collider.name.StartsWith("Bord")) {
      source.PlayOneShot(tableChoc);
    }
  }

  public void GoalChoc() {
    Debug.Log("GoalChoc");
    source2.PlayOneShot(publicChoc);
  }

  public void MalletChoc() {
    source.PlayOneShot(malletChoc);
  }
}
