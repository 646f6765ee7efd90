using UnityEngine;

/// <summary>
/// Draws digits and symbols from a sprite atlas in star_texture; atlas coordinates assume a 256x256
/// texture.
/// </summary>
public class HUD_Label : MonoBehaviour
{
	public Texture2D star_texture;
	/// <summary>
	/// The four arrays are indexed by the ids from GetCharId and must stay the same length, 17.
	/// </summary>
	private float[] px = new float[17] {52, 99, 134, 0, 40, 87, 127, 0, 42, 90, 137, 0, 176, 176, 201, 225, 225};
	private float[] py = new float[17] {0, 0, 0, 57, 57, 57, 57, 113, 113, 113, 113, 0, 113, 48, 113, 113, 0};
	private float[] w = new float[17] {47, 35, 40, 39, 49, 38, 47, 41, 44, 47, 39, 51, 25, 49, 24, 27, 29};
	private float[] h = new float[17] {56, 56, 56, 56, 56, 55, 56, 56, 56, 56, 56, 56, 56, 65, 56, 65, 56};
	
	

	protected int DisplayNumber(string str, int px = 0, int py = 0, float scale = 1, bool center = false, bool verticalCenter = false)
	{
		float x = px;
		float y = py;
		float l = 0;
		char c1;
		string ch;
		int ch1;
		for (int i = 0; i < str.Length; i++)
		{
			c1 = str[i];
			ch = System.Char.ConvertFromUtf32((int)c1);
			// Only digit characters are allowed here; anything else makes int.Parse throw.
			ch1 = int.Parse(ch);
			l += w[ch1] * scale;
		}
		
		if (center)
		{
			x -= l / 2;
		}
		
		char c;
		foreach (char ch0 in str)
		{
			c = ch0;
			string ch2 = System.Char.ConvertFromUtf32((int)c);
			int i = int.Parse(ch2);
			if (verticalCenter)
			{
				// h[i] / 2 is float division, so for example a height of 56 at scale 1 moves y up
				// by 28.
				y = py - h[i] / 2 * scale;
			}
			DrawNumber(i, x, y, scale);
			x += w[i] * scale;
		}
		
		// The width is truncated to int only at the end, after summing the floats.
		return (int)l;
	}

	protected void DisplayTime(float secound, int px, int py, float scale, bool hour = false, bool center = false, bool mili = false)
	{
		// Rounded to hundredths first, so 75.996 carries to 76.00 rather than showing 15.100.
		secound = Mathf.Round(secound * 100) / 100;
		int h = Mathf.FloorToInt(secound / 3600.0f);
		int m = Mathf.FloorToInt(secound / 60.0f % 60.0f);
		int s = Mathf.FloorToInt(secound % 60.0f);
		// This is the fraction of a second in hundredths; for example 75.456 gives m=1, s=15 and
		// 46.
		int mili_s = (int)(Mathf.Round((secound - s - m * 60 - h * 60 * 60) * 100) / 100 * 100);
		int x = px;
		int l = 0;
		
		string str = "";
		if (hour)
		{
			if(h<10)
			{
				str += "0" + h;
			}
			else
			{
				str += "" + h;
			}
			str += ":";
		}
		
		if(m < 10)
		{
			str += "0" + m;
		}
		else
		{
			str += "" + m;
		}
		str += ":";
		
		if(s<10)
		{
			str += "0" + s;
		}
		else
		{
			str += "" + s;
		}
		if (mili)
		{		
			string tst2 = "" + mili_s;
			
			str += ".";
			if(mili_s<10)
			{
				tst2 = "0"+mili_s;
			}
			else
			{
				tst2 = ""+mili_s;
			}
			// The time is rounded to hundredths above, so this is at most 99.
			if(tst2.Length>2)
			{
				tst2 = tst2.Substring(0,3);
			}
			
			str += tst2;
		}
		
		char c;
		string ch;
		
		if (center)
		{
			for(int i = 0; i<str.Length; i++)
			{
				c = str[i];
				ch = System.Char.ConvertFromUtf32((int)c);
				l += (int)(w[GetCharId(ch)] * scale);
			}
			x -= (int)(l / 2.0f);
		}
		
		foreach (char ch0 in str)
		{
			c = ch0;
			ch = System.Char.ConvertFromUtf32((int)c);
			
			DrawChar(ch, x, py, scale);
			x += (int)(w[GetCharId(ch)] * scale);
		}

	}
	
