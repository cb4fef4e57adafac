using UnityEngine;

public class DeviceGoal : MonoBehaviour
{
    public bool player;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.name.StartsWith("Puck"))
        {
            GameObject.Find("Game").GetComponent<Game>().goalNext(player);
        }

    }
}
