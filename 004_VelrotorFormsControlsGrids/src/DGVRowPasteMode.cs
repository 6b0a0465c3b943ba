namespace Velrotor.Forms.Controls.Grids
{
	/// <summary>
	/// How DGVSupport pastes rows.
	/// </summary>
	public enum DGVRowPasteMode
	{
		/// <summary>
		/// The pasted rows replace the selected rows.
		/// </summary>
		Overwrite,

		/// <summary>
		/// The pasted rows are inserted before the current row as copies; no row is replaced.
		/// </summary>
		InsertCopy
	}
}
