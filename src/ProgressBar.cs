using UnityEngine;

/// <summary>
/// The score bar of a level: the guide character's icon, a fill from 0 to 100 and the two star
/// marks, lit once the score reaches them.
/// </summary>
public class ProgressBar : MonoBehaviour {

	public SpriteRenderer character;
	public Sprite[] characterIcons;
	public Transform fill;
	public SpriteRenderer star1Mark, star2Mark;
	public Sprite starOn, starOff;
	/// <summary>
	/// Length of the bar in local units; a score of 100 sits at its end.
	/// </summary>
	public float barLength = 4f;

	int star1Score, star2Score;

	public void SetCharacter(int index) {
		character.sprite = characterIcons[index];
	}

	public void PositionStars(int star1, int star2) {
		star1Score = star1;
		star2Score = star2;
		star1Mark.transform.localPosition = new Vector3(barLength * star1 / 100f, 0, 0);
		star2Mark.transform.localPosition = new Vector3(barLength * star2 / 100f, 0, 0);
	}

	public void RefreshProgress(int score) {
		fill.localScale = new Vector3(score / 100f, 1, 1);
		star1Mark.sprite = score >= star1Score ? starOn : starOff;
		star2Mark.sprite = score >= star2Score ? starOn : starOff;
	}
}
