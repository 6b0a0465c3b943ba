using System.Drawing;
using System.IO;

namespace Velrotor.Forms.Controls.Grids.Properties
{
	/// <summary>
	/// Resources of the grids assembly. Each bitmap is read once and the same instance is returned
	/// on every later read, so a change made to it, such as MakeTransparent, stays.
	/// </summary>
	internal static class Resources
	{
		#region Fields

		private static Bitmap plusBitmap;
		private static Bitmap minusBitmap;

		#endregion

		#region Properties

		/// <summary>
		/// The expand box of a collapsed tree row, on a Fuchsia background.
		/// </summary>
		internal static Bitmap plus
		{
			get
			{
				if (plusBitmap == null)
					plusBitmap = LoadBitmap("plus");
				return plusBitmap;
			}
		}

		/// <summary>
		/// The collapse box of an expanded tree row, on a Fuchsia background.
		/// </summary>
		internal static Bitmap minus
		{
			get
			{
				if (minusBitmap == null)
					minusBitmap = LoadBitmap("minus");
				return minusBitmap;
			}
		}

		internal static string Text_DeleteRowsConfirm
		{
			get { return "Do you want to delete the selected rows?"; }
		}

		internal static string Text_SelectColumns
		{
			get { return "Select Columns"; }
		}

		#endregion

		#region Implementation

		/// <summary>
		/// The bitmap is copied so that it no longer needs the resource stream, which is closed.
		/// </summary>
		private static Bitmap LoadBitmap(string name)
		{
			using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream(
				"Velrotor.Forms.Controls.Grids.Properties." + name + ".png"))
			using (Bitmap bitmap = new Bitmap(stream))
			{
				return new Bitmap(bitmap);
			}
		}

		#endregion
	}
}
