/*
 * One result-screen row: a localization key, the score already formatted as text, and the integer
 * points.
 */
using System;

//Sonuc ekraninda gosterilecek node objesi
public class ResultNode {
	public String localizeKey;
	public String score;
	public int pts;

	public ResultNode (String _localizeKey, String _score, int _pts) {
		this.localizeKey = _localizeKey;
		this.score = _score;
		this.pts = _pts;
	}
}
