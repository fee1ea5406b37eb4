/*
 * On Awake, creates a GameManager from the prefab when the scene has none. A defaultMode of "Demo"
 * or "Replay" then starts that kind of game; a replay is passed the new manager's own
 * currentReplayData. Any other mode only creates the manager.
 */
using UnityEngine;

public class ManagerInit : MonoBehaviour
{
    [SerializeField]
    string defaultMode;
    [SerializeField]
    GameObject prefab;

    void Awake()
    {
        GameManager gameManager = FindObjectOfType<GameManager>();
        if (!gameManager)
        {
            GameObject managerObj = Custom.CreateObject(prefab, null);

            if (defaultMode == "Demo")
                managerObj.GetComponent<GameManager>().CreateDemoGame();
            else if (defaultMode == "Replay")
                managerObj.GetComponent<GameManager>().CreateReplayGame(managerObj.GetComponent<GameManager>().currentReplayData);
        }
    }
}
