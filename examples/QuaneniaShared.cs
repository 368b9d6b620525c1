using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.WinUICore;
using SharedInfo = QuaneniaSoftware.Products.Shared.AssemblyInfo;

namespace Examples
{
	/// <summary>
	/// The shared Quanenia library: Examples.exe QuaneniaShared [about]
	/// Prints a few UIColor conversions, then opens a window with owner-drawn main and context menus and a property grid
	/// whose Fill row opens the background fill dialog (the panel shows the fill and the border); Help, About opens the
	/// licence form, as "about" does directly. Its upgrade check asks the service named by the appSettings key
	/// QuaneniaSoftware.WebServices.UpgradeCheck in out/Examples.exe.config (see README).
	/// </summary>
	public static class QuaneniaShared
	{
		public class Look
		{
			public BackgroundFill Fill { get; set; } = new TwoColorLinearGradient(Color.White, Color.SteelBlue, 90f, TwoColorLinearGradientStyle.SigmaBellBump);
			public SimpleBorder Border { get; set; } = new SimpleBorder(SimpleBorderStyle.DoubleSolid, Color.Navy);
			public QuaneniaSoftware.Drawing.Padding Padding { get; set; } = new QuaneniaSoftware.Drawing.Padding(4, 8, 4, 8);
		}

		private static void ShowAbout()
		{
			// No key: the form shows the status a licence provider reports for a missing key
			SharedInfo.Instance.ShowLicenseForm(new QuaneniaLicense(SharedInfo.Instance, string.Empty, string.Empty, QuaneniaLicenseSourceLocation.None, 2));
		}

		public static void Run(string[] args)
		{
			UIColor color = UIColor.FromWebColor("#FF0080");
			Console.WriteLine("#FF0080: hue {0:0.0}, saturation {1:0.00}, brightness {2:0.00}", color.Hue, color.Saturation, color.Brightness);
			color.Brightness = 0.25f;
			Console.WriteLine("at brightness 0.25: {0}; 330 degrees: {1}", color.ToWebColor(), UIColor.FromAhsb(330f, 1f, 0.5f).ToWebColor());
			if (args.Length > 0 && args[0] == "about")
			{
				ShowAbout();
				return;
			}

			Look look = new Look();
			Form form = new Form { Text = "Quanenia shared library", ClientSize = new Size(640, 400) };
			Panel panel = new Panel { Dock = DockStyle.Fill };
			panel.Paint += (sender, e) =>
			{
				look.Fill.Draw(e.Graphics, panel.ClientRectangle);
				Rectangle bounds = panel.ClientRectangle;
				look.Border.Draw(e.Graphics, new Rectangle(bounds.Left + look.Padding.Left, bounds.Top + look.Padding.Top,
					bounds.Width - look.Padding.Left - look.Padding.Right, bounds.Height - look.Padding.Top - look.Padding.Bottom));
			};
			PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Right, Width = 280, SelectedObject = look };
			grid.PropertyValueChanged += (sender, e) => panel.Invalidate();

			OwnerDrawMainMenu menu = new OwnerDrawMainMenu();
			OwnerDrawMenuItem file = new OwnerDrawMenuItem("&File");
			file.MenuItems.Add(new OwnerDrawMenuItem("E&xit", (sender, e) => form.Close()));
			OwnerDrawMenuItem view = new OwnerDrawMenuItem("&View");
			view.MenuItems.Add(new OwnerDrawMenuItem("&Grid", true, (sender, e) => grid.Visible = ((MenuItem)sender).Checked = !grid.Visible, Shortcut.CtrlG, null));
			view.MenuItems.Add(new OwnerDrawMenuItem("-"));
			view.MenuItems.Add(new OwnerDrawMenuItem("&Refresh", (sender, e) => panel.Invalidate()) { Shortcut = Shortcut.F5 });
			OwnerDrawMenuItem help = new OwnerDrawMenuItem("&Help");
			help.MenuItems.Add(new OwnerDrawMenuItem("&About...", (sender, e) => ShowAbout()));
			menu.MenuItems.AddRange(new MenuItem[] { file, view, help });
			form.Menu = menu;

			OwnerDrawContextMenu context = new OwnerDrawContextMenu();
			foreach (SimpleBorderStyle style in new[] { SimpleBorderStyle.Solid, SimpleBorderStyle.Dotted, SimpleBorderStyle.Raised, SimpleBorderStyle.Etched })
				context.MenuItems.Add(new OwnerDrawMenuItem(style + " border", (sender, e) => { look.Border.Style = (SimpleBorderStyle)((OwnerDrawMenuItem)sender).Tag; grid.Refresh(); panel.Invalidate(); }) { Tag = style });
			panel.ContextMenu = context;

			form.Controls.Add(panel);
			form.Controls.Add(grid);
			Application.Run(form);
		}
	}
}
