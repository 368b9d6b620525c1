/*
 * Exercises the NotateXpress8 annotation model. Layers go into a control's Layers collection and
 * elements and groups into a layer, while the control raises events for layer changes, additions,
 * deletions, password requests and restores. Shared helpers build six elements of different kinds
 * and check them back by index. The same check therefore serves for elements read just after
 * adding and for layers restored from a file or a byte array. Each test has its own control,
 * disposed afterwards; the save test makes two more.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DorreVik.WinForms.NotateXpress8;
using Xunit;

namespace Tests.NotateXpress8
{
	public class NotateXpressTests : IDisposable
	{
		/// <summary>
		/// xUnit constructs the class per test, so every test starts with an empty control.
		/// </summary>
		readonly NotateXpress nx = new NotateXpress();

		public void Dispose()
		{
			nx.Dispose();
		}

		/// <summary>
		/// Name is set before Add so layer events already see it; owner lets the save test fill
		/// other controls.
		/// </summary>
		Layer AddLayer(NotateXpress owner, string name)
		{
			Layer layer = new Layer();
			layer.Name = name;
			owner.Layers.Add(layer);
			return layer;
		}

		/// <summary>
		/// It serves both to build the polygon and as the expected points, so nothing may change
		/// it.
		/// </summary>
		static Point[] Triangle = { new Point(10, 10), new Point(60, 10), new Point(35, 50) };

		// one element of each kind the issue names, with settings of its own
		static Element[] SampleElements()
		{
			// Every call makes new elements, so each layer gets objects of its own.
			RectangleTool rectangle = new RectangleTool();
			rectangle.BoundingRectangle = new Rectangle(10, 20, 100, 50);
			rectangle.PenWidth = 4;
			rectangle.FillColor = Color.Yellow;
			LineTool line = new LineTool();
			line.SetPoints(new[] { new Point(5, 5), new Point(45, 35) });
			line.PenColor = Color.Green;
			EllipseTool ellipse = new EllipseTool();
			ellipse.BoundingRectangle = new Rectangle(200, 200, 40, 20);
			ellipse.HatchStyle = HatchStyle.Cross;
			PolygonTool polygon = new PolygonTool();
			polygon.SetPoints(Triangle);
			TextTool text = new TextTool();
			text.BoundingRectangle = new Rectangle(0, 100, 80, 20);
			text.Text = "checked";
			text.TextColor = Color.Blue;
			StampTool stamp = new StampTool();
			stamp.BoundingRectangle = new Rectangle(300, 10, 90, 30);
			stamp.Text = "APPROVED";
			return new Element[] { rectangle, line, ellipse, polygon, text, stamp };
		}

		/// <summary>
		/// Indexes 0 to 5 must match the order SampleElements returns: rectangle, line, ellipse,
		/// polygon, text, stamp.
		/// </summary>
		static void AssertSampleElements(ElementCollection elements)
		{
			Assert.Equal(6, elements.Count);
			RectangleTool rectangle = Assert.IsType<RectangleTool>(elements[0]);
			Assert.Equal(new Rectangle(10, 20, 100, 50), rectangle.BoundingRectangle);
			Assert.Equal(4, rectangle.PenWidth);
			// Colors are compared by ToArgb because Color equality also compares the name, so a
			// read-back ARGB color would not equal Color.Yellow.
			Assert.Equal(Color.Yellow.ToArgb(), rectangle.FillColor.ToArgb());
			LineTool line = Assert.IsType<LineTool>(elements[1]);
			Assert.Equal(new[] { new Point(5, 5), new Point(45, 35) }, line.GetPoints());
			Assert.Equal(Color.Green.ToArgb(), line.PenColor.ToArgb());
			// The line's bounds come from its two points: left 5, top 5, right 45, bottom 35, that
			// is Rectangle(5, 5, 40, 30).
			Assert.Equal(Rectangle.FromLTRB(5, 5, 45, 35), line.BoundingRectangle);
			Assert.Equal(HatchStyle.Cross, Assert.IsType<EllipseTool>(elements[2]).HatchStyle);
			Assert.Equal(Triangle, Assert.IsType<PolygonTool>(elements[3]).GetPoints());
			TextTool text = Assert.IsType<TextTool>(elements[4]);
			Assert.Equal("checked", text.Text);
			Assert.Equal(Color.Blue.ToArgb(), text.TextColor.ToArgb());
			Assert.Equal("APPROVED", Assert.IsType<StampTool>(elements[5]).Text);
		}

		[Fact]
		public void LayersAreCreatedSelectedHiddenAndDeleted()
		{
			Layer first = AddLayer(nx, "first");
			Layer second = AddLayer(nx, "second");
			Assert.Equal(2, nx.Layers.Count);
			// Adding a layer selects it, so the last one added is selected.
			Assert.Same(second, nx.Layers.Selected());

			first.Select();
			Assert.Same(first, nx.Layers.Selected());
			// Visibility is per layer: hiding first leaves second visible.
			first.Visible = false;
			Assert.False(nx.Layers[0].Visible);
			Assert.True(second.Visible);

			// Removing the unselected layer keeps the selection and moves second to index 0.
			nx.Layers.Remove(first);
			Assert.Equal(1, nx.Layers.Count);
			Assert.Equal("second", nx.Layers[0].Name);
			Assert.Same(second, nx.Layers.Selected());
		}

		[Fact]
		public void CurrentLayerChangeOnAddCarriesTheAddedLayer()
		{
			List<object> seen = new List<object>();
			nx.CurrentLayerChange += (sender, e) => { seen.Add(e.Layer); seen.Add(e.Layer.Name); };
			Layer a = AddLayer(nx, "A");
			Layer notes = AddLayer(nx, "Notes");
			Assert.Equal(new object[] { a, "A", notes, "Notes" }, seen);
		}

		[Fact]
		public void LayerWithPasswordIsSelectedOnlyWithIt()
		{
			Layer open = AddLayer(nx, "open");
			Layer locked = new Layer();
			locked.Name = "locked";
			locked.Password = "secret";
			nx.Layers.Add(locked);
			open.Select();

			string asked = null;
			// This handler answers with a wrong password, so the select fails and the selection
			// stays on open.
			nx.RequestLayerPassword += (sender, e) => { asked = e.LayerName; e.LayerPassword = "guess"; };
			Assert.Throws<InvalidPasswordException>(() => locked.Select());
			Assert.Equal("locked", asked);
			Assert.Same(open, nx.Layers.Selected());

			// Both handlers run in order; the first still sets "guess", but this later one
			// overwrites it, so "secret" is what the control sees.
			nx.RequestLayerPassword += (sender, e) => e.LayerPassword = "secret";
			locked.Select();
			Assert.Same(locked, nx.Layers.Selected());
		}

		[Fact]
		public void ElementsAreAddedWithTheirPropertiesAndReadBack()
		{
			Layer layer = AddLayer(nx, "notes");
			foreach (Element element in SampleElements())
			{
				layer.Elements.Add(element);
			}

			AssertSampleElements(layer.Elements);

			// a change made after adding goes to the worker
			RectangleTool rectangle = (RectangleTool)layer.Elements[0];
			// Changes made after adding read back through the same element.
			rectangle.PenWidth = 9;
			rectangle.BoundingRectangle = new Rectangle(1, 2, 3, 4);
			Assert.Equal(9, rectangle.PenWidth);
			Assert.Equal(new Rectangle(1, 2, 3, 4), rectangle.BoundingRectangle);
		}

		[Fact]
		public void AddedAndDeletedAnnotationsAreAnnounced()
		{
			Layer layer = AddLayer(nx, "events");
			List<Element> added = new List<Element>();
			List<Element> deleted = new List<Element>();
			nx.AnnotationAdded += (sender, e) => { Assert.Same(layer, e.Layer); added.Add(e.Element); };
			nx.AnnotationDeleted += (sender, e) => deleted.Add(e.Element);

			RectangleTool rectangle = new RectangleTool();
			TextTool text = new TextTool();
			layer.Elements.Add(rectangle);
			layer.Elements.Add(text);
			// Only the rectangle is reported deleted; text moves to index 0.
			layer.Elements.Remove(rectangle);

			Assert.Equal(new Element[] { rectangle, text }, added);
			Assert.Equal(new Element[] { rectangle }, deleted);
			Assert.Equal(1, layer.Elements.Count);
			Assert.Same(text, layer.Elements[0]);
		}

		[Fact]
		public void GroupedElementsMoveTogether()
		{
			Layer layer = AddLayer(nx, "groups");
			RectangleTool left = new RectangleTool();
			left.BoundingRectangle = new Rectangle(0, 0, 10, 10);
			EllipseTool right = new EllipseTool();
			right.BoundingRectangle = new Rectangle(20, 0, 10, 10);
			RectangleTool outside = new RectangleTool();
			outside.BoundingRectangle = new Rectangle(50, 50, 5, 5);
			layer.Elements.Add(left);
			layer.Elements.Add(right);
			layer.Elements.Add(outside);

			Group group = new Group();
			group.Name = "pair";
			layer.Groups.Add(group);
			group.GroupElements.Add(left);
			group.GroupElements.Add(right);
			Assert.Equal("pair", layer.Groups[0].Name);
			Assert.Equal(2, group.GroupElements.Count);
			Assert.Same(group, right.GroupMember);
			Assert.False(outside.IsGroupMember);
			// Group bounds are the union of the members: (0,0,10,10) and (20,0,10,10) span x 0 to
			// 30 and y 0 to 10.
			Assert.Equal(new Rectangle(0, 0, 30, 10), group.GroupElements.BoundingRectangle);

			// Same size, shifted by (100, 40): left moves to (100, 40) and right from x 20 to 120;
			// outside is no member and stays.
			group.GroupElements.BoundingRectangle = new Rectangle(100, 40, 30, 10);

			Assert.Equal(new Rectangle(100, 40, 10, 10), left.BoundingRectangle);
			Assert.Equal(new Rectangle(120, 40, 10, 10), right.BoundingRectangle);
			Assert.Equal(new Rectangle(50, 50, 5, 5), outside.BoundingRectangle);
		}

		[Fact]
		public void SelectedElementsAreCutCopiedAndPasted()
		{
			Layer layer = AddLayer(nx, "clipboard");
			TextTool text = new TextTool();
			text.Text = "copy me";
			text.BoundingRectangle = new Rectangle(5, 5, 40, 10);
			layer.Elements.Add(text);
			Assert.False(layer.Elements.IsPasteAvailable);
			// Nothing is on the clipboard yet, and Copy with no selected element throws
			// NoSelectionException.
			Assert.Throws<NoSelectionException>(() => layer.Elements.Copy());

			text.Selected = true;
			layer.Elements.Copy();
			// The paste is appended at index 1 with the same bounds, and the selection moves to
			// it.
			layer.Elements.Paste();
			Assert.Equal(2, layer.Elements.Count);
			TextTool pasted = Assert.IsType<TextTool>(layer.Elements[1]);
			Assert.Equal("copy me", pasted.Text);
			Assert.Equal(text.BoundingRectangle, pasted.BoundingRectangle);
			Assert.True(pasted.Selected);
			Assert.False(text.Selected);

			int deleted = 0;
			nx.AnnotationDeleted += (sender, e) => deleted++;
			// Cut takes the selected pasted copy, raising one AnnotationDeleted and leaving the
			// original.
			layer.Elements.Cut();
			Assert.Equal(1, deleted);
			Assert.Equal(1, layer.Elements.Count);
			Assert.Same(text, layer.Elements[0]);

			Layer other = AddLayer(nx, "other");
			// The cut copy stays on the clipboard and pastes into another layer.
			other.Elements.Paste();
			Assert.Equal("copy me", ((TextTool)other.Elements[0]).Text);
		}

		[Fact]
		public void AnnotationsAreSavedAndLoadedThroughFilesAndByteArrays()
		{
			Layer layer = AddLayer(nx, "saved");
			layer.Description = "all kinds";
			foreach (Element element in SampleElements())
			{
				layer.Elements.Add(element);
			}
			Group group = new Group();
			group.Name = "shapes";
			layer.Groups.Add(group);
			group.GroupElements.Add(layer.Elements[0]);
			group.GroupElements.Add(layer.Elements[2]);
			// An empty layer checks that a layer without elements survives the round trip.
			AddLayer(nx, "empty");

			string file = Path.GetTempFileName();
			try
			{
				nx.Layers.SaveToFile(file, new SaveOptions());
				byte[] data = nx.Layers.SaveToByteArray(new SaveOptions());
				// The file and the byte array must hold identical bytes for the same layers.
				Assert.Equal(File.ReadAllBytes(file), data);

				using (NotateXpress fromFile = new NotateXpress())
				using (NotateXpress fromBytes = new NotateXpress())
				{
					// Loading replaces this layer, so only "saved" and "empty" remain afterwards.
					AddLayer(fromFile, "replaced");
					List<string> restored = new List<string>();
					// LayerRestored fires once per loaded layer, in saved order.
					fromFile.LayerRestored += (sender, e) => restored.Add(e.Layer.Name);
					fromFile.Layers.FromFile(file, new LoadOptions());
					fromBytes.Layers.FromByteArray(data, new LoadOptions());

					Assert.Equal(new[] { "saved", "empty" }, restored);
					foreach (NotateXpress loaded in new[] { fromFile, fromBytes })
					{
						Assert.Equal(2, loaded.Layers.Count);
						Layer copy = loaded.Layers[0];
						Assert.Equal("saved", copy.Name);
						Assert.Equal("all kinds", copy.Description);
						Assert.Equal("empty", loaded.Layers[1].Name);
						AssertSampleElements(copy.Elements);
						Assert.Equal("shapes", copy.Groups[0].Name);
						// Membership is restored as a reference to the restored group itself.
						Assert.Same(copy.Groups[0], copy.Elements[2].GroupMember);
						Assert.Null(copy.Elements[1].GroupMember);
					}
				}
			}
			finally
			{
				// The temporary file is removed even when an assertion fails.
				File.Delete(file);
			}
		}

		[Fact]
		public void CorruptAnnotationsRaiseInvalidAnnotationFileAndLeaveTheLayers()
		{
			Layer layer = AddLayer(nx, "kept");
			layer.Elements.Add(new RectangleTool());
			byte[] data = nx.Layers.SaveToByteArray(new SaveOptions());
			// Dropping the last 3 bytes gives a truncated save.
			byte[] cut = new byte[data.Length - 3];
			Array.Copy(data, cut, cut.Length);

			NotateXpressException e = Assert.Throws<InvalidAnnotationFileException>(() => nx.Layers.FromByteArray(cut, new LoadOptions()));
			Assert.Equal(3006, e.Number);
			Assert.Throws<InvalidAnnotationFileException>(() => nx.Layers.FromByteArray(new byte[] { 1, 2, 3, 4, 5 }, new LoadOptions()));
			// A failed load leaves the existing layer object and its element in place.
			Assert.Same(layer, nx.Layers[0]);
			Assert.Equal(1, layer.Elements.Count);
		}

		[Fact]
		public void CopiedLayerIsPastedAsANewLayer()
		{
			Layer layer = AddLayer(nx, "original");
			TextTool text = new TextTool();
			text.Text = "inside";
			layer.Elements.Add(text);
			layer.Copy();

			// The layer copied above comes back as a new, selected layer carrying its name and
			// elements.
			Layer pasted = nx.Layers.Paste();

			Assert.Equal(2, nx.Layers.Count);
			Assert.Same(pasted, nx.Layers.Selected());
			Assert.Equal("original", pasted.Name);
			Assert.Equal("inside", ((TextTool)pasted.Elements[0]).Text);
		}

		[Fact]
		public void ToolbarDefaultsApplyToLayersUntilALayerSetsItsOwn()
		{
			// Defaults set before a layer exists become the starting values of its toolbar.
			nx.ToolbarDefaults.RectangleToolbarDefaults.PenWidth = 7;
			nx.ToolbarDefaults.SetToolTip(AnnotationTool.RectangleTool, "Box");
			Layer layer = AddLayer(nx, "tools");
			Toolbar toolbar = layer.Toolbar;

			Assert.Equal(7, toolbar.RectangleToolbarDefaults.PenWidth);
			// A layer's own change stays with that layer; the control's default keeps 7.
			toolbar.RectangleToolbarDefaults.PenWidth = 2;
			Assert.Equal(2, toolbar.RectangleToolbarDefaults.PenWidth);
			Assert.Equal(7, nx.ToolbarDefaults.RectangleToolbarDefaults.PenWidth);
			Assert.Equal("Box", nx.ToolbarDefaults.GetToolTip(AnnotationTool.RectangleTool));

			toolbar.Selected = AnnotationTool.EllipseTool;
			Assert.Equal(AnnotationTool.EllipseTool, toolbar.Selected);
			// Deleting the selected tool resets Selected to NoTool, and the deleted tool can no
			// longer be enabled.
			toolbar.ToolDelete(AnnotationTool.EllipseTool);
			Assert.Equal(AnnotationTool.NoTool, toolbar.Selected);
			Assert.Throws<InvalidToolException>(() => toolbar.SetToolEnabled(AnnotationTool.EllipseTool, true));
		}

		[Fact]
		public void AboutBoxFindsItsForm()
		{
			// The type is looked up by full name and created with nonPublic true, so a non-public
			// constructor is allowed; the test passes if creating and disposing it throw nothing.
			using ((IDisposable)Activator.CreateInstance(typeof(NotateXpress).Assembly.GetType("DorreVik.WinForms.Common.AboutBox"), true))
			{
			}
		}

		[Fact]
		public void MenuItemsAreAddedChangedAndDeleted()
		{
			// An entry is keyed by menu type, tool and the numbers 1 and 2; adding the same key
			// again throws.
			nx.MenuAddItem(MenuType.Context, AnnotationTool.TextTool, 1, 2, "Spell", 0, 0);
			Assert.Throws<DuplicateMenuIdException>(() => nx.MenuAddItem(MenuType.Context, AnnotationTool.TextTool, 1, 2, "Again", 0, 0));
			Assert.True(nx.MenuChangeItem(MenuType.Context, AnnotationTool.TextTool, 1, 2, "Check spelling"));
			Assert.Equal("Check spelling", nx.MenuGetItem(MenuType.Context, AnnotationTool.TextTool, 1, 2));

			// Delete returns true once and false once the item is gone, after which reading it
			// throws.
			Assert.True(nx.MenuDeleteItem(MenuType.Context, AnnotationTool.TextTool, 1, 2));
			Assert.False(nx.MenuDeleteItem(MenuType.Context, AnnotationTool.TextTool, 1, 2));
			Assert.Throws<InvalidMenuIdException>(() => nx.MenuGetItem(MenuType.Context, AnnotationTool.TextTool, 1, 2));
		}
	}
}
