using UnityEngine;
using System;

//Kullanici oyun ici istatistikleri
[Serializable]
public class UserStatics
{

}
