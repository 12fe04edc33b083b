/*
 * Serializable data for one conversation: two speaker names and its sentences.
 */
using UnityEngine;

[System.Serializable]
public class Dialogue
{
	public string name1;
	public string name2;

	[TextArea(3, 10)]
	public string[] sentences;
}
