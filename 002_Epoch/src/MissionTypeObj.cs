/*
 * Asset tying one MissionType to a menu atlas and sprite name.
 */
using UnityEngine;

public class MissionTypeObj : ScriptableObject {
    
    public MissionType type;

    [HideInInspector]
    public UIAtlas menuAtlas;
    
    [HideInInspector]
    public string menuSpriteName;
}
