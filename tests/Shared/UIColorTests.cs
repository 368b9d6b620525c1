/*
 * Checks UIColor conversions: web strings both ways along with the error for a malformed one,
 * hue/saturation/brightness to RGB at points around the colour wheel, and the RGB that results
 * from changing brightness, hue and saturation or from mixing two colours. Most checks compare
 * ToArgb values, so only the components count and not whether a Color is named.
 */
using System;
using System.Drawing;
using QuaneniaSoftware.Drawing;
using Xunit;

namespace Tests.Shared
{
	public class UIColorTests
	{
		[Fact]
		public void WebColorsConvertBothWaysAndABadOneIsRefusedWithTheLibrarysMessage()
		{
			// Color equality also compares names; both sides here are unnamed, so comparing the
			// Colors directly works.
			Assert.Equal(Color.FromArgb(0x1A, 0x2B, 0x3C), UIColor.FromWebColor("#1A2B3C").ToColor());
			Assert.Equal("#0A0B0C", UIColor.FromArgb(10, 11, 12).ToWebColor());
			Assert.Equal(Color.Red.ToArgb(), UIColor.FromWebColor("Red").ToColor().ToArgb());

			// A # followed by five hex digits fits neither the #RRGGBB form nor a color name.
			ArgumentException e = Assert.Throws<ArgumentException>(() => UIColor.FromWebColor("#12345"));
			Assert.Equal("'#12345' is not a valid web color; use #RRGGBB or a color name.", e.Message);
		}

		[Fact]
		public void HueSaturationBrightnessGiveTheRgbOfEverySixthOfTheColorWheel()
		{
			// Each row is a hue followed by the expected R, G and B at full saturation and
			// brightness 0.5; the hues 30 to 330 sit mid-way through each sixth, and 360 must come
			// out as pure red.
			int[][] expected =
			{
				new[] { 30, 255, 127, 0 }, new[] { 90, 127, 255, 0 }, new[] { 150, 0, 255, 127 },
				new[] { 210, 0, 127, 255 }, new[] { 270, 127, 0, 255 }, new[] { 330, 255, 0, 127 }, new[] { 360, 255, 0, 0 },
			};
			foreach (int[] hueAndRgb in expected)
				Assert.Equal(Color.FromArgb(hueAndRgb[1], hueAndRgb[2], hueAndRgb[3]).ToArgb(), UIColor.FromAhsb(hueAndRgb[0], 1f, 0.5f).ToColor().ToArgb());
		}

		[Fact]
		public void BrightnessAndMixChangeTheRgbValues()
		{
			UIColor color = UIColor.FromArgb(Color.Red);
			// Red sits at brightness 0.5; halving it to 0.25 halves the red channel, 255 to 127.
			color.Brightness = 0.25f;

			Assert.Equal(Color.FromArgb(127, 0, 0).ToArgb(), color.ToColor().ToArgb());

			// Hue, saturation and brightness keep the alpha of a translucent color
			UIColor translucent = UIColor.FromArgb(Color.FromArgb(128, 255, 0, 0));
			translucent.Hue = 120f;
			translucent.Saturation = 1f;
			translucent.Brightness = 0.25f;
			Assert.Equal(Color.FromArgb(128, 0, 127, 0).ToArgb(), translucent.ToColor().ToArgb());
			// Mix weight 2/3 is the share of the second colour: 100 + 150 × 2/3 = 200, 200 − 150 ×
			// 2/3 = 100, and 250 − 250 × 2/3 ≈ 83.3, which becomes 83.
			Assert.Equal(Color.FromArgb(200, 100, 83).ToArgb(), UIColor.FromMix(Color.FromArgb(100, 200, 250), Color.FromArgb(250, 50, 0), 2f / 3f).ToColor().ToArgb());
		}
	}
}
