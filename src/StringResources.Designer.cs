namespace PELDEBEX.ServerCluster.Personal
{
	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class StringResources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal StringResources() {
		}
		
		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PELDEBEX.ServerCluster.Personal.StringResources", typeof(StringResources).Assembly);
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
		///   Looks up a localized string similar to Copying License done..
		/// </summary>
		internal static string Progress_Message_CopyLicense {
			get {
				return ResourceManager.GetString("Progress_Message_CopyLicense", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Creating Account done..
		/// </summary>
		internal static string Progress_Message_CreateUser {
			get {
				return ResourceManager.GetString("Progress_Message_CreateUser", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Getting cynemex software key done..
		/// </summary>
		internal static string Progress_Message_GetLicense {
			get {
				return ResourceManager.GetString("Progress_Message_GetLicense", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Revert to purchase page..
		/// </summary>
		internal static string Progress_Message_StartPurchase {
			get {
				return ResourceManager.GetString("Progress_Message_StartPurchase", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Starting cynemex service..
		/// </summary>
		internal static string Progress_Message_StartService {
			get {
				return ResourceManager.GetString("Progress_Message_StartService", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Stopping cynemex service done..
		/// </summary>
		internal static string Progress_Message_StopService {
			get {
				return ResourceManager.GetString("Progress_Message_StopService", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Updating Registry done..
		/// </summary>
		internal static string Progress_Message_UpdateRegistry {
			get {
				return ResourceManager.GetString("Progress_Message_UpdateRegistry", resourceCulture);
			}
		}
	}
}
