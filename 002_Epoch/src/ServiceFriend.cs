/*
 * Serializable type that declares no members.
 */
using System;

[Serializable]
public class ServiceFriend
{
}
