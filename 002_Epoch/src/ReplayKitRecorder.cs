using UnityEngine;

public class ReplayKitRecorder : ReplayRecorder
{
   
    public ReplayKitRecorder()
    {
        
        
    }

}
