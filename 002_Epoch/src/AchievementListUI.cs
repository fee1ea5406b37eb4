using UnityEngine;

//Scrollview'in Grid parentına eklenecek.
public class AchievementListUI : MonoBehaviour
{
}
