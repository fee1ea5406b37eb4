/*
 * Start runs as a coroutine: it waits for a text download from a fixed server, reads the body as
 * an unsigned integer UTC timestamp, and logs the matching date.
 */
using UnityEngine;
using System.Collections;

public class Test : MonoBehaviour {

    Vector3 newPos = new Vector3(10, 0, 3);
    float speed = 1f;

	// Use this for initialization
	IEnumerator Start () {
        WWW www = new WWW("http://api.game-server.example/test.php");
        yield return www;
        Debug.Log(Custom.UtcTimestampToDate(Custom.ToUInt32(www.text)));

	}

    public Rigidbody rb;
}