	protected void DisplayLevelTime(float secound, int px, int py , float scale, bool center = false, float zeroNumbers = 3)
	{
		// The ushort cast wraps values over 65535 and makes negatives wrap around.
		int s = (ushort)secound;
		int mili_s = (int)((secound - s) * Mathf.Pow(10, zeroNumbers));
		
		string str = "" + s;
		// A fraction too small to reach one unit at the given precision is shown as ".0"; the
		// padding below then adds the remaining zeros. Leading zeros keep the places: at 3, 1.05
		// shows 1.050.
		if (mili_s > 0)
		{
			str += "." + mili_s.ToString().PadLeft((int)zeroNumbers, '0');
		}
		else
		{
			str += ".0";
		}
		
		int zerosTemp = str.Length - str.IndexOf('.') - 1;
		for(int i = zerosTemp; i < zeroNumbers; i++)
		{
			str += "0";
		}
		
		str += "s";
		
		int x = px;
		int l = 0;

		if (center)
		{
			char cC;
			string chC;
			for(int i = 0; i<str.Length; i++)
			{
				cC = str[i];
				chC = System.Char.ConvertFromUtf32((int)cC);
				l += (int)(w[GetCharId(chC)] * scale);
			}
			x -= (int)(l / 2.0f);
		}
		
		char c;
		string ch;
		foreach (char ch0 in str)
		{
			c = ch0;
			ch = System.Char.ConvertFromUtf32((int)c);
			
			DrawChar(ch, x, py, scale);
			x += (int)(w[GetCharId(ch)] * scale);
		}
	}
	
	protected int DisplayCarStars(string stars, int px, int py, float scale, bool center = false, bool verticalCenter = false, bool right = false)
	{
		int x = px;
		int l = 0;
		// The leading "^" draws the star sprite in front of the digits.
		stars = "^" + stars;

		if (center || right)
		{
			char cC;
			string chC;
			for(int i = 0; i<stars.Length; i++)
			{
				cC = stars[i];
				chC = System.Char.ConvertFromUtf32((int)cC);
				l += (int)(w[GetCharId(chC)] * scale);
			}
			if (right)
			{
				x -= (int) l;
			}
			if (center)
			{
				x -= (int)(l / 2);
			}
		}
		
		char c;

		foreach (char ch0 in stars)
		{
			c = ch0;
			string ch = System.Char.ConvertFromUtf32((int)c);		
			DrawChar(ch, x, py, scale);
			x += (int)(w[GetCharId(ch)] * scale);
		}
		
		return l;
	}

	protected int DrawChar(string charValue, int x, int y, float scale = 1)
	{
		int id = GetCharId (charValue);
		
		DrawImage(x, y, px[id], py[id], w[id], h[id], scale);
		
		return (int)(w[id] * scale);
	}

	protected int GetCharId(string charValue)
	{
		// Any unknown string falls back to 0, so it draws the glyph for "0".
		int id = 0;
		if(charValue == "0")
		{
			id = 0;
		}
		else if(charValue == "1")
		{
			id = 1;
		}
		else if(charValue == "2")
		{
			id = 2;
		}
		else if(charValue == "3")
		{
			id = 3;
		}
		else if(charValue == "4")
		{
			id = 4;
		}
		else if(charValue == "5")
		{
			id = 5;
		}
		else if(charValue == "6")
		{
			id = 6;
		}
		else if(charValue == "7")
		{
			id = 7;
		}
		else if(charValue == "8")
		{
			id = 8;
		}
		else if(charValue == "9")
		{
			id = 9;
		}
		else if(charValue == "+")
		{
			id = 10;
		}
		else if(charValue == "star")
		{
			id = 11;
		}
		else if(charValue == "^")
		{
				id = 11;
		}
		else if(charValue == ":")
		{			
			id = 12;
		}
		else if(charValue == "clock")
		{			
			id = 13;
		}
		else if(charValue == ".")
		{			
			id = 14;
		}
		else if(charValue == ",")
		{			
			id = 15;
		}
		else if(charValue == "s")
		{			
			id = 16;
		}

		return id;
	}

	protected int DrawNumber(int id, float x, float y, float scale = 1)
	{
		DrawImage(x, y, px[id], py[id], w[id], h[id], scale);
		
		return (int)(w[id] * scale);
	}

	private void DrawImage(float px, float py, float tx, float ty, float w, float h, float scale = 1)
	{
		// The y coordinate is flipped because texture coordinates start at the bottom while the
		// atlas rows are measured from the top.
		GUI.DrawTextureWithTexCoords(new Rect(px, py, (w)*scale, (h)*scale), star_texture, new Rect(tx / 256, 1 - (h + ty) / 256, w / 256, h / 256));
	}
}
