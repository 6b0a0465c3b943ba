using Velrotor.Forms;

namespace Velrotor.ProjectManager
{
	/// <summary>
	/// Holds the undo managers of all views and the one of the shown view.
	/// </summary>
	internal class UndoServiceImpl : IUndoService
	{
		#region Fields

		private IUndoManager currentManager;
		private UndoManagerCollectionImpl managers;

		#endregion

		#region Constructors

		internal UndoServiceImpl()
		{
			this.managers = new UndoManagerCollectionImpl();
		}

		#endregion

		#region IUndoService Members

		/// <summary>
		/// Set by the view being shown and cleared when it is hidden; null while no view takes
		/// undo commands.
		/// </summary>
		public IUndoManager CurrentManager
		{
			get { return currentManager; }
			set { currentManager = value; }
		}

		public IUndoManagerCollection Managers
		{
			get { return managers; }
		}

		#endregion
	}
}
