using System;
using System.Globalization;
using Velrotor.PM.Model;

namespace Velrotor.ProjectManager.Documents
{
	/// <summary>
	/// The program's one document. New, Load, Close and Save are implemented explicitly, so the
	/// public methods of the same names can start those steps.
	/// </summary>
	internal class DocumentImpl : IDocument
	{
		#region Fields

		private EventHandler newHandler;
		private EventHandler loadHandler;
		private EventHandler closeHandler;
		private EventHandler saveHandler;

		private string fileName;
		private Project project;
		private ResourceList resources;
		private ChartSettings chartSettings;
		private NationalSettings nationalSettings;
		// Changes that Project.IsModified does not see, such as the national settings.
		private bool modified;

		// Views replace the thread's culture with the document's currency, so the user's own
		// culture is kept for new documents.
		private CultureInfo culture;

		#endregion

		#region Constructors

		/// <summary>
		/// The document is empty until New or Open.
		/// </summary>
		internal DocumentImpl()
		{
			this.culture = CultureInfo.CurrentCulture;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Replaces the document with an empty project, then raises New, so listeners find the new
		/// project, resources and settings in place.
		/// </summary>
		internal void New()
		{
			this.resources = new ResourceList();
			this.project = new Project(this.resources);
			this.chartSettings = new ChartSettings();

			NationalSettings settings = new NationalSettings();
			settings.CurrencySymbol = this.culture.NumberFormat.CurrencySymbol;
			settings.CurrencyPositivePattern = this.culture.NumberFormat.CurrencyPositivePattern;
			this.nationalSettings = settings;

			this.fileName = null;
			this.modified = false;

			OnNew();
		}

		private void OnNew()
		{
			if (newHandler != null)
			{
				newHandler(this, new EventArgs());
			}
		}

		private void OnNationalSettingsChanged()
		{
			if (NationalSettingsChanged != null)
			{
				NationalSettingsChanged(this, new EventArgs());
			}
		}

		#endregion

		#region IDocument Members

		event EventHandler IDocument.New
		{
			add { newHandler += value; }
			remove { newHandler -= value; }
		}

		event EventHandler IDocument.Load
		{
			add { loadHandler += value; }
			remove { loadHandler -= value; }
		}

		event EventHandler IDocument.Close
		{
			add { closeHandler += value; }
			remove { closeHandler -= value; }
		}

		event EventHandler IDocument.Save
		{
			add { saveHandler += value; }
			remove { saveHandler -= value; }
		}

		public event EventHandler NationalSettingsChanged;

		/// <summary>
		/// Null for a document that has never been saved.
		/// </summary>
		public string FileName
		{
			get { return fileName; }
		}

		public Project Project
		{
			get { return project; }
		}

		/// <summary>
		/// The same list as Project.Resources.
		/// </summary>
		public ResourceList Resources
		{
			get { return resources; }
		}

		public ChartSettings ChartSettings
		{
			get { return chartSettings; }
		}

		public NationalSettings NationalSettings
		{
			get { return nationalSettings; }
			set
			{
				nationalSettings = value;
				modified = true;
				OnNationalSettingsChanged();
			}
		}

		public bool IsModified
		{
			get { return modified || (project != null && project.IsModified); }
		}

		public void Open(string fileName)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
