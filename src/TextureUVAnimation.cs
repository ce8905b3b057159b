/*
 * Scrolls texture offsets on a material. SetAnim multiplies m_curTime by each axis factor, keeps
 * the fractional part, and writes it to each listed texture property.
 */
using System;
using UnityEngine;

public class TextureUVAnimation : MonoBehaviour
{
	[Serializable]
	public class UVAnimation
	{
		public string[] propNames;

		public float xFactor;

		public float yFactor;
	}

	public Material bindMat;

	public TextureUVAnimation.UVAnimation[] anims;

	private float m_curTime;

	private void Awake()
	{
		if (this.bindMat == null && base.renderer != null)
		{
			this.bindMat = base.renderer.material;
		}
	}

	private void LateUpdate()
	{
	}

	private void SetAnim(TextureUVAnimation.UVAnimation anim)
	{
		if (this.bindMat == null || anim == null)
		{
			return;
		}
		// Keeps only the fractional part: time 7 with factor 0.5 gives 3.5, so the offset is 0.5.
		// Negative products stay between -1 and 0.
		float offsetX = this.m_curTime * anim.xFactor;
		offsetX -= (int)offsetX;
		float offsetY = this.m_curTime * anim.yFactor;
		offsetY -= (int)offsetY;
		for (int i = 0; i < anim.propNames.Length; i++)
		{
			string name = anim.propNames[i];
			// Stops at the first property the material lacks, so names listed after it are not set
			// either.
			if (!this.bindMat.HasProperty(name))
			{
				break;
			}
			this.bindMat.SetTextureOffset(name, new Vector2(offsetX %= 1f, offsetY %= 1f));
		}
	}
}
