namespace WebPrintClient.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("WebPrintClient.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ErrApplicationError {
            get {
                return ResourceManager.GetString("ErrApplicationError", resourceCulture);
            }
        }
        
        internal static string StatReady {
            get {
                return ResourceManager.GetString("StatReady", resourceCulture);
            }
        }
        
        internal static string StatConnection {
            get {
                return ResourceManager.GetString("StatConnection", resourceCulture);
            }
        }
        
        internal static string StatLogin {
            get {
                return ResourceManager.GetString("StatLogin", resourceCulture);
            }
        }
        
        internal static string ErrFilePost {
            get {
                return ResourceManager.GetString("ErrFilePost", resourceCulture);
            }
        }
        
        internal static string ErrConfigLoad {
            get {
                return ResourceManager.GetString("ErrConfigLoad", resourceCulture);
            }
        }
        
        internal static string ErrDeserialize {
            get {
                return ResourceManager.GetString("ErrDeserialize", resourceCulture);
            }
        }
        
        internal static string ErrProfileLoad {
            get {
                return ResourceManager.GetString("ErrProfileLoad", resourceCulture);
            }
        }
        
        internal static string ErrProfileSave {
            get {
                return ResourceManager.GetString("ErrProfileSave", resourceCulture);
            }
        }
        
        internal static string ErrProfileDel {
            get {
                return ResourceManager.GetString("ErrProfileDel", resourceCulture);
            }
        }
        
        internal static string ErrLoadLang {
            get {
                return ResourceManager.GetString("ErrLoadLang", resourceCulture);
            }
        }
        
        internal static string ErrSaveLang {
            get {
                return ResourceManager.GetString("ErrSaveLang", resourceCulture);
            }
        }
        
        internal static string StatSave {
            get {
                return ResourceManager.GetString("StatSave", resourceCulture);
            }
        }
        
        internal static string StatSaved {
            get {
                return ResourceManager.GetString("StatSaved", resourceCulture);
            }
        }
        
        internal static string MsgAuthEmtpy {
            get {
                return ResourceManager.GetString("MsgAuthEmtpy", resourceCulture);
            }
        }
        
        internal static string MsgRemoveProfileConf {
            get {
                return ResourceManager.GetString("MsgRemoveProfileConf", resourceCulture);
            }
        }
        
        internal static string RemoveServer {
            get {
                return ResourceManager.GetString("RemoveServer", resourceCulture);
            }
        }
        
        internal static string cboAddNew {
            get {
                return ResourceManager.GetString("cboAddNew", resourceCulture);
            }
        }
        
        internal static string frmNewServer {
            get {
                return ResourceManager.GetString("frmNewServer", resourceCulture);
            }
        }
        
        internal static string frmEditServer {
            get {
                return ResourceManager.GetString("frmEditServer", resourceCulture);
            }
        }
        
        internal static string frmNewProfile {
            get {
                return ResourceManager.GetString("frmNewProfile", resourceCulture);
            }
        }
    }
}
