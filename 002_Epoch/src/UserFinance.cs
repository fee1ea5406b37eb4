using UnityEngine;
using System;

//Kullanici paralari orda tutulur
[Serializable]
public class UserFinance {
    public long money;
    public int gold;

    public UserFinance()
    {
        money = 0;
        gold = 0;
    }
}
