using UnityEngine;

public class ManagerInit : MonoBehaviour
{
    [SerializeField]
    string defaultMode;
    [SerializeField]
    GameObject prefab;

    void Awake()
    {
        GameManager m = FindObjectOfType<GameManager>();
        if (!m)
        {
            GameObject g = Custom.CreateObject(prefab, null);

            if (defaultMode == "Demo")
                g.GetComponent<GameManager>().CreateDemoGame();
            else if (defaultMode == "Replay")
                g.GetComponent<GameManager>().CreateReplayGame(g.GetComponent<GameManager>().currentReplayData);
        }
    }
}
