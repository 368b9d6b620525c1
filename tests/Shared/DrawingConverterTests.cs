/*
 * Checks that the type converters of the drawing value types give designer code that builds an
 * equal value again. Each value is turned into an InstanceDescriptor and invoked, and Padding is
 * also sent through its invariant-culture text form and parsed back.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using QuaneniaSoftware.Drawing;
using Xunit;

namespace Tests.Shared
{
	public class DrawingConverterTests
	{
		private static object Recreate(object value)
		{
			// The converter is found from the value's own type, and Invoke runs the constructor or
			// member the descriptor names, as generated designer code would.
			InstanceDescriptor descriptor = (InstanceDescriptor)TypeDescriptor.GetConverter(value).ConvertTo(value, typeof(InstanceDescriptor));
			return descriptor.Invoke();
		}

		[Fact]
		public void DesignerCodeOfEachDrawingValueRecreatesIt()
		{
			// The two gradients use different constructor overloads, and Padding appears both with
			// four sides and with one value for all.
			object[] values =
			{
				new SolidColorBackgroundFill(Color.Teal),
				new HatchedBackgroundFill(Color.Navy, Color.Wheat),
				new TwoColorLinearGradient(Color.Red, Color.Blue, 45f, TwoColorLinearGradientStyle.SigmaBellBump, BackgroundFillRotationType.Side),
				new TwoColorLinearGradient(Color.Red, Color.Blue, 90f, TwoColorLinearGradientStyle.TriangleBump, 0.25f, 0.75f, BackgroundFillRotationType.None),
				new SimpleBorder(SimpleBorderStyle.Dashed, Color.Olive),
				new QuaneniaSoftware.Drawing.Padding(1, 2, 3, 4),
				new QuaneniaSoftware.Drawing.Padding(7),
			};
			foreach (object value in values)
				Assert.Equal(value, Recreate(value));

			// This value is checked by its Color and Position rather than by Equals.
			LinearGradientColorPosition position = (LinearGradientColorPosition)Recreate(new LinearGradientColorPosition(Color.Lime, 0.3f));
			Assert.Equal(Color.Lime, position.Color);
			Assert.Equal(0.3f, position.Position);
		}

		[Fact]
		public void PaddingTextTypedBackIntoTheGridGivesThePaddingAgain()
		{
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(QuaneniaSoftware.Drawing.Padding));
			// Zero is included as well as a uniform padding and one with four different sides.
			foreach (QuaneniaSoftware.Drawing.Padding padding in new[] { new QuaneniaSoftware.Drawing.Padding(1, 2, 3, 4), new QuaneniaSoftware.Drawing.Padding(5), new QuaneniaSoftware.Drawing.Padding(0) })
				Assert.Equal(padding, converter.ConvertFromInvariantString(converter.ConvertToInvariantString(padding)));
		}
	}
}
