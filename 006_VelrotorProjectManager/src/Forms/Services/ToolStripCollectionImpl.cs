/*
 * Stores tool strips and looks one up by exact, case-sensitive name with a linear scan; the first
 * match wins, and null means no strip has that name.
 */
using Velrotor.Collections;

namespace Velrotor.ProjectManager.Forms.Services {
	internal class ToolStripCollectionImpl : CollectionBase<IToolStrip>, IToolStripCollection {

		#region IToolStripCollection Members

		public IToolStrip this[string name] {
			get 
			{
				foreach ( IToolStrip toolStrip in this ) {
					if ( toolStrip.Name == name ) {
						return toolStrip;
					}
				}
				return null;
			}
		}

		#endregion
	}
}
