namespace Velrotor.PM.Properties
{
	using System;
	using System.Reflection;

	/// <summary>
	///   <para>Returns strings of exceptions that issued by Gantt/PM
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	internal class Exceptions {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Exceptions() {
		}
		
		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Velrotor.PM.Properties.Exceptions", typeof(Exceptions).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		/// <summary>
		///   Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		/// <summary>
		///   Finds a localized string similar to Modify task when it&apos;s in project raises an exception, use Start/Finish Compute On Progressing in ChartView or set Independent properties instead, Progress ver Read Only.
		/// </summary>
		internal static string E_CanModifyTaskWhenInProject {
			get {
				return ResourceManager.GetString("E_CanModifyTaskWhenInProject", resourceCulture);
			}
		}
		
		/// <summary>
		///   Finds a localized string similar to Task cannot attach to it self when add a link.
		/// </summary>
		internal static string E_CannotAddLinkToSelf {
			get {
				return ResourceManager.GetString("E_CannotAddLinkToSelf", resourceCulture);
			}
		}
	}
}
