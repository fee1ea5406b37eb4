/*
 * When a player-layer collider enters this trigger, asks the AI manager to spawn one AI per listed
 * spawn point, passing the ilkSpawner flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class AISpawner : MonoBehaviour
{
    public List<WaypointTrigger> spawnpoints = new List<WaypointTrigger>();

    [SerializeField]
    private bool ilkSpawner;

    void OnTriggerEnter(Collider col)
    {
        // Without an AI manager the trigger does nothing.
        if (AIManager.Instance == null)
        {
            return;
        }

        if (Layers.isPlayerLayer(col.gameObject.layer))
        {
            AIManager.Instance.SpawnAIs(spawnpoints.Count, ilkSpawner);
        }
    }
}
