/*
 * Serializable per-page menu settings: its MenuTree, header, objects to toggle and popup flags.
 */
using UnityEngine;

[System.Serializable]
public class MenuWindow
{
    public MenuTree menuTree;
    public GameObject header;
    public GameObject[] objsToActive;
    public GameObject[] objsToDeactive;
    public bool isPopup;
    public bool popupClose;
    public string titleLocalizeKey;
}
