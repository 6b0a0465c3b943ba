/*
 * Gives static, lazily cached access to the document and desktop services found through
 * ClientServices, and to that document's project and resource list; Project and Resources return
 * null while no document service is found.
 */
using Velrotor.PM.Model;
using Velrotor.ProjectManager.Documents;
using Velrotor.ProjectManager.Forms.Services;

namespace Velrotor.ProjectManager
{
	internal sealed class ClientContext
	{
		internal static IDocument Document
		{
			get
			{
				// A null result from GetService is not kept as found, so each later read asks
				// ClientServices again until the service exists.
				if (ClientContext.document == null)
				{
					ClientContext.document = ClientServices.GetService(typeof(IDocument)) as IDocument;
				}

				return ClientContext.document;
			}
		}

		internal static IDesktop Desktop
		{
			get
			{
				if (ClientContext.desktop == null)
				{
					ClientContext.desktop = ClientServices.GetService(typeof(IDesktop)) as IDesktop;
				}

				return ClientContext.desktop;
			}
		}

		static ClientContext()
        {
        }

		internal static Project Project
		{
			get
			{
				if (Document == null) return null;

				return Document.Project;
			}
		}

		internal static ResourceList Resources
		{
			get 
			{
				if (Document == null) return null;

				return Document.Resources; 
			}

		}

		#region Fields
		private static IDocument document;
		private static IDesktop desktop;
		#endregion
	}
}
