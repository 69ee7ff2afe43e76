// Stand-in for Uni2D's sprite component: its vertex colour, kept as state only.
using UnityEngine;

public class Uni2DSprite : MonoBehaviour
{
	public Color32 VertexColor = new Color32(255, 255, 255, 255);
}
