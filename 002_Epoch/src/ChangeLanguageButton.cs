using UnityEngine;

public class ChangeLanguageButton : MonoBehaviour
{
}
