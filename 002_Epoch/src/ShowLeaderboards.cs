/*
 * A MonoBehaviour whose Start and Update bodies are empty.
 */
using UnityEngine;

public class ShowLeaderboards : MonoBehaviour
{
    

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    
}
