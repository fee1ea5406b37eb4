/*
 * Builds a request. AddField collects key and value pairs, GetForm encodes them to JSON and keeps
 * that text, and GetToken hashes the kept JSON plus a signature with SHA-256.
 */
using System;
using System.Collections.Generic;
using Prime31;

//Sunucuya gonderilecek bilgilerin toplandigi yer.
public class ServerForm
{
	public String fieldsJson;

	public Dictionary<String, object> formFields = new Dictionary<String, object>();

	public void AddField(String key, object field)
	{
		// Dictionary.Add throws on a duplicate key, so each key can be added only once.
		formFields.Add(key, field);
	}

	public String GetForm()
	{
		this.fieldsJson = Json.encode(formFields);
		return this.fieldsJson;
	}

	/// <summary>
	/// Reads fieldsJson from the last GetForm call, so GetForm must run first; fields added later
	/// are not covered.
	/// </summary>
	public String GetToken(String serverSignature)
	{
		return Custom.GetHashSha256(fieldsJson + serverSignature);
	}
}
