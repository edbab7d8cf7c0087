/*
 * Records this sprite's local position in names.txt, in the working directory, as colon-separated
 * name, x, y, z entries. If the name already appears as a token, its three following values are
 * overwritten and the file is rewritten; otherwise a new line is appended. When the file does not
 * exist it is only created, holding an empty line, and the position is written on a later run.
 */
using System.IO;
using UnityEngine;

public class PositionPrinter : MonoBehaviour {

	bool foundName;
	string[] curText;

	string mySpriteName;

	// Use this for initialization
	public void Start () 
	{
		if(GetComponent<SpriteRenderer>().sprite!=null)
		{
			mySpriteName = GetComponent<SpriteRenderer>().sprite.name;
			print(mySpriteName);
		}
		else
		{
			Debug.LogError("no sprite attached to sprite renderer!");
			return;
		}

		if(File.Exists("names.txt"))
		{
			print("File exist");

			string theContents = File.ReadAllText("names.txt");
			// Every appended entry begins and ends with a colon, so ":a:1:2:3:" followed by a line
			// break splits into an empty token, a, 1, 2, 3 and the line break. Each name therefore
			// stays a whole token, and Join puts the text back unchanged.
			curText = theContents.Split(':');

			for(int i=0; i<curText.Length;i++)
			{
				if(curText[i] == mySpriteName)
				{
					print(mySpriteName);
					foundName = true;
					curText[i+1] = transform.localPosition.x.ToString();
					curText[i+2] = transform.localPosition.y.ToString();
					curText[i+3] = transform.localPosition.z.ToString();
				}
			}
			if(foundName)
				File.WriteAllText("names.txt", string.Join(":", curText));
			if(!foundName)
			{
				print(mySpriteName);
				string newText =":" + mySpriteName +":"+transform.localPosition.x + ":" +
					transform.localPosition.y + ":" + transform.localPosition.z + ":";
				using(StreamWriter outputFile = new StreamWriter("names.txt",true))
				{
					outputFile.WriteLine(newText);
					foundName = true; //just to make sure no more entries for the same names in case the game is relaunched
				}
			}
		}
		else
		{
			using(StreamWriter outputFile = new StreamWriter("names.txt",false))
			{
				outputFile.WriteLine(string.Empty);
			}
		}
	}
}
