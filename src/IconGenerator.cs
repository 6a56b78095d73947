/*
 * Turns any text into a five-by-five WPF Path icon, using the MD5 of the text to choose both the
 * filled cells and the fill hue. Fifteen hash-derived bits fill the two left columns and the
 * centre column. The two right columns repeat the left ones mirrored, so the same text always
 * gives the same symmetric image.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

public sealed class IconGenerator : ImageGenerator
{
	public object CreateImage(string text)
	{
		string hash = ComputeHash(text);
		int[] bits = GetBits(hash);
		Brush fill = GetBrush(hash);
		GeometryGroup geometry = new GeometryGroup();
		int index = 0;
		for (int x = 0; x < 2; x++)
		{
			for (int y = 0; y < 5; y++)
			{
				AddCell(x, y, bits[index] == 0);
				index++;
			}
		}
		for (int y = 0; y < 5; y++)
		{
			AddCell(2, y, bits[index] == 0);
			index++;
		}
		// The index rewinds from 15 to 5, so column 3 reuses bits 5 to 9, the same bits as column
		// 1. The next rewind sends column 4 to bits 0 to 4, the same as column 0.
		index -= 10;
		for (int x = 3; x < 5; x++)
		{
			for (int y = 0; y < 5; y++)
			{
				AddCell(x, y, bits[index] == 0);
				index++;
			}
			index -= 10;
		}
		return new Path
		{
			Data = geometry,
			Fill = fill,
			VerticalAlignment = VerticalAlignment.Top,
			Stretch = Stretch.Uniform
		};

		void AddCell(int x, int y, bool empty)
		{
			Point location = new Point(x, y);
			Size size = empty ? default(Size) : new Size(1.0, 1.0);
			geometry.Children.Add(new RectangleGeometry(new Rect(location, size)));
		}
	}

	private string ComputeHash(string text)
	{
		MD5 md5 = MD5.Create();
		// Encoding.ASCII turns every non-ASCII character into a question mark, so texts that
		// differ only in such characters share an icon.
		byte[] hashBytes = md5.ComputeHash(Encoding.ASCII.GetBytes(text));
		StringBuilder builder = new StringBuilder();
		foreach (byte value in hashBytes)
		{
			builder.Append(value.ToString(ResourceStringTable.GetString(105011173)));
		}
		return builder.ToString();
	}

	private int[] GetBits(string hash)
	{
		int[] bits = new int[15];
		for (int i = 0; i < 15; i++)
		{
			// A character with an odd code gives 1 and a filled cell. The hash text needs at least
			// 15 characters.
			int code = hash[i];
			bits[i] = code % 2;
		}
		return bits;
	}

	private Brush GetBrush(string hash)
	{
		// The last seven characters are parsed as hexadecimal. Dividing by 268435455, the largest
		// seven-digit hex value, keeps the hue between 0 and 1.
		double hue = int.Parse(hash.Substring(hash.Length - 7), NumberStyles.HexNumber) / 268435455.0;
		return new SolidColorBrush(HslToColor(hue, 0.7, 0.5));
	}

	private Color HslToColor(double hue, double saturation, double lightness)
	{
		hue *= 6.0;
		double chroma = saturation * (lightness < 0.5 ? lightness : 1.0 - lightness);
		lightness += chroma;
		double[] values = new double[6];
		values[0] = lightness;
		values[1] = lightness - hue % 1.0 * chroma * 2.0;
		chroma *= 2.0;
		lightness -= chroma;
		values[2] = lightness;
		values[3] = lightness;
		values[4] = lightness + hue % 1.0 * chroma;
		values[5] = lightness + chroma;
		int sector = (int)Math.Floor(hue);
		return Color.FromRgb((byte)(values[sector % 6] * 255.0), (byte)(values[(sector | 16) % 6] * 255.0), (byte)(values[(sector | 8) % 6] * 255.0));
	}
}
