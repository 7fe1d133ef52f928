/*
 * Holds one credits entry: text and font, screen position, an optional texture with its height,
 * and a tint colour, all set by the constructor.
 */
using UnityEngine;

public class CreditsItem
{
	public Font m_font;
	public string m_text;
	public Texture m_texture;
	public Color m_colour = Color.white;
	public float m_x;
	public float m_y;
	public float m_textureHeight = -1.0f;
	public CreditsItem(string text,
		Font font,
		float x, float y,
		Texture texture, float textureHeight,
		Color colour)
	{
		m_font = font;
		m_text = text;
		m_texture = texture;
		m_colour = colour;
		m_x = x;
		m_y = y;
		m_textureHeight = textureHeight;
	}
}
