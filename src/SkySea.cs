using UnityEngine;

/// <summary>
/// Turns the sky and the sea to the colour of the time of day, over a few seconds.
/// </summary>
public class SkySea : MonoBehaviour {

	public Uni2DSprite sky;
	public Uni2DSprite sea;

	Color from;
	Color to;

	public void goDay() {
		turnTo(new Color(1, 1, 1, 1), 8f);
	}

	public void goNightFall() {
		turnTo(new Color(201 / 255f, 146 / 255f, 146 / 255f, 1), 6f);
	}

	public void goNight() {
		turnTo(new Color(20 / 255f, 20 / 255f, 40 / 255f, 1), 3f);
	}

	void turnTo(Color color, float time) {
		from = sky.VertexColor;
		to = color;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", time, "onupdate", "updateColor"));
	}

	void updateColor(float value) {
		Color color = new Color(from.r + (to.r - from.r) * value, from.g + (to.g - from.g) * value, from.b + (to.b - from.b) * value, 1);
		sky.VertexColor = color;
		sea.VertexColor = color;
	}
}
