using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;

namespace QuaneniaSoftware.Products.SyntaxEditor {

	/// <summary>
	/// Provides the strings, icons and cursors of the SyntaxEditor assembly.
	/// </summary>
	/// <remarks>
	/// The strings are in the embedded <c>Resources.resx</c>; the icons and cursors are drawn when first asked for.
	/// </remarks>
	public class Resources {

		private ResourceManager resourceManager;
		/// <summary>
		/// Indexed by (int)IconResource, which relies on the enum values running from 0 without
		/// gaps.
		/// </summary>
		private Icon[] icons = new Icon[Enum.GetValues(typeof(IconResource)).Length];

		/// <summary>
		/// Initializes a new instance of the <c>Resources</c> class.
		/// </summary>
		public Resources() {
			// The base name is the full type name, so the embedded resource must carry the same
			// namespace and class name.
			this.resourceManager = new ResourceManager(typeof(Resources).FullName, typeof(Resources).Assembly);
		}

		/// <summary>
		/// Returns the string resource with the specified key.
		/// </summary>
		/// <param name="key">The key of the string.</param>
		/// <returns>The string, or the key itself if no string has that key.</returns>
		public string GetString(string key) {
			string text = this.resourceManager.GetString(key);
			// A missing key returns the key itself rather than null.
			return (text != null ? text : key);
		}

		/// <summary>
		/// Returns the cursor resource of the specified kind.
		/// </summary>
		/// <param name="cursor">A <see cref="CursorResource"/> value.</param>
		/// <returns>The cursor: an arrow pointing down (forward search) or up (backward search).</returns>
		public Cursor GetCursor(CursorResource cursor) {
			// Mono cannot build cursors from drawn images everywhere, so the standard cursors that point the same way are used
			return (cursor == CursorResource.IncrementalSearchForward ? Cursors.PanSouth : Cursors.PanNorth);
		}

		/// <summary>
		/// Returns the icon resource of the specified kind.
		/// </summary>
		/// <param name="icon">An <see cref="IconResource"/> value.</param>
		/// <returns>A 16 x 16 icon.</returns>
		public Icon GetIcon(IconResource icon) {
			if (icons[(int)icon] == null) {
				Bitmap bitmap = (Bitmap)this.GetImage(icon);
				// Each icon is built once and cached for the life of this Resources instance.
				icons[(int)icon] = Icon.FromHandle(bitmap.GetHicon());
			}
			return icons[(int)icon];
		}

		/// <summary>
		/// Returns the image of the icon resource of the specified kind.
		/// </summary>
		/// <param name="icon">An <see cref="IconResource"/> value.</param>
		/// <returns>A 16 x 16 image: a symbol of the kind of item, and for members a mark of their access.</returns>
		public Image GetImage(IconResource icon) {
			string name = icon.ToString();
			string access = null;
			// "PublicMethod" gives access "Public" and name "Method". Public gets no access mark
			// below.
			foreach (string prefix in new string[] { "Public", "Protected", "Internal", "Private" }) {
				if (name.StartsWith(prefix)) {
					access = prefix;
					name = name.Substring(prefix.Length);
					break;
				}
			}

			// GetImage draws a new bitmap on every call, and the caller owns it.
			Bitmap bitmap = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bitmap)) {
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.Clear(Color.Transparent);
				Color color = GetSymbolColor(name);
				using (Brush brush = new SolidBrush(color))
				using (Pen pen = new Pen(ControlPaint.Dark(color), 1)) {
					switch (name) {
						case "Class": case "Structure": case "StandardModule": case "Assembly": case "Folder":
							g.FillRectangle(brush, 2, 4, 11, 9);
							g.DrawRectangle(pen, 2, 4, 11, 9);
							break;
						case "Method": case "Delegate": case "Operator": case "CodeSnippet":
							g.FillPolygon(brush, new Point[] { new Point(7, 1), new Point(13, 5), new Point(13, 11), new Point(7, 15), new Point(1, 11), new Point(1, 5) });
							g.DrawPolygon(pen, new Point[] { new Point(7, 1), new Point(13, 5), new Point(13, 11), new Point(7, 15), new Point(1, 11), new Point(1, 5) });
							break;
						case "Interface": case "Property": case "GenericArgument":
							g.FillEllipse(brush, 2, 3, 10, 10);
							g.DrawEllipse(pen, 2, 3, 10, 10);
							break;
						case "Event": case "Warning":
							g.FillPolygon(brush, new Point[] { new Point(8, 1), new Point(14, 14), new Point(2, 14) });
							g.DrawPolygon(pen, new Point[] { new Point(8, 1), new Point(14, 14), new Point(2, 14) });
							break;
						default:
							// Fields, constants, enumerations, keywords, namespaces and XML nodes
							g.FillPolygon(brush, new Point[] { new Point(7, 2), new Point(13, 8), new Point(7, 14), new Point(1, 8) });
							g.DrawPolygon(pen, new Point[] { new Point(7, 2), new Point(13, 8), new Point(7, 14), new Point(1, 8) });
							break;
					}
				}
				// Access marks are drawn last, in the lower-right corner, so they sit on top of
				// the symbol.
				switch (access) {
					case "Protected":
						g.FillPolygon(Brushes.Gold, new Point[] { new Point(12, 9), new Point(15, 12), new Point(12, 15), new Point(9, 12) });
						break;
					case "Internal":
						g.FillRectangle(Brushes.SteelBlue, 10, 10, 5, 5);
						break;
					case "Private":
						g.FillRectangle(Brushes.DimGray, 10, 11, 5, 4);
						g.DrawArc(Pens.DimGray, 10, 8, 4, 5, 180, 180);
						break;
				}
			}
			return bitmap;
		}

		/// <summary>
		/// Returns the color of the symbol of an item kind.
		/// </summary>
		private static Color GetSymbolColor(string kind) {
			switch (kind) {
				case "Class": case "Delegate": return Color.Goldenrod;
				case "Structure": case "Enumeration": case "EnumerationItem": return Color.SteelBlue;
				case "Interface": return Color.CadetBlue;
				case "Method": case "Operator": return Color.MediumPurple;
				case "Property": return Color.SlateGray;
				case "Event": case "Warning": return Color.Orange;
				case "Field": case "Constant": return Color.DeepSkyBlue;
				case "Namespace": case "Assembly": return Color.DarkGray;
				case "Folder": return Color.Khaki;
				case "CodeSnippet": return Color.Tan;
				case "Keyword": return Color.DimGray;
				default: return Color.RoyalBlue;
			}
		}

	}

}
