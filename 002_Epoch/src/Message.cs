/*
 * A message with a title, string arrays per key, a button action code, a new flag and a long date.
 * One constructor takes the parts directly and marks the message new; the other reads them from a
 * decoded dictionary, and Parse wraps it.
 */
using System;
using System.Collections.Generic;
using Prime31;

//Server'dan gelen type'i tutar.
public class Message {
	public String title;
	public int buttonAction;
	public bool isNew;
	public long date;
	public Dictionary<string, String[]> messages = new Dictionary<string, String[]>();

	public Message () {}

	public Message(string _title, Dictionary<string, String[]> _messages, int _action, long _date) {
		this.title = _title;
		this.messages = _messages;
		this.buttonAction = _action;
		this.isNew = true;
		this.date = _date;
	}

	public Message(object obj) {
		// obj must be a Dictionary<string, object>. Missing keys keep defaults, so messages stays
		// an empty dictionary and isNew stays false. isNew must be a boxed bool for the cast, and
		// date goes through Custom.ToUInt32.
		var dict = obj as Dictionary<string, object>;
		object outString = null;
		if(dict.TryGetValue("title", out outString)) {
			title = Custom.ToString(outString);
		}
		object outMessages = null;
		if(dict.TryGetValue("messages", out outMessages)) {
			// Prime31's Json.decodeObject turns the raw value into a dictionary of string arrays,
			// replacing the empty one.
			this.messages = Json.decodeObject<Dictionary<string, String[]>>(outMessages);
		}
		object outButtonAction = null;
		if(dict.TryGetValue("buttonAction", out outButtonAction)) {
			this.buttonAction = Custom.ToInt32(outButtonAction);
		}
		object outIsNew = null;
		if(dict.TryGetValue("isNew", out outIsNew)) {
			this.isNew = (bool)outIsNew;
		}
		object outDate = null;
		if(dict.TryGetValue("date", out outDate)) {
			this.date = Custom.ToUInt32(outDate);
		}
	}

	public static Message Parse (object obj) {
		return new Message(obj);
	}

}
