/*
 * Holds a response's token and data. CheckToken re-encodes data to JSON, appends the signature,
 * hashes the result with SHA-256 and accepts only a non-empty token equal to that hash.
 */
using UnityEngine;
using System;
using Prime31;
using System.Collections.Generic;

//Sunucudan gelen binary bilgilerin toplandigi yer.
public class ServerResponse
{
	public String token;
	public Dictionary<String, object> data = new Dictionary<String, object>();


	public bool CheckToken(String serverSignature)
	{
		String m_hashedToken = Custom.GetHashSha256(Json.encode(data) + serverSignature);
		if(String.IsNullOrEmpty(token) || !token.Equals(m_hashedToken)) return false;
		return true;
	}
}
